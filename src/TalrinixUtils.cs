using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

/// <summary>
/// Helpers shared by every part: the structs that cross the native boundary and the Revit-facing
/// utilities the commands, the exporters and the dialogs call.
/// </summary>
public static partial class TalrinixUtils
{
    [StructLayout(LayoutKind.Sequential)]
    public struct VECTOR3D
    {
        public double x;
        public double y;
        public double z;

        public VECTOR3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// A point cloud point with its packed colour; 32 bytes with the padding after color.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VECTOR3DC
    {
        public double x;
        public double y;
        public double z;
        public int color;
    }

    /// <summary>
    /// An RGBA colour with each channel in 0..1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct VECTOR4D
    {
        public double x;
        public double y;
        public double z;
        public double w;

        public VECTOR4D(double x, double y, double z, double w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Packs the colour as 0xAABBGGRR, red in the low byte.
        /// </summary>
        public uint ToRGBA8()
        {
            return CreateColorRGBA8(ToByte(x), ToByte(y), ToByte(z), ToByte(w));
        }

        static byte ToByte(double channel)
        {
            return (byte)Math.Round(Math.Max(0.0, Math.Min(1.0, channel)) * 255.0);
        }
    }

    public static uint CreateColorRGBA8(byte r, byte g, byte b, byte a)
    {
        return (uint)r | ((uint)g << 8) | ((uint)b << 16) | ((uint)a << 24);
    }

    /// <summary>
    /// Every element of the document that is not an element type and has a category, views
    /// excluded. A non-empty title shows the native progress while the elements are gathered.
    /// </summary>
    public static List<Element> GetAllModelElements(Document doc, string progressTitle)
    {
        List<Element> elements = new List<Element>();
        IList<Element> candidates = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();

        bool showProgress = !string.IsNullOrEmpty(progressTitle);
        if (showProgress)
            TalrinixLibInterface.VLIBShowProgress(progressTitle);

        int lastPercent = -1;
        for (int i = 0; i < candidates.Count; i++)
        {
            Element e = candidates[i];
            if (e.Category != null && !(e is View))
                elements.Add(e);

            if (showProgress && !SetProgress(i, candidates.Count, ref lastPercent))
                break;
        }

        if (showProgress)
            TalrinixLibInterface.VLIBHideProgress();

        return elements;
    }

    /// <summary>
    /// Passes each new whole percent of i out of count to the native progress; false when the
    /// user cancelled there.
    /// </summary>
    public static bool SetProgress(int i, int count, ref int lastPercent)
    {
        int percent = count > 0 ? (int)((i + 1) * 100L / count) : 100;
        if (percent == lastPercent)
            return true;

        lastPercent = percent;
        return TalrinixLibInterface.VLIBSetProgress(percent);
    }

    /// <summary>
    /// Makes the elements selected in the Talrinix viewer the Revit selection. The native library
    /// reports a selection only when it has changed, so the user's own Revit selection stands
    /// otherwise.
    /// </summary>
    public static unsafe void UpdateTalrinixSelectionReflection(UIApplication application)
    {
        UIDocument uiDoc = application?.ActiveUIDocument;
        if (uiDoc == null)
            return;

        UInt32* ids;
        Int32 type;
        int count = TalrinixLibInterface.VLIBGetSelectionReflection(out ids, out type);
        if (count <= 0 || ids == null)
            return;

        List<ElementId> selection = new List<ElementId>();
        for (int i = 0; i < count; i++)
        {
            ElementId id = new ElementId((int)ids[i]);
            if (uiDoc.Document.GetElement(id) != null)
                selection.Add(id);
        }

        uiDoc.Selection.SetElementIds(selection);
    }

    /// <summary>
    /// One model element chosen for export, with what the export learns about it on the way. A
    /// class, so a change made through the list (visibility, object id) is kept.
    /// </summary>
    public class FILTEREDELEMENT
    {
        public Element Element;
        public ElementId LinkInstanceId;
        public TalrinixLibInterface.eComponentType ObjectClass;
        public Transform Transform;
        public int DocumentIndex;
        public bool VisibleInAtLeastOneView;
        public Level TopLevel;
        public Level BotLevel;
        public uint TalrinixObjectId;
        public uint TalrinixSceneId;
        public bool IsHiddenByActiveDesignOption;
    }

    /// <summary>
    /// A document taking part in the export, with the number of its instances added so far.
    /// </summary>
    public struct SOURCEDOCUMENT
    {
        public Document doc;
        public int refCount;
    }

    /// <summary>
    /// The host or one link instance: its document, placement and survey data.
    /// </summary>
    public struct SOURCEDOCUMENTINSTANCE
    {
        public Document doc;
        public RevitLinkInstance linkInstance;
        public string Name;
        public string RevitDocumentUniqueId;
        public uint TalrinixSceneId;
        public Transform transform;
        public XYZ SurveyPoint;
        public XYZ ProjectBasePoint;
        public double ProjectBasePointAngle;
    }

    /// <summary>
    /// One piece of element geometry to tessellate: a solid or a mesh, the other null.
    /// </summary>
    public struct kTriangleMeshInfo
    {
        public Mesh mesh;
        public Solid solid;
    }

    /// <summary>
    /// Triangles of one colour gathered from Revit meshes, sent to the open object by Export.
    /// </summary>
    public class TriangleMesh
    {
        List<VECTOR3D> vertices = new List<VECTOR3D>();
        List<uint> indices = new List<uint>();
        VECTOR4D color = new VECTOR4D(0.5, 0.5, 0.5, 1.0);
        bool isSolid = true;

        public void SetColor(VECTOR4D c)
        {
            color = c;
        }

        public VECTOR4D GetColor()
        {
            return color;
        }

        public void SetSolid(bool solid)
        {
            isSolid = solid;
        }

        public bool IsEmpty()
        {
            return indices.Count == 0;
        }

        /// <summary>
        /// Appends the mesh's vertices and its triangles, three indices each, after those held.
        /// </summary>
        public void AddTriangleMesh(Mesh mesh)
        {
            uint first = (uint)vertices.Count;
            foreach (XYZ v in mesh.Vertices)
                vertices.Add(PririRia.Utils.ConvertVector(v));
            for (int i = 0; i < mesh.NumTriangles; i++)
            {
                MeshTriangle triangle = mesh.get_Triangle(i);
                for (int k = 0; k < 3; k++)
                    indices.Add(first + triangle.get_Index(k));
            }
        }

        /// <summary>
        /// Widens zMin..zMax to take in every vertex.
        /// </summary>
        public void MergeZRange(ref double zMin, ref double zMax)
        {
            foreach (VECTOR3D v in vertices)
            {
                zMin = Math.Min(zMin, v.z);
                zMax = Math.Max(zMax, v.z);
            }
        }

        public void Export()
        {
            TalrinixLibInterface.VLIBAddTriangleMesh(vertices.Count, vertices.ToArray(), indices.Count, indices.ToArray(), color, isSolid);
        }
    }

    /// <summary>
    /// An issue as imported, or as held by its marker's parameters.
    /// </summary>
    public struct kReadIssue
    {
        public string Name;
        public int Number;
        public string Reporter;
        public string Assignee;
        public TalrinixLibInterface.eSeverity Severity;
        public TalrinixLibInterface.eIssueStatus Status;
        public string Summary;
        public string CreationDate;
        public string DueDate;
        public string UserComments;
        public string Operation;
        public string UniqueId;
        public List<TalrinixLibInterface.kUniqueId> ObjectIds;
    }

    public struct kReadOperation
    {
        public string Name;
        public List<kReadIssue> Issues;
    }

    /// <summary>
    /// An element of one document as seen through one link instance (or none); equal when all
    /// three parts are, so it serves as a dictionary key.
    /// </summary>
    public struct kObjectId : IEquatable<kObjectId>
    {
        public ElementId ElementId;
        public Document Document;
        public ElementId LinkInstanceId;

        public kObjectId(ElementId elementId, Document doc, ElementId linkInstanceId)
        {
            ElementId = elementId;
            Document = doc;
            LinkInstanceId = linkInstanceId;
        }

        public bool Equals(kObjectId other)
        {
            return ElementId.Equals(other.ElementId) && Document == other.Document && LinkInstanceId.Equals(other.LinkInstanceId);
        }

        public override bool Equals(object obj)
        {
            return obj is kObjectId && Equals((kObjectId)obj);
        }

        public override int GetHashCode()
        {
            return (ElementId.IntegerValue * 397) ^ LinkInstanceId.IntegerValue ^ (Document == null ? 0 : Document.GetHashCode());
        }
    }

    public class MECHSYS
    {
        public string Abbreviation = "", BaseEquipment = "", Name = "";
        public DuctSystemType Type;
        public double Flow, PressureLossOfCriticalPath, StaticPressure;
        public List<Element> Elements = new List<Element>();
        public ElementId Id;
        public uint UniqueId;
    }

    public class PIPESYS
    {
        public string Abbreviation = "", BaseEquipment = "", Name = "";
        public PipeSystemType Type;
        public double Flow, PressureLossOfCriticalPath, StaticPressure, FixtureUnits;
        public List<Element> Elements = new List<Element>();
        public ElementId Id;
        public uint UniqueId;
    }

    public class ELECSYS
    {
        public string Abbreviation = "", BaseEquipment = "", Name = "", LoadClassifications = "", LoadName = "", WireSizeString = "";
        public ElectricalSystemType Type;
        public CircuitType CircuitType;
        public double PressureLossOfCriticalPath, ApparentCurrent, ApparentCurrentPhaseA, ApparentCurrentPhaseB, ApparentCurrentPhaseC;
        public double ApparentLoad, ApparentLoadPhaseA, ApparentLoadPhaseB, ApparentLoadPhaseC, PowerFactor, Rating;
        public double TrueCurrent, TrueCurrentPhaseA, TrueCurrentPhaseB, TrueCurrentPhaseC;
        public double TrueLoad, TrueLoadPhaseA, TrueLoadPhaseB, TrueLoadPhaseC, Voltage, VoltageDrop;
        public bool BalancedLoad;
        public int GroundConductorsNumber, HotConductorsNumber, NeutralConductorsNumber, PolesNumber, RunsNumber;
        public PowerFactorStateType PowerFactorState;
        public WireType WireType;
        public List<Element> Elements = new List<Element>();
        public ElementId Id;
        public uint UniqueId;
    }

    public struct COLOREDLINE
    {
        public VECTOR3D Pt0;
        public VECTOR3D Pt1;
        public uint Color;
    }

    /// <summary>
    /// A curve of a line drawing other than a straight segment; the subclass says which.
    /// </summary>
    public abstract class PRIMITIVE3D
    {
        public uint Color;
    }

    public class kArc3D : PRIMITIVE3D
    {
        public VECTOR3D Center, XAxis, YAxis;
        public double Radius, StartAngle, EndAngle;
    }

    public class CIRCLE3D : PRIMITIVE3D
    {
        public VECTOR3D Center, Normal;
        public double Radius;
    }

    public class ELLIPTICALARC3D : PRIMITIVE3D
    {
        public VECTOR3D Center, XAxis, YAxis;
        public double RadiusX, RadiusY, StartAngle, EndAngle;
    }

    public class kEllipse3D : PRIMITIVE3D
    {
        public VECTOR3D Center, NormalX, NormalY;
        public double RadiusX, RadiusY;
    }

    public class NURBSPLINE3D : PRIMITIVE3D
    {
        public List<VECTOR3D> ControlPoints = new List<VECTOR3D>();
        public List<double> Weights = new List<double>();
        public int Degree;
        public bool Closed, Cyclic;
        public List<double> UniqueKnots = new List<double>();
    }

    public class HERMITESPLINE3D : PRIMITIVE3D
    {
        public List<VECTOR3D> Positions = new List<VECTOR3D>();
        public List<VECTOR3D> Tangents = new List<VECTOR3D>();
    }

    public static class GroupUtils
    {
        /// <summary>
        /// True when a member of the group is a model or detail curve.
        /// </summary>
        public static bool HasCurves(Document doc, Group group)
        {
            foreach (ElementId id in group.GetMemberIds())
            {
                if (doc.GetElement(id) is CurveElement)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The parameter's value as text (a referenced element by its name); "" when it is missing.
    /// </summary>
    public static string GetParameterString(Element e, BuiltInParameter bip)
    {
        Parameter p = e.get_Parameter(bip);
        if (p == null)
            return "";
        string value = p.StorageType == StorageType.String ? p.AsString() : p.AsValueString();
        return value ?? "";
    }

    public static double GetParameterDouble(Element e, BuiltInParameter bip)
    {
        Parameter p = e.get_Parameter(bip);
        return p != null ? p.AsDouble() : 0.0;
    }

    public static bool GetParameterBoolean(Element e, BuiltInParameter bip)
    {
        Parameter p = e.get_Parameter(bip);
        return p != null && p.AsInteger() != 0;
    }

    public static Level GetParameterElementAsLevel(Element e, BuiltInParameter bip, Document doc)
    {
        Parameter p = e.get_Parameter(bip);
        return p != null ? doc.GetElement(p.AsElementId()) as Level : null;
    }

    /// <summary>
    /// One key for a level of one document: the document index in the high 32 bits, the level id
    /// in the low 32 bits, so equal level ids of two documents stay apart.
    /// </summary>
    public static long GetElementRevitLevelId(ElementId levelId, int docIndex)
    {
        return ((long)docIndex << 32) | (uint)levelId.IntegerValue;
    }

    /// <summary>
    /// The library's id of the level, 0 when the level was not exported.
    /// </summary>
    public static uint GetElementTalrinixLevelId(ElementId levelId, int docIndex, ref Dictionary<long, uint> levelMap)
    {
        uint id;
        levelMap.TryGetValue(GetElementRevitLevelId(levelId, docIndex), out id);
        return id;
    }

    /// <summary>
    /// Issue markers are instances of the "Talrinix Issue" family.
    /// </summary>
    public static bool IsIssueElement(Element e)
    {
        FamilyInstance fi = e as FamilyInstance;
        return fi != null && fi.Symbol != null && fi.Symbol.FamilyName == "Talrinix Issue";
    }

    public static List<Element> GetAllIssues(Document doc)
    {
        List<Element> issues = new List<Element>();
        foreach (Element e in new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)))
        {
            if (IsIssueElement(e))
                issues.Add(e);
        }
        return issues;
    }

    /// <summary>
    /// An issue lives wholly in its marker (the marker's "Objects" names the model elements), so a
    /// model element holds no issue data to clear; the markers themselves are deleted by the
    /// caller.
    /// </summary>
    public static void ClearElementIssues(Element e)
    {
    }

    /// <summary>
    /// Places a marker of the symbol and writes the issue and the comma-separated ids of its model
    /// elements into the marker's parameters. Needs an open transaction.
    /// </summary>
    public static FamilyInstance CreateTalrinixIssueInstance(Document doc, FamilySymbol symbol, XYZ position, kReadIssue issue, string objectIds)
    {
        FamilyInstance marker = doc.Create.NewFamilyInstance(position, symbol, StructuralType.NonStructural);
        SetTalrinixIssueInstanceDetails(marker, issue);
        SetIssueText(marker, "Objects", objectIds);
        return marker;
    }

    /// <summary>
    /// Reads the marker's issue parameters. The marker keeps its model elements as Revit ids
    /// (GetIssueElementAssociatedObjectElementIds), so ObjectIds comes back empty.
    /// </summary>
    public static void GetTalrinixIssueInstanceDetails(Element marker, ref kReadIssue issue)
    {
        Parameter number = marker.LookupParameter("Number");
        issue.Number = number != null ? number.AsInteger() : 0;
        issue.Name = GetIssueText(marker, "Issue Name");
        issue.Reporter = GetIssueText(marker, "Reporter");
        issue.Assignee = GetIssueText(marker, "Assignee");
        issue.Severity = GetSeverity(GetIssueText(marker, "Severity"));
        issue.Status = GetIssueStatus(GetIssueText(marker, "Status"));
        issue.Summary = GetIssueText(marker, "Summary");
        issue.CreationDate = GetIssueText(marker, "Creation Date");
        issue.DueDate = GetIssueText(marker, "Due Date");
        issue.UserComments = GetIssueText(marker, "User Comments");
        issue.Operation = GetIssueText(marker, "Operation");
        issue.UniqueId = GetIssueText(marker, "Unique Id");
        issue.ObjectIds = new List<TalrinixLibInterface.kUniqueId>();
    }

    /// <summary>
    /// Writes the issue into the marker's parameters (all but its object list). Needs an open
    /// transaction.
    /// </summary>
    public static void SetTalrinixIssueInstanceDetails(Element marker, kReadIssue issue)
    {
        Parameter number = marker.LookupParameter("Number");
        if (number != null)
            number.Set(issue.Number);
        SetIssueText(marker, "Issue Name", issue.Name);
        SetIssueText(marker, "Reporter", issue.Reporter);
        SetIssueText(marker, "Assignee", issue.Assignee);
        SetIssueText(marker, "Severity", GetSeverityName(issue.Severity));
        SetIssueText(marker, "Status", GetIssueStatusName(issue.Status));
        SetIssueText(marker, "Summary", issue.Summary);
        SetIssueText(marker, "Creation Date", issue.CreationDate);
        SetIssueText(marker, "Due Date", issue.DueDate);
        SetIssueText(marker, "User Comments", issue.UserComments);
        SetIssueText(marker, "Operation", issue.Operation);
        SetIssueText(marker, "Unique Id", issue.UniqueId);
    }

    static string GetIssueText(Element marker, string name)
    {
        Parameter p = marker.LookupParameter(name);
        return p != null ? p.AsString() ?? "" : "";
    }

    static void SetIssueText(Element marker, string name, string value)
    {
        Parameter p = marker.LookupParameter(name);
        if (p != null)
            p.Set(value ?? "");
    }

    /// <summary>
    /// Appends the ids held in the marker's "Objects" ("12, 34") to the list.
    /// </summary>
    public static void GetIssueElementAssociatedObjectElementIds(Element marker, ref List<ElementId> ids)
    {
        foreach (string part in GetIssueText(marker, "Objects").Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
                ids.Add(new ElementId(id));
        }
    }

    /// <summary>
    /// Sets the marker's "Material", in a transaction of its own when none is open.
    /// </summary>
    public static void SetIssueElementMaterial(Element marker, Material material)
    {
        Transaction t = marker.Document.IsModifiable ? null : new Transaction(marker.Document, "Talrinix Issue Material");
        t?.Start();
        Parameter p = marker.LookupParameter("Material");
        if (p != null)
            p.Set(material.Id);
        t?.Commit();
    }

    /// <summary>
    /// The material of that name, created with the colour when the document has none; creating
    /// opens a transaction of its own when none is open.
    /// </summary>
    public static Material GetOrCreateMaterial(Document doc, string name, Color color)
    {
        foreach (Material m in new FilteredElementCollector(doc).OfClass(typeof(Material)))
        {
            if (m.Name == name)
                return m;
        }

        Transaction t = doc.IsModifiable ? null : new Transaction(doc, "Talrinix Issue Material");
        t?.Start();
        Material created = doc.GetElement(Material.Create(doc, name)) as Material;
        created.Color = color;
        t?.Commit();
        return created;
    }

    /// <summary>
    /// Severity and status names are the enum names, which are also the issue grid's choices.
    /// </summary>
    public static string GetSeverityName(TalrinixLibInterface.eSeverity severity)
    {
        return severity.ToString();
    }

    public static TalrinixLibInterface.eSeverity GetSeverity(string name)
    {
        TalrinixLibInterface.eSeverity severity;
        return Enum.TryParse(name, out severity) && severity < TalrinixLibInterface.eSeverity.COUNT ? severity : TalrinixLibInterface.eSeverity.None;
    }

    public static string GetIssueStatusName(TalrinixLibInterface.eIssueStatus status)
    {
        return status.ToString();
    }

    public static TalrinixLibInterface.eIssueStatus GetIssueStatus(string name)
    {
        TalrinixLibInterface.eIssueStatus status;
        return Enum.TryParse(name, out status) && status < TalrinixLibInterface.eIssueStatus.COUNT ? status : TalrinixLibInterface.eIssueStatus.New;
    }

    public static void GetAllMaterials(Document doc, ref List<Material> materials)
    {
        foreach (Material m in new FilteredElementCollector(doc).OfClass(typeof(Material)))
            materials.Add(m);
    }

    /// <summary>
    /// The material of the graphics style's category, or null.
    /// </summary>
    public static Material GetGraphicsStyleMaterial(Document doc, ElementId graphicsStyleId)
    {
        GraphicsStyle style = doc.GetElement(graphicsStyleId) as GraphicsStyle;
        return style != null && style.GraphicsStyleCategory != null ? style.GraphicsStyleCategory.Material : null;
    }

    public static Material GetMaterialFromMaterialElementId(Document doc, ElementId materialId)
    {
        return doc.GetElement(materialId) as Material;
    }

    /// <summary>
    /// Sorts the faces by their material. A material met for the first time gets the next index in
    /// all three collections (faces with no material share a null entry).
    /// </summary>
    public static void GetFacesByMaterial(Document doc, FaceArray faces, ref List<FaceArray> facesByMaterial, ref List<Material> materials, ref Dictionary<ElementId, int> materialIndex)
    {
        foreach (Face face in faces)
        {
            Material material = GetMaterialFromMaterialElementId(doc, face.MaterialElementId);
            ElementId key = material != null ? material.Id : ElementId.InvalidElementId;
            int index;
            if (!materialIndex.TryGetValue(key, out index))
            {
                index = materials.Count;
                materialIndex.Add(key, index);
                materials.Add(material);
                facesByMaterial.Add(new FaceArray());
            }
            facesByMaterial[index].Append(face);
        }
    }

    /// <summary>
    /// An instance's own transform (identity for other elements). mirrored is the family
    /// instance's flag; winding is set when the transform reflects, which reverses triangles.
    /// </summary>
    public static Transform GetElementTransform(Element e, out bool mirrored, out bool winding)
    {
        FamilyInstance fi = e as FamilyInstance;
        mirrored = fi != null && fi.Mirrored;
        Instance instance = e as Instance;
        Transform t = instance != null ? instance.GetTransform() : Transform.Identity;
        winding = t.BasisX.CrossProduct(t.BasisY).DotProduct(t.BasisZ) < 0;
        return t;
    }

    /// <summary>
    /// The unique id of the document's project information, which stays with the document.
    /// </summary>
    public static string GetDocumentUniqueId(Document doc)
    {
        return doc.ProjectInformation.UniqueId;
    }

    /// <summary>
    /// The survey point and project base point positions and the angle to true north.
    /// </summary>
    public static void GetSurveyAndProjectBasePoint(Document doc, out XYZ surveyPoint, out XYZ projectBasePoint, out double angle)
    {
        surveyPoint = BasePoint.GetSurveyPoint(doc).Position;
        projectBasePoint = BasePoint.GetProjectBasePoint(doc).Position;
        angle = doc.ActiveProjectLocation.GetProjectPosition(new XYZ(0, 0, 0)).Angle;
    }

    /// <summary>
    /// The default "{3D}" view, else the first 3D view that is not a template.
    /// </summary>
    public static View3D GetDefault3DView(Document doc)
    {
        View3D found = null;
        foreach (View3D v in new FilteredElementCollector(doc).OfClass(typeof(View3D)))
        {
            if (v.IsTemplate)
                continue;
            if (v.Name == "{3D}")
                return v;
            if (found == null)
                found = v;
        }
        return found;
    }

    /// <summary>
    /// A duplicate of the view at Fine detail, made in a transaction of its own; null when the
    /// view is already Fine or cannot be duplicated.
    /// </summary>
    public static View SetViewFineDetailLevel(Document doc, View view)
    {
        if (view.DetailLevel == ViewDetailLevel.Fine || !view.CanViewBeDuplicated(ViewDuplicateOption.Duplicate))
            return null;

        Transaction t = new Transaction(doc, "Increase current view detail");
        t.Start();
        View fine = doc.GetElement(view.Duplicate(ViewDuplicateOption.Duplicate)) as View;
        fine.DetailLevel = ViewDetailLevel.Fine;
        t.Commit();
        return fine;
    }

    /// <summary>
    /// Sends the active section box of a 3D view as six clip planes, one on each face, each
    /// direction pointing into the box (the side that stays).
    /// </summary>
    public static void ExportViewSectionBox(View view)
    {
        View3D v3 = view as View3D;
        if (v3 == null || !v3.IsSectionBoxActive)
            return;

        BoundingBoxXYZ box = v3.GetSectionBox();
        Transform t = box.Transform;
        VECTOR3D min = PririRia.Utils.ConvertVector(t.OfPoint(box.Min));
        VECTOR3D max = PririRia.Utils.ConvertVector(t.OfPoint(box.Max));
        foreach (XYZ axis in new XYZ[] { t.BasisX, t.BasisY, t.BasisZ })
        {
            TalrinixLibInterface.VLIBAddViewClipPlane(min, PririRia.Utils.ConvertVector(axis));
            TalrinixLibInterface.VLIBAddViewClipPlane(max, PririRia.Utils.ConvertVector(-axis));
        }
    }

    public static List<Element> GetSystemElements(MEPSystem system)
    {
        List<Element> elements = new List<Element>();
        foreach (Element e in system.Elements)
            elements.Add(e);
        return elements;
    }

    /// <summary>
    /// The library's system types carry Revit's names; an unnamed one (undefined) is Unknown.
    /// </summary>
    public static TalrinixLibInterface.eMechanicalSystemType GetTalrinixMechanicalSystemType(DuctSystemType type)
    {
        return SameNamed<TalrinixLibInterface.eMechanicalSystemType>(type);
    }

    public static TalrinixLibInterface.ePlumbingSystemType GetTalrinixPlumbingSystemType(PipeSystemType type)
    {
        return SameNamed<TalrinixLibInterface.ePlumbingSystemType>(type);
    }

    public static TalrinixLibInterface.eElectricalSystemType GetTalrinixElectricalSystemType(ElectricalSystemType type)
    {
        return SameNamed<TalrinixLibInterface.eElectricalSystemType>(type);
    }

    static T SameNamed<T>(Enum revitValue) where T : struct
    {
        T value;
        return Enum.TryParse(revitValue.ToString(), out value) ? value : default(T);
    }
}
