// Stand-in for Revit's API, written for this project (not Autodesk code): the unit API, both
// generations side by side: ForgeTypeId / UnitTypeId / SpecTypeId (Revit 2021+) and
// DisplayUnitType / UnitType (up to Revit 2021), plus Units, FormatOptions and UnitUtils.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this("") { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? ""; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        // FNV-1a of the type id: stable across runtimes and distinct for all UnitTypeId constants.
        public override int GetHashCode()
        {
            uint h = 2166136261;
            foreach (char c in TypeId) { h ^= c; h *= 16777619; }
            return (int)h;
        }
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
        public override string ToString() => TypeId;
        // Property name of a UnitTypeId / SpecTypeId constant ("Meters"), or "" for others.
        internal string ShortName
        {
            get
            {
                int c = TypeId.IndexOf(':'), d = TypeId.LastIndexOf('-');
                if (c < 0 || d < c) return "";
                string s = TypeId.Substring(c + 1, d - c - 1);
                return s.Length == 0 ? s : char.ToUpperInvariant(s[0]) + s.Substring(1);
            }
        }
        internal static ForgeTypeId Unit(string name) => new ForgeTypeId("autodesk.unit.unit:" + char.ToLowerInvariant(name[0]) + name.Substring(1) + "-1.0.1");
        internal static ForgeTypeId Spec(string name) => new ForgeTypeId("autodesk.spec.aec:" + char.ToLowerInvariant(name[0]) + name.Substring(1) + "-2.0.0");
        // UnitTypeId / SpecTypeId constant by property name, or null.
        internal static ForgeTypeId UnitByName(string name) => ByName(typeof(UnitTypeId), name);
        internal static ForgeTypeId SpecByName(string name) => ByName(typeof(SpecTypeId), name);
        static ForgeTypeId ByName(Type constants, string name) =>
            constants.GetProperty(name ?? "", BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase)?.GetValue(null) as ForgeTypeId;
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Acres { get; } = ForgeTypeId.Unit(nameof(Acres));
        public static ForgeTypeId Amperes { get; } = ForgeTypeId.Unit(nameof(Amperes));
        public static ForgeTypeId Atmospheres { get; } = ForgeTypeId.Unit(nameof(Atmospheres));
        public static ForgeTypeId Bars { get; } = ForgeTypeId.Unit(nameof(Bars));
        public static ForgeTypeId BritishThermalUnits { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnits));
        public static ForgeTypeId BritishThermalUnitsPerDegreeFahrenheit { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerDegreeFahrenheit));
        public static ForgeTypeId BritishThermalUnitsPerHour { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerHour));
        public static ForgeTypeId BritishThermalUnitsPerHourCubicFoot { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerHourCubicFoot));
        public static ForgeTypeId BritishThermalUnitsPerHourFootDegreeFahrenheit { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerHourFootDegreeFahrenheit));
        public static ForgeTypeId BritishThermalUnitsPerHourSquareFoot { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerHourSquareFoot));
        public static ForgeTypeId BritishThermalUnitsPerHourSquareFootDegreeFahrenheit { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerHourSquareFootDegreeFahrenheit));
        public static ForgeTypeId BritishThermalUnitsPerPound { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerPound));
        public static ForgeTypeId BritishThermalUnitsPerPoundDegreeFahrenheit { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerPoundDegreeFahrenheit));
        public static ForgeTypeId BritishThermalUnitsPerSecond { get; } = ForgeTypeId.Unit(nameof(BritishThermalUnitsPerSecond));
        public static ForgeTypeId Calories { get; } = ForgeTypeId.Unit(nameof(Calories));
        public static ForgeTypeId CaloriesPerSecond { get; } = ForgeTypeId.Unit(nameof(CaloriesPerSecond));
        public static ForgeTypeId Candelas { get; } = ForgeTypeId.Unit(nameof(Candelas));
        public static ForgeTypeId CandelasPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(CandelasPerSquareMeter));
        public static ForgeTypeId Celsius { get; } = ForgeTypeId.Unit(nameof(Celsius));
        public static ForgeTypeId CelsiusInterval { get; } = ForgeTypeId.Unit(nameof(CelsiusInterval));
        public static ForgeTypeId Centimeters { get; } = ForgeTypeId.Unit(nameof(Centimeters));
        public static ForgeTypeId CentimetersPerMinute { get; } = ForgeTypeId.Unit(nameof(CentimetersPerMinute));
        public static ForgeTypeId CentimetersToTheFourthPower { get; } = ForgeTypeId.Unit(nameof(CentimetersToTheFourthPower));
        public static ForgeTypeId CentimetersToTheSixthPower { get; } = ForgeTypeId.Unit(nameof(CentimetersToTheSixthPower));
        public static ForgeTypeId Centipoises { get; } = ForgeTypeId.Unit(nameof(Centipoises));
        public static ForgeTypeId CubicCentimeters { get; } = ForgeTypeId.Unit(nameof(CubicCentimeters));
        public static ForgeTypeId CubicFeet { get; } = ForgeTypeId.Unit(nameof(CubicFeet));
        public static ForgeTypeId CubicFeetPerKip { get; } = ForgeTypeId.Unit(nameof(CubicFeetPerKip));
        public static ForgeTypeId CubicFeetPerMinute { get; } = ForgeTypeId.Unit(nameof(CubicFeetPerMinute));
        public static ForgeTypeId CubicFeetPerMinuteCubicFoot { get; } = ForgeTypeId.Unit(nameof(CubicFeetPerMinuteCubicFoot));
        public static ForgeTypeId CubicFeetPerMinuteSquareFoot { get; } = ForgeTypeId.Unit(nameof(CubicFeetPerMinuteSquareFoot));
        public static ForgeTypeId CubicFeetPerMinuteTonOfRefrigeration { get; } = ForgeTypeId.Unit(nameof(CubicFeetPerMinuteTonOfRefrigeration));
        public static ForgeTypeId CubicInches { get; } = ForgeTypeId.Unit(nameof(CubicInches));
        public static ForgeTypeId CubicMeters { get; } = ForgeTypeId.Unit(nameof(CubicMeters));
        public static ForgeTypeId CubicMetersPerHour { get; } = ForgeTypeId.Unit(nameof(CubicMetersPerHour));
        public static ForgeTypeId CubicMetersPerKilonewton { get; } = ForgeTypeId.Unit(nameof(CubicMetersPerKilonewton));
        public static ForgeTypeId CubicMetersPerSecond { get; } = ForgeTypeId.Unit(nameof(CubicMetersPerSecond));
        public static ForgeTypeId CubicMillimeters { get; } = ForgeTypeId.Unit(nameof(CubicMillimeters));
        public static ForgeTypeId CubicYards { get; } = ForgeTypeId.Unit(nameof(CubicYards));
        public static ForgeTypeId Currency { get; } = ForgeTypeId.Unit(nameof(Currency));
        public static ForgeTypeId Custom { get; } = ForgeTypeId.Unit(nameof(Custom));
        public static ForgeTypeId CyclesPerSecond { get; } = ForgeTypeId.Unit(nameof(CyclesPerSecond));
        public static ForgeTypeId Decimeters { get; } = ForgeTypeId.Unit(nameof(Decimeters));
        public static ForgeTypeId Degrees { get; } = ForgeTypeId.Unit(nameof(Degrees));
        public static ForgeTypeId DegreesMinutes { get; } = ForgeTypeId.Unit(nameof(DegreesMinutes));
        public static ForgeTypeId DekanewtonMeters { get; } = ForgeTypeId.Unit(nameof(DekanewtonMeters));
        public static ForgeTypeId DekanewtonMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(DekanewtonMetersPerMeter));
        public static ForgeTypeId Dekanewtons { get; } = ForgeTypeId.Unit(nameof(Dekanewtons));
        public static ForgeTypeId DekanewtonsPerMeter { get; } = ForgeTypeId.Unit(nameof(DekanewtonsPerMeter));
        public static ForgeTypeId DekanewtonsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(DekanewtonsPerSquareMeter));
        public static ForgeTypeId Fahrenheit { get; } = ForgeTypeId.Unit(nameof(Fahrenheit));
        public static ForgeTypeId FahrenheitInterval { get; } = ForgeTypeId.Unit(nameof(FahrenheitInterval));
        public static ForgeTypeId Feet { get; } = ForgeTypeId.Unit(nameof(Feet));
        public static ForgeTypeId FeetFractionalInches { get; } = ForgeTypeId.Unit(nameof(FeetFractionalInches));
        public static ForgeTypeId FeetOfWater39_2DegreesFahrenheit { get; } = ForgeTypeId.Unit(nameof(FeetOfWater39_2DegreesFahrenheit));
        public static ForgeTypeId FeetOfWater39_2DegreesFahrenheitPer100Feet { get; } = ForgeTypeId.Unit(nameof(FeetOfWater39_2DegreesFahrenheitPer100Feet));
        public static ForgeTypeId FeetPerKip { get; } = ForgeTypeId.Unit(nameof(FeetPerKip));
        public static ForgeTypeId FeetPerMinute { get; } = ForgeTypeId.Unit(nameof(FeetPerMinute));
        public static ForgeTypeId FeetPerSecond { get; } = ForgeTypeId.Unit(nameof(FeetPerSecond));
        public static ForgeTypeId FeetPerSecondSquared { get; } = ForgeTypeId.Unit(nameof(FeetPerSecondSquared));
        public static ForgeTypeId FeetToTheFourthPower { get; } = ForgeTypeId.Unit(nameof(FeetToTheFourthPower));
        public static ForgeTypeId FeetToTheSixthPower { get; } = ForgeTypeId.Unit(nameof(FeetToTheSixthPower));
        public static ForgeTypeId Fixed { get; } = ForgeTypeId.Unit(nameof(Fixed));
        public static ForgeTypeId Footcandles { get; } = ForgeTypeId.Unit(nameof(Footcandles));
        public static ForgeTypeId Footlamberts { get; } = ForgeTypeId.Unit(nameof(Footlamberts));
        public static ForgeTypeId FractionalInches { get; } = ForgeTypeId.Unit(nameof(FractionalInches));
        public static ForgeTypeId General { get; } = ForgeTypeId.Unit(nameof(General));
        public static ForgeTypeId Gradians { get; } = ForgeTypeId.Unit(nameof(Gradians));
        public static ForgeTypeId GrainsPerHourSquareFootInchMercury { get; } = ForgeTypeId.Unit(nameof(GrainsPerHourSquareFootInchMercury));
        public static ForgeTypeId Hectares { get; } = ForgeTypeId.Unit(nameof(Hectares));
        public static ForgeTypeId Hertz { get; } = ForgeTypeId.Unit(nameof(Hertz));
        public static ForgeTypeId Horsepower { get; } = ForgeTypeId.Unit(nameof(Horsepower));
        public static ForgeTypeId HourSquareFootDegreesFahrenheitPerBritishThermalUnit { get; } = ForgeTypeId.Unit(nameof(HourSquareFootDegreesFahrenheitPerBritishThermalUnit));
        public static ForgeTypeId Hours { get; } = ForgeTypeId.Unit(nameof(Hours));
        public static ForgeTypeId Inches { get; } = ForgeTypeId.Unit(nameof(Inches));
        public static ForgeTypeId InchesOfMercury32DegreesFahrenheit { get; } = ForgeTypeId.Unit(nameof(InchesOfMercury32DegreesFahrenheit));
        public static ForgeTypeId InchesOfWater60DegreesFahrenheit { get; } = ForgeTypeId.Unit(nameof(InchesOfWater60DegreesFahrenheit));
        public static ForgeTypeId InchesOfWater60DegreesFahrenheitPer100Feet { get; } = ForgeTypeId.Unit(nameof(InchesOfWater60DegreesFahrenheitPer100Feet));
        public static ForgeTypeId InchesPerSecondSquared { get; } = ForgeTypeId.Unit(nameof(InchesPerSecondSquared));
        public static ForgeTypeId InchesToTheFourthPower { get; } = ForgeTypeId.Unit(nameof(InchesToTheFourthPower));
        public static ForgeTypeId InchesToTheSixthPower { get; } = ForgeTypeId.Unit(nameof(InchesToTheSixthPower));
        public static ForgeTypeId InverseDegreesCelsius { get; } = ForgeTypeId.Unit(nameof(InverseDegreesCelsius));
        public static ForgeTypeId InverseDegreesFahrenheit { get; } = ForgeTypeId.Unit(nameof(InverseDegreesFahrenheit));
        public static ForgeTypeId InverseKilonewtons { get; } = ForgeTypeId.Unit(nameof(InverseKilonewtons));
        public static ForgeTypeId InverseKips { get; } = ForgeTypeId.Unit(nameof(InverseKips));
        public static ForgeTypeId Joules { get; } = ForgeTypeId.Unit(nameof(Joules));
        public static ForgeTypeId JoulesPerGram { get; } = ForgeTypeId.Unit(nameof(JoulesPerGram));
        public static ForgeTypeId JoulesPerGramDegreeCelsius { get; } = ForgeTypeId.Unit(nameof(JoulesPerGramDegreeCelsius));
        public static ForgeTypeId JoulesPerKelvin { get; } = ForgeTypeId.Unit(nameof(JoulesPerKelvin));
        public static ForgeTypeId JoulesPerKilogramDegreeCelsius { get; } = ForgeTypeId.Unit(nameof(JoulesPerKilogramDegreeCelsius));
        public static ForgeTypeId Kelvin { get; } = ForgeTypeId.Unit(nameof(Kelvin));
        public static ForgeTypeId KelvinInterval { get; } = ForgeTypeId.Unit(nameof(KelvinInterval));
        public static ForgeTypeId Kiloamperes { get; } = ForgeTypeId.Unit(nameof(Kiloamperes));
        public static ForgeTypeId Kilocalories { get; } = ForgeTypeId.Unit(nameof(Kilocalories));
        public static ForgeTypeId KilocaloriesPerSecond { get; } = ForgeTypeId.Unit(nameof(KilocaloriesPerSecond));
        public static ForgeTypeId KilogramForceMeters { get; } = ForgeTypeId.Unit(nameof(KilogramForceMeters));
        public static ForgeTypeId KilogramForceMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(KilogramForceMetersPerMeter));
        public static ForgeTypeId Kilograms { get; } = ForgeTypeId.Unit(nameof(Kilograms));
        public static ForgeTypeId KilogramsForce { get; } = ForgeTypeId.Unit(nameof(KilogramsForce));
        public static ForgeTypeId KilogramsForcePerMeter { get; } = ForgeTypeId.Unit(nameof(KilogramsForcePerMeter));
        public static ForgeTypeId KilogramsForcePerSquareMeter { get; } = ForgeTypeId.Unit(nameof(KilogramsForcePerSquareMeter));
        public static ForgeTypeId KilogramsPerCubicMeter { get; } = ForgeTypeId.Unit(nameof(KilogramsPerCubicMeter));
        public static ForgeTypeId KilogramsPerMeter { get; } = ForgeTypeId.Unit(nameof(KilogramsPerMeter));
        public static ForgeTypeId KilogramsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(KilogramsPerSquareMeter));
        public static ForgeTypeId Kilojoules { get; } = ForgeTypeId.Unit(nameof(Kilojoules));
        public static ForgeTypeId KilojoulesPerKelvin { get; } = ForgeTypeId.Unit(nameof(KilojoulesPerKelvin));
        public static ForgeTypeId KilometersPerHour { get; } = ForgeTypeId.Unit(nameof(KilometersPerHour));
        public static ForgeTypeId KilometersPerSecondSquared { get; } = ForgeTypeId.Unit(nameof(KilometersPerSecondSquared));
        public static ForgeTypeId KilonewtonMeters { get; } = ForgeTypeId.Unit(nameof(KilonewtonMeters));
        public static ForgeTypeId KilonewtonMetersPerDegree { get; } = ForgeTypeId.Unit(nameof(KilonewtonMetersPerDegree));
        public static ForgeTypeId KilonewtonMetersPerDegreePerMeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonMetersPerDegreePerMeter));
        public static ForgeTypeId KilonewtonMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonMetersPerMeter));
        public static ForgeTypeId Kilonewtons { get; } = ForgeTypeId.Unit(nameof(Kilonewtons));
        public static ForgeTypeId KilonewtonsPerCubicMeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonsPerCubicMeter));
        public static ForgeTypeId KilonewtonsPerMeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonsPerMeter));
        public static ForgeTypeId KilonewtonsPerSquareCentimeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonsPerSquareCentimeter));
        public static ForgeTypeId KilonewtonsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonsPerSquareMeter));
        public static ForgeTypeId KilonewtonsPerSquareMillimeter { get; } = ForgeTypeId.Unit(nameof(KilonewtonsPerSquareMillimeter));
        public static ForgeTypeId Kilopascals { get; } = ForgeTypeId.Unit(nameof(Kilopascals));
        public static ForgeTypeId KilovoltAmperes { get; } = ForgeTypeId.Unit(nameof(KilovoltAmperes));
        public static ForgeTypeId Kilovolts { get; } = ForgeTypeId.Unit(nameof(Kilovolts));
        public static ForgeTypeId KilowattHours { get; } = ForgeTypeId.Unit(nameof(KilowattHours));
        public static ForgeTypeId Kilowatts { get; } = ForgeTypeId.Unit(nameof(Kilowatts));
        public static ForgeTypeId KipFeet { get; } = ForgeTypeId.Unit(nameof(KipFeet));
        public static ForgeTypeId KipFeetPerDegree { get; } = ForgeTypeId.Unit(nameof(KipFeetPerDegree));
        public static ForgeTypeId KipFeetPerDegreePerFoot { get; } = ForgeTypeId.Unit(nameof(KipFeetPerDegreePerFoot));
        public static ForgeTypeId KipFeetPerFoot { get; } = ForgeTypeId.Unit(nameof(KipFeetPerFoot));
        public static ForgeTypeId Kips { get; } = ForgeTypeId.Unit(nameof(Kips));
        public static ForgeTypeId KipsPerCubicFoot { get; } = ForgeTypeId.Unit(nameof(KipsPerCubicFoot));
        public static ForgeTypeId KipsPerCubicInch { get; } = ForgeTypeId.Unit(nameof(KipsPerCubicInch));
        public static ForgeTypeId KipsPerFoot { get; } = ForgeTypeId.Unit(nameof(KipsPerFoot));
        public static ForgeTypeId KipsPerInch { get; } = ForgeTypeId.Unit(nameof(KipsPerInch));
        public static ForgeTypeId KipsPerSquareFoot { get; } = ForgeTypeId.Unit(nameof(KipsPerSquareFoot));
        public static ForgeTypeId KipsPerSquareInch { get; } = ForgeTypeId.Unit(nameof(KipsPerSquareInch));
        public static ForgeTypeId Liters { get; } = ForgeTypeId.Unit(nameof(Liters));
        public static ForgeTypeId LitersPerMinute { get; } = ForgeTypeId.Unit(nameof(LitersPerMinute));
        public static ForgeTypeId LitersPerSecond { get; } = ForgeTypeId.Unit(nameof(LitersPerSecond));
        public static ForgeTypeId LitersPerSecondCubicMeter { get; } = ForgeTypeId.Unit(nameof(LitersPerSecondCubicMeter));
        public static ForgeTypeId LitersPerSecondKilowatt { get; } = ForgeTypeId.Unit(nameof(LitersPerSecondKilowatt));
        public static ForgeTypeId LitersPerSecondSquareMeter { get; } = ForgeTypeId.Unit(nameof(LitersPerSecondSquareMeter));
        public static ForgeTypeId Lumens { get; } = ForgeTypeId.Unit(nameof(Lumens));
        public static ForgeTypeId LumensPerWatt { get; } = ForgeTypeId.Unit(nameof(LumensPerWatt));
        public static ForgeTypeId Lux { get; } = ForgeTypeId.Unit(nameof(Lux));
        public static ForgeTypeId MeganewtonMeters { get; } = ForgeTypeId.Unit(nameof(MeganewtonMeters));
        public static ForgeTypeId MeganewtonMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(MeganewtonMetersPerMeter));
        public static ForgeTypeId Meganewtons { get; } = ForgeTypeId.Unit(nameof(Meganewtons));
        public static ForgeTypeId MeganewtonsPerMeter { get; } = ForgeTypeId.Unit(nameof(MeganewtonsPerMeter));
        public static ForgeTypeId MeganewtonsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(MeganewtonsPerSquareMeter));
        public static ForgeTypeId Megapascals { get; } = ForgeTypeId.Unit(nameof(Megapascals));
        public static ForgeTypeId Meters { get; } = ForgeTypeId.Unit(nameof(Meters));
        public static ForgeTypeId MetersCentimeters { get; } = ForgeTypeId.Unit(nameof(MetersCentimeters));
        public static ForgeTypeId MetersPerKilonewton { get; } = ForgeTypeId.Unit(nameof(MetersPerKilonewton));
        public static ForgeTypeId MetersPerSecond { get; } = ForgeTypeId.Unit(nameof(MetersPerSecond));
        public static ForgeTypeId MetersPerSecondSquared { get; } = ForgeTypeId.Unit(nameof(MetersPerSecondSquared));
        public static ForgeTypeId MetersToTheFourthPower { get; } = ForgeTypeId.Unit(nameof(MetersToTheFourthPower));
        public static ForgeTypeId MetersToTheSixthPower { get; } = ForgeTypeId.Unit(nameof(MetersToTheSixthPower));
        public static ForgeTypeId MicroinchesPerInchDegreeFahrenheit { get; } = ForgeTypeId.Unit(nameof(MicroinchesPerInchDegreeFahrenheit));
        public static ForgeTypeId MicrometersPerMeterDegreeCelsius { get; } = ForgeTypeId.Unit(nameof(MicrometersPerMeterDegreeCelsius));
        public static ForgeTypeId MilesPerHour { get; } = ForgeTypeId.Unit(nameof(MilesPerHour));
        public static ForgeTypeId MilesPerSecondSquared { get; } = ForgeTypeId.Unit(nameof(MilesPerSecondSquared));
        public static ForgeTypeId Milliamperes { get; } = ForgeTypeId.Unit(nameof(Milliamperes));
        public static ForgeTypeId Millimeters { get; } = ForgeTypeId.Unit(nameof(Millimeters));
        public static ForgeTypeId MillimetersOfMercury { get; } = ForgeTypeId.Unit(nameof(MillimetersOfMercury));
        public static ForgeTypeId MillimetersToTheFourthPower { get; } = ForgeTypeId.Unit(nameof(MillimetersToTheFourthPower));
        public static ForgeTypeId MillimetersToTheSixthPower { get; } = ForgeTypeId.Unit(nameof(MillimetersToTheSixthPower));
        public static ForgeTypeId Milliseconds { get; } = ForgeTypeId.Unit(nameof(Milliseconds));
        public static ForgeTypeId Millivolts { get; } = ForgeTypeId.Unit(nameof(Millivolts));
        public static ForgeTypeId Minutes { get; } = ForgeTypeId.Unit(nameof(Minutes));
        public static ForgeTypeId NanogramsPerPascalSecondSquareMeter { get; } = ForgeTypeId.Unit(nameof(NanogramsPerPascalSecondSquareMeter));
        public static ForgeTypeId NewtonMeters { get; } = ForgeTypeId.Unit(nameof(NewtonMeters));
        public static ForgeTypeId NewtonMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(NewtonMetersPerMeter));
        public static ForgeTypeId Newtons { get; } = ForgeTypeId.Unit(nameof(Newtons));
        public static ForgeTypeId NewtonsPerMeter { get; } = ForgeTypeId.Unit(nameof(NewtonsPerMeter));
        public static ForgeTypeId NewtonsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(NewtonsPerSquareMeter));
        public static ForgeTypeId NewtonsPerSquareMillimeter { get; } = ForgeTypeId.Unit(nameof(NewtonsPerSquareMillimeter));
        public static ForgeTypeId OhmMeters { get; } = ForgeTypeId.Unit(nameof(OhmMeters));
        public static ForgeTypeId OneToRatio { get; } = ForgeTypeId.Unit(nameof(OneToRatio));
        public static ForgeTypeId PascalSeconds { get; } = ForgeTypeId.Unit(nameof(PascalSeconds));
        public static ForgeTypeId Pascals { get; } = ForgeTypeId.Unit(nameof(Pascals));
        public static ForgeTypeId PascalsPerMeter { get; } = ForgeTypeId.Unit(nameof(PascalsPerMeter));
        public static ForgeTypeId PerMille { get; } = ForgeTypeId.Unit(nameof(PerMille));
        public static ForgeTypeId Percentage { get; } = ForgeTypeId.Unit(nameof(Percentage));
        public static ForgeTypeId PoundForceFeet { get; } = ForgeTypeId.Unit(nameof(PoundForceFeet));
        public static ForgeTypeId PoundForceFeetPerFoot { get; } = ForgeTypeId.Unit(nameof(PoundForceFeetPerFoot));
        public static ForgeTypeId PoundsForce { get; } = ForgeTypeId.Unit(nameof(PoundsForce));
        public static ForgeTypeId PoundsForcePerCubicFoot { get; } = ForgeTypeId.Unit(nameof(PoundsForcePerCubicFoot));
        public static ForgeTypeId PoundsForcePerFoot { get; } = ForgeTypeId.Unit(nameof(PoundsForcePerFoot));
        public static ForgeTypeId PoundsForcePerSquareFoot { get; } = ForgeTypeId.Unit(nameof(PoundsForcePerSquareFoot));
        public static ForgeTypeId PoundsForcePerSquareInch { get; } = ForgeTypeId.Unit(nameof(PoundsForcePerSquareInch));
        public static ForgeTypeId PoundsMass { get; } = ForgeTypeId.Unit(nameof(PoundsMass));
        public static ForgeTypeId PoundsMassPerCubicFoot { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerCubicFoot));
        public static ForgeTypeId PoundsMassPerCubicInch { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerCubicInch));
        public static ForgeTypeId PoundsMassPerFoot { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerFoot));
        public static ForgeTypeId PoundsMassPerFootHour { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerFootHour));
        public static ForgeTypeId PoundsMassPerFootSecond { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerFootSecond));
        public static ForgeTypeId PoundsMassPerSquareFoot { get; } = ForgeTypeId.Unit(nameof(PoundsMassPerSquareFoot));
        public static ForgeTypeId Radians { get; } = ForgeTypeId.Unit(nameof(Radians));
        public static ForgeTypeId RadiansPerSecond { get; } = ForgeTypeId.Unit(nameof(RadiansPerSecond));
        public static ForgeTypeId Rankine { get; } = ForgeTypeId.Unit(nameof(Rankine));
        public static ForgeTypeId RankineInterval { get; } = ForgeTypeId.Unit(nameof(RankineInterval));
        public static ForgeTypeId RatioTo10 { get; } = ForgeTypeId.Unit(nameof(RatioTo10));
        public static ForgeTypeId RatioTo12 { get; } = ForgeTypeId.Unit(nameof(RatioTo12));
        public static ForgeTypeId RiseDividedBy1000Millimeters { get; } = ForgeTypeId.Unit(nameof(RiseDividedBy1000Millimeters));
        public static ForgeTypeId RiseDividedBy10Feet { get; } = ForgeTypeId.Unit(nameof(RiseDividedBy10Feet));
        public static ForgeTypeId RiseDividedBy120Inches { get; } = ForgeTypeId.Unit(nameof(RiseDividedBy120Inches));
        public static ForgeTypeId RiseDividedBy12Inches { get; } = ForgeTypeId.Unit(nameof(RiseDividedBy12Inches));
        public static ForgeTypeId RiseDividedBy1Foot { get; } = ForgeTypeId.Unit(nameof(RiseDividedBy1Foot));
        public static ForgeTypeId Seconds { get; } = ForgeTypeId.Unit(nameof(Seconds));
        public static ForgeTypeId SlopeDegrees { get; } = ForgeTypeId.Unit(nameof(SlopeDegrees));
        public static ForgeTypeId SquareCentimeters { get; } = ForgeTypeId.Unit(nameof(SquareCentimeters));
        public static ForgeTypeId SquareCentimetersPerMeter { get; } = ForgeTypeId.Unit(nameof(SquareCentimetersPerMeter));
        public static ForgeTypeId SquareFeet { get; } = ForgeTypeId.Unit(nameof(SquareFeet));
        public static ForgeTypeId SquareFeetPer1000BritishThermalUnitsPerHour { get; } = ForgeTypeId.Unit(nameof(SquareFeetPer1000BritishThermalUnitsPerHour));
        public static ForgeTypeId SquareFeetPerFoot { get; } = ForgeTypeId.Unit(nameof(SquareFeetPerFoot));
        public static ForgeTypeId SquareFeetPerKip { get; } = ForgeTypeId.Unit(nameof(SquareFeetPerKip));
        public static ForgeTypeId SquareFeetPerTonOfRefrigeration { get; } = ForgeTypeId.Unit(nameof(SquareFeetPerTonOfRefrigeration));
        public static ForgeTypeId SquareInches { get; } = ForgeTypeId.Unit(nameof(SquareInches));
        public static ForgeTypeId SquareInchesPerFoot { get; } = ForgeTypeId.Unit(nameof(SquareInchesPerFoot));
        public static ForgeTypeId SquareMeterKelvinsPerWatt { get; } = ForgeTypeId.Unit(nameof(SquareMeterKelvinsPerWatt));
        public static ForgeTypeId SquareMeters { get; } = ForgeTypeId.Unit(nameof(SquareMeters));
        public static ForgeTypeId SquareMetersPerKilonewton { get; } = ForgeTypeId.Unit(nameof(SquareMetersPerKilonewton));
        public static ForgeTypeId SquareMetersPerKilowatt { get; } = ForgeTypeId.Unit(nameof(SquareMetersPerKilowatt));
        public static ForgeTypeId SquareMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(SquareMetersPerMeter));
        public static ForgeTypeId SquareMillimeters { get; } = ForgeTypeId.Unit(nameof(SquareMillimeters));
        public static ForgeTypeId SquareMillimetersPerMeter { get; } = ForgeTypeId.Unit(nameof(SquareMillimetersPerMeter));
        public static ForgeTypeId StationingFeet { get; } = ForgeTypeId.Unit(nameof(StationingFeet));
        public static ForgeTypeId StationingMeters { get; } = ForgeTypeId.Unit(nameof(StationingMeters));
        public static ForgeTypeId Therms { get; } = ForgeTypeId.Unit(nameof(Therms));
        public static ForgeTypeId TonneForceMeters { get; } = ForgeTypeId.Unit(nameof(TonneForceMeters));
        public static ForgeTypeId TonneForceMetersPerMeter { get; } = ForgeTypeId.Unit(nameof(TonneForceMetersPerMeter));
        public static ForgeTypeId Tonnes { get; } = ForgeTypeId.Unit(nameof(Tonnes));
        public static ForgeTypeId TonnesForce { get; } = ForgeTypeId.Unit(nameof(TonnesForce));
        public static ForgeTypeId TonnesForcePerMeter { get; } = ForgeTypeId.Unit(nameof(TonnesForcePerMeter));
        public static ForgeTypeId TonnesForcePerSquareMeter { get; } = ForgeTypeId.Unit(nameof(TonnesForcePerSquareMeter));
        public static ForgeTypeId TonsOfRefrigeration { get; } = ForgeTypeId.Unit(nameof(TonsOfRefrigeration));
        public static ForgeTypeId UsGallons { get; } = ForgeTypeId.Unit(nameof(UsGallons));
        public static ForgeTypeId UsGallonsPerHour { get; } = ForgeTypeId.Unit(nameof(UsGallonsPerHour));
        public static ForgeTypeId UsGallonsPerMinute { get; } = ForgeTypeId.Unit(nameof(UsGallonsPerMinute));
        public static ForgeTypeId UsSurveyFeet { get; } = ForgeTypeId.Unit(nameof(UsSurveyFeet));
        public static ForgeTypeId UsTonnesForce { get; } = ForgeTypeId.Unit(nameof(UsTonnesForce));
        public static ForgeTypeId UsTonnesMass { get; } = ForgeTypeId.Unit(nameof(UsTonnesMass));
        public static ForgeTypeId VoltAmperes { get; } = ForgeTypeId.Unit(nameof(VoltAmperes));
        public static ForgeTypeId Volts { get; } = ForgeTypeId.Unit(nameof(Volts));
        public static ForgeTypeId Watts { get; } = ForgeTypeId.Unit(nameof(Watts));
        public static ForgeTypeId WattsPerCubicFoot { get; } = ForgeTypeId.Unit(nameof(WattsPerCubicFoot));
        public static ForgeTypeId WattsPerCubicMeter { get; } = ForgeTypeId.Unit(nameof(WattsPerCubicMeter));
        public static ForgeTypeId WattsPerMeterKelvin { get; } = ForgeTypeId.Unit(nameof(WattsPerMeterKelvin));
        public static ForgeTypeId WattsPerSquareFoot { get; } = ForgeTypeId.Unit(nameof(WattsPerSquareFoot));
        public static ForgeTypeId WattsPerSquareMeter { get; } = ForgeTypeId.Unit(nameof(WattsPerSquareMeter));
        public static ForgeTypeId WattsPerSquareMeterKelvin { get; } = ForgeTypeId.Unit(nameof(WattsPerSquareMeterKelvin));
    }

    public static class SpecTypeId
    {
        public static ForgeTypeId Angle { get; } = ForgeTypeId.Spec(nameof(Angle));
        public static ForgeTypeId Area { get; } = ForgeTypeId.Spec(nameof(Area));
        public static ForgeTypeId Force { get; } = ForgeTypeId.Spec(nameof(Force));
        public static ForgeTypeId HvacPressure { get; } = ForgeTypeId.Spec(nameof(HvacPressure));
        public static ForgeTypeId HvacTemperature { get; } = ForgeTypeId.Spec(nameof(HvacTemperature));
        public static ForgeTypeId Length { get; } = ForgeTypeId.Spec(nameof(Length));
        public static ForgeTypeId Mass { get; } = ForgeTypeId.Spec(nameof(Mass));
        public static ForgeTypeId MassDensity { get; } = ForgeTypeId.Spec(nameof(MassDensity));
        public static ForgeTypeId Number { get; } = ForgeTypeId.Spec(nameof(Number));
        public static ForgeTypeId Stress { get; } = ForgeTypeId.Spec(nameof(Stress));
        public static ForgeTypeId Volume { get; } = ForgeTypeId.Spec(nameof(Volume));
    }

    // Old unit API (removed from Revit in 2022, still present in 2021).
    public enum UnitType { UT_Length = 0, UT_Area, UT_Volume, UT_Angle, UT_Force = 29, UT_HVAC_Pressure = 9, UT_HVAC_Temperature = 10, UT_MassDensity = 41, UT_Stress }

    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2, DUT_DECIMAL_DEGREES = 1000,
        DUT_ATMOSPHERES = 0,
        DUT_BARS = 1,
        DUT_CELSIUS = 2,
        DUT_CENTIMETERS = 3,
        DUT_CUBIC_CENTIMETERS = 4,
        DUT_CUBIC_FEET = 5,
        DUT_CUBIC_INCHES = 6,
        DUT_CUBIC_METERS = 7,
        DUT_CUBIC_MILLIMETERS = 8,
        DUT_DECIMAL_FEET = 9,
        DUT_DECIMAL_INCHES = 10,
        DUT_DECIMETERS = 11,
        DUT_FAHRENHEIT = 12,
        DUT_FEET_FRACTIONAL_INCHES = 13,
        DUT_FRACTIONAL_INCHES = 14,
        DUT_KELVIN = 15,
        DUT_KILOGRAMS_FORCE = 16,
        DUT_KILOGRAMS_FORCE_PER_SQUARE_METER = 17,
        DUT_KILOGRAMS_PER_CUBIC_METER = 18,
        DUT_KILONEWTONS = 19,
        DUT_KILONEWTONS_PER_SQUARE_CENTIMETER = 20,
        DUT_KILONEWTONS_PER_SQUARE_METER = 21,
        DUT_KILONEWTONS_PER_SQUARE_MILLIMETER = 22,
        DUT_KILOPASCALS = 23,
        DUT_KIPS = 24,
        DUT_KIPS_PER_SQUARE_FOOT = 25,
        DUT_KIPS_PER_SQUARE_INCH = 26,
        DUT_MEGANEWTONS_PER_SQUARE_METER = 27,
        DUT_MEGAPASCALS = 28,
        DUT_METERS = 29,
        DUT_MILLIMETERS = 30,
        DUT_NEWTONS = 31,
        DUT_NEWTONS_PER_SQUARE_MILLIMETER = 32,
        DUT_POUNDS_FORCE = 33,
        DUT_POUNDS_FORCE_PER_SQUARE_FOOT = 34,
        DUT_POUNDS_FORCE_PER_SQUARE_INCH = 35,
        DUT_POUNDS_PER_CUBIC_FOOT = 36,
        DUT_RADIANS = 37,
        DUT_SQUARE_CENTIMETERS = 38,
        DUT_SQUARE_CENTIMETERS_PER_METER = 39,
        DUT_SQUARE_FEET = 40,
        DUT_SQUARE_INCHES = 41,
        DUT_SQUARE_INCHES_PER_FOOT = 42,
        DUT_SQUARE_METERS = 43,
        DUT_SQUARE_MILLIMETERS = 44,
        DUT_SQUARE_MILLIMETERS_PER_METER = 45,
        DUT_TONNES_FORCE = 46,
        DUT_TONNES_FORCE_PER_SQUARE_METER = 47,
        DUT_TONNES_PER_CUBIC_METER = 48,
        DUT_US_TON_PER_CUBIC_FOOT = 49,
    }
    public class FormatOptions
    {
        ForgeTypeId unit;
        public FormatOptions(ForgeTypeId unitTypeId) { unit = unitTypeId; Accuracy = 0.01; }
        public ForgeTypeId GetUnitTypeId() => unit;
        public void SetUnitTypeId(ForgeTypeId unitTypeId) => unit = unitTypeId;
        public DisplayUnitType DisplayUnits { get => UnitMaps.ToDut(unit); set => unit = UnitMaps.FromDut(value); }
        public double Accuracy { get; set; }
        internal FormatOptions Copy() => (FormatOptions)MemberwiseClone();
    }

    // Project units. Specs not set by the model file get metric defaults.
    public class Units
    {
        readonly Dictionary<string, FormatOptions> options = new Dictionary<string, FormatOptions>();
        /// <summary>
        /// A spec that has no stored entry and no case below falls back to General here, and so
        /// does any ForgeTypeId that is not a spec at all, whereas Revit throws ArgumentException
        /// for an id that is not a measurable spec. A null spec throws NullReferenceException here
        /// rather than Revit's ArgumentNullException.
        /// </summary>
        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId)
        {
            if (options.TryGetValue(specTypeId.TypeId, out var fo)) return fo.Copy();
            string u; double acc;
            switch (specTypeId.ShortName)
            {
                case "Length": u = "Millimeters"; acc = 1; break;
                case "Area": u = "SquareMeters"; acc = 0.01; break;
                case "Volume": u = "CubicMeters"; acc = 0.01; break;
                case "Angle": u = "Degrees"; acc = 0.01; break;
                case "Mass": u = "Kilograms"; acc = 0.01; break;
                case "MassDensity": u = "KilogramsPerCubicMeter"; acc = 0.01; break;
                case "Force": u = "Kilonewtons"; acc = 0.01; break;
                case "HvacPressure": u = "Pascals"; acc = 0.1; break;
                case "Stress": u = "Megapascals"; acc = 0.1; break;
                case "HvacTemperature": u = "Celsius"; acc = 1; break;
                default: u = "General"; acc = 0.01; break;
            }
            return new FormatOptions(ForgeTypeId.UnitByName(u)) { Accuracy = acc };
        }
        public FormatOptions GetFormatOptions(UnitType unitType) => GetFormatOptions(UnitMaps.SpecOf(unitType));
        /// <summary>
        /// This stores any options under the spec without checking that their unit suits it, and a
        /// null spec or null options throws NullReferenceException; Revit instead rejects a unit
        /// that is not valid for the spec with ArgumentException, and a null argument with
        /// ArgumentNullException.
        /// </summary>
        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions options) => this.options[specTypeId.TypeId] = options.Copy();
    }

    // Value in a unit = value in Revit's internal units (feet, radians, kelvin, kg ...) * factor + offset.
    // Units without an entry here convert with factor 1.
    public static class UnitUtils
    {
        static readonly Dictionary<string, double[]> table = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            ["Feet"] = new[] { 1.0, 0 }, ["FeetFractionalInches"] = new[] { 1.0, 0 }, ["Inches"] = new[] { 12.0, 0 }, ["FractionalInches"] = new[] { 12.0, 0 },
            ["Meters"] = new[] { 0.3048, 0 }, ["MetersCentimeters"] = new[] { 0.3048, 0 }, ["Decimeters"] = new[] { 3.048, 0 }, ["Centimeters"] = new[] { 30.48, 0 },
            ["Millimeters"] = new[] { 304.8, 0 }, ["UsSurveyFeet"] = new[] { 0.999998, 0 },
            ["SquareFeet"] = new[] { 1.0, 0 }, ["SquareInches"] = new[] { 144.0, 0 }, ["SquareMeters"] = new[] { 0.09290304, 0 }, ["SquareCentimeters"] = new[] { 929.0304, 0 },
            ["SquareMillimeters"] = new[] { 92903.04, 0 }, ["Acres"] = new[] { 1 / 43560.0, 0 }, ["Hectares"] = new[] { 0.09290304e-4, 0 },
            ["CubicFeet"] = new[] { 1.0, 0 }, ["CubicInches"] = new[] { 1728.0, 0 }, ["CubicYards"] = new[] { 1 / 27.0, 0 }, ["CubicMeters"] = new[] { 0.028316846592, 0 },
            ["CubicCentimeters"] = new[] { 28316.846592, 0 }, ["CubicMillimeters"] = new[] { 28316846.592, 0 }, ["Liters"] = new[] { 28.316846592, 0 }, ["UsGallons"] = new[] { 7.480519480, 0 },
            ["Radians"] = new[] { 1.0, 0 }, ["Degrees"] = new[] { 180 / Math.PI, 0 }, ["SlopeDegrees"] = new[] { 180 / Math.PI, 0 }, ["Gradians"] = new[] { 200 / Math.PI, 0 },
            ["Kilograms"] = new[] { 1.0, 0 }, ["Tonnes"] = new[] { 0.001, 0 }, ["PoundsMass"] = new[] { 2.2046226218, 0 },
            ["Newtons"] = new[] { 0.3048, 0 }, ["Dekanewtons"] = new[] { 0.03048, 0 }, ["Kilonewtons"] = new[] { 0.0003048, 0 }, ["Meganewtons"] = new[] { 0.0000003048, 0 },
            ["KilogramsForce"] = new[] { 0.3048 / 9.80665, 0 }, ["TonnesForce"] = new[] { 0.0003048 / 9.80665, 0 }, ["PoundsForce"] = new[] { 0.3048 / 4.4482216152605, 0 }, ["Kips"] = new[] { 0.0003048 / 4.4482216152605, 0 },
            // Structural loads, from the internal force unit kg*ft/s^2 = 0.3048 N: force per length
            // kg/s^2 = 1 N/m; force per area kg/(ft*s^2) = 1/0.3048 N/m^2; moment kg*ft^2/s^2 =
            // 0.3048^2 N*m; moment per length kg*ft/s^2 = 0.3048 N*m/m.
            ["NewtonsPerMeter"] = new[] { 1.0, 0 }, ["KilonewtonsPerMeter"] = new[] { 0.001, 0 },
            ["NewtonsPerSquareMeter"] = new[] { 1 / 0.3048, 0 }, ["KilonewtonsPerSquareMeter"] = new[] { 0.001 / 0.3048, 0 },
            ["NewtonMeters"] = new[] { 0.09290304, 0 }, ["KilonewtonMeters"] = new[] { 0.00009290304, 0 },
            ["NewtonMetersPerMeter"] = new[] { 0.3048, 0 }, ["KilonewtonMetersPerMeter"] = new[] { 0.0003048, 0 },
            ["Pascals"] = new[] { 1 / 0.3048, 0 }, ["Kilopascals"] = new[] { 0.001 / 0.3048, 0 }, ["Megapascals"] = new[] { 0.000001 / 0.3048, 0 }, ["Bars"] = new[] { 0.00001 / 0.3048, 0 },
            ["Kelvin"] = new[] { 1.0, 0 }, ["Celsius"] = new[] { 1.0, -273.15 }, ["Fahrenheit"] = new[] { 1.8, -459.67 }, ["Rankine"] = new[] { 1.8, 0 },
            ["KilogramsPerCubicMeter"] = new[] { 1 / 0.028316846592, 0 }, ["PoundsMassPerCubicFoot"] = new[] { 2.2046226218, 0 },
            ["Percentage"] = new[] { 1.0, 0 }, ["General"] = new[] { 1.0, 0 }, ["Fixed"] = new[] { 1.0, 0 },
        };
        static double[] Entry(ForgeTypeId unit) => unit != null && table.TryGetValue(unit.ShortName, out var e) ? e : new[] { 1.0, 0 };
        /// <summary>
        /// A null unit returns the value unchanged here (factor 1, offset 0), whereas Revit throws
        /// ArgumentNullException; the same holds for ConvertToInternalUnits below.
        /// </summary>
        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) { var e = Entry(unitTypeId); return value * e[0] + e[1]; }
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) { var e = Entry(unitTypeId); return (value - e[1]) / e[0]; }
    }

    static class UnitMaps
    {
        internal static ForgeTypeId SpecOf(UnitType t)
        {
            switch (t)
            {
                case UnitType.UT_Length: return SpecTypeId.Length;
                case UnitType.UT_Area: return SpecTypeId.Area;
                case UnitType.UT_Volume: return SpecTypeId.Volume;
                case UnitType.UT_Angle: return SpecTypeId.Angle;
                case UnitType.UT_Force: return SpecTypeId.Force;
                case UnitType.UT_HVAC_Pressure: return SpecTypeId.HvacPressure;
                case UnitType.UT_HVAC_Temperature: return SpecTypeId.HvacTemperature;
                case UnitType.UT_MassDensity: return SpecTypeId.MassDensity;
                case UnitType.UT_Stress: return SpecTypeId.Stress;
                default: return SpecTypeId.Number;
            }
        }
        // DUT_SQUARE_METERS <-> UnitTypeId.SquareMeters, by name.
        static string DutUnitName(DisplayUnitType d)
        {
            string s = d.ToString().Substring(4).Replace("DECIMAL_", "");
            if (s == "POUNDS_PER_CUBIC_FOOT") return "PoundsMassPerCubicFoot";
            var parts = s.Split('_');
            for (int i = 0; i < parts.Length; i++) parts[i] = parts[i].Substring(0, 1) + parts[i].Substring(1).ToLowerInvariant();
            return string.Concat(parts);
        }
        internal static ForgeTypeId FromDut(DisplayUnitType d) => ForgeTypeId.UnitByName(DutUnitName(d)) ?? new ForgeTypeId();
        internal static DisplayUnitType ToDut(ForgeTypeId unit)
        {
            foreach (DisplayUnitType d in Enum.GetValues(typeof(DisplayUnitType)))
                if (d >= 0 && FromDut(d) == unit) return d;
            return DisplayUnitType.DUT_UNDEFINED;
        }
    }
}
