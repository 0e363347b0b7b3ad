// Stand-in for Revit's API, written for this project (not Autodesk code): reads the stand-in's own
// plain-text model files (.rvt stand-in) and family files (.rfa stand-in).
//
// MODEL FILE
// Load with Application.OpenDocumentFile(path); ModelFile.Parse(text) reads a string.
// One declaration per line; '#' starts a comment line; blank lines are ignored. A line is a kind
// followed by key=value pairs and/or bare words; a value with spaces is written in double quotes
// (name="Level 1"). Numbers use '.', lists use ','. Lengths and coordinates are in Revit's
// internal units (feet). Elements are referred to by name, or by id as #1003.
// Ids: every element a line declares gets the next id from 1001 on, in file order; elements the
// stand-in makes by itself (types, families, default views ...) get ids below 1000; elements
// created later through the API get ids after the last declared one.
// UniqueId: "<guid from the file name>-<id as 8 hex digits>", unless uid=... is given.
//
//   units length=Millimeters area=SquareMeters volume=CubicMeters angle=Degrees mass=Kilograms
//         force=Kilonewtons temperature=Celsius pressure=Pascals stress=Megapascals
//         density=KilogramsPerCubicMeter
//         (any SpecTypeId name as key, any UnitTypeId name as value, optional ",accuracy":
//          length=Millimeters,1). Unset specs default to these metric units.
//   project name=... number=... author=... client=... address=... building=... organization=... status=...
//           survey=x,y,z basepoint=x,y,z northangle=<degrees>   (survey point, project base point;
//           ActiveProjectLocation.GetTotalTransform() = translation to survey * rotation by northangle)
//   level name=L1 elevation=0
//   material name=Concrete color=192,192,192 class=Concrete category=Generic transparency=0
//   wall     name=W1 type="Generic 200" level=L1 top=L2 material=Concrete box=x0,y0,z0,x1,y1,z1 structural=1
//   floor    name=F1 type="Slab 300" level=L1 material=Concrete box=... foundation=1 structural=1
//            (structural=1: the YesNo parameter "Structural", group PG_STRUCTURAL, is 1; default 0)
//   column   name=C1 family="Concrete Column" type=300x300 level=L1 top=L2 material=... box=...
//   beam     name=B1 family="Steel Beam" type=IPE300 level=L2 material=... box=... line=x0,y0,z0,x1,y1,z1
//   instance name=G1 family=Table type=Small category=OST_GenericModel structural=NonStructural box=...
//   issue    name=I1 type="Clash Test" at=x,y,z    (instance of family "Talrinix Issue": the
//            loaded one (see loadfamily), else one made with a 1 ft box and no parameters)
//     Common keys of these six: pinned=1, pinlocked=1 (pinned, and setting Pinned=false throws),
//     option=<design option name> (the element belongs to that option; without it, to the main
//     model), lines=x,y,z;x,y,z;... (the geometry is that polyline of Lines, in model
//     coordinates, instead of the box),
//     uid=..., material=<material name>, level=<level name>, top=<level name> (walls, columns),
//     at=x,y,z rot=<degrees about Z> (family instances: the box is then in the instance's own
//     coordinates and the geometry is a GeometryInstance), line=... (location line of walls and
//     beams; by default the box's long horizontal axis), and instance parameters
//     param:<name>=<kind>:<value> with kind double|int|bool|text|id|material; double takes an
//     optional unit, value given in it: param:Offset=double:250:Millimeters; id/material take an
//     element name. A name that is a BuiltInParameter (param:ALL_MODEL_MARK=text:A1) sets that
//     built-in parameter. Each element's geometry is the axis-aligned box given (one Solid with 6
//     PlanarFaces of the element's material). A family instance with at= gives its family type
//     that box as the type's geometry (if the type has none yet); nested=<family>[/<type>]:x,y,z;...
//     adds, inside the instance's symbol geometry, a GeometryInstance of that (earlier, boxed)
//     type's geometry moved by x,y,z. Transforming geometry (GetInstanceGeometry(t),
//     GetSymbolGeometry(t), GetTransformed(t)) transforms nested GeometryInstances by
//     multiplying t into their Transform, as Revit does.
//     Categories: walls OST_Walls, floors OST_Floors, columns OST_StructuralColumns, beams
//     OST_StructuralFraming, instances category=... (default OST_GenericModel), issues OST_GenericModel.
//     Types are made on first use, keyed by kind, family and type name.
//   group  name=GR1 members=W1,F1,GR0          (a group among the members is nested)
//   join   W1 F1                                (geometry join)
//   cut    V1 W1                                (V1 cuts W1)
//   grid   name=A line=0,0,0,0,50,0
//   view3d   name="{3D}" style=Shading detail=Fine origin=0,0,0   (isometric, seen from -1,-1,1)
//            template=0 hide=W1,F1           (style: DisplayStyle, detail: ViewDetailLevel names)
//   viewplan name="Level 1" level=L1 style=HLR detail=Coarse hide=... hidecategory=OST_Floors,...
//   link     name=LK path=other.txt at=x,y,z rot=<degrees about Z>   (a RevitLinkInstance in
//            OST_RvtLinks: the model file path, relative to this one, opened as a Document of its
//            own; GetTransform() and GetTotalTransform() are the placement)
//   pointcloud name=PC1 at=x,y,z rot=<degrees> points=x,y,z,color;x,y,z,color;...
//            (a PointCloudInstance in OST_PointClouds: its points in its own coordinates, colour
//             an integer; its bounding box is that of the placed points)
//   loadfamily path=PririRiaIssue.rfa name="Talrinix Issue"   (a family file, relative to the model
//                                                file; name= renames the family; its types are
//                                                active unless inactive=1)
//   designoption name=Opt1 active=1             (a DesignOption; active=1: the active one)
//   loadcase  name=Dead                         (a LoadCase, category OST_LoadCases)
//   pointload name=P1 case=Dead at=x,y,z force=x,y,z moment=x,y,z
//   lineload  name=L1 case=Dead start=x,y,z end=x,y,z force1=... force2=... moment1=... moment2=...
//   areaload  name=A1 case=Dead loop=x,y,z;x,y,z;... refs=x,y,z;... force1=... force2=... force3=...
//            (PointLoad, LineLoad, AreaLoad in OST_PointLoads/LineLoads/AreaLoads, analytical
//             categories; case= is LoadCaseName. Forces in N, N/m, N/m^2 and moments in N*m, N*m/m
//             (point, line, area load), kept in internal units; a missing vector is zero. loop=: the
//             area load's one boundary loop, a closed polygon of lines; refs=: its reference points,
//             NumRefPoints is their count)
//   rebar    name=R1 type=T12 diameter=0.04 curve=x,y,z;x,y,z;... positions=4 spacing=x,y,z
//            (a single Rebar, category OST_Rebar, of RebarBarType type= with BarDiameter diameter=;
//             curve=: the centerline of bar 0, lines through the points; bar i is bar 0 moved by
//             i*spacing, which is GetShapeDrivenAccessor().GetBarPositionTransform(i))
//   active "{3D}"                               (active view; default: the first view, or a
//                                                "{3D}" view made when the file declares none)
//   select W1 F1                                (initial selection)
//
// FAMILY FILE (read by Document.LoadFamily(path, out Family)); the family is named after the file
// (as Revit does), its types are loaded inactive (FamilySymbol.Activate()):
//   family category=OST_GenericModel box=-0.5,-0.5,0,0.5,0.5,1    (box: each type's geometry)
//   param name=Number storage=int [group=PG_DATA] [value=0]        instance parameter of every
//        placed instance; storage double|int|bool|text|id|material (material: an ElementId
//        parameter of ParameterType.Material in PG_MATERIALS, which colours the faces)
//   type name="Clash Test"
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public static class ModelFile
    {
        public static Document Parse(string text, string pathName = "") => new Reader(new Document(pathName)).Read(text);

        // Comments, Mark, Type and Family: the built-in parameters every placed instance has
        // (a DirectShape, without type, has Comments and Mark).
        internal static void AddInstanceParameters(Element e, ElementType type)
        {
            e.parameters.Add(new Parameter(e, "Comments", StorageType.String, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS) { sv = "" });
            e.parameters.Add(new Parameter(e, "Mark", StorageType.String, ParameterType.Text, BuiltInParameterGroup.PG_IDENTITY_DATA, BuiltInParameter.ALL_MODEL_MARK) { sv = "" });
            if (type == null) return;
            e.parameters.Add(new Parameter(e, "Type", StorageType.ElementId, ParameterType.Invalid, BuiltInParameterGroup.PG_IDENTITY_DATA, BuiltInParameter.ELEM_TYPE_PARAM) { eid = type.id, readOnly = true });
            e.parameters.Add(new Parameter(e, "Family", StorageType.ElementId, ParameterType.Invalid, BuiltInParameterGroup.PG_IDENTITY_DATA, BuiltInParameter.ELEM_FAMILY_PARAM) { eid = type.id, readOnly = true });
        }

        internal static Family LoadFamily(Document doc, string path)
        {
            if (!File.Exists(path)) return null;
            string name = Path.GetFileNameWithoutExtension(path);
            if (doc.elements.Values.OfType<Family>().Any(f => f.Name == name)) return null;
            var family = doc.Add(new Family { name = name });
            XYZ min = null, max = null;
            int n = 0;
            foreach (var raw in File.ReadAllLines(path))
            {
                n++;
                var line = Decl.Parse(raw, n);
                if (line == null) continue;
                switch (line.Kind)
                {
                    case "family":
                        family.FamilyCategory = doc.Settings.Categories.get_Item(line.Category("category", BuiltInCategory.OST_GenericModel));
                        line.Box(out min, out max);
                        break;
                    case "param":
                        var p = NewParameter(null, line.Req("name"), line.Req("storage"), line.Get("group"), BuiltInParameter.INVALID);
                        if (line.Get("value") != null) SetValue(doc, p, line.Get("value"), n);
                        family.instanceParameters.Add(p);
                        break;
                    case "type":
                        doc.Add(new FamilySymbol { name = line.Req("name"), familyId = family.id, active = false, boxMin = min, boxMax = max }, (BuiltInCategory)(family.FamilyCategory?.Id.IntegerValue ?? -1));
                        break;
                    default: throw line.Error("unknown kind '" + line.Kind + "'");
                }
            }
            return family;
        }

        static Parameter NewParameter(Element owner, string name, string storage, string group, BuiltInParameter bip)
        {
            StorageType st; ParameterType pt;
            switch (storage.ToLowerInvariant())
            {
                case "double": st = StorageType.Double; pt = ParameterType.Number; break;
                case "int": st = StorageType.Integer; pt = ParameterType.Integer; break;
                case "bool": st = StorageType.Integer; pt = ParameterType.YesNo; break;
                case "text": st = StorageType.String; pt = ParameterType.Text; break;
                case "id": st = StorageType.ElementId; pt = ParameterType.Invalid; break;
                case "material": st = StorageType.ElementId; pt = ParameterType.Material; break;
                default: throw new FormatException("unknown parameter kind '" + storage + "'");
            }
            var g = group != null ? (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), group, true)
                : pt == ParameterType.Material ? BuiltInParameterGroup.PG_MATERIALS : BuiltInParameterGroup.PG_DATA;
            return new Parameter(owner, name, st, pt, g, bip) { sv = st == StorageType.String ? "" : null };
        }

        // value as written after "<kind>:" (double: "<number>[:<unit>]"; id/material: element name).
        static void SetValue(Document doc, Parameter p, string value, int lineNo)
        {
            switch (p.storage)
            {
                case StorageType.Double:
                    int c = value.IndexOf(':');
                    double v = double.Parse(c < 0 ? value : value.Substring(0, c), CultureInfo.InvariantCulture);
                    if (c >= 0)
                    {
                        p.unit = ForgeTypeId.UnitByName(value.Substring(c + 1)) ?? throw new FormatException("line " + lineNo + ": unknown unit '" + value.Substring(c + 1) + "'");
                        v = UnitUtils.ConvertToInternalUnits(v, p.unit);
                    }
                    p.dv = v; break;
                case StorageType.Integer: p.iv = int.Parse(value, CultureInfo.InvariantCulture); break;
                case StorageType.String: p.sv = value; break;
                case StorageType.ElementId:
                    p.eid = value.Length == 0 ? -1 : value.StartsWith("#") ? int.Parse(value.Substring(1))
                        : doc.elements.Values.FirstOrDefault(e => e.name == value)?.id ?? throw new FormatException("line " + lineNo + ": no element named '" + value + "'");
                    break;
            }
        }

        // One tokenized line: kind, key=value pairs (keys case-insensitive), bare words.
        class Decl
        {
            public string Kind;
            public readonly Dictionary<string, string> Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Words = new List<string>();
            public readonly List<KeyValuePair<string, string>> Params = new List<KeyValuePair<string, string>>();
            public int No;

            public static Decl Parse(string raw, int no)
            {
                string t = raw.Trim();
                if (t.Length == 0 || t[0] == '#') return null;
                var tokens = new List<string>();
                var sb = new StringBuilder();
                bool quoted = false, any = false;
                foreach (char ch in t)
                {
                    if (ch == '"') { quoted = !quoted; any = true; }
                    else if (char.IsWhiteSpace(ch) && !quoted) { if (any) tokens.Add(sb.ToString()); sb.Clear(); any = false; }
                    else { sb.Append(ch); any = true; }
                }
                if (any) tokens.Add(sb.ToString());
                var line = new Decl { Kind = tokens[0].ToLowerInvariant(), No = no };
                foreach (var tok in tokens.Skip(1))
                {
                    int eq = tok.IndexOf('=');
                    if (eq <= 0) line.Words.Add(tok);
                    else if (tok.StartsWith("param:", StringComparison.OrdinalIgnoreCase)) line.Params.Add(new KeyValuePair<string, string>(tok.Substring(6, eq - 6), tok.Substring(eq + 1)));
                    else line.Keys[tok.Substring(0, eq)] = tok.Substring(eq + 1);
                }
                return line;
            }
            public FormatException Error(string message) => new FormatException("line " + No + ": " + message);
            public string Get(string key) => Keys.TryGetValue(key, out var v) ? v : null;
            public string Req(string key) => Get(key) ?? throw Error("missing " + key + "=");
            public bool Flag(string key) => Get(key) == "1" || string.Equals(Get(key), "true", StringComparison.OrdinalIgnoreCase);
            public double[] Nums(string key, int count)
            {
                var v = Get(key);
                if (v == null) return null;
                var parts = v.Split(',');
                if (parts.Length != count) throw Error(key + "= needs " + count + " numbers");
                return parts.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            }
            public XYZ Point(string key) { var n = Nums(key, 3); return n == null ? null : new XYZ(n[0], n[1], n[2]); }
            public void Box(out XYZ min, out XYZ max)
            {
                var b = Nums("box", 6);
                min = b == null ? null : new XYZ(Math.Min(b[0], b[3]), Math.Min(b[1], b[4]), Math.Min(b[2], b[5]));
                max = b == null ? null : new XYZ(Math.Max(b[0], b[3]), Math.Max(b[1], b[4]), Math.Max(b[2], b[5]));
            }
            public BuiltInCategory Category(string key, BuiltInCategory dflt)
            {
                var v = Get(key);
                if (v == null) return dflt;
                if (int.TryParse(v, out int i)) return (BuiltInCategory)i;
                return System.Enum.TryParse(v, true, out BuiltInCategory c) ? c : throw Error("unknown category '" + v + "'");
            }
            public T Enum<T>(string key, T dflt) where T : struct
            {
                var v = Get(key);
                if (v == null) return dflt;
                return System.Enum.TryParse(v, true, out T r) ? r : throw Error("unknown value '" + v + "' for " + key);
            }
            public List<string> List(string key) => Get(key)?.Split(',').Where(s => s.Length > 0).ToList() ?? new List<string>();
        }

        class Reader
        {
            readonly Document doc;
            readonly Dictionary<string, Element> named = new Dictionary<string, Element>();
            int declaredNext = 1001;
            Decl line;

            public Reader(Document d)
            {
                doc = d;
                using (var md5 = MD5.Create())
                    doc.guid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(Path.GetFileName(doc.PathName))));
            }

            public Document Read(string text)
            {
                doc.loading = true;
                doc.Add(new ProjectInfo { name = "Project Information" });
                doc.Add(new ProjectLocation { name = "Internal" });
                doc.Add(new BasePoint { name = "Survey Point", shared = true });
                doc.Add(new BasePoint { name = "Project Base Point" });
                doc.Add(new GraphicsStyle { name = "<Sketch>", GraphicsStyleCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_SketchLines) });
                doc.Add(new ViewFamilyType { name = "3D View", familyName = "3D View", viewFamily = ViewFamily.ThreeDimensional });
                doc.Add(new ViewFamilyType { name = "Floor Plan", familyName = "Floor Plan", viewFamily = ViewFamily.FloorPlan });
                string activeView = null;
                var lines = text.Replace("\r", "").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    line = Decl.Parse(lines[i], i + 1);
                    if (line == null) continue;
                    switch (line.Kind)
                    {
                        case "units": Units(); break;
                        case "project": Project(); break;
                        case "level": Declare(new Level { elevation = Num("elevation", 0) }, BuiltInCategory.OST_Levels); break;
                        case "material": MaterialLine(); break;
                        case "wall": case "floor": case "column": case "beam": case "instance": case "issue": Instance(); break;
                        case "group": GroupLine(); break;
                        case "join": case "cut": Pair(); break;
                        case "grid":
                            var g = Declare(new Grid(), BuiltInCategory.OST_Grids);
                            var l = line.Nums("line", 6) ?? throw line.Error("missing line=");
                            g.curve = Line.CreateBound(new XYZ(l[0], l[1], l[2]), new XYZ(l[3], l[4], l[5]));
                            break;
                        case "view3d": case "viewplan": ViewLine(); break;
                        case "link":
                            string linkPath = RelativePath();
                            Place(Declare(new RevitLinkInstance { linkDocument = Parse(File.ReadAllText(linkPath), linkPath) }, BuiltInCategory.OST_RvtLinks));
                            break;
                        case "pointcloud":
                            var cloud = Declare(new PointCloudInstance(), BuiltInCategory.OST_PointClouds);
                            Place(cloud);
                            foreach (var n in (line.Get("points")?.Split(';') ?? new string[0]).Select(p => p.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray()))
                                cloud.points.Add(n.Length == 4 ? new PointClouds.CloudPoint { X = (float)n[0], Y = (float)n[1], Z = (float)n[2], Color = (int)n[3] } : throw line.Error("points= needs x,y,z,color points separated by ';'"));
                            AddInstanceParameters(cloud, null);
                            break;
                        case "loadfamily":
                            string path = RelativePath();
                            var loaded = ModelFile.LoadFamily(doc, path) ?? throw line.Error("cannot load family " + path);
                            loaded.name = line.Get("name") ?? loaded.name;
                            foreach (var id in loaded.GetFamilySymbolIds()) ((FamilySymbol)doc.GetElement(id)).active = !line.Flag("inactive");
                            break;
                        case "loadcase": Declare(new LoadCase(), BuiltInCategory.OST_LoadCases); break;
                        case "designoption": Declare(new DesignOption { active = line.Flag("active") }, BuiltInCategory.INVALID); break;
                        case "pointload": case "lineload": case "areaload": LoadLine(); break;
                        case "rebar": RebarLine(); break;
                        case "active": activeView = line.Get("view") ?? line.Words.FirstOrDefault() ?? throw line.Error("missing view"); break;
                        case "select": doc.selection = line.Words.Concat(line.List("ids")).Select(w => Ref(w).id).ToList(); break;
                        default: throw line.Error("unknown kind '" + line.Kind + "'");
                    }
                }
                if (!doc.elements.Values.OfType<View>().Any())
                    doc.Add(new View3D { name = "{3D}", typeId = TypeOf("3D View") }, BuiltInCategory.OST_Views);
                doc.activeViewId = activeView != null ? (Ref(activeView) as View ?? throw new FormatException("active: not a view")).id
                    : doc.elements.Values.OfType<View>().First().id;
                if (doc.nextId > 1000) throw new FormatException("too many implicit elements");
                doc.nextId = declaredNext;
                doc.loading = false;
                return doc;
            }

            int TypeOf(string viewFamilyTypeName) => doc.elements.Values.OfType<ViewFamilyType>().First(t => t.name == viewFamilyTypeName).id;
            double Num(string key, double dflt) => line.Get(key) == null ? dflt : double.Parse(line.Get(key), CultureInfo.InvariantCulture);

            // Declared elements get ids from 1001 on, in file order; their name and uid come from the line.
            T Declare<T>(T e, BuiltInCategory category) where T : Element
            {
                int implicitNext = doc.nextId;
                doc.nextId = declaredNext;
                doc.Add(e, category);
                declaredNext = doc.nextId;
                doc.nextId = implicitNext;
                e.name = line.Get("name");
                if (line.Get("uid") != null) e.uniqueId = line.Get("uid");
                if (e.name != null) named[e.name] = e;
                e.pinLocked = line.Flag("pinlocked");
                e.pinned = line.Flag("pinned") || e.pinLocked;
                return e;
            }

            Element Ref(string r)
            {
                if (r.StartsWith("#") && int.TryParse(r.Substring(1), out int id) || int.TryParse(r, out id))
                    return doc.GetElement(new ElementId(id)) ?? throw line.Error("no element with id " + id);
                return named.TryGetValue(r, out var e) ? e : throw line.Error("no element named '" + r + "'");
            }
            string RelativePath() => Path.Combine(Path.GetDirectoryName(Path.GetFullPath(doc.PathName.Length > 0 ? doc.PathName : ".")) ?? ".", line.Req("path"));
            void Place(Element e)
            {
                XYZ at = line.Point("at");
                if (at == null) return;
                e.instTransform = Transform.CreateTranslation(at).Multiply(Transform.CreateRotation(XYZ.BasisZ, Num("rot", 0) * Math.PI / 180));
                e.location = new LocationPoint(at);
            }
            Level LevelRef(string key) => line.Get(key) == null ? null : Ref(line.Get(key)) as Level ?? throw line.Error(key + "= is not a level");

            void Units()
            {
                foreach (var kv in line.Keys)
                {
                    string spec;
                    switch (kv.Key.ToLowerInvariant())
                    {
                        case "temperature": spec = "HvacTemperature"; break;
                        case "pressure": spec = "HvacPressure"; break;
                        case "density": spec = "MassDensity"; break;
                        default: spec = kv.Key; break;
                    }
                    var specId = ForgeTypeId.SpecByName(spec) ?? throw line.Error("unknown spec '" + kv.Key + "'");
                    var parts = kv.Value.Split(',');
                    var unit = ForgeTypeId.UnitByName(parts[0]) ?? throw line.Error("unknown unit '" + parts[0] + "'");
                    var fo = doc.GetUnits().GetFormatOptions(specId);
                    fo.SetUnitTypeId(unit);
                    if (parts.Length > 1) fo.Accuracy = double.Parse(parts[1], CultureInfo.InvariantCulture);
                    doc.GetUnits().SetFormatOptions(specId, fo);
                }
            }

            void Project()
            {
                var p = doc.ProjectInformation;
                p.name = line.Get("name") ?? p.name;
                p.Number = line.Get("number") ?? p.Number;
                p.Author = line.Get("author") ?? p.Author;
                p.ClientName = line.Get("client") ?? p.ClientName;
                p.Address = line.Get("address") ?? p.Address;
                p.BuildingName = line.Get("building") ?? p.BuildingName;
                p.OrganizationName = line.Get("organization") ?? p.OrganizationName;
                p.Status = line.Get("status") ?? p.Status;
                var survey = BasePoint.GetSurveyPoint(doc);
                survey.position = line.Point("survey") ?? survey.position;
                var basePoint = BasePoint.GetProjectBasePoint(doc);
                basePoint.position = line.Point("basepoint") ?? basePoint.position;
                doc.ActiveProjectLocation.angle = Num("northangle", doc.ActiveProjectLocation.angle * 180 / Math.PI) * Math.PI / 180;
                doc.ActiveProjectLocation.instTransform = Transform.CreateTranslation(survey.position).Multiply(Transform.CreateRotation(XYZ.BasisZ, doc.ActiveProjectLocation.angle));
            }

            void MaterialLine()
            {
                var m = Declare(new Material(), BuiltInCategory.OST_Materials);
                var c = line.Nums("color", 3);
                if (c != null) m.Color = new Color((byte)c[0], (byte)c[1], (byte)c[2]);
                m.MaterialClass = line.Get("class") ?? "";
                m.MaterialCategory = line.Get("category") ?? "";
                m.Transparency = (int)Num("transparency", 0);
            }

            T TypeFor<T>(string family, string type, BuiltInCategory category) where T : ElementType, new()
            {
                var existing = doc.elements.Values.OfType<T>().FirstOrDefault(t => t.FamilyName == family && t.name == type);
                if (existing != null) return existing;
                if (typeof(T) == typeof(FamilySymbol))
                {
                    var f = doc.elements.Values.OfType<Family>().FirstOrDefault(x => x.name == family)
                        ?? doc.Add(new Family { name = family, FamilyCategory = doc.Settings.Categories.get_Item(category) });
                    return doc.Add(new FamilySymbol { name = type, familyId = f.id } as T, category);
                }
                return doc.Add(new T { name = type, familyName = family }, category);
            }

            Parameter P(Element e, string name, BuiltInParameter bip, StorageType st, ParameterType pt, BuiltInParameterGroup g)
            {
                var p = new Parameter(e, name, st, pt, g, bip);
                if (pt == ParameterType.Length) p.spec = SpecTypeId.Length;
                e.parameters.Add(p);
                return p;
            }
            void IdParam(Element e, string name, BuiltInParameter bip, Element value, ParameterType pt = ParameterType.Invalid, BuiltInParameterGroup g = BuiltInParameterGroup.PG_CONSTRAINTS)
                => P(e, name, bip, StorageType.ElementId, pt, g).eid = value?.id ?? -1;
            void LengthParam(Element e, string name, BuiltInParameter bip, double v)
                => P(e, name, bip, StorageType.Double, ParameterType.Length, BuiltInParameterGroup.PG_CONSTRAINTS).dv = v;

            void Instance()
            {
                string kind = line.Kind, family = line.Get("family"), type = line.Get("type");
                var level = LevelRef("level");
                var top = LevelRef("top");
                var material = line.Get("material") == null ? null : Ref(line.Get("material")) as Material ?? throw line.Error("material= is not a material");
                line.Box(out XYZ min, out XYZ max);
                XYZ at = line.Point("at");
                Element e;
                ElementType et;
                switch (kind)
                {
                    case "wall":
                        et = TypeFor<WallType>(family ?? "Basic Wall", type ?? "Generic", BuiltInCategory.OST_Walls);
                        e = Declare(new Wall(), BuiltInCategory.OST_Walls);
                        break;
                    case "floor":
                        et = TypeFor<FloorType>(family ?? "Floor", type ?? "Generic", BuiltInCategory.OST_Floors);
                        ((FloorType)et).foundation |= line.Flag("foundation");
                        e = Declare(new Floor(), BuiltInCategory.OST_Floors);
                        break;
                    default:
                        BuiltInCategory cat = kind == "column" ? BuiltInCategory.OST_StructuralColumns : kind == "beam" ? BuiltInCategory.OST_StructuralFraming
                            : line.Category("category", BuiltInCategory.OST_GenericModel);
                        string fam = kind == "issue" ? "Talrinix Issue" : family ?? (kind == "column" ? "Structural Column" : kind == "beam" ? "Structural Framing" : "Generic Model");
                        var sym = TypeFor<FamilySymbol>(fam, type ?? (kind == "issue" ? "Other" : fam), cat);
                        if (kind == "issue" && sym.boxMin == null) { sym.boxMin = new XYZ(-0.5, -0.5, 0); sym.boxMax = new XYZ(0.5, 0.5, 1); }
                        et = sym;
                        var st = kind == "column" ? StructuralType.Column : kind == "beam" ? StructuralType.Beam : line.Enum("structural", StructuralType.NonStructural);
                        e = Declare(new FamilyInstance { structuralType = st }, sym.Family?.FamilyCategory != null ? (BuiltInCategory)sym.Family.FamilyCategory.Id.IntegerValue : cat);
                        if (min == null && at != null) { min = sym.boxMin; max = sym.boxMax; }
                        else if (sym.boxMin == null && at != null) { sym.boxMin = min; sym.boxMax = max; }
                        foreach (var n in line.Get("nested")?.Split(';') ?? new string[0])
                        {
                            int c = n.LastIndexOf(':');
                            if (c < 0) throw line.Error("nested= needs <family>[/<type>]:x,y,z");
                            string[] ft = n.Substring(0, c).Split('/'), xyz = n.Substring(c + 1).Split(',');
                            var ns = doc.elements.Values.OfType<FamilySymbol>().FirstOrDefault(x => x.FamilyName == ft[0] && (ft.Length == 1 || x.name == ft[1]) && x.boxMin != null)
                                ?? throw line.Error("no family with a box named '" + n.Substring(0, c) + "'");
                            var o = xyz.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                            e.nested.Add((ns.id, new XYZ(o[0], o[1], o[2])));
                        }
                        break;
                }
                e.typeId = et.id;
                e.levelId = level?.id ?? -1;
                e.designOptionId = line.Get("option") == null ? -1 : Ref(line.Get("option")) is DesignOption option ? option.id : throw line.Error("option= is not a design option");
                e.boxMin = min; e.boxMax = max;
                var polyline = Points("lines");
                if (polyline.Count > 1) e.shape = polyline.Skip(1).Select((end, i) => (GeometryObject)Line.CreateBound(polyline[i], end)).ToList();
                if (et is HostObjAttributes ht && ht.width == 0 && min != null)
                {
                    ht.width = kind == "floor" ? max.Z - min.Z : Math.Min(max.X - min.X, max.Y - min.Y);
                    ht.materialId = material?.id ?? -1;
                    P(ht, kind == "wall" ? "Width" : "Default Thickness", kind == "wall" ? BuiltInParameter.WALL_ATTR_WIDTH_PARAM : BuiltInParameter.INVALID, StorageType.Double, ParameterType.Length, BuiltInParameterGroup.PG_GEOMETRY).dv = ht.width;
                }
                AddInstanceParameters(e, et);

                // Location and placement.
                var ln = line.Nums("line", 6);
                if (at != null) Place(e);
                else if (ln != null) e.location = new LocationCurve(Line.CreateBound(new XYZ(ln[0], ln[1], ln[2]), new XYZ(ln[3], ln[4], ln[5])));
                else if (min != null && (kind == "wall" || kind == "beam"))
                {
                    double z = kind == "wall" ? min.Z : max.Z, cx = (min.X + max.X) / 2, cy = (min.Y + max.Y) / 2;
                    bool alongX = max.X - min.X >= max.Y - min.Y;
                    e.location = new LocationCurve(alongX ? Line.CreateBound(new XYZ(min.X, cy, z), new XYZ(max.X, cy, z)) : Line.CreateBound(new XYZ(cx, min.Y, z), new XYZ(cx, max.Y, z)));
                }
                else if (min != null && kind != "floor") e.location = new LocationPoint(new XYZ((min.X + max.X) / 2, (min.Y + max.Y) / 2, min.Z));

                // Kind-specific built-in parameters.
                double height = min == null ? 0 : max.Z - min.Z;
                switch (kind)
                {
                    case "wall":
                        IdParam(e, "Base Constraint", BuiltInParameter.WALL_BASE_CONSTRAINT, level);
                        IdParam(e, "Top Constraint", BuiltInParameter.WALL_HEIGHT_TYPE, top);
                        LengthParam(e, "Base Offset", BuiltInParameter.WALL_BASE_OFFSET, min != null && level != null ? min.Z - level.elevation : 0);
                        LengthParam(e, "Top Offset", BuiltInParameter.WALL_TOP_OFFSET, min != null && top != null ? max.Z - top.elevation : 0);
                        LengthParam(e, "Unconnected Height", BuiltInParameter.WALL_USER_HEIGHT_PARAM, height);
                        P(e, "Structural", BuiltInParameter.INVALID, StorageType.Integer, ParameterType.YesNo, BuiltInParameterGroup.PG_STRUCTURAL).iv = line.Flag("structural") ? 1 : 0;
                        break;
                    case "floor":
                        IdParam(e, "Level", BuiltInParameter.LEVEL_PARAM, level);
                        P(e, "Structural", BuiltInParameter.INVALID, StorageType.Integer, ParameterType.YesNo, BuiltInParameterGroup.PG_STRUCTURAL).iv = line.Flag("structural") ? 1 : 0;
                        break;
                    case "column":
                        IdParam(e, "Base Level", BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, level);
                        IdParam(e, "Top Level", BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, top ?? level);
                        LengthParam(e, "Base Offset", BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, min != null && level != null ? min.Z - level.elevation : 0);
                        LengthParam(e, "Top Offset", BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, min != null && (top ?? level) != null ? max.Z - (top ?? level).elevation : 0);
                        IdParam(e, "Structural Material", BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, material, ParameterType.Material, BuiltInParameterGroup.PG_MATERIALS);
                        break;
                    case "beam":
                        IdParam(e, "Reference Level", BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, level);
                        IdParam(e, "Structural Material", BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, material, ParameterType.Material, BuiltInParameterGroup.PG_MATERIALS);
                        break;
                    default:
                        IdParam(e, "Level", BuiltInParameter.FAMILY_LEVEL_PARAM, level);
                        var familyParams = ((FamilySymbol)et).Family?.instanceParameters ?? new List<Parameter>();
                        e.parameters.AddRange(familyParams.Select(p => p.Copy(e)));
                        if (!familyParams.Any(p => p.ptype == ParameterType.Material))
                            IdParam(e, "Material", BuiltInParameter.MATERIAL_ID_PARAM, material, ParameterType.Material, BuiltInParameterGroup.PG_MATERIALS);
                        else if (material != null) e.parameters.First(p => p.ptype == ParameterType.Material).eid = material.id;
                        break;
                }
                e.materialId = material?.id ?? -1;

                foreach (var kv in line.Params)
                {
                    int c = kv.Value.IndexOf(':');
                    if (c < 0) throw line.Error("param:" + kv.Key + " needs <kind>:<value>");
                    string pkind = kv.Value.Substring(0, c), value = kv.Value.Substring(c + 1);
                    bool isBip = Enum.TryParse(kv.Key, out BuiltInParameter bip) && bip != BuiltInParameter.INVALID;
                    var old = isBip ? e.get_Parameter(bip) : e.LookupParameter(kv.Key);
                    var p = NewParameter(e, old?.def.Name ?? kv.Key, pkind, old?.def.ParameterGroup.ToString(), isBip ? bip : old?.bip ?? BuiltInParameter.INVALID);
                    if (old != null && old.storage == p.storage && old.ptype == p.ptype) p = old;
                    else if (old != null) e.parameters[e.parameters.IndexOf(old)] = p;
                    else e.parameters.Add(p);
                    SetValue(doc, p, value, line.No);
                }
            }

            XYZ Vec(string key, ForgeTypeId unit)
            {
                var v = line.Point(key) ?? XYZ.Zero;
                return new XYZ(UnitUtils.ConvertToInternalUnits(v.X, unit), UnitUtils.ConvertToInternalUnits(v.Y, unit), UnitUtils.ConvertToInternalUnits(v.Z, unit));
            }
            List<XYZ> Points(string key) => line.Get(key)?.Split(';').Select(p =>
            {
                var n = p.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return n.Length == 3 ? new XYZ(n[0], n[1], n[2]) : throw line.Error(key + "= needs x,y,z points separated by ';'");
            }).ToList() ?? new List<XYZ>();

            void LoadLine()
            {
                LoadBase load;
                switch (line.Kind)
                {
                    case "pointload":
                        load = Declare(new PointLoad { point = line.Point("at") ?? XYZ.Zero, force = Vec("force", UnitTypeId.Newtons), moment = Vec("moment", UnitTypeId.NewtonMeters) }, BuiltInCategory.OST_PointLoads);
                        break;
                    case "lineload":
                        load = Declare(new LineLoad
                        {
                            start = line.Point("start") ?? XYZ.Zero, end = line.Point("end") ?? XYZ.Zero,
                            force1 = Vec("force1", UnitTypeId.NewtonsPerMeter), force2 = Vec("force2", UnitTypeId.NewtonsPerMeter),
                            moment1 = Vec("moment1", UnitTypeId.NewtonMetersPerMeter), moment2 = Vec("moment2", UnitTypeId.NewtonMetersPerMeter),
                        }, BuiltInCategory.OST_LineLoads);
                        break;
                    default:
                        var area = new AreaLoad
                        {
                            force1 = Vec("force1", UnitTypeId.NewtonsPerSquareMeter), force2 = Vec("force2", UnitTypeId.NewtonsPerSquareMeter),
                            force3 = Vec("force3", UnitTypeId.NewtonsPerSquareMeter), refPoints = Points("refs"),
                        };
                        var loop = Points("loop");
                        if (loop.Count > 1) area.loops.Add(CurveLoop.Create(loop.Select((p, i) => (Curve)Line.CreateBound(p, loop[(i + 1) % loop.Count])).ToList()));
                        load = Declare(area, BuiltInCategory.OST_AreaLoads);
                        break;
                }
                load.loadCaseName = line.Get("case") ?? "";
                AddInstanceParameters(load, null);
            }

            void RebarLine()
            {
                var type = TypeFor<RebarBarType>("Rebar Bar", line.Get("type") ?? "Rebar Bar", BuiltInCategory.OST_Rebar);
                type.diameter = Num("diameter", type.diameter);
                var c = Points("curve");
                var r = Declare(new Rebar { typeId = type.id, positions = (int)Num("positions", 1), spacing = line.Point("spacing") ?? XYZ.Zero }, BuiltInCategory.OST_Rebar);
                for (int i = 1; i < c.Count; i++) r.centerline.Add(Line.CreateBound(c[i - 1], c[i]));
                AddInstanceParameters(r, type);
            }

            void GroupLine()
            {
                var members = line.List("members").Concat(line.Words).Select(Ref).ToList();
                if (members.Count == 0) throw line.Error("a group needs members=");
                int n = doc.elements.Values.OfType<GroupType>().Count() + 1;
                var type = doc.Add(new GroupType { name = line.Get("type") ?? line.Get("name") ?? "Group " + n, familyName = "Model Group" }, BuiltInCategory.OST_IOSModelGroups);
                var g = Declare(new Group { typeId = type.id }, BuiltInCategory.OST_IOSModelGroups);
                g.name = null;   // a group shows its type's name
                g.Gather(members);
            }

            void Pair()
            {
                var w = line.Words;
                if (w.Count != 2) throw line.Error(line.Kind + " needs two elements");
                Element a = Ref(w[0]), b = Ref(w[1]);
                if (line.Kind == "join") doc.joins.Add(JoinGeometryUtils.Key(a, b));
                else doc.cuts.Add((a.id, b.id));
            }

            void ViewLine()
            {
                bool plan = line.Kind == "viewplan";
                View v = plan ? new ViewPlan() : (View)new View3D();
                v.typeId = TypeOf(plan ? "Floor Plan" : "3D View");
                v.levelId = LevelRef("level")?.id ?? -1;   // before the view's name can shadow the level's
                Declare(v, BuiltInCategory.OST_Views);
                v.displayStyle = line.Enum("style", plan ? DisplayStyle.HLR : DisplayStyle.Shading);
                v.detailLevel = line.Enum("detail", plan ? ViewDetailLevel.Coarse : ViewDetailLevel.Medium);
                v.isTemplate = line.Flag("template");
                v.origin = line.Point("origin") ?? XYZ.Zero;
                foreach (var h in line.List("hide")) v.hidden.Add(Ref(h).id);
                foreach (var c in line.List("hidecategory")) v.hiddenCategories.Add((int)(BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), c, true));
            }
        }
    }
}
