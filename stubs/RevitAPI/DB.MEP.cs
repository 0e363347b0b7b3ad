// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.DB.Mechanical,
// .Electrical and .Plumbing. The classes exist with Revit's names; the model file creates none of
// them, so they are abstract (see DB.Elements.cs).
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>
    /// This enum is empty, unlike Revit's, which names the duct system kinds, so only a cast value
    /// such as the default 0 exists.
    /// </summary>
    public enum DuctSystemType { }
    public abstract class MechanicalSystem : MEPSystem
    {
        public abstract DuctSystemType SystemType { get; }
        public abstract double GetFlow();
        public abstract double GetStaticPressure();
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    /// <summary>
    /// This enum is empty, unlike Revit's, which names the piping system kinds.
    /// </summary>
    public enum PipeSystemType { }
    public abstract class PipingSystem : MEPSystem
    {
        public abstract PipeSystemType SystemType { get; }
        public abstract double GetFixtureUnits();
        public abstract double GetFlow();
        public abstract double GetStaticPressure();
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    /// <summary>
    /// This enum and the next two are empty, unlike Revit's, which name their members.
    /// </summary>
    public enum ElectricalSystemType { }
    public enum CircuitType { }
    public enum PowerFactorStateType { }
    public class WireType : ElementType { }
    public abstract class ElectricalSystem : MEPSystem
    {
        public abstract double ApparentCurrent { get; }
        public abstract double ApparentCurrentPhaseA { get; }
        public abstract double ApparentCurrentPhaseB { get; }
        public abstract double ApparentCurrentPhaseC { get; }
        public abstract double ApparentLoad { get; }
        public abstract double ApparentLoadPhaseA { get; }
        public abstract double ApparentLoadPhaseB { get; }
        public abstract double ApparentLoadPhaseC { get; }
        public abstract bool BalancedLoad { get; }
        public abstract CircuitType CircuitType { get; }
        public abstract int GroundConductorsNumber { get; }
        public abstract int HotConductorsNumber { get; }
        public abstract string LoadClassifications { get; }
        public abstract string LoadName { get; }
        public abstract int NeutralConductorsNumber { get; }
        public abstract int PolesNumber { get; }
        public abstract double PowerFactor { get; }
        public abstract PowerFactorStateType PowerFactorState { get; }
        public abstract double Rating { get; }
        public abstract int RunsNumber { get; }
        public abstract ElectricalSystemType SystemType { get; }
        public abstract double TrueCurrent { get; }
        public abstract double TrueCurrentPhaseA { get; }
        public abstract double TrueCurrentPhaseB { get; }
        public abstract double TrueCurrentPhaseC { get; }
        public abstract double TrueLoad { get; }
        public abstract double TrueLoadPhaseA { get; }
        public abstract double TrueLoadPhaseB { get; }
        public abstract double TrueLoadPhaseC { get; }
        public abstract double Voltage { get; }
        public abstract double VoltageDrop { get; }
        public abstract string WireSizeString { get; }
        public abstract WireType WireType { get; }
    }
    public abstract class Wire : MEPCurve
    {
        public abstract ElectricalSystem MEPSystem { get; }
        public abstract int NumberOfVertices { get; }
        public abstract XYZ GetVertex(int index);
        public abstract IList<ElementId> GetMEPSystems();
    }
}
