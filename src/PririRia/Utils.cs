using Autodesk.Revit.DB;
using System;
using static TalrinixLibInterface;
using Parameter = Autodesk.Revit.DB.Parameter;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;

namespace PririRia
{
    public partial class Utils
    {
        /// <summary>
        /// Maps a parameter to the unit code used by the mapping and database library. Double and
        /// integer parameters are looked up by the hash code of their unit id. Those with no usable
        /// unit become Double or Integer. Every other storage type, such as String, ElementId or
        /// None, becomes Text. The map is built on the first call and reused afterwards.
        /// </summary>
        public static eUnitType GetTalrinixUnitType(Parameter Param)
        {
            // The map and its flag are static, so the table is filled once per process, on the
            // first call. Dictionary.Add throws if a key is already present. The flag is set only
            // after the last Add, so a call that fails partway leaves it false. The next call then
            // runs Add again on keys that already exist.
            if (!UnitMapInitialized)
            {
                // Keys are the hash codes of the unit ids, not the ids themselves. A lookup
                // matches only when Param.GetUnitTypeId() gives the same hash code as the id
                // stored here. Each unit id may appear only once in this list, because Add throws
                // on a repeated key.
                RevitToVisiconUnitMap.Add(UnitTypeId.Meters.GetHashCode(), eUnitType.Meters);
                RevitToVisiconUnitMap.Add(UnitTypeId.Centimeters.GetHashCode(), eUnitType.Centimeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.Millimeters.GetHashCode(), eUnitType.Millimeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.Feet.GetHashCode(), eUnitType.Feet);
                // Several unit ids map to one target unit. Feet with fractional inches counts as
                // Feet, and fractional inches counts as Inch. The target unit gets no sign of the
                // display format.
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetFractionalInches.GetHashCode(), eUnitType.Feet);
                RevitToVisiconUnitMap.Add(UnitTypeId.Inches.GetHashCode(), eUnitType.Inches);
                RevitToVisiconUnitMap.Add(UnitTypeId.FractionalInches.GetHashCode(), eUnitType.Inches);
                RevitToVisiconUnitMap.Add(UnitTypeId.Acres.GetHashCode(), eUnitType.Acres);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hectares.GetHashCode(), eUnitType.Hectares);
                // Meters-and-centimeters is stored as plain Meter, in the same way as the mixed
                // feet and inches formats above.
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersCentimeters.GetHashCode(), eUnitType.Meters);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicYards.GetHashCode(), eUnitType.Yards3);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeet.GetHashCode(), eUnitType.Feet2);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMeters.GetHashCode(), eUnitType.Meters2);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeet.GetHashCode(), eUnitType.Feet3);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMeters.GetHashCode(), eUnitType.Meters3);
                RevitToVisiconUnitMap.Add(UnitTypeId.Degrees.GetHashCode(), eUnitType.Degrees);
                RevitToVisiconUnitMap.Add(UnitTypeId.DegreesMinutes.GetHashCode(), eUnitType.Degrees);
                // Units entered as None are listed on purpose. A parameter in one of these units
                // is reported as Double or Integer, because of the None check below, and not as a
                // unit code.
                RevitToVisiconUnitMap.Add(UnitTypeId.General.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.Fixed.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.Percentage.GetHashCode(), eUnitType.Percent);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareInches.GetHashCode(), eUnitType.Inches2);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareCentimeters.GetHashCode(), eUnitType.Centimeters2);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMillimeters.GetHashCode(), eUnitType.Millimeters2);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicInches.GetHashCode(), eUnitType.Inches3);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicCentimeters.GetHashCode(), eUnitType.Centimeters3);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMillimeters.GetHashCode(), eUnitType.Millimeters3);
                RevitToVisiconUnitMap.Add(UnitTypeId.Liters.GetHashCode(), eUnitType.Liters);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallons.GetHashCode(), eUnitType.USGallons);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerCubicMeter.GetHashCode(), eUnitType.KilogramsPerMeter3);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerCubicFoot.GetHashCode(), eUnitType.PoundsPerFoot3);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerCubicInch.GetHashCode(), eUnitType.PoundsPerInch3);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnits.GetHashCode(), eUnitType.BTU);
                RevitToVisiconUnitMap.Add(UnitTypeId.Calories.GetHashCode(), eUnitType.Calorie);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilocalories.GetHashCode(), eUnitType.Kilocalorie);
                RevitToVisiconUnitMap.Add(UnitTypeId.Joules.GetHashCode(), eUnitType.Joule);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilowattHours.GetHashCode(), eUnitType.KilowattHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Therms.GetHashCode(), eUnitType.Therms);
                // A pressure drop per 100 feet has no target unit here, so it falls back to a
                // plain number through the None check.
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.PascalsPerMeter.GetHashCode(), eUnitType.PascalsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Watts.GetHashCode(), eUnitType.Watt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilowatts.GetHashCode(), eUnitType.Kilowatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerSecond.GetHashCode(), eUnitType.BTUPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHour.GetHashCode(), eUnitType.BTUPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.CaloriesPerSecond.GetHashCode(), eUnitType.CaloriePerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilocaloriesPerSecond.GetHashCode(), eUnitType.KilocaloriePerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareFoot.GetHashCode(), eUnitType.WattsPerFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareMeter.GetHashCode(), eUnitType.WattsPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheit.GetHashCode(), eUnitType.InchesOfWater);
                RevitToVisiconUnitMap.Add(UnitTypeId.Pascals.GetHashCode(), eUnitType.Pascals);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilopascals.GetHashCode(), eUnitType.KiloPascals);
                RevitToVisiconUnitMap.Add(UnitTypeId.Megapascals.GetHashCode(), eUnitType.MegaPascals);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerSquareInch.GetHashCode(), eUnitType.PoundsForcePerInch2);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfMercury32DegreesFahrenheit.GetHashCode(), eUnitType.InchesOfMercury);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersOfMercury.GetHashCode(), eUnitType.MillimetersOfMercury);
                RevitToVisiconUnitMap.Add(UnitTypeId.Atmospheres.GetHashCode(), eUnitType.Atmospheres);
                RevitToVisiconUnitMap.Add(UnitTypeId.Bars.GetHashCode(), eUnitType.Bar);
                RevitToVisiconUnitMap.Add(UnitTypeId.Fahrenheit.GetHashCode(), eUnitType.Fahrenheit);
                // Interval ids, which are temperature differences, share the code of their
                // absolute scale. After mapping, a difference in Fahrenheit cannot be told apart
                // from a Fahrenheit temperature.
                RevitToVisiconUnitMap.Add(UnitTypeId.FahrenheitInterval.GetHashCode(), eUnitType.Fahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.Celsius.GetHashCode(), eUnitType.Celsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.CelsiusInterval.GetHashCode(), eUnitType.Celsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kelvin.GetHashCode(), eUnitType.Kelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.KelvinInterval.GetHashCode(), eUnitType.Kelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.Rankine.GetHashCode(), eUnitType.Rankine);
                RevitToVisiconUnitMap.Add(UnitTypeId.RankineInterval.GetHashCode(), eUnitType.Rankine);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerMinute.GetHashCode(), eUnitType.FeetPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersPerSecond.GetHashCode(), eUnitType.MetersPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.CentimetersPerMinute.GetHashCode(), eUnitType.CentimetersPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinute.GetHashCode(), eUnitType.Feet3PerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecond.GetHashCode(), eUnitType.LitersPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerSecond.GetHashCode(), eUnitType.Meters3PerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerHour.GetHashCode(), eUnitType.Meters3PerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallonsPerMinute.GetHashCode(), eUnitType.GallonsPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallonsPerHour.GetHashCode(), eUnitType.GallonsPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Amperes.GetHashCode(), eUnitType.Ampere);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kiloamperes.GetHashCode(), eUnitType.Kiloampere);
                RevitToVisiconUnitMap.Add(UnitTypeId.Milliamperes.GetHashCode(), eUnitType.Milliampere);
                RevitToVisiconUnitMap.Add(UnitTypeId.Volts.GetHashCode(), eUnitType.Volt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilovolts.GetHashCode(), eUnitType.Kilovolt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Millivolts.GetHashCode(), eUnitType.Millivolt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hertz.GetHashCode(), eUnitType.Hertz);
                // Cycles per second and hertz both map to Hertz.
                RevitToVisiconUnitMap.Add(UnitTypeId.CyclesPerSecond.GetHashCode(), eUnitType.Hertz);
                RevitToVisiconUnitMap.Add(UnitTypeId.Lux.GetHashCode(), eUnitType.Lux);
                RevitToVisiconUnitMap.Add(UnitTypeId.Footcandles.GetHashCode(), eUnitType.CandlesPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.Footlamberts.GetHashCode(), eUnitType.LambertPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.CandelasPerSquareMeter.GetHashCode(), eUnitType.CandelaPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.Candelas.GetHashCode(), eUnitType.Candela);
                RevitToVisiconUnitMap.Add(UnitTypeId.Lumens.GetHashCode(), eUnitType.Lumens);
                RevitToVisiconUnitMap.Add(UnitTypeId.VoltAmperes.GetHashCode(), eUnitType.VoltAmpere);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilovoltAmperes.GetHashCode(), eUnitType.KilovoltAmpere);
                RevitToVisiconUnitMap.Add(UnitTypeId.Horsepower.GetHashCode(), eUnitType.Horsepower);
                RevitToVisiconUnitMap.Add(UnitTypeId.Newtons.GetHashCode(), eUnitType.Newtons);
                RevitToVisiconUnitMap.Add(UnitTypeId.Dekanewtons.GetHashCode(), eUnitType.Decanewtons);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilonewtons.GetHashCode(), eUnitType.KiloNewtons);
                RevitToVisiconUnitMap.Add(UnitTypeId.Meganewtons.GetHashCode(), eUnitType.MegaNewtons);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kips.GetHashCode(), eUnitType.KiloPoundForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForce.GetHashCode(), eUnitType.KilogramForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForce.GetHashCode(), eUnitType.TonneForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForce.GetHashCode(), eUnitType.PoundForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerMeter.GetHashCode(), eUnitType.NewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonsPerMeter.GetHashCode(), eUnitType.DecanewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerMeter.GetHashCode(), eUnitType.KilonewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonsPerMeter.GetHashCode(), eUnitType.MeganewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerFoot.GetHashCode(), eUnitType.KilopoundForcePerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForcePerMeter.GetHashCode(), eUnitType.KilogramForcePerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForcePerMeter.GetHashCode(), eUnitType.TonneForcePerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerFoot.GetHashCode(), eUnitType.PoundForcePerFoot);
                // Newtons per square meter map to the same code as Pascals.
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerSquareMeter.GetHashCode(), eUnitType.Pascals);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonsPerSquareMeter.GetHashCode(), eUnitType.DecanewtonsPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMeter.GetHashCode(), eUnitType.KiloNewtonsPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonsPerSquareMeter.GetHashCode(), eUnitType.MegaNewtonsPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerSquareFoot.GetHashCode(), eUnitType.KipPerFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForcePerSquareMeter.GetHashCode(), eUnitType.KilogramForcePerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForcePerSquareMeter.GetHashCode(), eUnitType.TonneForcePerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerSquareFoot.GetHashCode(), eUnitType.PoundsForcePerFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonMeters.GetHashCode(), eUnitType.NewtonMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonMeters.GetHashCode(), eUnitType.DecanewtonMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMeters.GetHashCode(), eUnitType.KilonewtonMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonMeters.GetHashCode(), eUnitType.MeganewtonMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeet.GetHashCode(), eUnitType.KilopoundForceFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramForceMeters.GetHashCode(), eUnitType.KilogramForceMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonneForceMeters.GetHashCode(), eUnitType.TonneForceMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundForceFeet.GetHashCode(), eUnitType.PoundForceFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersPerKilonewton.GetHashCode(), eUnitType.MetersPerKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerKip.GetHashCode(), eUnitType.FeetPerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerKilonewton.GetHashCode(), eUnitType.Meters2PerKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerKip.GetHashCode(), eUnitType.Feet2PerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerKilonewton.GetHashCode(), eUnitType.Meters3PerKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerKip.GetHashCode(), eUnitType.Feet3PerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseKilonewtons.GetHashCode(), eUnitType.InverseKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseKips.GetHashCode(), eUnitType.InverseKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheit.GetHashCode(), eUnitType.FeetOfWater);
                RevitToVisiconUnitMap.Add(UnitTypeId.PascalSeconds.GetHashCode(), eUnitType.PascalSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFootSecond.GetHashCode(), eUnitType.PoundsPerFootSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.Centipoises.GetHashCode(), eUnitType.Centipoise);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerSecond.GetHashCode(), eUnitType.FeetPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerSquareInch.GetHashCode(), eUnitType.KipPerInch2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerCubicMeter.GetHashCode(), eUnitType.KilonewtonsPerMeter3);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerCubicFoot.GetHashCode(), eUnitType.PoundForcePerFoot3);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerCubicInch.GetHashCode(), eUnitType.KipPerInch3);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseDegreesFahrenheit.GetHashCode(), eUnitType.InverseFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseDegreesCelsius.GetHashCode(), eUnitType.InverseCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonMetersPerMeter.GetHashCode(), eUnitType.NewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonMetersPerMeter.GetHashCode(), eUnitType.DecanewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerMeter.GetHashCode(), eUnitType.KilonewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonMetersPerMeter.GetHashCode(), eUnitType.MeganewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerFoot.GetHashCode(), eUnitType.KipFeetPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramForceMetersPerMeter.GetHashCode(), eUnitType.KilogramForceMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonneForceMetersPerMeter.GetHashCode(), eUnitType.TonneForceMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundForceFeetPerFoot.GetHashCode(), eUnitType.PoundForceFeetPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFootHour.GetHashCode(), eUnitType.PoundsPerFootHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerInch.GetHashCode(), eUnitType.KilopoundForcePerInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerCubicFoot.GetHashCode(), eUnitType.KipPerFoot3);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerDegree.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegree.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerDegreePerFoot.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegreePerMeter.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareMeterKelvin.GetHashCode(), eUnitType.WattsPerMeter2Kelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerHourFoot2Fahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteSquareFoot.GetHashCode(), eUnitType.Feet3PerMinuteFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondSquareMeter.GetHashCode(), eUnitType.LitersPerSecondMeter2);
                // Ratio and rise-over-run slope formats have no target unit and become plain
                // numbers. SlopeDegrees, below, is the one slope format that keeps a unit, Degree.
                RevitToVisiconUnitMap.Add(UnitTypeId.OneToRatio.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RatioTo10.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RatioTo12.GetHashCode(), eUnitType.None);
                // Slope in degrees shares the Degree code with ordinary angles.
                RevitToVisiconUnitMap.Add(UnitTypeId.SlopeDegrees.GetHashCode(), eUnitType.Degrees);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy12Inches.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy120Inches.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy1Foot.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy10Feet.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy1000Millimeters.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerCubicFoot.GetHashCode(), eUnitType.WattsPerFoot3);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerCubicMeter.GetHashCode(), eUnitType.WattsPerMeter3);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFoot.GetHashCode(), eUnitType.BTUPerHourFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourCubicFoot.GetHashCode(), eUnitType.BTUPerHourFoot3);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonsOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteCubicFoot.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondCubicMeter.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondKilowatt.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerTonOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerKilowatt.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.Currency.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.LumensPerWatt.GetHashCode(), eUnitType.LumensPerWatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareCentimeter.GetHashCode(), eUnitType.KiloNewtonsPerCentimeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerSquareMillimeter.GetHashCode(), eUnitType.NewtonsPerMillimeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMillimeter.GetHashCode(), eUnitType.KiloNewtonsPerMillimeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit.GetHashCode(), eUnitType.HourFoot2FahrenheitPerBTU);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMeterKelvinsPerWatt.GetHashCode(), eUnitType.Meter2KelvinPerWatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerKelvin.GetHashCode(), eUnitType.JoulePerKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilojoulesPerKelvin.GetHashCode(), eUnitType.KilojoulePerKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilograms.GetHashCode(), eUnitType.Kilogram);
                RevitToVisiconUnitMap.Add(UnitTypeId.Tonnes.GetHashCode(), eUnitType.Tonne);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMass.GetHashCode(), eUnitType.Pound);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersPerSecondSquared.GetHashCode(), eUnitType.MetersPerSecond2);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilometersPerSecondSquared.GetHashCode(), eUnitType.KilometersPerSecond2);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesPerSecondSquared.GetHashCode(), eUnitType.InchesPerSecond2);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerSecondSquared.GetHashCode(), eUnitType.FeetPerSecond2);
                RevitToVisiconUnitMap.Add(UnitTypeId.MilesPerSecondSquared.GetHashCode(), eUnitType.MilesPerSecond2);
                // Fourth-power and sixth-power lengths, such as section properties, all fall back
                // to plain numbers.
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.CentimetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.CentimetersToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerFoot.GetHashCode(), eUnitType.Feet2PerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareInchesPerFoot.GetHashCode(), eUnitType.Inches2PerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMillimetersPerMeter.GetHashCode(), eUnitType.Millimeters2PerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareCentimetersPerMeter.GetHashCode(), eUnitType.Centimeters2PerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerMeter.GetHashCode(), eUnitType.Meters2PerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerMeter.GetHashCode(), eUnitType.KilogramPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFoot.GetHashCode(), eUnitType.PoundsPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.Radians.GetHashCode(), eUnitType.Radians);
                RevitToVisiconUnitMap.Add(UnitTypeId.Gradians.GetHashCode(), eUnitType.Gradians);
                RevitToVisiconUnitMap.Add(UnitTypeId.RadiansPerSecond.GetHashCode(), eUnitType.RadiansPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.Milliseconds.GetHashCode(), eUnitType.Milliseconds);
                RevitToVisiconUnitMap.Add(UnitTypeId.Seconds.GetHashCode(), eUnitType.Seconds);
                RevitToVisiconUnitMap.Add(UnitTypeId.Minutes.GetHashCode(), eUnitType.Minutes);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hours.GetHashCode(), eUnitType.Hours);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilometersPerHour.GetHashCode(), eUnitType.KilometersPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.MilesPerHour.GetHashCode(), eUnitType.MilesPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilojoules.GetHashCode(), eUnitType.Kilojoule);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerSquareMeter.GetHashCode(), eUnitType.KilogramsPerMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerSquareFoot.GetHashCode(), eUnitType.PoundsPerFoot2);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerMeterKelvin.GetHashCode(), eUnitType.WattsPerMeterKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerGramDegreeCelsius.GetHashCode(), eUnitType.JoulePerGramCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerGram.GetHashCode(), eUnitType.JoulePerGram);
                RevitToVisiconUnitMap.Add(UnitTypeId.NanogramsPerPascalSecondSquareMeter.GetHashCode(), eUnitType.NanogramsPerPascalSecondMeter2);
                RevitToVisiconUnitMap.Add(UnitTypeId.OhmMeters.GetHashCode(), eUnitType.OhmMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerFootHourFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerPoundFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPound.GetHashCode(), eUnitType.BTUPerPound);
                RevitToVisiconUnitMap.Add(UnitTypeId.GrainsPerHourSquareFootInchMercury.GetHashCode(), eUnitType.GrainPerFoot2HourInHg);
                RevitToVisiconUnitMap.Add(UnitTypeId.PerMille.GetHashCode(), eUnitType.PerMille);
                RevitToVisiconUnitMap.Add(UnitTypeId.Decimeters.GetHashCode(), eUnitType.Decimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerKilogramDegreeCelsius.GetHashCode(), eUnitType.JoulePerKilogramCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.MicrometersPerMeterDegreeCelsius.GetHashCode(), eUnitType.MicrometersPerMeterCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.MicroinchesPerInchDegreeFahrenheit.GetHashCode(), eUnitType.MicroinchesPerInchFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsTonnesMass.GetHashCode(), eUnitType.USTon);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsTonnesForce.GetHashCode(), eUnitType.USTonForce);
                // Custom units carry no fixed meaning, so they are treated as plain numbers.
                RevitToVisiconUnitMap.Add(UnitTypeId.Custom.GetHashCode(), eUnitType.None);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerMinute.GetHashCode(), eUnitType.LitersPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.StationingFeet.GetHashCode(), eUnitType.StationingFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsSurveyFeet.GetHashCode(), eUnitType.USSurveyFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.StationingMeters.GetHashCode(), eUnitType.StationingMeters);
                // Set only after every Add has succeeded. The table is therefore filled only once,
                // unless one of the Add calls throws.
                UnitMapInitialized = true;
            }
            // None is also the no-unit code, so a GetUnitTypeId that throws before TryGetValue runs
            // still ends as Double or Integer below. When the lookup runs, TryGetValue overwrites it.
            eUnitType theUnitType = eUnitType.None;

            // Only Double and Integer parameters carry a unit spec worth looking up. The other
            // storage types skip the lookup.
            if (Param.StorageType == StorageType.Double)
            {
                // GetUnitTypeId can throw for a parameter whose definition has no unit spec. The
                // empty catch keeps the value already held, so the None check below decides the
                // result.
                try
                {
                    // On a miss, TryGetValue writes the default value of eUnitType into
                    // theUnitType. Any earlier value is lost, so whatever the caller gets on a
                    // miss depends on that default.
                    RevitToVisiconUnitMap.TryGetValue(Param.GetUnitTypeId().GetHashCode(), out theUnitType);
                }
                catch { }
                // Units listed as None, and misses whose written default equals None, are reported
                // as the plain Double type. The caller then still knows it holds a number.
                if (theUnitType == eUnitType.None)
                {
                    // A Double parameter with no matching unit is reported as Double, for example
                    // a General or Fixed number format.
                    theUnitType = eUnitType.Double;
                }
            }
            else if (Param.StorageType == StorageType.Integer)
            {
                // The same lookup and exception handling as in the Double branch. Integer
                // parameters seldom have a measurable unit, so a throw or a miss here is the
                // common case.
                try
                {
                    // The out value is overwritten on a miss, just as in the Double branch.
                    RevitToVisiconUnitMap.TryGetValue(Param.GetUnitTypeId().GetHashCode(), out theUnitType);
                }
                catch { }
                // Integer parameters whose unit maps to None are reported as Integer, so that
                // whole-number storage is kept.
                if (theUnitType == eUnitType.None)
                {
                    theUnitType = eUnitType.Integer;
                }
            }
            else
            {
                // Every storage type other than Double or Integer is reported as Text, including
                // ElementId parameters. No unit lookup is made for them.
                theUnitType = eUnitType.Text;
            }
            // Double parameters with a known unit give that unit's code. Double or Integer
            // parameters whose unit maps to None give Double or Integer. All other parameters give
            // Text.
            return theUnitType;
        }
    }
}
