// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.DB.Mechanical,
// .Electrical and .Plumbing. The classes exist with Revit's names and neutral values; the model
// file creates none of them.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { UndefinedSystemType = 0, SupplyAir = 1, ReturnAir = 2, ExhaustAir = 3, OtherAir = 4, Fitting = 28, Global = 29 }
    public class MechanicalSystem : MEPSystem
    {
        public DuctSystemType SystemType => DuctSystemType.UndefinedSystemType;
        public double GetFlow() => 0;
        public double GetStaticPressure() => 0;
    }
    public class Duct : MEPCurve { }
    public class FlexDuct : MEPCurve { }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType
    {
        UndefinedSystemType = 0, SupplyHydronic = 7, ReturnHydronic = 8, Sanitary = 16, Vent = 17, DomesticHotWater = 19, DomesticColdWater = 20,
        OtherPipe = 22, FireProtectWet = 23, FireProtectDry = 24, FireProtectPreaction = 25, FireProtectOther = 26, Fitting = 28, Global = 29,
    }
    public class PipingSystem : MEPSystem
    {
        public PipeSystemType SystemType => PipeSystemType.UndefinedSystemType;
        public double GetFixtureUnits() => 0;
        public double GetFlow() => 0;
        public double GetStaticPressure() => 0;
    }
    public class Pipe : MEPCurve { }
    public class FlexPipe : MEPCurve { }
    public class PipeInsulation : InsulationLiningBase { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType { UndefinedSystemType = 0, Data = 5, PowerCircuit = 6, Telephone = 9, Security = 10, FireAlarm = 11, NurseCall = 12, Controls = 13, Communication = 14, PowerBalanced = 30, PowerUnBalanced = 31 }
    public enum CircuitType { Circuit = 0, Spare = 1, Space = 2 }
    public enum PowerFactorStateType { LagPF = 0, LeadPF = 1 }
    public class WireType : ElementType { }
    public class ElectricalSystem : MEPSystem
    {
        public double ApparentCurrent => 0;
        public double ApparentCurrentPhaseA => 0;
        public double ApparentCurrentPhaseB => 0;
        public double ApparentCurrentPhaseC => 0;
        public double ApparentLoad => 0;
        public double ApparentLoadPhaseA => 0;
        public double ApparentLoadPhaseB => 0;
        public double ApparentLoadPhaseC => 0;
        public bool BalancedLoad => false;
        public CircuitType CircuitType => CircuitType.Circuit;
        public int GroundConductorsNumber => 0;
        public int HotConductorsNumber => 0;
        public string LoadClassifications => "";
        public string LoadName => "";
        public int NeutralConductorsNumber => 0;
        public int PolesNumber => 0;
        public double PowerFactor => 0;
        public PowerFactorStateType PowerFactorState => PowerFactorStateType.LagPF;
        public double Rating => 0;
        public int RunsNumber => 0;
        public ElectricalSystemType SystemType => ElectricalSystemType.UndefinedSystemType;
        public double TrueCurrent => 0;
        public double TrueCurrentPhaseA => 0;
        public double TrueCurrentPhaseB => 0;
        public double TrueCurrentPhaseC => 0;
        public double TrueLoad => 0;
        public double TrueLoadPhaseA => 0;
        public double TrueLoadPhaseB => 0;
        public double TrueLoadPhaseC => 0;
        public double Voltage => 0;
        public double VoltageDrop => 0;
        public string WireSizeString => "";
        public WireType WireType => null;
    }
    public class Wire : MEPCurve
    {
        public ElectricalSystem MEPSystem => null;
        public int NumberOfVertices => 0;
        public XYZ GetVertex(int index) => XYZ.Zero;
        public IList<ElementId> GetMEPSystems() => new List<ElementId>();
    }
}
