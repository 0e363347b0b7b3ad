// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.DB.Structure.
// The classes exist with Revit's names; the model file creates none of them except StructuralType.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3, Footing = 4, UnknownFraming = 5 }
    public enum MultiplanarOption { IncludeOnlyPlanarCurves = 0, IncludeAllMultiplanarCurves = 1 }

    public class LoadBase : Element
    {
        public string LoadCaseName => "";
    }
    public class PointLoad : LoadBase
    {
        public XYZ Point => XYZ.Zero;
        public XYZ ForceVector => XYZ.Zero;
        public XYZ MomentVector => XYZ.Zero;
    }
    public class LineLoad : LoadBase
    {
        public XYZ StartPoint => XYZ.Zero;
        public XYZ EndPoint => XYZ.Zero;
        public XYZ ForceVector1 => XYZ.Zero;
        public XYZ ForceVector2 => XYZ.Zero;
        public XYZ MomentVector1 => XYZ.Zero;
        public XYZ MomentVector2 => XYZ.Zero;
    }
    public class AreaLoad : LoadBase
    {
        public XYZ ForceVector1 => XYZ.Zero;
        public XYZ ForceVector2 => XYZ.Zero;
        public XYZ ForceVector3 => XYZ.Zero;
        public int NumRefPoints => 0;
        public XYZ GetRefPoint(int index) => XYZ.Zero;
        public IList<CurveLoop> GetLoops() => new List<CurveLoop>();
    }
    public class LoadCase : Element { }
    public class LoadCombination : Element
    {
        public IList<LoadComponent> GetComponents() => new List<LoadComponent>();
    }
    public class LoadComponent
    {
        public LoadComponent(ElementId loadCaseOrCombinationId, double factor) { LoadCaseOrCombinationId = loadCaseOrCombinationId; Factor = factor; }
        public ElementId LoadCaseOrCombinationId { get; set; }
        public double Factor { get; set; }
    }
    public class AnalyticalModelSurface : Element { }
    public class AreaReinforcement : Element
    {
        public IList<ElementId> GetRebarInSystemIds() => new List<ElementId>();
    }
    public class PathReinforcement : Element
    {
        public IList<ElementId> GetRebarInSystemIds() => new List<ElementId>();
    }
    public class FabricSheet : Element
    {
        public IList<Curve> GetWireCenterlines() => new List<Curve>();
    }
    public class Rebar : Element
    {
        public int NumberOfBarPositions => 0;
        public bool DoesBarExistAtPosition(int barPosition) => false;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) => new List<Curve>();
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor();
        public ElementId GetShapeId() => ElementId.InvalidElementId;
    }
    public class RebarShapeDrivenAccessor
    {
        public Transform GetBarPositionTransform(int barPositionIndex) => Transform.Identity;
    }
    public class RebarInSystem : Element
    {
        public int Quantity => 0;
        public Transform GetBarPositionTransform(int barPositionIndex) => Transform.Identity;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius) => new List<Curve>();
    }
    public class RebarCoupler : Element
    {
        public int GetCouplerQuantity() => 0;
        public Transform GetCouplerPositionTransform(int couplerPositionIndex) => Transform.Identity;
    }
    public class RebarBarType : ElementType
    {
        public double BarDiameter => 0;
    }
}
