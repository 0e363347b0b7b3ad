/*
 * Helpers for a Revit export path. They turn a transform's basis into a Z rotation angle, resolve
 * an element's bottom and top levels, measure a solid's vertical extent, and build an
 * area-weighted normal for a host object. They also classify materials and pick core and surface
 * materials, then map those materials to exported ids. GetElementLevels falls back on
 * GetElementLevelId, and GetHostNormal relies on GetFaceArrayFromReferences.
 * GetTalrinixMaterialIdFromRevitElement calls GetElementMaterials, which falls back on
 * GetBuiltInCategoryMaterial and GetElementMaterialFromParameters. The only state that outlives a
 * call is the caller's material map, which grows as materials are exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using static TalrinixLibInterface;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;

namespace PririRia
{
    public partial class Utils
    {

        /// <summary>
        /// Normalizes an angle in radians into [0, 2π), can mirror it, and can convert it to
        /// degrees with near-integer snapping. Worked example: -π/2 becomes 3π/2, and with reversal
        /// π/2, which is 90 in degrees. Only one full turn is ever added, so the result lands in
        /// range for inputs no lower than -2π, such as Atan2 output.
        /// </summary>
        public static double GetTransformZRotation(double zRotation, bool bReverseDirection, bool bInDegrees, bool bDegreesSnapping)
        {
            if (zRotation < 0.0) zRotation = (2.0 * Math.PI) + zRotation;
            // Mirroring happens after the wrap, so an input of 0 becomes exactly 2π here; the next
            // check then folds it back to 0.
            if (bReverseDirection) zRotation = (2.0 * Math.PI) - zRotation;
            // Angles within 1e-5 radians of either end of the circle collapse to 0, so a rotation
            // that is a hair short of a full turn reports 0 rather than about 6.28318.
            if (zRotation < 0.00001 || zRotation > (2 * Math.PI - 0.00001)) zRotation = 0.0;
            if (bInDegrees == true)
            {
                // Snapping is applied only in degree mode; radian results keep their exact value
                // apart from the fold to 0 above.
                zRotation *= 180.0/Math.PI;
                if (bDegreesSnapping == true)
                {
                    // df is the fractional part of the degree value. Worked example: 89.999995 has
                    // df 0.999995, which is above 0.99999, so it rounds up to 90; 45.000004 has df
                    // 0.000004 and drops to 45; 45.5 is left as is.
                    double df = zRotation - Math.Floor(zRotation);
                    if (df < 0.00001) zRotation = Math.Floor(zRotation);
                    else if (df > 0.99999) zRotation = Math.Ceiling(zRotation);
                }
            }
            return zRotation;
        }

        /// <summary>
        /// Reads the Z rotation from the transform's X and Y basis vectors and passes it to the
        /// overload above for wrapping, mirroring and conversion.
        /// </summary>
        public static double GetTransformZRotation(Transform T, bool bReverseDirection, bool bInDegrees, bool bDegreesSnapping)
        {
            // For a rotation of θ about Z, BasisX is (cosθ, sinθ, 0) and BasisY is (-sinθ, cosθ,
            // 0), so this Atan2 yields -θ. Worked example: a 90° rotation gives Atan2(-1, 0) =
            // -π/2, which is 270 in degrees without reversal and 90 with it.
            return GetTransformZRotation(Math.Atan2(T.BasisY.X, T.BasisX.X), bReverseDirection, bInDegrees, bDegreesSnapping);
        }

        /// <summary>
        /// Tries four sources in order and returns the first valid id: the element's LevelId, its
        /// LEVEL_PARAM parameter, an MEP curve's reference level, and a family instance hosted
        /// directly on a Level. If none of them gives a valid id, InvalidElementId is returned.
        /// </summary>
        public static ElementId GetElementLevelId(Element e)
        {
            if (e.LevelId != ElementId.InvalidElementId) return e.LevelId;
            Parameter pl = e.get_Parameter(BuiltInParameter.LEVEL_PARAM);
            if (pl != null)
            {
                ElementId levelId = pl.AsElementId();
                if (levelId != ElementId.InvalidElementId) return levelId;
            }
            MEPCurve mec = e as MEPCurve;
            // The nested null test keeps ReferenceLevel from being read when the element is not an
            // MEP curve.
            if (mec != null) if (mec.ReferenceLevel != null)
            {
                ElementId levelId = mec.ReferenceLevel.Id;
                if (levelId != ElementId.InvalidElementId) return levelId;
            }
            FamilyInstance fi = e as FamilyInstance;
            if (fi != null)
            {
                // Only a host that is itself a Level counts; instances hosted on walls, floors and
                // the like fall through to the invalid result.
                Level lv = fi.Host as Level;
                if (lv != null)
                {
                    ElementId levelId = lv.Id;
                    if (levelId != ElementId.InvalidElementId) return levelId;
                }
            }
            return ElementId.InvalidElementId;
        }

        /// <summary>
        /// Fills fe.BotLevel and fe.TopLevel in place, which is why fe is passed by ref. Columns
        /// and walls read their base and top constraint parameters. All other classes, and columns
        /// or walls that still lack a level, use the single level from GetElementLevelId for both
        /// ends.
        /// </summary>
        public static void GetElementLevels(ref TalrinixUtils.FILTEREDELEMENT fe)
        {
            Element e = fe.Element;
            Document doc = e.Document;
            if (doc == null) return;
            // The column and wall tests look only at fe.ObjectClass, not at the Revit category, so
            // the classification done by the caller decides which parameters are read.
            bool bIsColumn = (fe.ObjectClass == eComponentType.Column) || (fe.ObjectClass == eComponentType.FoundationColumn) || (fe.ObjectClass == eComponentType.StructuralColumn);
            bool bIsWall = (fe.ObjectClass == eComponentType.Wall) || (fe.ObjectClass == eComponentType.CurtainWall) || (fe.ObjectClass == eComponentType.FoundationWall) || (fe.ObjectClass == eComponentType.StructuralCurtainWall) || (fe.ObjectClass == eComponentType.StructuralWall);
            if (bIsColumn == true)
            {
                fe.BotLevel = TalrinixUtils.GetParameterElementAsLevel(e, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, doc);
                fe.TopLevel = TalrinixUtils.GetParameterElementAsLevel(e, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, doc);
            }
            else if (bIsWall == true)
            {
                fe.BotLevel = TalrinixUtils.GetParameterElementAsLevel(e, BuiltInParameter.WALL_BASE_CONSTRAINT, doc);
                // For walls the top comes from WALL_HEIGHT_TYPE, the wall's top constraint, paired
                // with WALL_BASE_CONSTRAINT as the bottom.
                fe.TopLevel = TalrinixUtils.GetParameterElementAsLevel(e, BuiltInParameter.WALL_HEIGHT_TYPE, doc);
            }
            // When only one end resolves, it is copied to the other, so a wall with a base level
            // and an unconnected top gets the same level for both.
            if (bIsColumn || bIsWall)
            {
                if (fe.TopLevel != null && fe.BotLevel == null) fe.BotLevel = fe.TopLevel;
                if (fe.TopLevel == null && fe.BotLevel != null) fe.TopLevel = fe.BotLevel;
            }
            // This runs when either end is still null. If it finds a Level, both ends are
            // overwritten with that one level, so the pair is never left half set once this lookup
            // succeeds.
            if (fe.BotLevel == null || fe.TopLevel == null)
            {
                ElementId ei = GetElementLevelId(fe.Element);
                if (ei != ElementId.InvalidElementId)
                {
                    Element el = doc.GetElement(ei);
                    if (el != null)
                    {
                        // The id from GetElementLevelId may point at a non-Level element, and such
                        // an element is ignored here.
                        Level lv = el as Level;
                        if (lv != null)
                        {
                            fe.BotLevel = lv;
                            fe.TopLevel = lv;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the vertical extent of a solid, taken from the tessellated points of every face
        /// edge, or -1 when the solid yields no points at all. Worked example: a box with faces
        /// from z=2 to z=5 returns 3. Edges shared by two faces are visited twice, which does not
        /// change a min/max.
        /// </summary>
        public static double GetSolidZRange(Solid solid)
        {
            // bFirst lets the first point seed both zMin and zMax, so the starting zeros never
            // leak into the range.
            bool bFirst = true;
            double zMax = 0.0, zMin = 0.0;
            foreach (Face f in solid.Faces)
            {
                foreach (CurveLoop cv in f.GetEdgesAsCurveLoops())
                {
                    foreach (Curve cu in cv)
                    {
                        // Tessellation includes interior points on curved edges, so arcs that
                        // bulge above or below their end points still count toward the range.
                        IList<XYZ> tp = cu.Tessellate();
                        for (int v = 0; v < tp.Count; v++)
                        {
                            if (!bFirst)
                            {
                                zMin = Math.Min(zMin, tp[v].Z);
                                zMax = Math.Max(zMax, tp[v].Z);
                            }
                            else
                            {
                                zMax = zMin = tp[v].Z;
                                bFirst = false;
                            }
                        }
                    }
                }
            }
            // -1 marks a solid with no points, such as one with zero faces. It cannot be confused
            // with a real extent, which is never negative.
            if (bFirst == true) return -1.0;
            return zMax - zMin;
        }

        /// <summary>
        /// Averages the normals of the host's exterior side faces, or of its top faces, weighting
        /// each by face area, then applies the transform. The result falls back to +Z when the
        /// document is missing or the weighted sum has zero length.
        /// </summary>
        public static TalrinixUtils.VECTOR3D GetHostNormal(HostObject host, bool bUseSideFaces, Transform transform)
        {
            Document doc = host.Document;
            if (doc == null) return new TalrinixUtils.VECTOR3D(0,0,1);
            // HostObjectUtils returns references, not faces, so they are resolved into Face
            // objects in fa by the helper below.
            IList<Reference> ir = (bUseSideFaces) ? HostObjectUtils.GetSideFaces(host, ShellLayerType.Exterior) : HostObjectUtils.GetTopFaces(host);
            FaceArray fa = new FaceArray();
            GetFaceArrayFromReferences(ir, doc, ref fa);
            // Each face's normal is sampled at parameter (0.5, 0.5), so on curved faces one sample
            // stands for the whole face.
            UV uv = new UV(0.5, 0.5);
            XYZ vec = new XYZ(0.0, 0.0, 0.0);
            foreach (Face f in fa)
            {
                XYZ v = f.ComputeNormal(uv);
                // Area weighting lets large faces dominate. Worked example: areas 10 and 30 with
                // normals (0,0,1) and (0.6,0,0.8) sum to (18,0,34), which normalizes to roughly
                // (0.47,0,0.88).
                v = v * f.Area;
                // Downward normals are flipped so that faces on opposite sides of a thin host add
                // up instead of cancelling; horizontal normals with Z exactly 0 are left
                // unchanged.
                if (v.Z < 0.0) v = -v;
                vec += v;
            }
            XYZ normal = new XYZ(0.0, 0.0, 1.0);
            if (vec.GetLength() > 0.0) normal = vec.Normalize();
            // OfVector applies only the rotation part of the transform, so any translation in it
            // does not move the normal. The identity check skips that work when the transform
            // changes nothing.
            if (!transform.IsIdentity) normal = transform.OfVector(normal);
            return ConvertVector(normal);
        }

        /// <summary>
        /// Resolves each face reference through its owning element and appends the resulting Face
        /// to the caller's array. References whose element or geometry cannot be found, or whose
        /// geometry is not a Face, are skipped. The return value counts only the faces appended on
        /// this call.
        /// </summary>
        public static int GetFaceArrayFromReferences(IList<Reference> FaceReferenceList, Document rvtDoc, ref FaceArray faceArray)
        {
            int num = 0;
            foreach (Reference cr in FaceReferenceList)
            {
                Element el = rvtDoc.GetElement(cr);
                if (el != null)
                {
                    GeometryObject go = el.GetGeometryObjectFromReference(cr);
                    if (go != null)
                    {
                        Face f = go as Face;
                        if (f != null)
                        {
                            faceArray.Append(f);
                            num++;
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Reports the element's Yes/No parameter named "Structural" in the Structural group. The
        /// first matching parameter decides, and an element without one counts as structural.
        /// </summary>
        public static bool IsStructural(Element Elm)
        {
            bool result = true;
            ParameterSetIterator parameterSetIterator = Elm.Parameters.ForwardIterator();
            while (parameterSetIterator.MoveNext())
            {
                Parameter p = (Parameter)parameterSetIterator.Current;
                // All three checks must hold, so a parameter with the same name but a different
                // group or type is ignored.
                if (p.Definition.ParameterGroup == BuiltInParameterGroup.PG_STRUCTURAL && p.Definition.Name.ToString() == "Structural" && p.Definition.ParameterType == ParameterType.YesNo)
                {
                    result = (p.AsInteger() != 0);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Classifies a material in three stages and returns at the first hit. First comes the
        /// structural asset class, then a thermal asset of type gas or liquid, then keyword
        /// matching on the material class, the material category and finally the name. Unknown is
        /// returned if none of them matches.
        /// </summary>
        public static eMaterialType GetMaterialType(Material m)
        {
            ElementId assetId = m.StructuralAssetId;
            if (assetId != ElementId.InvalidElementId && m.Document != null)
            {
                PropertySetElement ps = (m.Document.GetElement(assetId) as PropertySetElement);
                if (ps != null)
                {
                    StructuralAsset sa = ps.GetStructuralAsset();
                    if (sa != null)
                    {
                        switch (sa.StructuralAssetClass)
                        {
                            case StructuralAssetClass.Concrete:
                                return eMaterialType.Concrete;
                            case StructuralAssetClass.Metal:
                                eMaterialType eMatType = eMaterialType.Metal;
                                // Metal assets are refined by their subclass text; any failure
                                // while reading it, such as an exception from ToLower, leaves the
                                // plain Metal result.
                                try
                                {
                                    string subClass = sa.SubClass.ToLower();
                                    if (subClass.Contains("steel") == true) eMatType = eMaterialType.Steel;
                                    else if (subClass.Contains("aluminum") == true) eMatType = eMaterialType.Aluminum;
                                }
                                catch { }
                                return eMatType;
                            case StructuralAssetClass.Wood:
                                return eMaterialType.Wood;
                            case StructuralAssetClass.Plastic:
                                return eMaterialType.Plastic;
                            case StructuralAssetClass.Gas:
                                return eMaterialType.Gas;
                            case StructuralAssetClass.Liquid:
                                return eMaterialType.Liquid;
                        }
                    }
                }
            }
            // The thermal asset is consulted only when the structural asset is missing or has a
            // class that is not handled above, and only its gas and liquid types decide the
            // result.
            assetId = m.ThermalAssetId;
            if (assetId != ElementId.InvalidElementId && m.Document != null)
            {
                PropertySetElement ps = (m.Document.GetElement(assetId) as PropertySetElement);
                if (ps != null)
                {
                    ThermalAsset ta = ps.GetThermalAsset();
                    if (ta != null)
                    {
                        switch (ta.ThermalMaterialType)
                        {
                            case ThermalMaterialType.Gas:
                                return eMaterialType.Gas;
                            case ThermalMaterialType.Liquid:
                                return eMaterialType.Liquid;
                        }
                    }
                }
            }
            // Pass 0 searches MaterialClass, pass 1 MaterialCategory and pass 2 the name, so a
            // match in the class text wins over anything in the name. Empty strings are skipped.
            for (int i = 0; i < 3; i++)
            {
                string smatname;
                if (i == 0) smatname = m.MaterialClass.ToLower();
                else if (i == 1) smatname = m.MaterialCategory.ToLower();
                else smatname = m.Name.ToLower();
                if (smatname.Length > 0)
                {
                    // Tokens are checked in text order, and within a token the rules below are
                    // tried top to bottom. Worked example: "wood_oak-floor" splits into wood, oak
                    // and floor, and the first token returns Wood.
                    string[] toks = smatname.Split(',',' ','_','-','#');
                    foreach (string stok in toks)
                    {
                        // Substring tests make rule order decisive: "sandstone" hits the stone
                        // rule before the sand rule and returns Stone, and "fiberglass" returns
                        // Glass before any other rule is reached.
                        if (stok.Contains("glass") || stok.Contains("mirror") || stok.Contains("perlite")) return eMaterialType.Glass;
                        if (stok.Contains("concrete") || stok.Contains("cmu")) return eMaterialType.Concrete;
                        if (stok.Contains("metal") || stok.Contains("zinc") || stok.Contains("copper") || stok.Contains("titanium") || stok.Contains("iron") || stok.Contains("silver") || stok.Contains("lead") || stok.Contains("bronze") || stok.Contains("brass") || stok.Contains("magnesium") || stok.Contains("nickel") || stok.Contains("palladium") || stok.Contains("gold")) return eMaterialType.Metal;
                        // Steel and aluminum are only reached when no earlier rule matched the
                        // token; a token such as "steel" contains none of the metal keywords, so
                        // it lands here.
                        if (stok.Contains("steel")) return eMaterialType.Steel;
                        if (stok.Contains("aluminum")) return eMaterialType.Aluminum;
                        if (stok.Contains("wood") || stok.Contains("bamboo") || stok.Contains("birch") || stok.Contains("cherry") || stok.Contains("douglas") || stok.Contains("jarrah") || stok.Contains("lumber") || stok.Contains("lauan") || stok.Contains("mahogany") || stok.Contains("meranti") || stok.Contains("maple") || stok.Contains("fiberboard") || stok.Contains("fibreboard") || stok.Contains("oak") || stok.Contains("particleboard") || stok.Contains("pine") || stok.Contains("plywood") || stok.Contains("softwood") || stok.Contains("spruce") || stok.Contains("teak") || stok.Contains("ash") || stok.Contains("walnut") || stok.Contains("cork") || stok.Contains("poplar")) return eMaterialType.Wood;
                        if (stok.Contains("plastic") || stok.Contains("polycarbonate") || stok.Contains("polyethylene") || stok.Contains("polyisocyanate") || stok.Contains("polypropylene") || stok.Contains("polytetrafluoroethylene") || stok.Contains("polyurethane") || stok.Contains("polystyrene") || stok.Contains("vinyl") || stok.Contains("acrylic") || stok.Contains("pvc")) return eMaterialType.Plastic;
                        if (stok.Contains("rubber")) return eMaterialType.Rubber;
                        if (stok.Contains("brick") || stok.Contains("stone") || stok.Contains("fieldstone") || stok.Contains("granite") || stok.Contains("marble") || stok.Contains("porcelain") || stok.Contains("travertine")) return eMaterialType.Stone;
                        if (stok.Contains("tile")) return eMaterialType.Tile;
                        if (stok.Contains("fabric") || stok.Contains("nylon") || stok.Contains("canvas") || stok.Contains("carpet") || stok.Contains("linen")) return eMaterialType.Fabric;
                        if (stok.Contains("resin") || stok.Contains("epoxy")) return eMaterialType.ResinAndEpoxy;
                        if (stok.Contains("soil")) return eMaterialType.Soil;
                        if (stok.Contains("asphalt")) return eMaterialType.Asphalt;
                        if (stok.Contains("gravel")) return eMaterialType.Gravel;
                        if (stok.Contains("sand")) return eMaterialType.Sand;
                        if (stok.Contains("laminate")) return eMaterialType.Laminate;
                        if (stok.Contains("paper")) return eMaterialType.Paper;
                        if (stok.Contains("plaster")) return eMaterialType.Plaster;
                        if (stok.Contains("stucco")) return eMaterialType.Stucco;
                    }
                }
            }
            return eMaterialType.Unknown;
        }

        /// <summary>
        /// Returns the default material of the given built-in category in the document, or null if
        /// the category or its material cannot be obtained. Any exception during the lookup is
        /// swallowed, so callers only ever see a material or null.
        /// </summary>
        public static Material GetBuiltInCategoryMaterial(Document rvtDoc, BuiltInCategory category)
        {
            try
            {
                Categories cs = rvtDoc.Settings.Categories;
                if (cs != null)
                {
                    Category c = cs.get_Item(category);
                    if (c != null) return c.Material;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Finds a core and a surface material for an element through a cascade, and each later
        /// stage runs only while Core is still null. The stages are: rebar bar type material;
        /// compound structure layers of walls, floors, ceilings and roofs; the family instance's
        /// structural material; the element's category material; and material parameters on the
        /// family symbol, then on the instance. Both outputs start null and stay null if every
        /// stage fails.
        /// </summary>
        public static void GetElementMaterials(Element element, out Material Core, out Material Surface)
        {
            Core = null;
            Surface = null;
            Document d = element.Document;
            if (d == null) return;
            if (Core == null)
            {
                // Rebar bar types take their material from REBAR_ELEM_MATERIAL_PARAM and use it
                // for both core and surface.
                Autodesk.Revit.DB.Structure.RebarBarType rt = element as Autodesk.Revit.DB.Structure.RebarBarType;
                if (rt != null)
                {
                    Parameter pm = rt.get_Parameter(BuiltInParameter.REBAR_ELEM_MATERIAL_PARAM);
                    if (pm != null)
                    {
                        ElementId ei = pm.AsElementId();
                        if (ei != null)
                        {
                            Material m = d.GetElement(ei) as Material;
                            if (m != null)
                            {
                                Core = m;
                                Surface = m;
                            }
                        }
                    }
                }
            }
            CompoundStructure compoundStructure = null;
            // These three categories hold the layer subcategories of the host kind found below.
            // Their materials are fallbacks when a structure or finish layer has no material of
            // its own.
            BuiltInCategory buildingLayerCategory_Core = BuiltInCategory.INVALID;
            BuiltInCategory buildingLayerCategory_Finish1 = BuiltInCategory.INVALID;
            BuiltInCategory buildingLayerCategory_Finish2 = BuiltInCategory.INVALID;
            if (compoundStructure == null)
            {
                Wall wall = element as Wall;
                if (wall != null)
                {
                    WallType wt = wall.WallType;
                    if (wt != null)
                    {
                        compoundStructure = wt.GetCompoundStructure();
                        if (compoundStructure != null)
                        {
                            buildingLayerCategory_Core = BuiltInCategory.OST_WallsStructure;
                            buildingLayerCategory_Finish1 = BuiltInCategory.OST_WallsFinish1;
                            buildingLayerCategory_Finish2 = BuiltInCategory.OST_WallsFinish2;
                        }
                    }
                }
            }
            if (compoundStructure == null)
            {
                Floor floor = element as Floor;
                if (floor != null)
                {
                    FloorType ft = floor.FloorType;
                    if (ft != null)
                    {
                        compoundStructure = ft.GetCompoundStructure();
                        if (compoundStructure != null)
                        {
                            buildingLayerCategory_Core = BuiltInCategory.OST_FloorsStructure;
                            buildingLayerCategory_Finish1 = BuiltInCategory.OST_FloorsFinish1;
                            buildingLayerCategory_Finish2 = BuiltInCategory.OST_FloorsFinish2;
                        }
                    }
                }
            }
            if (compoundStructure == null)
            {
                Ceiling ceiling = element as Ceiling;
                if (ceiling != null)
                {
                    ElementId ei = ceiling.GetTypeId();
                    if (ei != ElementId.InvalidElementId)
                    {
                        CeilingType ct = d.GetElement(ei) as CeilingType;
                        if (ct != null)
                        {
                            compoundStructure = ct.GetCompoundStructure();
                            if (compoundStructure != null)
                            {
                                buildingLayerCategory_Core = BuiltInCategory.OST_CeilingsStructure;
                                buildingLayerCategory_Finish1 = BuiltInCategory.OST_CeilingsFinish1;
                                buildingLayerCategory_Finish2 = BuiltInCategory.OST_CeilingsFinish2;
                            }
                        }
                    }
                }
            }
            if (compoundStructure == null)
            {
                RoofBase roof = element as RoofBase;
                if (roof != null)
                {
                    RoofType rt = roof.RoofType;
                    if (rt != null)
                    {
                        compoundStructure = rt.GetCompoundStructure();
                        if (compoundStructure != null)
                        {
                            buildingLayerCategory_Core = BuiltInCategory.OST_RoofsStructure;
                            buildingLayerCategory_Finish1 = BuiltInCategory.OST_RoofsFinish1;
                            buildingLayerCategory_Finish2 = BuiltInCategory.OST_RoofsFinish2;
                        }
                    }
                }
            }
            // For layered hosts, Core comes from the structural material index if one is set.
            // Otherwise it comes from the first Structure-function layer with a material, or that
            // layer subcategory's material, and finally from the element's own category material.
            if (compoundStructure != null)
            {
                IList<CompoundStructureLayer> csLayers = compoundStructure.GetLayers();
                if (csLayers.Count > 0)
                {
                    if (compoundStructure.StructuralMaterialIndex >= 0)
                    {
                        ElementId ei = compoundStructure.GetMaterialId(compoundStructure.StructuralMaterialIndex);
                        Core = d.GetElement(ei) as Material;
                    }
                    if (Core == null)
                    {
                        for (int i = 0; i < csLayers.Count; i++)
                        {
                            CompoundStructureLayer csl = csLayers[i];
                            if (csl.Function == MaterialFunctionAssignment.Structure)
                            {
                                Core = d.GetElement(csl.MaterialId) as Material;
                                if (Core == null) if (d.Settings.Categories.get_Item(buildingLayerCategory_Core) != null) Core = d.Settings.Categories.get_Item(buildingLayerCategory_Core).Material;
                                if (Core != null) break;
                            }
                        }
                    }
                    if (Core == null) Core = Utils.GetBuiltInCategoryMaterial(d, (BuiltInCategory)element.Category.Id.IntegerValue);
                    // Surface is chosen only once a core exists. A Finish1 layer ends the search
                    // and replaces any earlier Finish2 choice. Without one, the last Finish2 layer
                    // wins, because Finish2 does not stop the loop.
                    if (Core != null)
                    {
                        foreach (CompoundStructureLayer csl in csLayers)
                        {
                            if (csl.Function == MaterialFunctionAssignment.Finish1)
                            {
                                Surface = d.GetElement(csl.MaterialId) as Material;
                                if (Surface != null) break;
                                Category cy = d.Settings.Categories.get_Item(buildingLayerCategory_Finish1);
                                if (cy != null) Surface = cy.Material;
                                break;
                            }
                            else if (csl.Function == MaterialFunctionAssignment.Finish2)
                            {
                                Surface = d.GetElement(csl.MaterialId) as Material;
                                if (Surface == null)
                                {
                                    Category cy = d.Settings.Categories.get_Item(buildingLayerCategory_Finish2);
                                    if (cy != null) Surface = cy.Material;
                                }
                            }
                        }
                        if (Surface == null)
                        {
                            // Failing a finish layer, the layer at the exterior core boundary is
                            // used, or the interior one when there is no exterior boundary. A
                            // negative index means no such layer exists.
                            int csli = compoundStructure.GetCoreBoundaryLayerIndex(ShellLayerType.Exterior);
                            if (csli < 0) csli = compoundStructure.GetCoreBoundaryLayerIndex(ShellLayerType.Interior);
                            if (csli >= 0)
                            {
                                ElementId ei = compoundStructure.GetMaterialId(csli);
                                if (ei != null && ei != ElementId.InvalidElementId) Surface = d.GetElement(ei) as Material;
                            }
                        }
                        // When no surface could be found, the core material stands in for it, so
                        // layered hosts never return a core without a surface.
                        if (Surface == null) Surface = Core;
                    }
                }
            }
            if (Core == null)
            {
                FamilyInstance fam = element as FamilyInstance;
                if (fam != null)
                {
                    Material m = d.GetElement(fam.StructuralMaterialId) as Material;
                    if (m != null)
                    {
                        Core = m;
                        Surface = m;
                    }
                }
            }
            // The category material is tried before the family parameters, so a family instance
            // whose category has a material never reaches the parameter stages.
            if (Core == null && element.Category != null)
            {
                BuiltInCategory bic = (BuiltInCategory)element.Category.Id.IntegerValue;
                Material m = GetBuiltInCategoryMaterial(d, bic);
                if (m != null)
                {
                    Core = m;
                    Surface = m;
                }
            }
            if (Core == null)
            {
                FamilyInstance fam = element as FamilyInstance;
                if (fam != null)
                {
                    FamilySymbol fs = fam.Symbol;
                    if (fs != null)
                    {
                        // Symbol (type) parameters are searched before instance parameters, so a
                        // material set on the family type takes priority.
                        Material m = GetElementMaterialFromParameters(fs, fam);
                        if (m != null)
                        {
                            Core = m;
                            Surface = m;
                        }
                    }
                }
            }
            if (Core == null)
            {
                FamilyInstance fam = element as FamilyInstance;
                if (fam != null)
                {
                    Material m = GetElementMaterialFromParameters(element, fam);
                    if (m != null)
                    {
                        Core = m;
                        Surface = m;
                    }
                }
            }
            // Guarantees that a lone material is reported as Core, never only as Surface.
            if (Core == null && Surface != null)
            {
                Core = Surface;
                Surface = null;
            }
        }

        /// <summary>
        /// Maps an element's core and surface materials to exported ids and leaves 0 for a material
        /// that could not be found. The map is keyed by material UniqueId and caches each
        /// ExportMaterial result. When core and surface are the same material, the surface lookup
        /// hits the entry the core step just added, so each material is exported at most once per
        /// map.
        /// </summary>
        public static void GetTalrinixMaterialIdFromRevitElement(Element element, ref Dictionary<string, uint> RevitToTalrinixMaterialMap, out uint CoreMaterial, out uint SurfaceMaterial)
        {
            SurfaceMaterial = 0;
            CoreMaterial = 0;
            if (element.Document == null) return;
            Material cm = null, sm = null;
            GetElementMaterials(element, out cm, out sm);
            if (cm != null)
            {
                bool bAlreadyExported = false;
                // TryGetValue writes 0 to CoreMaterial on a miss, and the export below then
                // replaces that value.
                if (cm.UniqueId.Length > 0) bAlreadyExported = RevitToTalrinixMaterialMap.TryGetValue(cm.UniqueId, out CoreMaterial);
                if (!bAlreadyExported)
                {
                    CoreMaterial = ExportMaterial(cm);
                    RevitToTalrinixMaterialMap.Add(cm.UniqueId, CoreMaterial);
                }
            }
            if (sm != null)
            {
                bool bAlreadyExported = false;
                if (sm.UniqueId.Length > 0) bAlreadyExported = RevitToTalrinixMaterialMap.TryGetValue(sm.UniqueId, out SurfaceMaterial);
                if (!bAlreadyExported)
                {
                    SurfaceMaterial = ExportMaterial(sm);
                    RevitToTalrinixMaterialMap.Add(sm.UniqueId, SurfaceMaterial);
                }
            }
        }

        /// <summary>
        /// Returns the first material found among the element's material parameters, or null. Pass
        /// 0 looks only at parameters in the Materials group and pass 1 at every parameter. Pass 1
        /// adds the same hits again, but since only the first entry is returned, the passes simply
        /// put Materials-group parameters first.
        /// </summary>
        public static Material GetElementMaterialFromParameters(Element element, FamilyInstance fi)
        {
            List<Material> materials = new List<Material>();
            for (int j = 0; j < 2; j++)
            {
                foreach (Parameter p in element.Parameters)
                {
                    Definition pd = p.Definition;
                    if (j != 0 || pd.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS)
                    {
                        // Only parameters that store an ElementId and have the Material type are
                        // considered; other element-id parameters are ignored.
                        if (p.StorageType == StorageType.ElementId && pd.ParameterType == ParameterType.Material)
                        {
                            Material m = null;
                            ElementId ei = p.AsElementId();
                            // An id of -1 is InvalidElementId, meaning the parameter is set to
                            // follow the category. The material then comes from the instance's
                            // category, even when element is the family symbol.
                            if (-1 == ei.IntegerValue)
                            {
                                if (fi.Category != null) m = fi.Category.Material;
                            }
                            else if (element.Document != null) m = element.Document.GetElement(ei) as Material;
                            if (m != null)
                            {
                                materials.Add(m);
                            }
                        }
                    }
                }
            }
            return (materials.Count > 0) ? materials[0] : null;
        }
    }
}
