using Autodesk.Revit.DB;
using System;
using VisiconLibInterface;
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
        public static eUnitType GetVisiconUnitType(Parameter Param)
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
                RevitToVisiconUnitMap.Add(UnitTypeId.Meters.GetHashCode(), eUnitType.Meter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Centimeters.GetHashCode(), eUnitType.Centimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Millimeters.GetHashCode(), eUnitType.Millimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Feet.GetHashCode(), eUnitType.Feet);
                // Several unit ids map to one target unit. Feet with fractional inches counts as
                // Feet, and fractional inches counts as Inch. The target unit gets no sign of the
                // display format.
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetFractionalInches.GetHashCode(), eUnitType.Feet);
                RevitToVisiconUnitMap.Add(UnitTypeId.Inches.GetHashCode(), eUnitType.Inch);
                RevitToVisiconUnitMap.Add(UnitTypeId.FractionalInches.GetHashCode(), eUnitType.Inch);
                RevitToVisiconUnitMap.Add(UnitTypeId.Acres.GetHashCode(), eUnitType.Acre);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hectares.GetHashCode(), eUnitType.Hectare);
                // Meters-and-centimeters is stored as plain Meter, in the same way as the mixed
                // feet and inches formats above.
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersCentimeters.GetHashCode(), eUnitType.Meter);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicYards.GetHashCode(), eUnitType.CubicYard);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeet.GetHashCode(), eUnitType.SquareFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMeters.GetHashCode(), eUnitType.SquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeet.GetHashCode(), eUnitType.CubicFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMeters.GetHashCode(), eUnitType.CubicMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Degrees.GetHashCode(), eUnitType.Degree);
                RevitToVisiconUnitMap.Add(UnitTypeId.DegreesMinutes.GetHashCode(), eUnitType.Degree);
                // Units entered as NONE are listed on purpose. A parameter in one of these units
                // is reported as Double or Integer, because of the NONE check below, and not as a
                // unit code.
                RevitToVisiconUnitMap.Add(UnitTypeId.General.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.Fixed.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.Percentage.GetHashCode(), eUnitType.Percent);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareInches.GetHashCode(), eUnitType.SquareInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareCentimeters.GetHashCode(), eUnitType.SquareCentimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMillimeters.GetHashCode(), eUnitType.SquareMillimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicInches.GetHashCode(), eUnitType.CubicInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicCentimeters.GetHashCode(), eUnitType.CubicCentimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMillimeters.GetHashCode(), eUnitType.CubicMillimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Liters.GetHashCode(), eUnitType.Liter);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallons.GetHashCode(), eUnitType.Gallon);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerCubicMeter.GetHashCode(), eUnitType.KilogramPerCubicMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerCubicFoot.GetHashCode(), eUnitType.PoundsMassPerCubicFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerCubicInch.GetHashCode(), eUnitType.PoundsMassPerCubicInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnits.GetHashCode(), eUnitType.BTU);
                RevitToVisiconUnitMap.Add(UnitTypeId.Calories.GetHashCode(), eUnitType.Calorie);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilocalories.GetHashCode(), eUnitType.Kilocalorie);
                RevitToVisiconUnitMap.Add(UnitTypeId.Joules.GetHashCode(), eUnitType.Joule);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilowattHours.GetHashCode(), eUnitType.KilowattHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Therms.GetHashCode(), eUnitType.Therm);
                // A pressure drop per 100 feet has no target unit here, so it falls back to a
                // plain number through the NONE check.
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.PascalsPerMeter.GetHashCode(), eUnitType.PascalsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Watts.GetHashCode(), eUnitType.Watt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilowatts.GetHashCode(), eUnitType.Kilowatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerSecond.GetHashCode(), eUnitType.BTUPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHour.GetHashCode(), eUnitType.BTUPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.CaloriesPerSecond.GetHashCode(), eUnitType.CaloriesPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilocaloriesPerSecond.GetHashCode(), eUnitType.KilocaloriesPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareFoot.GetHashCode(), eUnitType.WattsPerSquareFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareMeter.GetHashCode(), eUnitType.WattsPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheit.GetHashCode(), eUnitType.InchesOfWater60DegreesFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.Pascals.GetHashCode(), eUnitType.Pascal);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilopascals.GetHashCode(), eUnitType.Kilopascal);
                RevitToVisiconUnitMap.Add(UnitTypeId.Megapascals.GetHashCode(), eUnitType.Megapascal);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerSquareInch.GetHashCode(), eUnitType.PSIA);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesOfMercury32DegreesFahrenheit.GetHashCode(), eUnitType.InchMercury);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersOfMercury.GetHashCode(), eUnitType.PSIG);
                RevitToVisiconUnitMap.Add(UnitTypeId.Atmospheres.GetHashCode(), eUnitType.Atmosphere);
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
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinute.GetHashCode(), eUnitType.CubicFeetPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecond.GetHashCode(), eUnitType.LitersPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerSecond.GetHashCode(), eUnitType.CubicMetersPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerHour.GetHashCode(), eUnitType.CubicMetersPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallonsPerMinute.GetHashCode(), eUnitType.UsGallonsPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsGallonsPerHour.GetHashCode(), eUnitType.UsGallonsPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Amperes.GetHashCode(), eUnitType.Amp);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kiloamperes.GetHashCode(), eUnitType.Kiloamp);
                RevitToVisiconUnitMap.Add(UnitTypeId.Milliamperes.GetHashCode(), eUnitType.Milliamp);
                RevitToVisiconUnitMap.Add(UnitTypeId.Volts.GetHashCode(), eUnitType.Volt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilovolts.GetHashCode(), eUnitType.Kilovolt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Millivolts.GetHashCode(), eUnitType.Millivolt);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hertz.GetHashCode(), eUnitType.Hertz);
                // Cycles per second and hertz both map to Hertz.
                RevitToVisiconUnitMap.Add(UnitTypeId.CyclesPerSecond.GetHashCode(), eUnitType.Hertz);
                RevitToVisiconUnitMap.Add(UnitTypeId.Lux.GetHashCode(), eUnitType.Lux);
                RevitToVisiconUnitMap.Add(UnitTypeId.Footcandles.GetHashCode(), eUnitType.Footcandle);
                RevitToVisiconUnitMap.Add(UnitTypeId.Footlamberts.GetHashCode(), eUnitType.Footlambert);
                RevitToVisiconUnitMap.Add(UnitTypeId.CandelasPerSquareMeter.GetHashCode(), eUnitType.LuminousOrCandelaPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.Candelas.GetHashCode(), eUnitType.Candela);
                RevitToVisiconUnitMap.Add(UnitTypeId.Lumens.GetHashCode(), eUnitType.Lumen);
                RevitToVisiconUnitMap.Add(UnitTypeId.VoltAmperes.GetHashCode(), eUnitType.VoltAmp);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilovoltAmperes.GetHashCode(), eUnitType.KilovoltAmp);
                RevitToVisiconUnitMap.Add(UnitTypeId.Horsepower.GetHashCode(), eUnitType.Horsepower);
                RevitToVisiconUnitMap.Add(UnitTypeId.Newtons.GetHashCode(), eUnitType.Newton);
                RevitToVisiconUnitMap.Add(UnitTypeId.Dekanewtons.GetHashCode(), eUnitType.Dekanewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilonewtons.GetHashCode(), eUnitType.Kilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.Meganewtons.GetHashCode(), eUnitType.Megagewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kips.GetHashCode(), eUnitType.Kip);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForce.GetHashCode(), eUnitType.KilogramsForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForce.GetHashCode(), eUnitType.TonnesForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForce.GetHashCode(), eUnitType.PoundsForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerMeter.GetHashCode(), eUnitType.NewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonsPerMeter.GetHashCode(), eUnitType.DekanewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerMeter.GetHashCode(), eUnitType.KilonewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonsPerMeter.GetHashCode(), eUnitType.MeganewtonsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerFoot.GetHashCode(), eUnitType.KipsPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForcePerMeter.GetHashCode(), eUnitType.KilogramsForcePerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForcePerMeter.GetHashCode(), eUnitType.TonnesForcePerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerFoot.GetHashCode(), eUnitType.PoundsForcePerFoot);
                // Newtons per square meter map to the same code as Pascals.
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerSquareMeter.GetHashCode(), eUnitType.Pascal);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonsPerSquareMeter.GetHashCode(), eUnitType.DekanewtonsPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMeter.GetHashCode(), eUnitType.KilonewtonsPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonsPerSquareMeter.GetHashCode(), eUnitType.Megawatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerSquareFoot.GetHashCode(), eUnitType.KipsPerSquareFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsForcePerSquareMeter.GetHashCode(), eUnitType.KilogramsForcePerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonnesForcePerSquareMeter.GetHashCode(), eUnitType.TonnesForcePerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerSquareFoot.GetHashCode(), eUnitType.PoundsForcePerSquareFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonMeters.GetHashCode(), eUnitType.NewtonMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonMeters.GetHashCode(), eUnitType.DekanewtonMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMeters.GetHashCode(), eUnitType.KilonewtonMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonMeters.GetHashCode(), eUnitType.MeganewtonMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeet.GetHashCode(), eUnitType.KipsFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramForceMeters.GetHashCode(), eUnitType.KilogramForceMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonneForceMeters.GetHashCode(), eUnitType.TonneForcemeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundForceFeet.GetHashCode(), eUnitType.PoundForceFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersPerKilonewton.GetHashCode(), eUnitType.MetersPerKiloNewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerKip.GetHashCode(), eUnitType.FeetPerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerKilonewton.GetHashCode(), eUnitType.SquaremetersPerKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerKip.GetHashCode(), eUnitType.SquarefeetPerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicMetersPerKilonewton.GetHashCode(), eUnitType.CubicmetersPerKilonewton);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerKip.GetHashCode(), eUnitType.CubicfeetPerKip);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseKilonewtons.GetHashCode(), eUnitType.InverseKilogramForce);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseKips.GetHashCode(), eUnitType.InverseKips);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheit.GetHashCode(), eUnitType.FeetOfWater39_2DegreesFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.PascalSeconds.GetHashCode(), eUnitType.PascalSeconds);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFootSecond.GetHashCode(), eUnitType.PoundsMassPerFootSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.Centipoises.GetHashCode(), eUnitType.CentiPoise);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerSecond.GetHashCode(), eUnitType.FeetPerSecond);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerSquareInch.GetHashCode(), eUnitType.KipsPerSquareInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerCubicMeter.GetHashCode(), eUnitType.KilonewtonsPerCubicMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsForcePerCubicFoot.GetHashCode(), eUnitType.PoundsForcePerCubicFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerCubicInch.GetHashCode(), eUnitType.KipsPerCubicInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseDegreesFahrenheit.GetHashCode(), eUnitType.InverseDegreesFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.InverseDegreesCelsius.GetHashCode(), eUnitType.InverseDegreesCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonMetersPerMeter.GetHashCode(), eUnitType.NewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.DekanewtonMetersPerMeter.GetHashCode(), eUnitType.DekanewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerMeter.GetHashCode(), eUnitType.KilonewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.MeganewtonMetersPerMeter.GetHashCode(), eUnitType.MeganewtonMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerFoot.GetHashCode(), eUnitType.KipsFeetPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramForceMetersPerMeter.GetHashCode(), eUnitType.KilogramForceMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonneForceMetersPerMeter.GetHashCode(), eUnitType.TonneForceMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundForceFeetPerFoot.GetHashCode(), eUnitType.PoundForceFeetPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFootHour.GetHashCode(), eUnitType.PoundsMassPerFootHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerInch.GetHashCode(), eUnitType.KipsPerInch);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipsPerCubicFoot.GetHashCode(), eUnitType.KipsPerCubicFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerDegree.GetHashCode(), eUnitType.KipsFeetPerDegree);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegree.GetHashCode(), eUnitType.KilogramForceMetersPerDegree);
                RevitToVisiconUnitMap.Add(UnitTypeId.KipFeetPerDegreePerFoot.GetHashCode(), eUnitType.KipsFeetPerDegreePerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegreePerMeter.GetHashCode(), eUnitType.KilogramForceMetersPerDegreePerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerSquareMeterKelvin.GetHashCode(), eUnitType.WattsPerSquareMeterKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerHourSquareFootDegreeFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteSquareFoot.GetHashCode(), eUnitType.CubicFeetPerMinuteSquareFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondSquareMeter.GetHashCode(), eUnitType.LitersPerSecondSquareMeter);
                // Ratio and rise-over-run slope formats have no target unit and become plain
                // numbers. SlopeDegrees, below, is the one slope format that keeps a unit, Degree.
                RevitToVisiconUnitMap.Add(UnitTypeId.OneToRatio.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RatioTo10.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RatioTo12.GetHashCode(), eUnitType.NONE);
                // Slope in degrees shares the Degree code with ordinary angles.
                RevitToVisiconUnitMap.Add(UnitTypeId.SlopeDegrees.GetHashCode(), eUnitType.Degree);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy12Inches.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy120Inches.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy1Foot.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy10Feet.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.RiseDividedBy1000Millimeters.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerCubicFoot.GetHashCode(), eUnitType.WattPerCubicFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerCubicMeter.GetHashCode(), eUnitType.WattPerCubicMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFoot.GetHashCode(), eUnitType.BTUPerSquareFootHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourCubicFoot.GetHashCode(), eUnitType.BTUPerCubicFootHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.TonsOfRefrigeration.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteCubicFoot.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondCubicMeter.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerSecondKilowatt.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerTonOfRefrigeration.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerKilowatt.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.Currency.GetHashCode(), eUnitType.Currency);
                RevitToVisiconUnitMap.Add(UnitTypeId.LumensPerWatt.GetHashCode(), eUnitType.LumensPerWatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareCentimeter.GetHashCode(), eUnitType.KilonewtonsPerSquareCentimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.NewtonsPerSquareMillimeter.GetHashCode(), eUnitType.NewtonsPerSquareMillimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMillimeter.GetHashCode(), eUnitType.KilonewtonsPerSquareMillimeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit.GetHashCode(), eUnitType.HoursquarefootDegreesFahrenheitPerBTU);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMeterKelvinsPerWatt.GetHashCode(), eUnitType.SquaremeterKelvinsPerWatt);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerDegreeFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerKelvin.GetHashCode(), eUnitType.JoulesPerKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilojoulesPerKelvin.GetHashCode(), eUnitType.KilojoulesPerKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilograms.GetHashCode(), eUnitType.Kilograms);
                RevitToVisiconUnitMap.Add(UnitTypeId.Tonnes.GetHashCode(), eUnitType.Tonnes);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMass.GetHashCode(), eUnitType.PoundsMass);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersPerSecondSquared.GetHashCode(), eUnitType.MetersPerSecondSquared);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilometersPerSecondSquared.GetHashCode(), eUnitType.KilometersPerSecondSquared);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesPerSecondSquared.GetHashCode(), eUnitType.InchesPerSecondSquared);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetPerSecondSquared.GetHashCode(), eUnitType.FeetPerSecondSquared);
                RevitToVisiconUnitMap.Add(UnitTypeId.MilesPerSecondSquared.GetHashCode(), eUnitType.MilesPerSecondSquared);
                // Fourth-power and sixth-power lengths, such as section properties, all fall back
                // to plain numbers.
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetToTheFourthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesToTheFourthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersToTheFourthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.CentimetersToTheFourthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersToTheFourthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.FeetToTheSixthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.InchesToTheSixthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.MillimetersToTheSixthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.CentimetersToTheSixthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.MetersToTheSixthPower.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareFeetPerFoot.GetHashCode(), eUnitType.SquareFeetPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareInchesPerFoot.GetHashCode(), eUnitType.SquareInchesPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMillimetersPerMeter.GetHashCode(), eUnitType.SquareMillimetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareCentimetersPerMeter.GetHashCode(), eUnitType.SquareCentimetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.SquareMetersPerMeter.GetHashCode(), eUnitType.SquareMetersPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerMeter.GetHashCode(), eUnitType.KilogramsPerMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerFoot.GetHashCode(), eUnitType.PoundsMassPerFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.Radians.GetHashCode(), eUnitType.Radians);
                RevitToVisiconUnitMap.Add(UnitTypeId.Gradians.GetHashCode(), eUnitType.Gradians);
                RevitToVisiconUnitMap.Add(UnitTypeId.RadiansPerSecond.GetHashCode(), eUnitType.AngularVelocity);
                RevitToVisiconUnitMap.Add(UnitTypeId.Milliseconds.GetHashCode(), eUnitType.Milliseconds);
                RevitToVisiconUnitMap.Add(UnitTypeId.Seconds.GetHashCode(), eUnitType.Seconds);
                RevitToVisiconUnitMap.Add(UnitTypeId.Minutes.GetHashCode(), eUnitType.Minutes);
                RevitToVisiconUnitMap.Add(UnitTypeId.Hours.GetHashCode(), eUnitType.Hours);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilometersPerHour.GetHashCode(), eUnitType.KilometersPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.MilesPerHour.GetHashCode(), eUnitType.MilesPerHour);
                RevitToVisiconUnitMap.Add(UnitTypeId.Kilojoules.GetHashCode(), eUnitType.Kilojoules);
                RevitToVisiconUnitMap.Add(UnitTypeId.KilogramsPerSquareMeter.GetHashCode(), eUnitType.KilogramsPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.PoundsMassPerSquareFoot.GetHashCode(), eUnitType.PoundsMassPerSquareFoot);
                RevitToVisiconUnitMap.Add(UnitTypeId.WattsPerMeterKelvin.GetHashCode(), eUnitType.WattsPerMeterKelvin);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerGramDegreeCelsius.GetHashCode(), eUnitType.JoulesPerGramDegreeCelcius);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerGram.GetHashCode(), eUnitType.JoulesPerGram);
                RevitToVisiconUnitMap.Add(UnitTypeId.NanogramsPerPascalSecondSquareMeter.GetHashCode(), eUnitType.NanogramsPerPascalPerSecondPerSquareMeter);
                RevitToVisiconUnitMap.Add(UnitTypeId.OhmMeters.GetHashCode(), eUnitType.OhmMeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerHourFootDegreeFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerPoundDegreeFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPound.GetHashCode(), eUnitType.BTUPerPound);
                RevitToVisiconUnitMap.Add(UnitTypeId.GrainsPerHourSquareFootInchMercury.GetHashCode(), eUnitType.GrainsPerHourSquareFootInchMercury);
                RevitToVisiconUnitMap.Add(UnitTypeId.PerMille.GetHashCode(), eUnitType.PerMille);
                RevitToVisiconUnitMap.Add(UnitTypeId.Decimeters.GetHashCode(), eUnitType.Decimeters);
                RevitToVisiconUnitMap.Add(UnitTypeId.JoulesPerKilogramDegreeCelsius.GetHashCode(), eUnitType.JoulesPerKilogramDegreeCelcius);
                RevitToVisiconUnitMap.Add(UnitTypeId.MicrometersPerMeterDegreeCelsius.GetHashCode(), eUnitType.MicrometersPerMeterPerCelsius);
                RevitToVisiconUnitMap.Add(UnitTypeId.MicroinchesPerInchDegreeFahrenheit.GetHashCode(), eUnitType.MicroinchesPerInchFahrenheit);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsTonnesMass.GetHashCode(), eUnitType.UsTonnesMass);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsTonnesForce.GetHashCode(), eUnitType.UsTonnesForce);
                // Custom units carry no fixed meaning, so they are treated as plain numbers.
                RevitToVisiconUnitMap.Add(UnitTypeId.Custom.GetHashCode(), eUnitType.NONE);
                RevitToVisiconUnitMap.Add(UnitTypeId.LitersPerMinute.GetHashCode(), eUnitType.LitersPerMinute);
                RevitToVisiconUnitMap.Add(UnitTypeId.StationingFeet.GetHashCode(), eUnitType.StationingFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.UsSurveyFeet.GetHashCode(), eUnitType.UsSurveyFeet);
                RevitToVisiconUnitMap.Add(UnitTypeId.StationingMeters.GetHashCode(), eUnitType.StationingMeters);
                // Set only after every Add has succeeded. The table is therefore filled only once,
                // unless one of the Add calls throws.
                UnitMapInitialized = true;
            }
            // This starting value is returned as it stands only if GetUnitTypeId throws before
            // TryGetValue runs. When the lookup runs, TryGetValue always overwrites it.
            eUnitType theUnitType = eUnitType.None;

            // Only Double and Integer parameters carry a unit spec worth looking up. The other
            // storage types skip the lookup.
            if (Param.StorageType == StorageType.Double)
            {
                // GetUnitTypeId can throw for a parameter whose definition has no unit spec. The
                // empty catch keeps the value already held, so the NONE check below decides the
                // result.
                try
                {
                    // On a miss, TryGetValue writes the default value of eUnitType into
                    // theUnitType. Any earlier value is lost, so whatever the caller gets on a
                    // miss depends on that default.
                    RevitToVisiconUnitMap.TryGetValue(Param.GetUnitTypeId().GetHashCode(), out theUnitType);
                }
                catch { }
                // Units listed as NONE, and misses whose written default equals NONE, are reported
                // as the plain Double type. The caller then still knows it holds a number.
                if (theUnitType == eUnitType.NONE)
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
                // Integer parameters whose unit maps to NONE are reported as Integer, so that
                // whole-number storage is kept.
                if (theUnitType == eUnitType.NONE)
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
            // parameters whose unit maps to NONE give Double or Integer. All other parameters give
            // Text.
            return theUnitType;
        }
    }
}
