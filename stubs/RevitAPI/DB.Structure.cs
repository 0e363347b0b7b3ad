// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.DB.Structure.
// The classes exist with Revit's names; the model file creates loads, load cases, single rebar and
// their bar types (ModelFile.cs); the rest it does not create, so they are abstract (see
// DB.Elements.cs).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3 }
    public enum MultiplanarOption { IncludeOnlyPlanarCurves = 0 }

    public class LoadBase : Element
    {
        internal string loadCaseName = "";
        public string LoadCaseName => loadCaseName;
    }
    // Values in Revit's internal units (force: kg*ft/s^2 ...), as the model file converts them.
    public class PointLoad : LoadBase
    {
        internal XYZ point = XYZ.Zero, force = XYZ.Zero, moment = XYZ.Zero;
        public XYZ Point => point;
        public XYZ ForceVector => force;
        public XYZ MomentVector => moment;
    }
    public class LineLoad : LoadBase
    {
        internal XYZ start = XYZ.Zero, end = XYZ.Zero, force1 = XYZ.Zero, force2 = XYZ.Zero, moment1 = XYZ.Zero, moment2 = XYZ.Zero;
        public XYZ StartPoint => start;
        public XYZ EndPoint => end;
        public XYZ ForceVector1 => force1;
        public XYZ ForceVector2 => force2;
        public XYZ MomentVector1 => moment1;
        public XYZ MomentVector2 => moment2;
    }
    public class AreaLoad : LoadBase
    {
        internal XYZ force1 = XYZ.Zero, force2 = XYZ.Zero, force3 = XYZ.Zero;
        internal List<XYZ> refPoints = new List<XYZ>();
        internal List<CurveLoop> loops = new List<CurveLoop>();
        public XYZ ForceVector1 => force1;
        public XYZ ForceVector2 => force2;
        public XYZ ForceVector3 => force3;
        public int NumRefPoints => refPoints.Count;
        public XYZ GetRefPoint(int index) => refPoints[index];
        public IList<CurveLoop> GetLoops() => loops.ToList();
    }
    public class LoadCase : Element { }
    public abstract class LoadCombination : Element
    {
        public abstract IList<LoadComponent> GetComponents();
    }
    public abstract class LoadComponent
    {
        public abstract ElementId LoadCaseOrCombinationId { get; }
        public abstract double Factor { get; }
    }
    public abstract class AreaReinforcement : Element
    {
        public abstract IList<ElementId> GetRebarInSystemIds();
    }
    public abstract class PathReinforcement : Element
    {
        public abstract IList<ElementId> GetRebarInSystemIds();
    }
    public abstract class FabricSheet : Element
    {
        public abstract IList<Curve> GetWireCenterlines();
    }
    // A single rebar: the centerline of the bar at position 0, and bar i moved from it by
    // i * spacing (as Revit, GetCenterlineCurves gives every position's curves at position 0 and
    // GetBarPositionTransform(i) the translation to bar i; identity for bar 0).
    public class Rebar : Element
    {
        internal int positions;
        internal XYZ spacing = XYZ.Zero;
        internal List<Curve> centerline = new List<Curve>();
        public int NumberOfBarPositions => positions;
        public bool DoesBarExistAtPosition(int barPosition) => barPosition >= 0 && barPosition < positions;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) => centerline.ToList();
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor { spacing = spacing };
        public ElementId GetShapeId() => ElementId.InvalidElementId;
    }
    public class RebarShapeDrivenAccessor
    {
        internal XYZ spacing = XYZ.Zero;
        public Transform GetBarPositionTransform(int barPositionIndex) => Transform.CreateTranslation(spacing * barPositionIndex);
    }
    public abstract class RebarInSystem : Element
    {
        public abstract int Quantity { get; }
        public abstract Transform GetBarPositionTransform(int barPositionIndex);
        public abstract IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius);
    }
    public abstract class RebarCoupler : Element
    {
        public abstract int GetCouplerQuantity();
        public abstract Transform GetCouplerPositionTransform(int couplerPositionIndex);
    }
    public class RebarBarType : ElementType
    {
        internal double diameter;
        public double BarDiameter => diameter;
    }
}
