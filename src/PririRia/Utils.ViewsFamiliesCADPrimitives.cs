using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using static TalrinixUtils;

namespace PririRia
{
    public partial class Utils
    {
        /// <summary>
        /// The automatic tessellation detail, on the same percent scale as the chosen levels
        /// (50 = 0.5 ... 800 = 8.0): 100 is Revit's own default triangulation.
        /// </summary>
        public static int autoTessellateDetail = 100;

        static bool UnitMapInitialized = false;

        static readonly Dictionary<int, TalrinixLibInterface.eUnitType> RevitToTalrinixUnitMap = new Dictionary<int, TalrinixLibInterface.eUnitType>();

        static readonly Dictionary<int, TalrinixLibInterface.eComponentType> RevitCategoryToTalrinixObjectSubClassMap = new Dictionary<int, TalrinixLibInterface.eComponentType>();

        /// <summary>
        /// A view to export, with the elements visible in it (indices into the element list) and,
        /// for a plan, its view range.
        /// </summary>
        public class VIEWEX
        {
            public View v;
            public string Title;
            public bool WasCreatedByPlugin;
            public List<int> VisibleElements = new List<int>();
            public Level TopLevel;
            public Level BotLevel;
            public double TopLevelOffset;
            public double BotLevelOffset;
            HashSet<int> hiddenCategoryIds = new HashSet<int>();

            public void Create(View view, bool wasCreatedByPlugin, string title)
            {
                v = view;
                WasCreatedByPlugin = wasCreatedByPlugin;
                Title = title;
            }

            /// <summary>
            /// Notes the categories hidden in the view, for elements of linked documents, which the
            /// view's own element query cannot reach. Worksets need no note: host elements get
            /// Revit's workset visibility from that query and linked ones follow their link
            /// instance.
            /// </summary>
            public void CreateCategoriesHashMap(Categories categories, ref List<Workset> worksets)
            {
                hiddenCategoryIds.Clear();
                foreach (Category c in categories)
                {
                    if (IsHiddenCategory(c, v))
                        hiddenCategoryIds.Add(c.Id.IntegerValue);
                }
            }

            /// <summary>
            /// Lists the elements shown in the view and marks them visible. Host elements are those
            /// Revit shows in the view; an element of a link counts when its link instance is shown,
            /// its category is not hidden and, in a plan, its height meets the view range.
            /// View-specific elements count only when the settings export them. False when the user
            /// cancels.
            /// </summary>
            public bool GetAllVisibleElements(int viewIndex, int viewCount, ref List<FILTEREDELEMENT> ElementList, ref Dictionary<kObjectId, int> ObjectIdMap, ref AppSettings settings)
            {
                TalrinixLibInterface.VLIBShowProgress(viewCount == 1 ? "Finding visible elements" : "Finding visible elements in view " + (viewIndex + 1) + "/" + viewCount);
                ICollection<ElementId> shown = new FilteredElementCollector(v.Document, v.Id).WhereElementIsNotElementType().ToElementIds();
                HashSet<int> visible = new HashSet<int>();
                foreach (ElementId id in shown)
                {
                    int index;
                    if (ObjectIdMap.TryGetValue(new kObjectId(id, v.Document, ElementId.InvalidElementId), out index))
                        visible.Add(index);
                }

                HashSet<ElementId> shownIds = new HashSet<ElementId>(shown);
                Options opt = new Options();
                int lastPercent = -1;
                VisibleElements.Clear();
                for (int i = 0; i < ElementList.Count; i++)
                {
                    if (!SetProgress(i, ElementList.Count, ref lastPercent))
                        return false;

                    FILTEREDELEMENT fe = ElementList[i];
                    bool isVisible = fe.LinkInstanceId == ElementId.InvalidElementId ? visible.Contains(i)
                        : shownIds.Contains(fe.LinkInstanceId) && (fe.Element.Category == null || !hiddenCategoryIds.Contains(fe.Element.Category.Id.IntegerValue)) && IsInViewRange(opt, fe);
                    if (isVisible && (settings.exportViewSpecificElements || !fe.Element.ViewSpecific))
                    {
                        VisibleElements.Add(i);
                        fe.VisibleInAtLeastOneView = true;
                    }
                }
                return true;
            }

            bool IsInViewRange(Options opt, FILTEREDELEMENT fe)
            {
                double zMin, zMax;
                if (!(v is ViewPlan) || !GetElementZRange(opt, fe.Element, out zMin, out zMax, fe.Transform))
                    return true;
                return (BotLevel == null || zMax >= BotLevel.ProjectElevation + BotLevelOffset)
                    && (TopLevel == null || zMin <= TopLevel.ProjectElevation + TopLevelOffset);
            }

            /// <summary>
            /// A view of the analytical model alone: model categories hidden, analytical ones shown.
            /// </summary>
            public bool IsAnalytic()
            {
                return v.AreModelCategoriesHidden && !v.AreAnalyticalModelCategoriesHidden;
            }
        }

        /// <summary>
        /// Imported elements to be made into one Revit group of this name.
        /// </summary>
        public class TempGroup
        {
            public string name;
            public ICollection<ElementId> elementIds = new List<ElementId>();
        }

        /// <summary>
        /// One bar of rebar: its diameter and its centreline as points.
        /// </summary>
        public class kRebarBar
        {
            public double Diameter;
            public List<VECTOR3D> Curve;
        }

        /// <summary>
        /// Writes one parameter's value into the open object: a number in its display unit (as
        /// GetTalrinixUnitType names it), an integer, a referenced element by its name, or text.
        /// </summary>
        public static void AddInstanceParameter(Document doc, uint parameterId, Parameter p)
        {
            switch (p.StorageType)
            {
                case StorageType.Double:
                    TalrinixLibInterface.eUnitType unit = GetTalrinixUnitType(p);
                    double value = p.AsDouble();
                    if (unit != TalrinixLibInterface.eUnitType.Double)
                        value = UnitUtils.ConvertFromInternalUnits(value, p.GetUnitTypeId());
                    TalrinixLibInterface.VLIBAddParameterDouble(parameterId, value, unit);
                    break;
                case StorageType.Integer:
                    TalrinixLibInterface.VLIBAddParameterInteger(parameterId, p.AsInteger());
                    break;
                case StorageType.ElementId:
                    Element referenced = doc.GetElement(p.AsElementId());
                    TalrinixLibInterface.VLIBAddParameterText(parameterId, referenced != null ? referenced.Name : "");
                    break;
                default:
                    TalrinixLibInterface.VLIBAddParameterText(parameterId, p.AsString() ?? "");
                    break;
            }
        }

        /// <summary>
        /// Ties the open object to the family of its element type. Each type becomes a library
        /// family once (named as GetElementName names it, with the type's parameters when asked);
        /// later elements of the type reuse it. The type's OmniClass code, if any, goes on the
        /// object.
        /// </summary>
        public static void ExportElementFamily(Element element, bool exportFamilyParameters, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            Element type = element.Document.GetElement(element.GetTypeId());
            if (type == null)
                return;

            uint familyId;
            if (!RevitToTalrinixFamilyMap.TryGetValue(type.UniqueId, out familyId))
            {
                string familyName, instanceName;
                GetElementName(element, out familyName, out instanceName);
                List<uint> parameterIds = new List<uint>();
                List<Parameter> parameters = new List<Parameter>();
                if (exportFamilyParameters)
                    ExportElementFamilyParameters(element, ref parameterIds, ref parameters, ref RevitToTalrinixParameterMap);

                familyId = TalrinixLibInterface.VLIBBeginFamily(familyName);
                for (int i = 0; i < parameterIds.Count; i++)
                    AddInstanceParameter(element.Document, parameterIds[i], parameters[i]);
                TalrinixLibInterface.VLIBEndFamily();
                RevitToTalrinixFamilyMap.Add(type.UniqueId, familyId);
            }
            TalrinixLibInterface.VLIBSetFamily(familyId);

            string omniClassNumber = GetParameterString(type, BuiltInParameter.OMNICLASS_CODE);
            if (omniClassNumber.Length > 0)
                TalrinixLibInterface.VLIBSetOnmiClass(GetParameterString(type, BuiltInParameter.OMNICLASS_DESCRIPTION), omniClassNumber);
        }

        /// <summary>
        /// The 3D view "Talrinix Issues" for the markers that have no model elements: found by name,
        /// or made (in the caller's transaction) with every model category hidden but the issue
        /// family's.
        /// </summary>
        public static View3D GetTalrinixIssueView(Document doc, Family issueFamily)
        {
            foreach (View3D v in new FilteredElementCollector(doc).OfClass(typeof(View3D)))
            {
                if (!v.IsTemplate && v.Name == "Talrinix Issues")
                    return v;
            }
            foreach (ViewFamilyType type in new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)))
            {
                if (type.ViewFamily != ViewFamily.ThreeDimensional)
                    continue;
                View3D view = View3D.CreateIsometric(doc, type.Id);
                view.Name = "Talrinix Issues";
                foreach (Category c in doc.Settings.Categories)
                {
                    if (c.CategoryType == CategoryType.Model && c.Id != issueFamily.FamilyCategory.Id && view.CanCategoryBeHidden(c.Id))
                        view.SetCategoryHidden(c.Id, true);
                }
                return view;
            }
            return null;
        }

        /// <summary>
        /// Collects the curves of the element's geometry, nested instances included, placed by the
        /// transform. False when the element has no geometry.
        /// </summary>
        public static bool GetCADPrimitives(Document doc, Options opt, Element element, ref List<COLOREDLINE> lines, ref List<PRIMITIVE3D> primitives, Transform transform)
        {
            GeometryElement geometry = element.get_Geometry(opt);
            if (geometry == null)
                return false;
            AddGeometryPrimitives(doc, geometry, transform, ref lines, ref primitives);
            return true;
        }

        /// <summary>
        /// Collects the model and detail curves that are members of the group.
        /// </summary>
        public static void GetGroupModelLinePrimitives(Document doc, Options opt, Group group, ref List<COLOREDLINE> lines, ref List<PRIMITIVE3D> primitives, Transform transform)
        {
            foreach (ElementId id in group.GetMemberIds())
            {
                CurveElement curveElement = doc.GetElement(id) as CurveElement;
                if (curveElement != null)
                    AddCurvePrimitive(curveElement.GeometryCurve.CreateTransformed(transform), GetLineColor(doc, curveElement.LineStyle.Id), ref lines, ref primitives);
            }
        }

        static void AddGeometryPrimitives(Document doc, GeometryElement geometry, Transform transform, ref List<COLOREDLINE> lines, ref List<PRIMITIVE3D> primitives)
        {
            foreach (GeometryObject o in geometry)
            {
                GeometryInstance instance = o as GeometryInstance;
                if (instance != null)
                {
                    AddGeometryPrimitives(doc, instance.GetInstanceGeometry(), transform, ref lines, ref primitives);
                    continue;
                }

                uint color = GetLineColor(doc, o.GraphicsStyleId);
                PolyLine polyLine = o as PolyLine;
                if (polyLine != null)
                {
                    IList<XYZ> points = polyLine.GetCoordinates();
                    for (int i = 0; i + 1 < points.Count; i++)
                        lines.Add(ColoredLine(transform.OfPoint(points[i]), transform.OfPoint(points[i + 1]), color));
                }
                Curve curve = o as Curve;
                if (curve != null)
                    AddCurvePrimitive(curve.CreateTransformed(transform), color, ref lines, ref primitives);
            }
        }

        /// <summary>
        /// Arcs, ellipses and splines keep their exact form; lines and any other curve become
        /// straight segments through their tessellation.
        /// </summary>
        static void AddCurvePrimitive(Curve curve, uint color, ref List<COLOREDLINE> lines, ref List<PRIMITIVE3D> primitives)
        {
            Arc arc = curve as Arc;
            Ellipse ellipse = curve as Ellipse;
            NurbSpline nurbs = curve as NurbSpline;
            HermiteSpline hermite = curve as HermiteSpline;
            if (arc != null && !arc.IsBound)
                primitives.Add(new CIRCLE3D { Center = ConvertVector(arc.Center), Normal = ConvertVector(arc.Normal), Radius = arc.Radius, Color = color });
            else if (arc != null)
                primitives.Add(new kArc3D { Center = ConvertVector(arc.Center), XAxis = ConvertVector(arc.XDirection), YAxis = ConvertVector(arc.YDirection), Radius = arc.Radius, StartAngle = arc.GetEndParameter(0), EndAngle = arc.GetEndParameter(1), Color = color });
            else if (ellipse != null && !ellipse.IsBound)
                primitives.Add(new kEllipse3D { Center = ConvertVector(ellipse.Center), NormalX = ConvertVector(ellipse.XDirection), NormalY = ConvertVector(ellipse.YDirection), RadiusX = ellipse.RadiusX, RadiusY = ellipse.RadiusY, Color = color });
            else if (ellipse != null)
                primitives.Add(new ELLIPTICALARC3D { Center = ConvertVector(ellipse.Center), XAxis = ConvertVector(ellipse.XDirection), YAxis = ConvertVector(ellipse.YDirection), RadiusX = ellipse.RadiusX, RadiusY = ellipse.RadiusY, StartAngle = ellipse.GetEndParameter(0), EndAngle = ellipse.GetEndParameter(1), Color = color });
            else if (nurbs != null)
            {
                NURBSPLINE3D spline = new NURBSPLINE3D { Degree = nurbs.Degree, Closed = nurbs.isClosed, Cyclic = nurbs.IsCyclic, Color = color };
                foreach (XYZ p in nurbs.CtrlPoints)
                    spline.ControlPoints.Add(ConvertVector(p));
                for (int i = 0; i < nurbs.Weights.Size; i++)
                    spline.Weights.Add(nurbs.Weights[i]);
                for (int i = 0; i < nurbs.Knots.Size; i++)
                {
                    if (spline.UniqueKnots.Count == 0 || spline.UniqueKnots[spline.UniqueKnots.Count - 1] != nurbs.Knots[i])
                        spline.UniqueKnots.Add(nurbs.Knots[i]);
                }
                primitives.Add(spline);
            }
            else if (hermite != null)
            {
                HERMITESPLINE3D spline = new HERMITESPLINE3D { Color = color };
                foreach (XYZ p in hermite.ControlPoints)
                    spline.Positions.Add(ConvertVector(p));
                foreach (XYZ t in hermite.Tangents)
                    spline.Tangents.Add(ConvertVector(t));
                primitives.Add(spline);
            }
            else
            {
                IList<XYZ> points = curve.Tessellate();
                for (int i = 0; i + 1 < points.Count; i++)
                    lines.Add(ColoredLine(points[i], points[i + 1], color));
            }
        }

        static COLOREDLINE ColoredLine(XYZ p0, XYZ p1, uint color)
        {
            COLOREDLINE line;
            line.Pt0 = ConvertVector(p0);
            line.Pt1 = ConvertVector(p1);
            line.Color = color;
            return line;
        }

        /// <summary>
        /// The line colour of the graphics style's category, opaque; black when there is none.
        /// </summary>
        static uint GetLineColor(Document doc, ElementId graphicsStyleId)
        {
            GraphicsStyle style = doc.GetElement(graphicsStyleId) as GraphicsStyle;
            Color c = style != null && style.GraphicsStyleCategory != null ? style.GraphicsStyleCategory.LineColor : null;
            return c != null && c.IsValid ? CreateColorRGBA8(c.Red, c.Green, c.Blue, 255) : CreateColorRGBA8(0, 0, 0, 255);
        }
    }
}
