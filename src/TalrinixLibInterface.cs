/*
 * Declares the managed half of a native interop boundary: byte- and Int16-backed enums, the
 * 24-byte kUniqueId struct, and static extern entry points bound by DllImport to the one library
 * named by TALRINIX_LIB_NAME. Export code gets uint handles from Create and Begin calls and passes
 * them back into Set and container calls, while Begin/End pairs bracket each component, drawing,
 * load, view or material whose Set calls carry no handle. Import code opens a file with
 * VLIBBeginImport, reads components, families and operations by Int32 index, and ends with
 * VLIBEndImport. Enum values and struct fields cross by number and position, so their order is
 * part of the binary contract.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The class has no fields and every method is an extern, so all behaviour lives in the native
/// library. A change here can only alter declarations, and each must keep its method name,
/// parameter order, parameter widths and calling convention in step with the matching native
/// export. Otherwise the call either fails at lookup or passes arguments that the native side reads
/// wrongly.
/// </summary>
public static class TalrinixLibInterface
{
    /// <summary>
    /// DllImport needs a compile-time constant, so every declaration shares this one name. The
    /// runtime loads the library on the first call that needs it, not when the class loads. If the
    /// file cannot be found, that call throws DllNotFoundException. A declaration whose entry point
    /// is absent throws EntryPointNotFoundException the first time it is called.
    /// </summary>
    private const string TALRINIX_LIB_NAME = "TalrinixRevit2018Lib2.2.0.1352.dll";

    /// <summary>
    /// Byte-backed, so each value crosses into native code as a single byte. With implicit
    /// numbering a member's value is its position, so Unknown is 0, GridSystem is 135 and COUNT is
    /// 140. Inserting or removing a member anywhere before the end renumbers everything after it. A
    /// value sent by VLIBSetComponentType or read back by VLIBGetImportedComponentType would then
    /// name a different type on each side.
    /// </summary>
    public enum eComponentType : byte
    {
        Unknown = 0,
        Unsupported,
        GeneralObject,
        GridLine,
        PointCloud,
        Floor,
        FloorEdge,
        StructuralFloor,
        Ramp,
        FoundationFloor,
        Foundation,
        Ceiling,
        Beam,
        StructuralBeam,
        Brace,
        Truss,
        Framing,
        Joist,
        Girder,
        Stiffner,
        Roof,
        Purlin,
        Skylight,
        Gutter,
        Column,
        StructuralColumn,
        FoundationColumn,
        Wall,
        StructuralWall,
        FoundationWall,
        CurtainWall,
        StructuralCurtainWall,
        Window,
        Mullion,
        Panel,
        Fascia,
        Cornice,
        Glazing,
        Rebar,
        PathRebar,
        AreaRebar,
        Tendon,
        Fabric,
        PointLoad,
        LineLoad,
        AreaLoad,
        CADDrawing,
        CADObject,
        CADFile,
        Tributary,
        AnalyticMass,
        Span,
        ArchitecturalObject,
        Stair,
        Railing,
        Vegetation,
        Door,
        FurnitureObject,
        Casework,
        PlumbingObject,
        PlumbingFixture,
        Pipe,
        PipeFitting,
        PipeInsulation,
        Sprinkler,
        Sewer,
        ElectricalObject,
        ElectricalFixture,
        Light,
        LightingFixture,
        CableTray,
        Wire,
        Switch,
        FireAlarm,
        DataDevice,
        CommunicationDevice,
        SecurityDevice,
        Conduit,
        MechanicalObject,
        Duct,
        DuctFitting,
        DuctInsulation,
        SpecialtyEquipment,
        Fixture,
        Connector,
        TopographyObject,
        Road,
        Parking,
        BuildingPad,
        Room,
        Area,
        BooleanRegionAdded,
        BooleanRegionRemoved,
        PointToPointDimension,
        OneToManyDimension,
        LineStripDimension,
        ClearanceDimension,
        AreaDimension,
        AngleDimension,
        SpotSlopeMarkup3D,
        LineMarkup3D,
        SpotTagMarkup3D,
        SpotElevationMarkup3D,
        SpotCoordinateMarkup3D,
        RevisionCloudMarkup3D,
        BoxMarkup3D,
        TextMarkup3D,
        LineMarkup2D,
        RectangleMarkup2D,
        CircleMarkup2D,
        ArrowMarkup2D,
        TextMarkup2D,
        CalloutMarkup2D,
        LineStripMarkup2D,
        PolygonMarkup2D,
        FabricationPart,
        FabricationPartInsulation,
        Massing,
        GroupedRebar,
        Coupler,
        Bolt,
        Anchor,
        Plate,
        DuctLining,
        Hanger,
        BridgeBearing,
        BridgeGirder,
        BridgeFoundation,
        BridgeDeck,
        BridgeArch,
        BridgeCable,
        BridgeTower,
        BridgePier,
        BridgeAbutment,
        PipeFittingInsulation,
        GridSystem,
        /// <summary>
        /// COUNT_VERSION_247 takes the next implicit value, 136, and ModelLines is set equal to it,
        /// so the two names are the same number. A switch with case labels for both would not
        /// compile, because C# rejects duplicate case values.
        /// </summary>
        COUNT_VERSION_247,
        ModelLines = COUNT_VERSION_247,
        /// <summary>
        /// Numbering resumes from the alias: COUNT_VERSION_314 is 137, VolumeDimension repeats it,
        /// and CountDimension is 138. The same pattern then gives COUNT_VERSION_327 and Marker the
        /// value 139.
        /// </summary>
        COUNT_VERSION_314,
        VolumeDimension = COUNT_VERSION_314,
        CountDimension,
        COUNT_VERSION_327,
        Marker = COUNT_VERSION_327,
        /// <summary>
        /// COUNT is 140, one past the highest value, so it can bound a loop or size a table indexed
        /// by type. Because three values carry two names each, counting declared names gives more
        /// than COUNT.
        /// </summary>
        COUNT
    }

    /// <summary>
    /// Byte-backed with implicit values, from Generic at 0 through Bridges at 26, with COUNT at 27.
    /// VLIBGetComponentTypeCategory returns one of these for an eComponentType.
    /// VLIBGetComponentCategory and VLIBGetComponentCategoryName convert between these values and
    /// text. Every value therefore has to keep the same numbering the native side uses.
    /// </summary>
    public enum eComponentCategory : byte
    {
        Generic = 0,
        Grids,
        FloorSystems,
        GeneralFraming,
        Roofs,
        Columns,
        Walls,
        FacadeAndWindows,
        Reinforcement,
        Loads,
        External,
        Annotations2D,
        Annotations3D,
        Dimensions,
        Analytic,
        GeneralArchitectural,
        Doors,
        Furniture,
        PlumbingSystems,
        ElectricalSystems,
        MechanicalSystems,
        Topography,
        PointClouds,
        Spaces,
        Results,
        Tendons,
        Bridges,
        COUNT
    }

    /// <summary>
    /// One of the two arguments to VLIBCreateNamedResourceUniqueId, the other being a name. Values
    /// run from Geometry at 0 to TakeoffCategory at 22, with COUNT at 23.
    /// </summary>
    public enum eResourceType : byte
    {
        Geometry = 0,
        Parameter,
        Filter,
        Family,
        Issue,
        Operation,
        Document,
        Material,
        System,
        User,
        Workset,
        Scene,
        Level,
        View,
        SolidGeometry,
        UserGroup,
        LoadCase,
        LoadCombination,
        Rule,
        RuleSet,
        Report,
        ReportSet,
        TakeoffCategory,
        COUNT
    }

    /// <summary>
    /// VLIBGetUnitDataType returns one of these for a given eUnitType. Values run from None at 0 to
    /// Transform at 10. Only three kinds, Text, Double and Integer, have a matching
    /// VLIBAddParameter declaration; Vector3D or Transform, for example, have none.
    /// </summary>
    public enum eDataType : byte
    {
        None = 0,
        Integer,
        Double,
        Boolean,
        Text,
        Vector2D,
        Vector3D,
        Pointer,
        Color,
        UniqueId,
        Transform,
        COUNT
    }

    /// <summary>
    /// Its only use in this class is as the last argument of VLIBStickySettingsRead. SI is 0,
    /// Imperial 1 and Custom 2.
    /// </summary>
    public enum eUnitMode : byte
    {
        SI = 0,
        Imperial,
        Custom,
        COUNT
    }

    /// <summary>
    /// Backed by Int16 rather than byte because it has far more than 256 members. Every member,
    /// including each UnusedX placeholder, takes the next consecutive number. That fixes where each
    /// unit family starts: None is 0, Meters is 1, the last distance placeholder is 20, Meters2 is
    /// 21 and Meters3 is 42. Adding a member in the middle, rather than renaming an Unused slot,
    /// shifts every later unit. That would change values passed to VLIBCreateParameter,
    /// VLIBAddParameterDouble and VLIBSetOptions.
    /// </summary>
    public enum eUnitType: Int16
    {
        None = 0,
        Meters,
        Feet,
        Inches,
        Centimeters,
        Millimeters,
        Micrometers,
        Yards,
        Decimeter,
        Kilometers,
        Miles,
        StationingMeters,
        StationingFeet,
        USSurveyFeet,
        /// <summary>
        /// USSurveyFeet is 13, so UnusedDistance3 through UnusedDistance9 take 14 to 20 and the
        /// area family starts at 21. The series starts at 3, not 0; only a placeholder's position
        /// affects the numbers.
        /// </summary>
        UnusedDistance3,
        UnusedDistance4,
        UnusedDistance5,
        UnusedDistance6,
        UnusedDistance7,
        UnusedDistance8,
        UnusedDistance9,

        /// <summary>
        /// Area family: Meters2 is 21 and Miles2 is 31. Ten placeholders then take 32 to 41.
        /// </summary>
        Meters2,
        Feet2,
        Inches2,
        Centimeters2,
        Millimeters2,
        Micrometers2,
        Yards2,
        Acres,
        Hectares,
        Kilometers2,
        Miles2,
        UnusedArea0,
        UnusedArea1,
        UnusedArea2,
        UnusedArea3,
        UnusedArea4,
        UnusedArea5,
        UnusedArea6,
        UnusedArea7,
        UnusedArea8,
        UnusedArea9,

        /// <summary>
        /// Volume family: Meters3 is 42 and USGallons is 50. Ten placeholders take 51 to 60, so
        /// KiloNewtons, the first force unit, is 61.
        /// </summary>
        Meters3,
        Feet3,
        Inches3,
        Centimeters3,
        Millimeters3,
        Micrometers3,
        Yards3,
        Liters,
        USGallons,
        UnusedVolume0,
        UnusedVolume1,
        UnusedVolume2,
        UnusedVolume3,
        UnusedVolume4,
        UnusedVolume5,
        UnusedVolume6,
        UnusedVolume7,
        UnusedVolume8,
        UnusedVolume9,

        /// <summary>
        /// The force family has eleven placeholders, UnusedForce0 to UnusedForce10, one more than
        /// most families. USTonForce is 71, the placeholders fill 72 to 82, and Degrees lands on
        /// 83.
        /// </summary>
        KiloNewtons,
        TonneForce,
        KiloPoundForce,
        KilogramForce,
        PoundForce,
        Newtons,
        OunceForce,
        GramForce,
        MegaNewtons,
        Decanewtons,
        USTonForce,
        UnusedForce0,
        UnusedForce1,
        UnusedForce2,
        UnusedForce3,
        UnusedForce4,
        UnusedForce5,
        UnusedForce6,
        UnusedForce7,
        UnusedForce8,
        UnusedForce9,
        UnusedForce10,

        Degrees,
        Radians,
        Gradians,
        UnusedAngle0,
        UnusedAngle1,
        UnusedAngle2,
        UnusedAngle3,
        UnusedAngle4,
        UnusedAngle5,
        UnusedAngle6,
        UnusedAngle7,
        UnusedAngle8,
        UnusedAngle9,

        Kiloton,
        Tonne,
        KiloPound,
        Kilogram,
        Pound,
        Ounce,
        Gram,
        Milligram,
        USTon,
        UnusedMass0,
        UnusedMass1,
        UnusedMass2,
        UnusedMass3,
        UnusedMass4,
        UnusedMass5,
        UnusedMass6,
        UnusedMass7,
        UnusedMass8,
        UnusedMass9,

        /// <summary>
        /// The thermal expansion placeholders run straight into Celsius with no blank line between
        /// the families. The temperature units therefore follow on in the same consecutive run, and
        /// anything inserted here shifts them too.
        /// </summary>
        InverseCelsius,
        InverseFahrenheit,
        MicrometersPerMeterCelsius,
        MicroinchesPerInchFahrenheit,
        UnusedThermalExpansion0,
        UnusedThermalExpansion1,
        UnusedThermalExpansion2,
        UnusedThermalExpansion3,
        UnusedThermalExpansion4,
        UnusedThermalExpansion5,
        UnusedThermalExpansion6,
        UnusedThermalExpansion7,
        UnusedThermalExpansion8,
        UnusedThermalExpansion9,
        Celsius,
        Fahrenheit,
        Kelvin,
        Rankine,
        UnusedTemperature0,
        UnusedTemperature1,
        UnusedTemperature2,
        UnusedTemperature3,
        UnusedTemperature4,
        UnusedTemperature5,
        UnusedTemperature6,
        UnusedTemperature7,
        UnusedTemperature8,
        UnusedTemperature9,

        MetersPerKilonewton,
        FeetPerKip,
        UnusedForceScale0,
        UnusedForceScale1,
        UnusedForceScale2,
        UnusedForceScale3,
        UnusedForceScale4,
        UnusedForceScale5,
        UnusedForceScale6,
        UnusedForceScale7,
        UnusedForceScale8,
        UnusedForceScale9,

        Pascals,
        KilogramForcePerMeter2,
        PoundsForcePerInch2,
        Bar,
        Atmospheres,
        KipPerInch2,
        KipPerFoot2,
        PoundsForcePerFoot2,
        KiloPascals,
        KiloNewtonsPerMeter2,
        MegaPascals,
        NewtonsPerMillimeter2,
        MegaNewtonsPerMeter2,
        KiloNewtonsPerCentimeter2,
        TonneForcePerMeter2,
        InchesOfMercury,
        MillimetersOfMercury,
        DecanewtonsPerMeter2,
        KiloNewtonsPerMillimeter2,
        InchesOfWater,
        FeetOfWater,
        UnusedPressure0,
        UnusedPressure1,
        UnusedPressure2,
        UnusedPressure3,
        UnusedPressure4,
        UnusedPressure5,
        UnusedPressure6,
        UnusedPressure7,
        UnusedPressure8,
        UnusedPressure9,

        Days,
        Hours,
        Minutes,
        Seconds,
        Milliseconds,
        UnusedTime0,
        UnusedTime1,
        UnusedTime2,
        UnusedTime3,
        UnusedTime4,
        UnusedTime5,
        UnusedTime6,
        UnusedTime7,
        UnusedTime8,
        UnusedTime9,

        Percent,
        PerMille,
        UnusedPercent0,
        UnusedPercent1,
        UnusedPercent2,
        UnusedPercent3,
        UnusedPercent4,
        UnusedPercent5,
        UnusedPercent6,
        UnusedPercent7,
        UnusedPercent8,
        UnusedPercent9,

        Ampere,
        Kiloampere,
        Milliampere,
        UnusedCurrent0,
        UnusedCurrent1,
        UnusedCurrent2,
        UnusedCurrent3,
        UnusedCurrent4,
        UnusedCurrent5,
        UnusedCurrent6,
        UnusedCurrent7,
        UnusedCurrent8,
        UnusedCurrent9,

        Volt,
        Kilovolt,
        Millivolt,
        UnusedVoltage0,
        UnusedVoltage1,
        UnusedVoltage2,
        UnusedVoltage3,
        UnusedVoltage4,
        UnusedVoltage5,
        UnusedVoltage6,
        UnusedVoltage7,
        UnusedVoltage8,
        UnusedVoltage9,

        Ohms,
        UnusedResistance0,
        UnusedResistance1,
        UnusedResistance2,
        UnusedResistance3,
        UnusedResistance4,
        UnusedResistance5,
        UnusedResistance6,
        UnusedResistance7,
        UnusedResistance8,
        UnusedResistance9,

        Watt,
        DecibelMilliwatt,
        DecibelWatt,
        Kilowatt,
        BTUPerSecond,
        BTUPerHour,
        CaloriePerSecond,
        KilocaloriePerSecond,
        Horsepower,
        UnusedElectricalPower0,
        UnusedElectricalPower1,
        UnusedElectricalPower2,
        UnusedElectricalPower3,
        UnusedElectricalPower4,
        UnusedElectricalPower5,
        UnusedElectricalPower6,
        UnusedElectricalPower7,
        UnusedElectricalPower8,
        UnusedElectricalPower9,

        VoltAmpereReactive,
        UnusedReactivePower0,
        UnusedReactivePower1,
        UnusedReactivePower2,
        UnusedReactivePower3,
        UnusedReactivePower4,
        UnusedReactivePower5,
        UnusedReactivePower6,
        UnusedReactivePower7,
        UnusedReactivePower8,
        UnusedReactivePower9,

        VoltAmpere,
        KilovoltAmpere,
        UnusedApparentPower0,
        UnusedApparentPower1,
        UnusedApparentPower2,
        UnusedApparentPower3,
        UnusedApparentPower4,
        UnusedApparentPower5,
        UnusedApparentPower6,
        UnusedApparentPower7,
        UnusedApparentPower8,
        UnusedApparentPower9,

        Farad,
        UnusedCapacitance0,
        UnusedCapacitance1,
        UnusedCapacitance2,
        UnusedCapacitance3,
        UnusedCapacitance4,
        UnusedCapacitance5,
        UnusedCapacitance6,
        UnusedCapacitance7,
        UnusedCapacitance8,
        UnusedCapacitance9,

        Henry,
        UnusedInductance0,
        UnusedInductance1,
        UnusedInductance2,
        UnusedInductance3,
        UnusedInductance4,
        UnusedInductance5,
        UnusedInductance6,
        UnusedInductance7,
        UnusedInductance8,
        UnusedInductance9,

        Coulomb,
        AmpereHour,
        UnusedElectricCharge0,
        UnusedElectricCharge1,
        UnusedElectricCharge2,
        UnusedElectricCharge3,
        UnusedElectricCharge4,
        UnusedElectricCharge5,
        UnusedElectricCharge6,
        UnusedElectricCharge7,
        UnusedElectricCharge8,
        UnusedElectricCharge9,

        Joule,
        KilowattHour,
        ElectronVolt,
        Kilojoule,
        Calorie,
        Kilocalorie,
        UnusedEnergy0,
        UnusedEnergy1,
        UnusedEnergy2,
        UnusedEnergy3,
        UnusedEnergy4,
        UnusedEnergy5,
        UnusedEnergy6,
        UnusedEnergy7,
        UnusedEnergy8,
        UnusedEnergy9,

        OhmMeter,
        UnusedResistivity0,
        UnusedResistivity1,
        UnusedResistivity2,
        UnusedResistivity3,
        UnusedResistivity4,
        UnusedResistivity5,
        UnusedResistivity6,
        UnusedResistivity7,
        UnusedResistivity8,
        UnusedResistivity9,

        VoltsPerMeter,
        NewtonsPerCoulomb,
        UnusedElectricField0,
        UnusedElectricField1,
        UnusedElectricField2,
        UnusedElectricField3,
        UnusedElectricField4,
        UnusedElectricField5,
        UnusedElectricField6,
        UnusedElectricField7,
        UnusedElectricField8,
        UnusedElectricField9,

        VoltMeter,
        UnusedElectricFlux0,
        UnusedElectricFlux1,
        UnusedElectricFlux2,
        UnusedElectricFlux3,
        UnusedElectricFlux4,
        UnusedElectricFlux5,
        UnusedElectricFlux6,
        UnusedElectricFlux7,
        UnusedElectricFlux8,
        UnusedElectricFlux9,

        Tesla,
        Gauss,
        UnusedMagneticField0,
        UnusedMagneticField1,
        UnusedMagneticField2,
        UnusedMagneticField3,
        UnusedMagneticField4,
        UnusedMagneticField5,
        UnusedMagneticField6,
        UnusedMagneticField7,
        UnusedMagneticField8,
        UnusedMagneticField9,

        Weber,
        UnusedMagneticFlux0,
        UnusedMagneticFlux1,
        UnusedMagneticFlux2,
        UnusedMagneticFlux3,
        UnusedMagneticFlux4,
        UnusedMagneticFlux5,
        UnusedMagneticFlux6,
        UnusedMagneticFlux7,
        UnusedMagneticFlux8,
        UnusedMagneticFlux9,

        Hertz,
        Kilohertz,
        Megahertz,
        Gigahertz,
        UnusedFrequency0,
        UnusedFrequency1,
        UnusedFrequency2,
        UnusedFrequency3,
        UnusedFrequency4,
        UnusedFrequency5,
        UnusedFrequency6,
        UnusedFrequency7,
        UnusedFrequency8,
        UnusedFrequency9,

        MetersPerSecond,
        KilometersPerHour,
        FeetPerSecond,
        MilesPerHour,
        FeetPerMinute,
        CentimetersPerMinute,
        UnusedSpeed0,
        UnusedSpeed1,
        UnusedSpeed2,
        UnusedSpeed3,
        UnusedSpeed4,
        UnusedSpeed5,
        UnusedSpeed6,
        UnusedSpeed7,
        UnusedSpeed8,
        UnusedSpeed9,

        MetersPerSecond2,
        FeetPerSecond2,
        KilometersPerSecond2,
        InchesPerSecond2,
        MilesPerSecond2,
        UnusedAcceleration0,
        UnusedAcceleration1,
        UnusedAcceleration2,
        UnusedAcceleration3,
        UnusedAcceleration4,
        UnusedAcceleration5,
        UnusedAcceleration6,
        UnusedAcceleration7,
        UnusedAcceleration8,
        UnusedAcceleration9,

        Meters3PerSecond,
        Meters3PerMinute,
        Meters3PerHour,
        Centimeters3PerSecond,
        Centimeters3PerMinute,
        Centimeters3PerHour,
        LitersPerSecond,
        LitersPerMinute,
        LitersPerHour,
        Feet3PerSecond,
        Feet3PerMinute,
        Feet3PerHour,
        Inch3PerSecond,
        Inch3PerMinute,
        Inch3PerHour,
        GallonsPerSecond,
        GallonsPerMinute,
        GallonsPerHour,
        UnusedFlow0,
        UnusedFlow1,
        UnusedFlow2,
        UnusedFlow3,
        UnusedFlow4,
        UnusedFlow5,
        UnusedFlow6,
        UnusedFlow7,
        UnusedFlow8,
        UnusedFlow9,

        KilogramsPerMeter3,
        PoundsPerFoot3,
        PoundsPerInch3,
        UnusedDensity0,
        UnusedDensity1,
        UnusedDensity2,
        UnusedDensity3,
        UnusedDensity4,
        UnusedDensity5,
        UnusedDensity6,
        UnusedDensity7,
        UnusedDensity8,
        UnusedDensity9,

        NewtonMeter,
        KilonewtonMeter,
        KilogramForceMeter,
        GramForceMeter,
        OunceForceFoot,
        PoundForceFoot,
        KilopoundForceFoot,
        DecanewtonMeter,
        MeganewtonMeter,
        TonneForceMeter,
        UnusedTorque0,
        UnusedTorque1,
        UnusedTorque2,
        UnusedTorque3,
        UnusedTorque4,
        UnusedTorque5,
        UnusedTorque6,
        UnusedTorque7,
        UnusedTorque8,
        UnusedTorque9,

        Byte,
        Kilobyte,
        Megabyte,
        Gigabyte,
        Terabyte,
        UnusedDataSize0,
        UnusedDataSize1,
        UnusedDataSize2,
        UnusedDataSize3,
        UnusedDataSize4,
        UnusedDataSize5,
        UnusedDataSize6,
        UnusedDataSize7,
        UnusedDataSize8,
        UnusedDataSize9,

        Poise,
        Centipoise,
        PascalSecond,
        PoundsPerFootHour,
        PoundsPerFootSecond,
        UnusedDynamicViscosity0,
        UnusedDynamicViscosity1,
        UnusedDynamicViscosity2,
        UnusedDynamicViscosity3,
        UnusedDynamicViscosity4,
        UnusedDynamicViscosity5,
        UnusedDynamicViscosity6,
        UnusedDynamicViscosity7,
        UnusedDynamicViscosity8,
        UnusedDynamicViscosity9,

        WattsPerMeterKelvin,
        BTUPerFootHourFahrenheit,
        UnusedConductivity0,
        UnusedConductivity1,
        UnusedConductivity2,
        UnusedConductivity3,
        UnusedConductivity4,
        UnusedConductivity5,
        UnusedConductivity6,
        UnusedConductivity7,
        UnusedConductivity8,
        UnusedConductivity9,

        JoulePerKelvin,
        KilojoulePerKelvin,
        BTUPerFahrenheit,
        UnusedHeatCapacity0,
        UnusedHeatCapacity1,
        UnusedHeatCapacity2,
        UnusedHeatCapacity3,
        UnusedHeatCapacity4,
        UnusedHeatCapacity5,
        UnusedHeatCapacity6,
        UnusedHeatCapacity7,
        UnusedHeatCapacity8,
        UnusedHeatCapacity9,

        JoulePerGramCelsius,
        JoulePerKilogramCelsius,
        BTUPerPoundFahrenheit,
        UnusedSpecificHeatCapacity0,
        UnusedSpecificHeatCapacity1,
        UnusedSpecificHeatCapacity2,
        UnusedSpecificHeatCapacity3,
        UnusedSpecificHeatCapacity4,
        UnusedSpecificHeatCapacity5,
        UnusedSpecificHeatCapacity6,
        UnusedSpecificHeatCapacity7,
        UnusedSpecificHeatCapacity8,
        UnusedSpecificHeatCapacity9,

        /// <summary>
        /// UnusedPermeability starts at 1 and ends at 9, nine slots where most neighbouring
        /// families have ten. The next family therefore starts one value lower than a ten-slot
        /// pattern would give.
        /// </summary>
        NanogramsPerPascalSecondMeter2,
        KilogramsPerPascalSecondMeter2,
        GrainPerFoot2HourInHg,
        UnusedPermeability1,
        UnusedPermeability2,
        UnusedPermeability3,
        UnusedPermeability4,
        UnusedPermeability5,
        UnusedPermeability6,
        UnusedPermeability7,
        UnusedPermeability8,
        UnusedPermeability9,

        Therms,
        BTU,
        UnusedHeat0,
        UnusedHeat1,
        UnusedHeat2,
        UnusedHeat3,
        UnusedHeat4,
        UnusedHeat5,
        UnusedHeat6,
        UnusedHeat7,
        UnusedHeat8,
        UnusedHeat9,

        WattsPerMeter2,
        WattsPerFoot2,
        BTUPerHourFoot2,
        UnusedPowerDensity0,
        UnusedPowerDensity1,
        UnusedPowerDensity2,
        UnusedPowerDensity3,
        UnusedPowerDensity4,
        UnusedPowerDensity5,
        UnusedPowerDensity6,
        UnusedPowerDensity7,
        UnusedPowerDensity8,
        UnusedPowerDensity9,

        Lux,
        CandlesPerFoot,
        LambertPerFoot,
        UnusedIlluminance0,
        UnusedIlluminance1,
        UnusedIlluminance2,
        UnusedIlluminance3,
        UnusedIlluminance4,
        UnusedIlluminance5,
        UnusedIlluminance6,
        UnusedIlluminance7,
        UnusedIlluminance8,
        UnusedIlluminance9,

        CandelaPerMeter2,
        UnusedLuminance0,
        UnusedLuminance1,
        UnusedLuminance2,
        UnusedLuminance3,
        UnusedLuminance4,
        UnusedLuminance5,
        UnusedLuminance6,
        UnusedLuminance7,
        UnusedLuminance8,
        UnusedLuminance9,

        Candela,
        CandlePower,
        UnusedLuminousIntensity0,
        UnusedLuminousIntensity1,
        UnusedLuminousIntensity2,
        UnusedLuminousIntensity3,
        UnusedLuminousIntensity4,
        UnusedLuminousIntensity5,
        UnusedLuminousIntensity6,
        UnusedLuminousIntensity7,
        UnusedLuminousIntensity8,
        UnusedLuminousIntensity9,

        Lumens,
        UnusedLuminousFlux0,
        UnusedLuminousFlux1,
        UnusedLuminousFlux2,
        UnusedLuminousFlux3,
        UnusedLuminousFlux4,
        UnusedLuminousFlux5,
        UnusedLuminousFlux6,
        UnusedLuminousFlux7,
        UnusedLuminousFlux8,
        UnusedLuminousFlux9,

        LumensPerWatt,
        UnusedLuminousEfficacy0,
        UnusedLuminousEfficacy1,
        UnusedLuminousEfficacy2,
        UnusedLuminousEfficacy3,
        UnusedLuminousEfficacy4,
        UnusedLuminousEfficacy5,
        UnusedLuminousEfficacy6,
        UnusedLuminousEfficacy7,
        UnusedLuminousEfficacy8,
        UnusedLuminousEfficacy9,

        /// <summary>
        /// Ten named linear force units are followed by only eight placeholders, UnusedLinearForce2
        /// to UnusedLinearForce9.
        /// </summary>
        NewtonsPerMeter,
        DecanewtonsPerMeter,
        KilonewtonsPerMeter,
        MeganewtonsPerMeter,
        KilopoundForcePerFoot,
        KilogramForcePerMeter,
        TonneForcePerMeter,
        PoundForcePerFoot,
        NewtonsPerMillimeter,
        KilopoundForcePerInch,
        UnusedLinearForce2,
        UnusedLinearForce3,
        UnusedLinearForce4,
        UnusedLinearForce5,
        UnusedLinearForce6,
        UnusedLinearForce7,
        UnusedLinearForce8,
        UnusedLinearForce9,

        WattsPerMeter2Kelvin,
        BTUPerHourFoot2Fahrenheit,
        UnusedThermalTransmittance0,
        UnusedThermalTransmittance1,
        UnusedThermalTransmittance2,
        UnusedThermalTransmittance3,
        UnusedThermalTransmittance4,
        UnusedThermalTransmittance5,
        UnusedThermalTransmittance6,
        UnusedThermalTransmittance7,
        UnusedThermalTransmittance8,
        UnusedThermalTransmittance9,

        Meter2KelvinPerWatt,
        HourFoot2FahrenheitPerBTU,
        UnusedThermalResistance0,
        UnusedThermalResistance1,
        UnusedThermalResistance2,
        UnusedThermalResistance3,
        UnusedThermalResistance4,
        UnusedThermalResistance5,
        UnusedThermalResistance6,
        UnusedThermalResistance7,
        UnusedThermalResistance8,
        UnusedThermalResistance9,

        KilogramPerMeter,
        PoundsPerFoot,
        UnusedLinearDensity0,
        UnusedLinearDensity1,
        UnusedLinearDensity2,
        UnusedLinearDensity3,
        UnusedLinearDensity4,
        UnusedLinearDensity5,
        UnusedLinearDensity6,
        UnusedLinearDensity7,
        UnusedLinearDensity8,
        UnusedLinearDensity9,

        JoulePerGram,
        BTUPerPound,
        UnusedSpecificEnergy0,
        UnusedSpecificEnergy1,
        UnusedSpecificEnergy2,
        UnusedSpecificEnergy3,
        UnusedSpecificEnergy4,
        UnusedSpecificEnergy5,
        UnusedSpecificEnergy6,
        UnusedSpecificEnergy7,
        UnusedSpecificEnergy8,
        UnusedSpecificEnergy9,

        /// <summary>
        /// A block of eleven placeholders with no named unit comes before the specific weight
        /// family. Like every other Unused member, it still fixes the numbers of all units after
        /// it.
        /// </summary>
        UnusedUnit0,
        UnusedUnit1,
        UnusedUnit2,
        UnusedUnit3,
        UnusedUnit4,
        UnusedUnit5,
        UnusedUnit6,
        UnusedUnit7,
        UnusedUnit8,
        UnusedUnit9,
        UnusedUnit10,

        KilonewtonsPerMeter3,
        PoundForcePerFoot3,
        KipPerInch3,
        KipPerFoot3,
        UnusedSpecificWeight0,
        UnusedSpecificWeight1,
        UnusedSpecificWeight2,
        UnusedSpecificWeight3,
        UnusedSpecificWeight4,
        UnusedSpecificWeight5,
        UnusedSpecificWeight6,
        UnusedSpecificWeight7,
        UnusedSpecificWeight8,
        UnusedSpecificWeight9,

        WattsPerMeter3,
        WattsPerFoot3,
        BTUPerHourFoot3,
        UnusedHeatGenerationPerVolume0,
        UnusedHeatGenerationPerVolume1,
        UnusedHeatGenerationPerVolume2,
        UnusedHeatGenerationPerVolume3,
        UnusedHeatGenerationPerVolume4,
        UnusedHeatGenerationPerVolume5,
        UnusedHeatGenerationPerVolume6,
        UnusedHeatGenerationPerVolume7,
        UnusedHeatGenerationPerVolume8,
        UnusedHeatGenerationPerVolume9,

        /// <summary>
        /// Currencies are members of the same Int16 sequence as the physical units. Any of them can
        /// be passed wherever an eUnitType is taken, such as VLIBCreateParameter.
        /// </summary>
        AustralianDollar,
        BahrainiDinar,
        BrazilianReal,
        BritishPound,
        CanadianDollar,
        CaymanIslandDollar,
        ChileanPeso,
        ChineseYuanRenminbi,
        CzechKoruna,
        DanishKrone,
        Euro,
        HongKongDollar,
        HungarianForint,
        IndianRupee,
        IndonesiaRupiah,
        IsraeliNewShekel,
        JapaneseYen,
        KoreanWon,
        KuwaitiDinar,
        MalaysianRinggit,
        MexicanPeso,
        NewZealandDollar,
        NorwegianKrone,
        OmaniRial,
        PakistanRupee,
        PhilippinePiso,
        PolishZloty,
        RussianRuble,
        SingaporeDollar,
        SouthAfricanRand,
        SwedishKrona,
        SwissFranc,
        TaiwanDollar,
        ThaiBaht,
        TurkishLira,
        USDollar,
        UnusedCurrency0,
        UnusedCurrency1,
        UnusedCurrency2,
        UnusedCurrency3,
        UnusedCurrency4,
        UnusedCurrency5,
        UnusedCurrency6,
        UnusedCurrency7,
        UnusedCurrency8,
        UnusedCurrency9,

        PascalsPerMeter,
        UnusedLinearPressure0,
        UnusedLinearPressure1,
        UnusedLinearPressure2,
        UnusedLinearPressure3,
        UnusedLinearPressure4,
        UnusedLinearPressure5,
        UnusedLinearPressure6,
        UnusedLinearPressure7,
        UnusedLinearPressure8,
        UnusedLinearPressure9,
        UnusedLinearPressure10,

        RadiansPerSecond,
        UnusedAngularVelocity0,
        UnusedAngularVelocity1,
        UnusedAngularVelocity2,
        UnusedAngularVelocity3,
        UnusedAngularVelocity4,
        UnusedAngularVelocity5,
        UnusedAngularVelocity6,
        UnusedAngularVelocity7,
        UnusedAngularVelocity8,
        UnusedAngularVelocity9,

        Meters3PerKilonewton,
        Feet3PerKip,
        UnusedAreaForceScale0,
        UnusedAreaForceScale1,
        UnusedAreaForceScale2,
        UnusedAreaForceScale3,
        UnusedAreaForceScale4,
        UnusedAreaForceScale5,
        UnusedAreaForceScale6,
        UnusedAreaForceScale7,
        UnusedAreaForceScale8,
        UnusedAreaForceScale9,
        UnusedAreaForceScale10,

        Meters2PerKilonewton,
        Feet2PerKip,
        UnusedLinearForceScale0,
        UnusedLinearForceScale1,
        UnusedLinearForceScale2,
        UnusedLinearForceScale3,
        UnusedLinearForceScale4,
        UnusedLinearForceScale5,
        UnusedLinearForceScale6,
        UnusedLinearForceScale7,
        UnusedLinearForceScale8,
        UnusedLinearForceScale9,

        InverseKilonewton,
        InverseKip,
        UnusedMomentScale0,
        UnusedMomentScale1,
        UnusedMomentScale2,
        UnusedMomentScale3,
        UnusedMomentScale4,
        UnusedMomentScale5,
        UnusedMomentScale6,
        UnusedMomentScale7,
        UnusedMomentScale8,
        UnusedMomentScale9,

        NewtonMetersPerMeter,
        DecanewtonMetersPerMeter,
        KilonewtonMetersPerMeter,
        MeganewtonMetersPerMeter,
        KilogramForceMetersPerMeter,
        TonneForceMetersPerMeter,
        KipFeetPerFoot,
        PoundForceFeetPerFoot,
        UnusedLinearMoment0,
        UnusedLinearMoment1,
        UnusedLinearMoment2,
        UnusedLinearMoment3,
        UnusedLinearMoment4,
        UnusedLinearMoment5,
        UnusedLinearMoment6,
        UnusedLinearMoment7,
        UnusedLinearMoment8,
        UnusedLinearMoment9,

        KilonewtonMetersPerRadian,
        KipFeetPerRadian,
        UnusedForceLengthPerAngle0,
        UnusedForceLengthPerAngle1,
        UnusedForceLengthPerAngle2,
        UnusedForceLengthPerAngle3,
        UnusedForceLengthPerAngle4,
        UnusedForceLengthPerAngle5,
        UnusedForceLengthPerAngle6,
        UnusedForceLengthPerAngle7,
        UnusedForceLengthPerAngle8,
        UnusedForceLengthPerAngle9,

        KilonewtonMetersPerRadianPerMeter,
        KipFeetPerRadianPerFoot,
        UnusedLinearForceLengthPerAngle0,
        UnusedLinearForceLengthPerAngle1,
        UnusedLinearForceLengthPerAngle2,
        UnusedLinearForceLengthPerAngle3,
        UnusedLinearForceLengthPerAngle4,
        UnusedLinearForceLengthPerAngle5,
        UnusedLinearForceLengthPerAngle6,
        UnusedLinearForceLengthPerAngle7,
        UnusedLinearForceLengthPerAngle8,
        UnusedLinearForceLengthPerAngle9,

        LitersPerSecondMeter2,
        Feet3PerMinuteFoot2,
        UnusedAirflowDensity0,
        UnusedAirflowDensity1,
        UnusedAirflowDensity2,
        UnusedAirflowDensity3,
        UnusedAirflowDensity4,
        UnusedAirflowDensity5,
        UnusedAirflowDensity6,
        UnusedAirflowDensity7,
        UnusedAirflowDensity8,
        UnusedAirflowDensity9,

        Meters2PerMeter,
        Centimeters2PerMeter,
        Millimeters2PerMeter,
        Feet2PerFoot,
        Inches2PerFoot,
        UnusedAreaPerUnitLength0,
        UnusedAreaPerUnitLength1,
        UnusedAreaPerUnitLength2,
        UnusedAreaPerUnitLength3,
        UnusedAreaPerUnitLength4,
        UnusedAreaPerUnitLength5,
        UnusedAreaPerUnitLength6,
        UnusedAreaPerUnitLength7,
        UnusedAreaPerUnitLength8,
        UnusedAreaPerUnitLength9,

        KilogramsPerMeter2,
        PoundsPerFoot2,
        UnusedMassPerUnitArea0,
        UnusedMassPerUnitArea1,
        UnusedMassPerUnitArea2,
        UnusedMassPerUnitArea3,
        UnusedMassPerUnitArea4,
        UnusedMassPerUnitArea5,
        UnusedMassPerUnitArea6,
        UnusedMassPerUnitArea7,
        UnusedMassPerUnitArea8,
        UnusedMassPerUnitArea9,

        /// <summary>
        /// These Integer, Text and Double members belong to eUnitType and are distinct from the
        /// eDataType members with the same names. They sit between the mass-per-area placeholders
        /// and the area moment units and have no placeholders of their own. Anything inserted near
        /// them moves every later unit.
        /// </summary>
        Integer,
        Text,
        Double,

        NewtonMetersPerMeter2,
        DecanewtonMetersPerMeter2,
        KilonewtonMetersPerMeter2,
        MeganewtonMetersPerMeter2,
        KilogramForceMetersPerMeter2,
        TonneForceMetersPerMeter2,
        KipFeetPerFoot2,
        PoundForceFeetPerFoot2,
        UnusedAreaMoment0,
        UnusedAreaMoment1,
        UnusedAreaMoment2,
        UnusedAreaMoment3,
        UnusedAreaMoment4,
        UnusedAreaMoment5,
        UnusedAreaMoment6,
        UnusedAreaMoment7,
        UnusedAreaMoment8,
        UnusedAreaMoment9,

        RadiansPerSecond2,
        UnusedAngularAcceleration0,
        UnusedAngularAcceleration1,
        UnusedAngularAcceleration2,
        UnusedAngularAcceleration3,
        UnusedAngularAcceleration4,
        UnusedAngularAcceleration5,
        UnusedAngularAcceleration6,
        UnusedAngularAcceleration7,
        UnusedAngularAcceleration8,
        UnusedAngularAcceleration9,

        MetersPerPixel,
        CentimetersPerPixel,
        MillimetersPerPixel,
        FeetPerPixel,
        InchesPerPixel,
        UnusedDisplayLinearVelocity0,
        UnusedDisplayLinearVelocity1,
        UnusedDisplayLinearVelocity2,
        UnusedDisplayLinearVelocity3,
        UnusedDisplayLinearVelocity4,
        UnusedDisplayLinearVelocity5,
        UnusedDisplayLinearVelocity6,
        UnusedDisplayLinearVelocity7,
        UnusedDisplayLinearVelocity8,
        UnusedDisplayLinearVelocity9,

        MetersPerPixel2,
        CentimetersPerPixel2,
        MillimetersPerPixel2,
        FeetPerPixel2,
        InchesPerPixel2,
        UnusedDisplayLinearAcceleration0,
        UnusedDisplayLinearAcceleration1,
        UnusedDisplayLinearAcceleration2,
        UnusedDisplayLinearAcceleration3,
        UnusedDisplayLinearAcceleration4,
        UnusedDisplayLinearAcceleration5,
        UnusedDisplayLinearAcceleration6,
        UnusedDisplayLinearAcceleration7,
        UnusedDisplayLinearAcceleration8,
        UnusedDisplayLinearAcceleration9,

        RadiansPerPixel,
        DegreesPerPixel,
        UnusedDisplayAngularVelocity0,
        UnusedDisplayAngularVelocity1,
        UnusedDisplayAngularVelocity2,
        UnusedDisplayAngularVelocity3,
        UnusedDisplayAngularVelocity4,
        UnusedDisplayAngularVelocity5,
        UnusedDisplayAngularVelocity6,
        UnusedDisplayAngularVelocity7,
        UnusedDisplayAngularVelocity8,
        UnusedDisplayAngularVelocity9,

        RadiansPerPixel2,
        DegreesPerPixel2,
        UnusedDisplayAngularAcceleration0,
        UnusedDisplayAngularAcceleration1,
        UnusedDisplayAngularAcceleration2,
        UnusedDisplayAngularAcceleration3,
        UnusedDisplayAngularAcceleration4,
        UnusedDisplayAngularAcceleration5,
        UnusedDisplayAngularAcceleration6,
        UnusedDisplayAngularAcceleration7,
        UnusedDisplayAngularAcceleration8,
        UnusedDisplayAngularAcceleration9,

        /// <summary>
        /// COUNT is one more than the highest unit value. Values received from
        /// VLIBGetImportedComponentParameterUnit or VLIBGetImportedFamilyParameterUnit are not
        /// range-checked on the managed side. A number at or beyond COUNT simply becomes an enum
        /// value with no name, which ToString prints as a number.
        /// </summary>
        COUNT
    }

    /// <summary>
    /// First argument of VLIBSetMaterialMechanicalProperties. Values run from Isotropic at 0 to
    /// Uniaxial at 3.
    /// </summary>
    public enum eMaterialPhysicalBehavior : byte
    {
        Isotropic = 0,
        Orthotropic,
        TransverseIsotropic,
        Uniaxial,
        COUNT
    }

    /// <summary>
    /// Passed to VLIBBeginMaterial. Unknown sits at 26 rather than 0, so a default-initialised
    /// variable of this type reads as Asphalt, not Unknown.
    /// </summary>
    public enum eMaterialType : byte
    {
        Asphalt = 0,
        Ceramic,
        Concrete,
        Earth,
        Fabric,
        Gas,
        Glass,
        Gravel,
        Laminate,
        Liquid,
        Masonry,
        Metal,
        Steel,
        Aluminum,
        PaintAndCoating,
        Paper,
        Plaster,
        Plastic,
        ResinAndEpoxy,
        Rubber,
        Sand,
        Soil,
        Stone,
        Stucco,
        Substrate,
        Tile,
        Unknown,
        Wood,
        Prestressing,
        COUNT
    }

    /// <summary>
    /// Two values only, Isotropic 0 and Orthotropic 1. It is the first argument of
    /// VLIBSetMaterialThermalProperties.
    /// </summary>
    public enum eMaterialThermalBehavior : byte
    {
        Isotropic = 0,
        Orthotropic,
        COUNT
    }

    /// <summary>
    /// Last argument of VLIBSetMaterialWoodProperties. Values run from Natural at 0 to LVL at 4.
    /// </summary>
    public enum eMaterialWoodConstruction : byte
    {
        Natural = 0,
        Glued,
        GluedKertoS,
        GluedKertoQ,
        LVL,
        COUNT
    }

    /// <summary>
    /// Passed to VLIBCreateDocument and VLIBStickySettingsRead. Members are contiguous: Revit2015
    /// is 9, Revit2018 is 12, Revit2030 is 24, LAS follows at 25, and COUNT is 31.
    /// </summary>
    public enum eDocumentSource : byte
    {
        Unknown = 0,
        Talrinix,
        ADAPT,
        ETABS,
        Tekla,
        IFC,
        CyclonePTS,
        CyclonePTX,
        WavefrontOBJ,
        Revit2015,
        Revit2016,
        Revit2017,
        Revit2018,
        Revit2019,
        Revit2020,
        Revit2021,
        Revit2022,
        Revit2023,
        Revit2024,
        Revit2025,
        Revit2026,
        Revit2027,
        Revit2028,
        Revit2029,
        Revit2030,
        LAS,
        LAZ,
        PCD,
        E57,
        XYZ,
        ASC,
        COUNT
    }

    /// <summary>
    /// Type argument of VLIBCreateElectricalSystem, from Unknown at 0 to Telephone at 10. The same
    /// call also takes a separate int circuit type for which no enum is declared.
    /// </summary>
    public enum eElectricalSystemType : byte
    {
        Unknown = 0,
        Communication,
        Controls,
        Data,
        FireAlarm,
        NurseCall,
        PowerBalanced,
        PowerCircuit,
        PowerUnBalanced,
        Security,
        Telephone,
        COUNT
    }

    /// <summary>
    /// Type argument of VLIBCreatePlumbingSystem, from Unknown at 0 to Vent at 13. Fitting is 7 and
    /// Global is 8 here.
    /// </summary>
    public enum ePlumbingSystemType : byte
    {
        Unknown = 0,
        DomesticColdWater,
        DomesticHotWater,
        FireProtectDry,
        FireProtectOther,
        FireProtectPreaction,
        FireProtectWet,
        Fitting,
        Global,
        OtherPipe,
        ReturnHydronic,
        Sanitary,
        SupplyHydronic,
        Vent,
        COUNT
    }

    /// <summary>
    /// Type argument of VLIBCreateMechanicalSystem, from Unknown at 0 to Global at 6. Fitting and
    /// Global are 5 and 6 here but 7 and 8 in ePlumbingSystemType. Casting one enum to the other by
    /// number therefore does not keep the name.
    /// </summary>
    public enum eMechanicalSystemType : byte
    {
        Unknown = 0,
        SupplyAir,
        ReturnAir,
        ExhaustAir,
        OtherAir,
        Fitting,
        Global,
        COUNT
    }

    /// <summary>
    /// Keys for the VLIBStickySettings getters and setters, from IncludeHidden at 0 to
    /// ForceFineDetailLevel at 25. Each key is read or written through one of four typed variants:
    /// Text, Integer, Double or Boolean. Nothing in the declarations ties a key to its variant, so
    /// choosing the matching one is left to the caller.
    /// </summary>
    public enum eRegistryVariable : byte
    {
        IncludeHidden = 0,
        TessellateDetail,
        TessellateCustom,
        ExportCacheSize_Processing,
        ExportCacheSize_FileWrite,
        RevitThreadCount,
        PointCloudsMaximumPointCount,
        PointCloudsPointAverageDistance,
        PointCloudsExportAll,
        ExportViews,
        ConsiderSurveyPointAndTrueNorth,
        ExportInstanceParameters,
        ExportFamilyParameters,
        DetectCircleSections,
        OriginalGeometry,
        ExportViewSpecificElements,
        ExportViewName,
        IncludeLinkedFiles,
        ExcludedComponentTypes,
        LowMemoryMode,
        AutoCompact,
        IncludeParameters,
        IncludeIssues,
        ImportFileName,
        IncludeGeometry,
        ForceFineDetailLevel,
        COUNT
    }

    /// <summary>
    /// Used by VLIBSetMarkup3DTextNote. The first eight values go clockwise around a box from the
    /// top-left corner: TopLeft 0, Top 1, TopRight 2 and so on to Left 7. Center is 8.
    /// </summary>
    public enum eAlignment2D : byte
    {
        TopLeft = 0,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        Center,
        COUNT
    }

    /// <summary>
    /// Returned by VLIBGetImportedOperationIssueStatus. New is 0, so a zero byte from native code
    /// reads as New.
    /// </summary>
    public enum eIssueStatus : byte
    {
        New = 0,
        Assigned,
        Invalid,
        Resolved,
        Verified,
        COUNT
    }

    /// <summary>
    /// Returned by VLIBGetImportedOperationIssueSeverity, from None at 0 to Critical at 4. Ordinal
    /// comparisons such as severity &gt;= High therefore follow declaration order.
    /// </summary>
    public enum eSeverity : byte
    {
        None = 0,
        Low,
        Medium,
        High,
        Critical,
        COUNT
    }

    /// <summary>
    /// Returned by value from several native calls, so its fields are a binary layout. C# structs
    /// default to sequential layout: a 4-byte Data1, two 2-byte fields, eight single bytes and two
    /// 4-byte indices make 24 bytes with no padding. The first 16 bytes follow the usual GUID field
    /// split. Reordering, retyping or adding a field would make native returns land in the wrong
    /// fields. The fields are private and no constructor is declared, so values arrive from native
    /// returns or as default.
    /// </summary>
    public struct kUniqueId
    {
        private uint Data1;
        private UInt16 Data2;
        private UInt16 Data3;
        /// <summary>
        /// Data4a to Data4h are printed as two groups, first two bytes and then six. These form the
        /// fourth and fifth groups of the GUID text form.
        /// </summary>
        private byte Data4a;
        private byte Data4b;
        private byte Data4c;
        private byte Data4d;
        private byte Data4e;
        private byte Data4f;
        private byte Data4g;
        private byte Data4h;
        /// <summary>
        /// Both string forms print Index, but only AsTalrinixUniqueIdString prints Index2. Equals,
        /// IsValid and Clear all include both.
        /// </summary>
        private uint Index;
        private uint Index2;

        /// <summary>
        /// Prints the first 16 bytes in the hyphenated 8-4-4-4-12 GUID text form as zero-padded
        /// uppercase hex. It then appends a hyphen and Index as eight more digits, 45 characters in
        /// all. For example, Data1 = 26 gives the leading group 0000001A, and a Data4 byte of 5
        /// prints as 05. Index2 is left out, so two ids that differ only in Index2 give the same
        /// string.
        /// </summary>
        public String AsRevitUniqueIdString()
        {
            return String.Format("{0:X8}-{1:X4}-{2:X4}-{3:X2}{4:X2}-{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}-{11:X8}",
                Data1, Data2, Data3, Data4a, Data4b, Data4c, Data4d, Data4e, Data4f, Data4g, Data4h, Index);
        }

        /// <summary>
        /// Same layout as AsRevitUniqueIdString, plus a hyphen and Index2 as a final eight-digit
        /// group, 54 characters in all. Every field is printed at a fixed width, so different
        /// values always give different strings.
        /// </summary>
        public String AsTalrinixUniqueIdString()
        {
            return String.Format("{0:X8}-{1:X4}-{2:X4}-{3:X2}{4:X2}-{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}-{11:X8}-{12:X8}",
                Data1, Data2, Data3, Data4a, Data4b, Data4c, Data4d, Data4e, Data4f, Data4g, Data4h, Index, Index2);
        }

        /// <summary>
        /// Compares all thirteen fields in declaration order and returns false at the first
        /// mismatch. It neither overrides object.Equals nor declares IEquatable. Hashed collections
        /// and object.Equals therefore use the runtime's default struct comparison instead of this
        /// method.
        /// </summary>
        public bool Equals(kUniqueId other)
        {
            if (this.Data1 != other.Data1) return false;
            if (this.Data2 != other.Data2) return false;
            if (this.Data3 != other.Data3) return false;
            if (this.Data4a != other.Data4a) return false;
            if (this.Data4b != other.Data4b) return false;
            if (this.Data4c != other.Data4c) return false;
            if (this.Data4d != other.Data4d) return false;
            if (this.Data4e != other.Data4e) return false;
            if (this.Data4f != other.Data4f) return false;
            if (this.Data4g != other.Data4g) return false;
            if (this.Data4h != other.Data4h) return false;
            if (this.Index != other.Index) return false;
            if (this.Index2 != other.Index2) return false;
            return true;
        }

        /// <summary>
        /// Returns true as soon as any field is nonzero, Index and Index2 included. It returns
        /// false only when all thirteen fields are zero, which is the state left by Clear or by
        /// default(kUniqueId).
        /// </summary>
        public bool IsValid()
        {
            if (Data1 != 0) return true;
            if (Data2 != 0) return true;
            if (Data3 != 0) return true;
            if (Data4a != 0) return true;
            if (Data4b != 0) return true;
            if (Data4c != 0) return true;
            if (Data4d != 0) return true;
            if (Data4e != 0) return true;
            if (Data4f != 0) return true;
            if (Data4g != 0) return true;
            if (Data4h != 0) return true;
            if (Index != 0) return true;
            if (Index2 != 0) return true;
            return false;
        }

        /// <summary>
        /// Zeroes every field, so IsValid then returns false. Because kUniqueId is a struct,
        /// calling Clear on a copy, such as a value just returned by a method, changes only that
        /// copy.
        /// </summary>
        public void Clear()
        {
            Data1 = 0;
            Data2 = 0;
            Data3 = 0;
            Data4a = 0;
            Data4b = 0;
            Data4c = 0;
            Data4d = 0;
            Data4e = 0;
            Data4f = 0;
            Data4g = 0;
            Data4h = 0;
            Index = 0;
            Index2 = 0;
        }
    }
    //! Conversion functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBGetVersion(ref int Major, ref int Minor, ref int Build, ref int Revision);

    /// <summary>
    /// VLIBGetVersion, just above, takes four ref ints, so C# requires each to be assigned before
    /// the call, unlike out. Here the enum crosses as one byte, and the returned text goes through
    /// the custom marshaler named ConstStringMarshaler. That type must be resolvable by that name
    /// at runtime, or the call fails when marshalling its result.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetComponentTypeName(eComponentType _ComponentType);

    /// <summary>
    /// The inverse of VLIBGetComponentTypeName, taking UTF-16 text because of LPWStr. The byte that
    /// comes back is placed in eComponentType without any check, so even a value above COUNT is
    /// accepted.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eComponentType VLIBGetComponentType([MarshalAs(UnmanagedType.LPWStr)] String _szComponentType);

    /// <summary>
    /// Category counterpart of VLIBGetComponentTypeName. The byte enum goes in and text comes back
    /// through the same custom marshaler.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetComponentCategoryName(eComponentCategory _ComponentCategory);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eComponentCategory VLIBGetComponentCategory([MarshalAs(UnmanagedType.LPWStr)] String _szComponentCategory);

    /// <summary>
    /// The mapping from component type to category is done entirely by the native side. Nothing in
    /// the managed declarations relates the two enums.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eComponentCategory VLIBGetComponentTypeCategory(eComponentType _ComponentType);

    /// <summary>
    /// Returns a 24-byte kUniqueId by value, which is why the struct's field order and widths must
    /// match the native layout exactly. It takes no handle, only a resource type and a name. The
    /// result can be checked with kUniqueId.IsValid.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBCreateNamedResourceUniqueId(eResourceType _ResourceType, [MarshalAs(UnmanagedType.LPWStr)] String Name);

    /// <summary>
    /// Same shape as VLIBCreateNamedResourceUniqueId, but its first argument is an eComponentType
    /// byte. Passing an eResourceType here does not compile without an explicit cast.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBCreateNamedComponentUniqueId(eComponentType _ComponentType, [MarshalAs(UnmanagedType.LPWStr)] String Name);

    /// <summary>
    /// VLIBInitialize, VLIBBeginAPIExport, VLIBEndAPIExport and VLIBShutdown take no handle.
    /// Whatever they set up or tear down lives inside the native library rather than in any managed
    /// object.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBInitialize();

    /// <summary>
    /// Returns text through ConstStringMarshaler, as does every string-returning declaration in
    /// this class. String parameters, by contrast, are all marked LPWStr and cross as UTF-16.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetInstallFolder();

    /// <summary>
    /// Takes the project name as UTF-16. VLIBEndAPIExport, below, returns a bool and takes a bool
    /// flag. With no MarshalAs, both use the default interop form, a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBBeginAPIExport([MarshalAs(UnmanagedType.LPWStr)]String ProjectName);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBEndAPIExport(bool _bLaunchProgram);

    /// <summary>
    /// Returns nothing, so any failure during shutdown cannot be reported through this declaration.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBShutdown();

    //! GEOMETRY EXPORTING

    // Functions for setting metadata
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetAxisRotationAngle(double _Angle);

    /// <summary>
    /// VLIBSetAxisRotationAngle, above, takes a bare double with no unit argument. Here the four
    /// strings are positional: Name, Description, Mark, Comments. VLIBBeginGeneral and
    /// VLIBCreateContainer put Comments before Mark and Description later. Argument lists cannot be
    /// copied between these calls without reordering.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetName([MarshalAs(UnmanagedType.LPWStr)] String Name,
                                    [MarshalAs(UnmanagedType.LPWStr)] String Description,
                                    [MarshalAs(UnmanagedType.LPWStr)] String Mark,
                                    [MarshalAs(UnmanagedType.LPWStr)] String Comments);

    /// <summary>
    /// Takes the uint returned by VLIBCreateScene. Handles in this class are plain uint values with
    /// no managed wrapper. The compiler cannot stop a level, document or workset id being passed
    /// where a scene id is expected.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetScene(uint _SceneId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetGeometryName([MarshalAs(UnmanagedType.LPWStr)]String Name);

    /// <summary>
    /// Takes the id as text rather than as a kUniqueId. kUniqueId's two string forms are 45 and 54
    /// characters long, and which one is passed decides whether Index2 is included.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetUniqueId([MarshalAs(UnmanagedType.LPWStr)] String UniqueID, bool bSetColorFromUniqueId);

    /// <summary>
    /// A signed int, unlike the uint handles used elsewhere. VLIBCreateContainer takes an id of the
    /// same name as its last argument, also as Int32.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetRevitId(int _Id);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetComponentType(eComponentType ComponentType);

    /// <summary>
    /// Takes a percentage as a signed int and returns a 4-byte BOOL. The three progress
    /// declarations share no handle, so the progress display they drive is held on the native side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBSetProgress(int Percent);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBShowProgress([MarshalAs(UnmanagedType.LPWStr)]String Title);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBHideProgress();

    /// <summary>
    /// Crosses as an Int16 in and a single byte out. The result is an eDataType, which has more
    /// kinds than there are VLIBAddParameter variants.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eDataType VLIBGetUnitDataType(eUnitType _Unit);

    /// <summary>
    /// Both sizes are plain ints and the result is a BOOL. The parameter names match the
    /// ExportCacheSize_Processing and ExportCacheSize_FileWrite sticky-setting keys, but nothing
    /// here links them.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBWaitForWriteQueue(int _ExportCacheSize, int _WriteCacheSize);

    /// <summary>
    /// Takes a uint of the same width that VLIBCreateContainer returns.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetComponentContainer(uint _CADFileId);

    // Functions for materials
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetCoreMaterial(uint MaterialUniqueID);

    /// <summary>
    /// VLIBSetCoreMaterial, just above, and this call both take a uint named as a unique id, not
    /// text. VLIBBeginMaterial is the declaration that returns a uint for materials.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetSurfaceMaterial(uint MaterialUniqueID);

    /// <summary>
    /// The survey point and project base point are VECTOR3D structs passed by value, so their
    /// managed layout must match the native struct. The base angle is a bare double. The returned
    /// uint is the kind of id later passed to VLIBSetScene and VLIBCreateLevel.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateScene([MarshalAs(UnmanagedType.LPWStr)] String SceneName,
                                              [MarshalAs(UnmanagedType.LPWStr)] String RevitDocumentUniqueId,
                                              TalrinixUtils.VECTOR3D _SurveyPoint,
                                              TalrinixUtils.VECTOR3D _ProjectBasePoint, double _ProjectBaseAngle);

    /// <summary>
    /// Needs a scene id and the document unique id as text. The returned uint is a level id of the
    /// kind taken by VLIBSetLevel, VLIBSetLevels and VLIBCreateContainer.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateLevel(double Elevation,
        [MarshalAs(UnmanagedType.LPWStr)] String Name,
        [MarshalAs(UnmanagedType.LPWStr)] String UniqueId,
        uint _SceneId, [MarshalAs(UnmanagedType.LPWStr)] String _DocumentUniqueId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetLevel(uint Level);

    /// <summary>
    /// Bottom comes before top here and in VLIBCreateContainer. VLIBSetColumnEndPoints and
    /// VLIBSetWallPoints put top before bottom.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetLevels(uint Bottom, uint Top);

    /// <summary>
    /// Takes a name, a source byte and a unique id string. The returned uint is then passed to
    /// VLIBSetDocument as a parameter named DocumentUniqueId. "UniqueId" in these names can
    /// therefore mean a uint handle as well as text.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateDocument([MarshalAs(UnmanagedType.LPWStr)] String Name,
        eDocumentSource _DocumentSource, [MarshalAs(UnmanagedType.LPWStr)] String UniqueId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetDocument(uint DocumentUniqueId);

    /// <summary>
    /// Passes an array pointer and a separate count. The marshaler sends the array as it is and
    /// never compares its length to _Count, so the count must not exceed pUniqueIds.Length.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetSystems(Int32 _Count,
        [MarshalAs(UnmanagedType.LPArray)] uint[] pUniqueIds);

    /// <summary>
    /// Takes group and parameter names plus a unit, and returns the uint that the three
    /// VLIBAddParameter declarations take as their first argument.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateParameter([MarshalAs(UnmanagedType.LPWStr)] String GroupName,
        [MarshalAs(UnmanagedType.LPWStr)] String ParameterName, eUnitType _Type);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddParameterText(uint CustomPropertyId, [MarshalAs(UnmanagedType.LPWStr)] String Value);

    /// <summary>
    /// Only the double variant carries its own unit. Text and integer values are added with nothing
    /// but the id and the value.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddParameterDouble(uint CustomPropertyId, double Value, eUnitType _Unit);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddParameterInteger(uint CustomPropertyId, int Value);

    /// <summary>
    /// Strings cross as UTF-16 and the three doubles are positional. VLIBCreatePlumbingSystem,
    /// next, takes the same first eight arguments in the same order and adds _FixtureUnits at the
    /// end.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateMechanicalSystem(
        [MarshalAs(UnmanagedType.LPWStr)] String _szUniqueId,
        [MarshalAs(UnmanagedType.LPWStr)] String _szName,
        eMechanicalSystemType _Type,
        [MarshalAs(UnmanagedType.LPWStr)] String _BaseEquipment,
        [MarshalAs(UnmanagedType.LPWStr)] String _Abbreviation,
        double _PressureLossOfCriticalPath,
        double _Flow,
        double _StaticPressure);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreatePlumbingSystem(
        [MarshalAs(UnmanagedType.LPWStr)] String _szUniqueId,
        [MarshalAs(UnmanagedType.LPWStr)] String _szName,
        ePlumbingSystemType _Type,
        [MarshalAs(UnmanagedType.LPWStr)] String _BaseEquipment,
        [MarshalAs(UnmanagedType.LPWStr)] String _Abbreviation,
        double _PressureLossOfCriticalPath,
        double _Flow,
        double _StaticPressure,
        double _FixtureUnits);

    /// <summary>
    /// Thirty-five arguments are passed purely by position. Apparent current, apparent load, true
    /// current and true load each come as a total followed by phases A, B and C, all as doubles.
    /// The compiler cannot catch two swapped doubles, so edits must follow the declaration order
    /// exactly. _CircuitType and _PowerFactorState are plain ints with no enum.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateElectricalSystem(
        [MarshalAs(UnmanagedType.LPWStr)] String _szUniqueId,
        [MarshalAs(UnmanagedType.LPWStr)] String _szName,
        eElectricalSystemType _Type,
        int _CircuitType,
        [MarshalAs(UnmanagedType.LPWStr)] String _BaseEquipment,
        [MarshalAs(UnmanagedType.LPWStr)] String _Abbreviation,
        double _ApparentCurrent,
        double _ApparentCurrentPhaseA,
        double _ApparentCurrentPhaseB,
        double _ApparentCurrentPhaseC,
        double _ApparentLoad,
        double _ApparentLoadPhaseA,
        double _ApparentLoadPhaseB,
        double _ApparentLoadPhaseC,
        bool _BalancedLoad,
        int _GroundConductorsNumber,
        int _HotConductorsNumber,
        int _NeutralConductorsNumber,
        int _PolesNumber,
        [MarshalAs(UnmanagedType.LPWStr)] String _LoadClassifications,
        [MarshalAs(UnmanagedType.LPWStr)] String _LoadName,
        double _PowerFactor,
        int _PowerFactorState,
        double _Rating,
        int _RunsNumber,
        double _TrueCurrent,
        double _TrueCurrentPhaseA,
        double _TrueCurrentPhaseB,
        double _TrueCurrentPhaseC,
        double _TrueLoad,
        double _TrueLoadPhaseA,
        double _TrueLoadPhaseB,
        double _TrueLoadPhaseC,
        double _Voltage,
        double _VoltageDrop);

    /// <summary>
    /// Returns a uint of the kind later taken by VLIBSetWorkset, VLIBBeginGeneral and
    /// VLIBCreateContainer.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateWorkset([MarshalAs(UnmanagedType.LPWStr)] String Name, [MarshalAs(UnmanagedType.LPWStr)] String _UniqueId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetWorkset(uint WorksetUniqueId);

    // Functions for exporting line drawings
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginGeneralLineDrawing ();

    /// <summary>
    /// Unlike VLIBBeginGeneralLineDrawing, above, this takes a container id. Both return a uint,
    /// and VLIBEndLineDrawing takes no argument.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginCADLineDrawing (uint _ContainerId);

    /// <summary>
    /// Each add call carries its own uint colour but no drawing handle. Which drawing receives the
    /// segment is decided on the native side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingSegment (TalrinixUtils.VECTOR3D Pt0, TalrinixUtils.VECTOR3D Pt1, uint Color);

    /// <summary>
    /// The arc is given by centre, radius, two axis vectors and start and end angles. No unit is
    /// passed for the angles.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingArc (TalrinixUtils.VECTOR3D Center, double Radius, TalrinixUtils.VECTOR3D XAxis,
                                                    TalrinixUtils.VECTOR3D YAxis, double StartAngle, double EndAngle, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingCircle (TalrinixUtils.VECTOR3D Center, double Radius, TalrinixUtils.VECTOR3D Normal, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingEllipseArc (TalrinixUtils.VECTOR3D Center, double RadiusX, double RadiusY, TalrinixUtils.VECTOR3D XAxis,
                                                    TalrinixUtils.VECTOR3D YAxis, double StartAngle, double EndAngle, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingEllipse (TalrinixUtils.VECTOR3D Center, double RadiusX, double RadiusY,
                                                    TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, uint Color);

    /// <summary>
    /// Three arrays cross with two independent counts. pControlPoints and pWeights are both bounded
    /// only by _ControlPointCount, and pKnots by KnotCount. None is checked against its array
    /// length, so each array must hold at least its count.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingNURBSCurve(Int32 _ControlPointCount,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pControlPoints,
        [MarshalAs(UnmanagedType.LPArray)] double[] pWeights,
        Int32 Degree, bool Closed, bool Cyclic, Int32 KnotCount,
        [MarshalAs(UnmanagedType.LPArray)] double[] pKnots, uint Color);

    /// <summary>
    /// Positions and tangents share _ControlPointCount, so both arrays must be at least that long.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddLineDrawingHermiteSpline(Int32 _ControlPointCount,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] _pPositions,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] _pTangents, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndLineDrawing();

    // Floor functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginFloor ();

    /// <summary>
    /// VLIBBeginFloor, above, returns a uint, yet this call and VLIBEndFloor take none. Every Set
    /// call between Begin and End therefore relies on native state to know its target. The same
    /// holds for the wall, column, beam, grid line, load, markup and other Begin/End groups.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetFloorNormal (TalrinixUtils.VECTOR3D Normal);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndFloor ();

    // Load functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginLoad(uint _LoadCaseId, bool _bIsReaction);

    /// <summary>
    /// VLIBBeginLoad, above, takes a load case id and a reaction flag passed as a 4-byte BOOL. This
    /// boundary call passes a point array with its own count, which must not exceed the array
    /// length.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetAreaLoadBoundary(Int32 _PointCount, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] _pPoints);

    /// <summary>
    /// Each load form pairs a point with a force vector and a moment vector. A point load has one
    /// point, a line load two, a non-uniform area load three, and a uniform area load none.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetPointLoad(TalrinixUtils.VECTOR3D _Point, TalrinixUtils.VECTOR3D _Force, TalrinixUtils.VECTOR3D _Moment);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetLineLoad(TalrinixUtils.VECTOR3D _Point0, TalrinixUtils.VECTOR3D _Force0, TalrinixUtils.VECTOR3D _Moment0,
        TalrinixUtils.VECTOR3D _Point1, TalrinixUtils.VECTOR3D _Force1, TalrinixUtils.VECTOR3D _Moment1);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetUniformAreaLoad(TalrinixUtils.VECTOR3D _Force, TalrinixUtils.VECTOR3D _Moment);

    /// <summary>
    /// Nine VECTOR3D values are passed in strict point, force, moment order for each of three
    /// points. A swapped pair still compiles because all share one type.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetNonUniformAreaLoad(TalrinixUtils.VECTOR3D _Point0, TalrinixUtils.VECTOR3D _Force0, TalrinixUtils.VECTOR3D _Moment0,
        TalrinixUtils.VECTOR3D _Point1, TalrinixUtils.VECTOR3D _Force1, TalrinixUtils.VECTOR3D _Moment1,
        TalrinixUtils.VECTOR3D _Point2, TalrinixUtils.VECTOR3D _Force2, TalrinixUtils.VECTOR3D _Moment2);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndLoad();

    // Point cloud functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBPointCloudBegin();

    /// <summary>
    /// VLIBPointCloudBegin, above, returns a uint. Here the count is a uint, while most counts in
    /// this class are Int32, and points use the VECTOR3DC type rather than VECTOR3D.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBPointCloudSetPoints(uint _Count, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3DC[] _pPoints);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBPointCloudEnd();

    /// <summary>
    /// Vertices and indices each pass with their own count. Indices are uint here, while
    /// VLIBSetRevisionCloudLines and VLIBSetBoxLines take Int32 indices, so one index array cannot
    /// be handed to both without conversion. Colour is a VECTOR4D here rather than the uint used by
    /// line drawing.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddTriangleMesh(Int32 VertexCount,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pVertices,
        Int32 IndexCount, [MarshalAs(UnmanagedType.LPArray)] uint[] pIndices,
        TalrinixUtils.VECTOR4D Color, bool bIsSolid);

    // General functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginGeneral (TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, TalrinixUtils.VECTOR3D ZAxis, TalrinixUtils.VECTOR3D Origin, double Scale, bool _MirrorX, bool _MirrorY,
        [MarshalAs(UnmanagedType.LPWStr)] String Name, [MarshalAs(UnmanagedType.LPWStr)] String GeometryName, [MarshalAs(UnmanagedType.LPWStr)] String Comments, [MarshalAs(UnmanagedType.LPWStr)] String Mark, [MarshalAs(UnmanagedType.LPWStr)] String Description,
        Int32 _CategoryId, uint _WorksetUniqueId, uint _DocumentUniqueId, Int32 _SystemCount, [MarshalAs(UnmanagedType.LPArray)] uint [] _pSystemUniqueIds);

    /// <summary>
    /// VLIBBeginGeneral, above, takes everything in one call: three axes and an origin, a scale,
    /// two mirror flags, five strings, a category id, and workset, document and system ids. Its
    /// _SystemCount and _pSystemUniqueIds follow the same count-plus-array rule as VLIBSetSystems.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndGeneral ();

    // Wall functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginWall ();

    /// <summary>
    /// One Count covers both arrays, so top and bottom outlines must each hold at least Count
    /// points.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetWallPoints (Int32 Count, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pPointsTop, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pPointsBot);

    /// <summary>
    /// Thickness is a single double with no unit argument.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetWallCrossSection (double Thickness);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndWall ();

    /// <summary>
    /// Declared after VLIBEndWall. Declaration order in this class says nothing about the order in
    /// which the native side accepts calls.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetWallCreationNormal (TalrinixUtils.VECTOR3D Normal);

    // Column functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginColumn ();

    /// <summary>
    /// Top point first, bottom second.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetColumnEndPoints (TalrinixUtils.VECTOR3D PtTop, TalrinixUtils.VECTOR3D PtBot);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndColumn ();

    // Circular extrusion functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginCircularExtrusion();

    /// <summary>
    /// Each call passes one path with its own diameter, thickness and vertex array. _VertexCount
    /// must not exceed the array length.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddCircularExtrusionPath(double _Diameter, double _Thickness, Int32 _VertexCount, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] _pVertices);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndCircularExtrusion();

    // Beam functions
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginBeam ();

    /// <summary>
    /// Count and point array follow the same rule as the other array calls: the count must not
    /// exceed the array.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetBeamPoints (Int32 Count, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pPoints);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndBeam ();

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginGridLine ();

    /// <summary>
    /// End points and colour go in one call between VLIBBeginGridLine and VLIBEndGridLine.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetGridLineEndPoints (TalrinixUtils.VECTOR3D Pt0, TalrinixUtils.VECTOR3D Pt1, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndGridLine ();

    // Markup 3D
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginMarkup3D(eComponentType _Type);

    /// <summary>
    /// VLIBBeginMarkup3D, above, takes an eComponentType, so the markup kind is chosen from that
    /// enum's markup members. The leader elbow and end are always passed, even when _bHasLeader is
    /// false, because VECTOR3D arguments cannot be omitted.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMarkup3DTextNote([MarshalAs(UnmanagedType.LPWStr)] String Note, double Width, double Height, TalrinixUtils.VECTOR3D Origin,
        TalrinixUtils.VECTOR3D BaseDir, TalrinixUtils.VECTOR3D UpDir, eAlignment2D Alignment, uint Color,
        bool _bHasLeader, TalrinixUtils.VECTOR3D _LeaderElbow, TalrinixUtils.VECTOR3D _LeaderEnd);

    /// <summary>
    /// Start point, end point and colour in one call. It uses the same Begin/End pair as the text
    /// note.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMarkup3DPointToPointDimension(TalrinixUtils.VECTOR3D _StartPoint, TalrinixUtils.VECTOR3D _EndPoint, uint Color);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndMarkup3D();

    // Revision cloud
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginRevisionCloud();

    /// <summary>
    /// VLIBBeginRevisionCloud, above, returns a uint. Here vertices and Int32 indices each pass
    /// with their own count, and the declaration does not relate the two. An index outside the
    /// vertex range is not caught on this side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetRevisionCloudLines(Int32 LineVertexCount,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pLineVertices, Int32 LineIndexCount,
        [MarshalAs(UnmanagedType.LPArray)] Int32[] pLineIndices);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndRevisionCloud();

    // Volume
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginBox();

    /// <summary>
    /// Same signature as VLIBSetRevisionCloudLines: vertices plus Int32 indices with independent
    /// counts.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetBoxLines(Int32 LineVertexCount,
        [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pLineVertices, Int32 LineIndexCount,
        [MarshalAs(UnmanagedType.LPArray)] Int32[] pLineIndices);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndBox();

    /// <summary>
    /// Takes the view's unique id as text and returns a uint. VLIBSetViewObjects, next, is one of
    /// the few Set calls that also returns a uint.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginView([MarshalAs(UnmanagedType.LPWStr)] String UniqueId);

    /// <summary>
    /// Object ids are uint values with an Int32 count. The count must not exceed the array length.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBSetViewObjects(Int32 _Count, [MarshalAs(UnmanagedType.LPArray)]uint[] pObjectIds);

    /// <summary>
    /// Forward, right and up vectors, a perspective flag and a scale are passed as given. No
    /// normalisation happens on the managed side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetViewCamera(TalrinixUtils.VECTOR3D _Origin, TalrinixUtils.VECTOR3D _Fwd, TalrinixUtils.VECTOR3D _Right, TalrinixUtils.VECTOR3D _Up, bool _Perspective, double _Scale);

    /// <summary>
    /// One plane per call, as an origin and a direction vector.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBAddViewClipPlane(TalrinixUtils.VECTOR3D _Origin, TalrinixUtils.VECTOR3D _Direction);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndView();

    /// <summary>
    /// Returns a uint of the kind taken by VLIBSetCoreMaterial and VLIBSetSurfaceMaterial. The
    /// property setters that follow carry no handle, so they apply to whatever the native side
    /// holds between this call and VLIBEndMaterial.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginMaterial([MarshalAs(UnmanagedType.LPWStr)] String Name, eMaterialType Type, uint Color, [MarshalAs(UnmanagedType.LPWStr)] String UniqueId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndMaterial();

    /// <summary>
    /// Density is a single double, while Young's modulus, Poisson's ratio and shear modulus are
    /// each a VECTOR3D.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMaterialMechanicalProperties(eMaterialPhysicalBehavior Behavior, double Density,
                                                                    TalrinixUtils.VECTOR3D YoungsModulus, TalrinixUtils.VECTOR3D PoissonsRatio,
                                                                    TalrinixUtils.VECTOR3D ShearModulus);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMaterialConcreteProperties(double Compression, double ShearStrengthModification, bool Lightweight);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMaterialStrengthProperties(double YieldStrength, double TensileStrength);

    /// <summary>
    /// Two strings, then eight doubles in a fixed order, then the construction byte. The doubles
    /// share one type, so a transposed strength value still compiles.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMaterialWoodProperties([MarshalAs(UnmanagedType.LPWStr)] String Species, [MarshalAs(UnmanagedType.LPWStr)] String StrengthGrade,
                                                                    double Bending, double TensileStrength, double CompressionParallelToGrain, double CompressionPerpendicularToGrain,
                                                                    double ShearParallelToGrain, double TensionParallelToGrain, double TensionPerpendicularToGrain, double AverageModulus,
                                                                    eMaterialWoodConstruction Construction);

    /// <summary>
    /// After the behaviour byte, expansion vector, light flag and conductivity vector come ten
    /// doubles in fixed order. As with the wood call, a transposed pair compiles unnoticed.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetMaterialThermalProperties(eMaterialThermalBehavior Behavior, TalrinixUtils.VECTOR3D ExpansionCoefficient, bool TransmitsLight,
                                                                    TalrinixUtils.VECTOR3D Conductivity, double SpecificHeat, double Emissivity, double Permeability, double Porosity, double Reflectivity,
                                                                    double ElectricalResistivity, double Viscosity, double SpecificHeatOfVaporization, double VaporPressure, double Compressibility);

    // Functions for setting global components settings
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetVariableText(eRegistryVariable _Variable, [MarshalAs(UnmanagedType.LPWStr)] string _Value);

    /// <summary>
    /// VLIBStickySettingsSetVariableText, above, declares its value as lowercase string, the same
    /// type as String. All four typed setters take an eRegistryVariable as their key.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetVariableInteger(eRegistryVariable _Variable, Int32 _Value);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetVariableDouble(eRegistryVariable _Variable, double _Value);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetVariableBoolean(eRegistryVariable _Variable, bool _Value);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSave();

    /// <summary>
    /// The only declaration that takes eUnitMode. It also takes a bool marshaled as a 4-byte BOOL
    /// and an eDocumentSource byte.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsRead(bool _bExport, eDocumentSource _Source, eUnitMode _UnitMode);

    /// <summary>
    /// Reads come in four typed forms to match the setters. Text uses the custom return marshaler,
    /// Integer and Double return plain values, and Boolean returns a 4-byte BOOL.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBStickySettingsGetVariableValueText(eRegistryVariable _Variable);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBStickySettingsGetVariableValueInteger(eRegistryVariable _Variable);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern double VLIBStickySettingsGetVariableValueDouble(eRegistryVariable _Variable);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBStickySettingsGetVariableValueBoolean(eRegistryVariable _Variable);

    /// <summary>
    /// Answers for one eComponentType at a time, passed as a byte, with a 4-byte BOOL result.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBStickySettingsIsComponentTypeExcluded(eComponentType _Type);

    /// <summary>
    /// Takes a profile name as UTF-16 and returns a 4-byte BOOL.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBStickySettingsSelectProfile([MarshalAs(UnmanagedType.LPWStr)]String _szProfileName);

    /// <summary>
    /// Takes a name and also returns text through the custom marshaler.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBStickySettingsSetCurrentProfileName([MarshalAs(UnmanagedType.LPWStr)]String _szProfileName);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsDeleteProfile([MarshalAs(UnmanagedType.LPWStr)]String _szProfileName);

    // Retrieve the default profile name
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBStickySettingsGetDefaultProfile();

    /// <summary>
    /// VLIBStickySettingsGetDefaultProfile, above, returns a name. This count and
    /// VLIBStickySettingsGetProfileName, next, enumerate profiles by Int32 index. That index is not
    /// checked against the count on the managed side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBStickySettingsGetProfileCount();

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBStickySettingsGetProfileName(Int32 _Index);

    /// <summary>
    /// Takes no arguments. Which profile it applies to is held on the native side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetCurrentProfileDefaults();

    /// <summary>
    /// Sends a byte array with an Int32 count. Every eComponentType value fits a byte because COUNT
    /// is 140, though the declaration itself does not say what each byte means.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBStickySettingsSetIncludedComponents(Int32 _Count, [MarshalAs(UnmanagedType.LPArray)] byte[] _pIncludedComponents);

    /// <summary>
    /// Twenty-nine positional arguments: nine strings, eight eUnitType display units, eight
    /// decimal-place counts, a thread count and three flags. Units and counts both follow the order
    /// distance, force, temperature, area, volume, angle, mass, pressure. A swapped pair within
    /// either group still compiles. The thread count and flags share names with eRegistryVariable
    /// keys, but nothing here links them.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetOptions([MarshalAs(UnmanagedType.LPWStr)]String ProjectAuthor, [MarshalAs(UnmanagedType.LPWStr)]String ProjectOrgName, [MarshalAs(UnmanagedType.LPWStr)]String ProjectOrgDesc,
        [MarshalAs(UnmanagedType.LPWStr)]String ProjectClient, [MarshalAs(UnmanagedType.LPWStr)]String ProjectName, [MarshalAs(UnmanagedType.LPWStr)]String ProjectNumber,
        [MarshalAs(UnmanagedType.LPWStr)]String ProjectBuildingName, [MarshalAs(UnmanagedType.LPWStr)]String ProjectAddress,
        [MarshalAs(UnmanagedType.LPWStr)]String ProjectStatus, eUnitType DisplayUnitsDistance, eUnitType DisplayUnitsForce, eUnitType DisplayUnitsTemperature,
        eUnitType DisplayUnitsArea, eUnitType DisplayUnitsVolume, eUnitType DisplayUnitsAngle, eUnitType DisplayUnitsMass, eUnitType DisplayUnitsPressure,
        Int32 DisplayUnitsDistanceDecimalPlaces, Int32 DisplayUnitsForceDecimalPlaces, Int32 DisplayUnitsTemperatureDecimalPlaces,
        Int32 DisplayUnitsAreaDecimalPlaces, Int32 DisplayUnitsVolumeDecimalPlaces, Int32 DisplayUnitsAngleDecimalPlaces,
        Int32 DisplayUnitsMassDecimalPlaces, Int32 DisplayUnitsPressureDecimalPlaces, Int32 revitThreadCount, bool DetectCircleSections,
        bool LowMemoryMode, bool AutoCompact);

    /// <summary>
    /// Takes four strings, bottom and top level ids, document and workset ids, a component type
    /// byte, a text unique id and an Int32 id. It returns a uint container id of the width taken by
    /// VLIBBeginCADLineDrawing and VLIBSetComponentContainer.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateContainer([MarshalAs(UnmanagedType.LPWStr)] String szName,
                                                 [MarshalAs(UnmanagedType.LPWStr)] String szComments,
                                                 [MarshalAs(UnmanagedType.LPWStr)] String szMark,
                                                 [MarshalAs(UnmanagedType.LPWStr)] String szDescription,
                                                 uint BotLevelId,
                                                 uint TopLevelId,
                                                 uint DocumentId,
                                                 uint WorksetId,
                                                 eComponentType Type,
                                                 [MarshalAs(UnmanagedType.LPWStr)] String UniqueId,
                                                 Int32 RevitId);

    /// <summary>
    /// DllImport binds by the C# method name unless EntryPoint is given, and none is given in this
    /// class. Renaming any of these methods, including this one as spelled, changes which native
    /// export the runtime looks for.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetOnmiClass([MarshalAs(UnmanagedType.LPWStr)] String _szName, [MarshalAs(UnmanagedType.LPWStr)] String _szNumber);

    /// <summary>
    /// Takes a uint of the kind VLIBBeginFamily, below, returns.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBSetFamily(uint _FamilyUniqueId);

    // Functions for exporting component groups
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginFamily([MarshalAs(UnmanagedType.LPWStr)] String _szName);

    /// <summary>
    /// VLIBBeginFamily, above, takes a UTF-16 name and returns a uint. This End call takes no
    /// handle.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndFamily();

    // Functions for exporting load cases and combinations
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBBeginLoadCasesAndCombinations();

    /// <summary>
    /// VLIBBeginLoadCasesAndCombinations, above, takes no arguments. Each load case returns a uint,
    /// which is the type of the _LoadCaseId that VLIBBeginLoad takes.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateLoadCase([MarshalAs(UnmanagedType.LPWStr)] String _szName, [MarshalAs(UnmanagedType.LPWStr)] String _szType, [MarshalAs(UnmanagedType.LPWStr)] String _szUniqueId);

    /// <summary>
    /// The formula is passed as plain text, with no parsing on the managed side.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBCreateLoadCombination([MarshalAs(UnmanagedType.LPWStr)] String _szName, [MarshalAs(UnmanagedType.LPWStr)] String _szFormula, [MarshalAs(UnmanagedType.LPWStr)] String _szUniqueId);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndLoadCasesAndCombinations();

    /// <summary>
    /// A general Begin that takes the component type directly and returns a uint like the
    /// type-specific Begin calls. VLIBEndComponent closes it.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern uint VLIBBeginComponent (eComponentType _Type);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndComponent ();

    //! COMPONENT IMPORTING

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBBeginImport([MarshalAs(UnmanagedType.LPWStr)] String _szFile);

    /// <summary>
    /// VLIBBeginImport, above, takes the file path and returns a 4-byte BOOL. The getters from here
    /// to VLIBEndImport identify data only by Int32 indices, never by a handle. They read whatever
    /// the native side loaded, so only one import can be addressed at a time through this
    /// interface.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentCount();

    /// <summary>
    /// A per-component check by index, returned as a 4-byte BOOL.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern bool VLIBGetImportedComponentValid(Int32 _Component);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedComponentName(Int32 _Component);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eComponentType VLIBGetImportedComponentType(Int32 _Component);

    /// <summary>
    /// Returns a kUniqueId by value, so struct layout again decides how the bytes land. IsValid
    /// reports whether any field came back nonzero.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBGetImportedComponentUniqueId(Int32 _Component);

    /// <summary>
    /// Geometry indices are a second level under a component index. Both are passed to every
    /// geometry getter.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentGeometryCount(Int32 _Component);

    /// <summary>
    /// Returns a plain Int32, not an enum.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentGeometryType(Int32 _Component, Int32 _Geometry);

    /// <summary>
    /// Gives the number of profile loops, which the loop getter, next, addresses by a third Int32
    /// index.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentGeometryProfileLoopCount(Int32 _Component, Int32 _Geometry);

    /// <summary>
    /// Cdecl with ExactSpelling, unlike most entries here, which use the default Winapi convention.
    /// The native export must match: on 32-bit a mismatch unbalances the stack, while on 64-bit
    /// Windows the conventions coincide. Vertices come back as a raw VECTOR3D pointer plus a count,
    /// not a marshaled array. The caller reads exactly vertexCount elements inside an unsafe block,
    /// and nothing here copies them.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void VLIBGetImportedComponentGeometryProfileLoop(Int32 _Component, Int32 _Geometry, Int32 Loop, out TalrinixUtils.VECTOR3D* vertices, out Int32 vertexCount);

    /// <summary>
    /// Same raw pointer and count pattern as the profile loop getter, without the loop index.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe void VLIBGetImportedComponentGeometryPath(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D* vertices, out Int32 vertexCount);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern double VLIBGetImportedComponentGeometryThickness(Int32 _Component, Int32 _Geometry);

    /// <summary>
    /// Direction comes back through an out struct, written into the caller's variable rather than
    /// handed over as a pointer.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBGetImportedComponentGeometryDirection(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D Direction);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern double VLIBGetImportedComponentGeometryCircleRadius(Int32 _Component, Int32 _Geometry);

    /// <summary>
    /// Returns a 4-byte BOOL plus two raw pointers, each with its own count. vertexCount bounds
    /// reads from vertices and indexCount bounds reads from indices.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe bool VLIBGetImportedComponentGeometryMesh(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D* vertices,
                                                            out Int32 vertexCount, out UInt32* indices, out Int32 indexCount);

    /// <summary>
    /// Parameter indices are a second level under a component index.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentParameterCount(Int32 _Component);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedComponentParameterName(Int32 _Component, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedComponentParameterGroup(Int32 _Component, Int32 _Parameter);

    /// <summary>
    /// The unit crosses as Int16. The double, integer and text getters that follow all read the
    /// same parameter index, and choosing among them is left to the caller.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eUnitType VLIBGetImportedComponentParameterUnit(Int32 _Component, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern double VLIBGetImportedComponentParameterDoubleValue(Int32 _Component, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedComponentParameterIntegerValue(Int32 _Component, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedComponentParameterTextValue(Int32 _Component, Int32 _Parameter);

    /// <summary>
    /// Returns a kUniqueId by value for the same component and parameter indices.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBGetImportedComponentParameterUniqueId(Int32 _Component, Int32 _Parameter);

    /// <summary>
    /// Families have their own index space, separate from component indices. They come with a
    /// parallel set of name, unique id, parameter, group, unit and typed value getters.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedFamilyCount();

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedFamilyName(Int32 _Family);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBGetImportedFamilyUniqueId(Int32 _Family);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedFamilyParameterCount(Int32 _Family);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedFamilyParameterName(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedFamilyParameterGroup(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eUnitType VLIBGetImportedFamilyParameterUnit(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern double VLIBGetImportedFamilyParameterDoubleValue(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedFamilyParameterIntegerValue(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedFamilyParameterTextValue(Int32 _Family, Int32 _Parameter);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBGetImportedFamilyParameterUniqueId(Int32 _Family, Int32 _Parameter);

    /// <summary>
    /// Operations are a third index space. Each holds issues addressed by a second index, and each
    /// issue holds object ids addressed by a third.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedOperationCount();

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationName(Int32 _Operation);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationTypeName(Int32 _Operation);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationCategoryName(Int32 _Operation);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationComments(Int32 _Operation);

    /// <summary>
    /// Counts issues for one operation, and the issue getters below take both indices.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedOperationIssueCount(Int32 _Operation);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueName(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueReporter(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueAssignee(Int32 _Operation, Int32 _Issue);

    /// <summary>
    /// Severity and status come back as single bytes placed in their enums without range checks.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eSeverity VLIBGetImportedOperationIssueSeverity(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern eIssueStatus VLIBGetImportedOperationIssueStatus(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueSummary(Int32 _Operation, Int32 _Issue);

    /// <summary>
    /// Dates come back as text, not DateTime, so any parsing is up to the caller.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueCreationDate(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueDueDate(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueUniqueId(Int32 _Operation, Int32 _Issue);

    [DllImport(TALRINIX_LIB_NAME)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
    public static extern String VLIBGetImportedOperationIssueUserComments(Int32 _Operation, Int32 _Issue);

    /// <summary>
    /// The issue number is an Int32, separate from the issue index used to fetch it.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedOperationIssueNumber(Int32 _Operation, Int32 _Issue);

    /// <summary>
    /// Counts object ids for one issue, and VLIBGetImportedOperationIssueObjectId, next, takes all
    /// three indices.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern Int32 VLIBGetImportedOperationIssueObjectCount(Int32 _Operation, Int32 _Issue);

    /// <summary>
    /// Each object id is a full kUniqueId returned by value.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern kUniqueId VLIBGetImportedOperationIssueObjectId(Int32 _Operation, Int32 _Issue, Int32 _Object);

    /// <summary>
    /// Returns nothing, so unlike VLIBBeginImport it cannot report failure.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndImport();

    //! SELECTION REFLECTION

    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBBeginSelectionReflection();

    /// <summary>
    /// VLIBBeginSelectionReflection, above, takes no arguments. This call returns an Int32 and
    /// hands back a raw pointer to UInt32 ids plus a type as an out Int32. Like the geometry
    /// pointer getters it is Cdecl and unmarshaled, so the ids are read straight from unmanaged
    /// memory inside an unsafe block.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe Int32 VLIBGetSelectionReflection(out UInt32* Ids, out Int32 _Type);

    /// <summary>
    /// Takes no arguments and returns nothing, closing the pair opened by
    /// VLIBBeginSelectionReflection.
    /// </summary>
    [DllImport(TALRINIX_LIB_NAME)]
    public static extern void VLIBEndSelectionReflection();
}
