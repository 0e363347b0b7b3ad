/*
 * Turns the unit of a Revit parameter into an eUnitType code. On its first call,
 * GetTalrinixUnitType fills the shared static RevitToTalrinixUnitMap, keyed by the hash code of
 * each UnitTypeId, and then sets UnitMapInitialized so that later calls skip the fill. Each call
 * then branches on the parameter's storage type. Double and Integer parameters look up their unit
 * in that map and fall back to Double or Integer when the result is None. Every other storage type
 * gives Text. The map and the flag are shared by all calls, so after one full fill, no later call
 * fills the map again while the flag stays true.
 */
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
        /// Param must not be null. The map fill runs before Param is touched, but the first read of
        /// Param.StorageType throws NullReferenceException for null. A null call therefore still
        /// completes the one-time fill before it fails.
        /// </summary>
        public static eUnitType GetTalrinixUnitType(Parameter Param)
        {
            // This flag is the only guard on the fill, and it is set only after the final Add. If
            // any Add throws partway through, the flag stays false, and the next call runs the
            // whole Add sequence again against the entries already added.
            if (!UnitMapInitialized)
            {
                // Each key is the int from GetHashCode on a UnitTypeId identifier. The lookup
                // below hashes Param.GetUnitTypeId() the same way, so a parameter is found only
                // when its unit identifier gives the same int as one listed here. Example: a
                // Double parameter whose unit is UnitTypeId.Meters hits this entry and the method
                // returns Meters.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Meters.GetHashCode(), eUnitType.Meters);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Centimeters.GetHashCode(), eUnitType.Centimeters);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Millimeters.GetHashCode(), eUnitType.Millimeters);
                // Feet and FeetFractionalInches both give Feet. A length shown as feet and
                // fractional inches is reported with the same code as decimal feet, so the
                // returned code names the unit and not its display form.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Feet.GetHashCode(), eUnitType.Feet);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetFractionalInches.GetHashCode(), eUnitType.Feet);
                // Inches and FractionalInches both give Inches, in the same way as the two feet
                // entries, so the caller cannot tell the two display forms apart from the code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Inches.GetHashCode(), eUnitType.Inches);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FractionalInches.GetHashCode(), eUnitType.Inches);
                // Area units without a power suffix keep their own names here. The later square
                // units carry a 2 in the target code, as SquareFeet gives Feet2 and SquareMeters
                // gives Meters2.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Acres.GetHashCode(), eUnitType.Acres);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Hectares.GetHashCode(), eUnitType.Hectares);
                // MetersCentimeters collapses to Meters, so a length written in meters and
                // centimeters is reported like a plain meter value.
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersCentimeters.GetHashCode(), eUnitType.Meters);
                // Volume targets carry a 3 in the code, as CubicYards gives Yards3 and CubicFeet
                // gives Feet3. This matches the 2 used for the area entries.
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicYards.GetHashCode(), eUnitType.Yards3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareFeet.GetHashCode(), eUnitType.Feet2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMeters.GetHashCode(), eUnitType.Meters2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeet.GetHashCode(), eUnitType.Feet3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicMeters.GetHashCode(), eUnitType.Meters3);
                // Degrees and DegreesMinutes both give Degrees, so an angle shown in degrees and
                // minutes returns the same code as decimal degrees.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Degrees.GetHashCode(), eUnitType.Degrees);
                RevitToTalrinixUnitMap.Add(UnitTypeId.DegreesMinutes.GetHashCode(), eUnitType.Degrees);
                // Units entered as None are listed on purpose. A parameter in one of these units
                // is reported as Double or Integer, because of the None check below, and not as a
                // unit code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.General.GetHashCode(), eUnitType.None);
                // Fixed joins General in mapping to None. A Double parameter in either unit
                // returns Double, and an Integer parameter in either returns Integer.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Fixed.GetHashCode(), eUnitType.None);
                // Percentage maps to Percent and not to None. A percent parameter keeps a unit
                // code instead of dropping to the plain Double or Integer type.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Percentage.GetHashCode(), eUnitType.Percent);
                // Square and cubic units in inches, centimeters and millimeters follow the same
                // suffix rule: SquareInches gives Inches2 and CubicMillimeters gives Millimeters3.
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareInches.GetHashCode(), eUnitType.Inches2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareCentimeters.GetHashCode(), eUnitType.Centimeters2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMillimeters.GetHashCode(), eUnitType.Millimeters2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicInches.GetHashCode(), eUnitType.Inches3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicCentimeters.GetHashCode(), eUnitType.Centimeters3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicMillimeters.GetHashCode(), eUnitType.Millimeters3);
                // Liters and UsGallons are volume units with their own codes, so they are not
                // folded into the cubic length codes above.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Liters.GetHashCode(), eUnitType.Liters);
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsGallons.GetHashCode(), eUnitType.USGallons);
                // Each density unit maps one to one. KilogramsPerCubicMeter gives
                // KilogramsPerMeter3 and PoundsMassPerCubicFoot gives PoundsPerFoot3.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsPerCubicMeter.GetHashCode(), eUnitType.KilogramsPerMeter3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerCubicFoot.GetHashCode(), eUnitType.PoundsPerFoot3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerCubicInch.GetHashCode(), eUnitType.PoundsPerInch3);
                // The energy units each keep a separate code, so a value in Calories and one in
                // Joules return different codes.
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnits.GetHashCode(), eUnitType.BTU);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Calories.GetHashCode(), eUnitType.Calorie);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilocalories.GetHashCode(), eUnitType.Kilocalorie);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Joules.GetHashCode(), eUnitType.Joule);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilowattHours.GetHashCode(), eUnitType.KilowattHour);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Therms.GetHashCode(), eUnitType.Therms);
                // A pressure drop per 100 feet has no target unit here, so it falls back to a
                // plain number through the None check.
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.None);
                // PascalsPerMeter has its own code. This differs from the inches-of-water per 100
                // feet entry just above, which maps to None and so returns Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.PascalsPerMeter.GetHashCode(), eUnitType.PascalsPerMeter);
                // Power units map one to one, including the BTU and calorie rates, so each power
                // unit's code tells the caller which scale the value uses.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Watts.GetHashCode(), eUnitType.Watt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilowatts.GetHashCode(), eUnitType.Kilowatt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerSecond.GetHashCode(), eUnitType.BTUPerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHour.GetHashCode(), eUnitType.BTUPerHour);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CaloriesPerSecond.GetHashCode(), eUnitType.CaloriePerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilocaloriesPerSecond.GetHashCode(), eUnitType.KilocaloriePerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerSquareFoot.GetHashCode(), eUnitType.WattsPerFoot2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerSquareMeter.GetHashCode(), eUnitType.WattsPerMeter2);
                // InchesOfWater60DegreesFahrenheit gives InchesOfWater, while the same unit per
                // 100 feet gives None. A plain pressure keeps its code but a pressure gradient in
                // those units returns Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesOfWater60DegreesFahrenheit.GetHashCode(), eUnitType.InchesOfWater);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Pascals.GetHashCode(), eUnitType.Pascals);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilopascals.GetHashCode(), eUnitType.KiloPascals);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Megapascals.GetHashCode(), eUnitType.MegaPascals);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsForcePerSquareInch.GetHashCode(), eUnitType.PoundsForcePerInch2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesOfMercury32DegreesFahrenheit.GetHashCode(), eUnitType.InchesOfMercury);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MillimetersOfMercury.GetHashCode(), eUnitType.MillimetersOfMercury);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Atmospheres.GetHashCode(), eUnitType.Atmospheres);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Bars.GetHashCode(), eUnitType.Bar);
                // Each absolute temperature and its interval map to the same code. For example, a
                // FahrenheitInterval parameter returns Fahrenheit exactly as a Fahrenheit one
                // does, so the code alone does not show whether a value is a temperature or a
                // difference.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Fahrenheit.GetHashCode(), eUnitType.Fahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FahrenheitInterval.GetHashCode(), eUnitType.Fahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Celsius.GetHashCode(), eUnitType.Celsius);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CelsiusInterval.GetHashCode(), eUnitType.Celsius);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kelvin.GetHashCode(), eUnitType.Kelvin);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KelvinInterval.GetHashCode(), eUnitType.Kelvin);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Rankine.GetHashCode(), eUnitType.Rankine);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RankineInterval.GetHashCode(), eUnitType.Rankine);
                // Speed and flow-rate units each keep their own code, such as CubicFeetPerMinute
                // giving Feet3PerMinute and UsGallonsPerMinute giving GallonsPerMinute.
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetPerMinute.GetHashCode(), eUnitType.FeetPerMinute);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersPerSecond.GetHashCode(), eUnitType.MetersPerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CentimetersPerMinute.GetHashCode(), eUnitType.CentimetersPerMinute);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeetPerMinute.GetHashCode(), eUnitType.Feet3PerMinute);
                RevitToTalrinixUnitMap.Add(UnitTypeId.LitersPerSecond.GetHashCode(), eUnitType.LitersPerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicMetersPerSecond.GetHashCode(), eUnitType.Meters3PerSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicMetersPerHour.GetHashCode(), eUnitType.Meters3PerHour);
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsGallonsPerMinute.GetHashCode(), eUnitType.GallonsPerMinute);
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsGallonsPerHour.GetHashCode(), eUnitType.GallonsPerHour);
                // Current and voltage units map one to one across the kilo, base and milli scales.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Amperes.GetHashCode(), eUnitType.Ampere);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kiloamperes.GetHashCode(), eUnitType.Kiloampere);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Milliamperes.GetHashCode(), eUnitType.Milliampere);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Volts.GetHashCode(), eUnitType.Volt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilovolts.GetHashCode(), eUnitType.Kilovolt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Millivolts.GetHashCode(), eUnitType.Millivolt);
                // Hertz and CyclesPerSecond both give Hertz, so the two frequency units are
                // reported the same way.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Hertz.GetHashCode(), eUnitType.Hertz);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CyclesPerSecond.GetHashCode(), eUnitType.Hertz);
                // The lighting units map to the target names as written: Footcandles gives
                // CandlesPerFoot and Footlamberts gives LambertPerFoot.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Lux.GetHashCode(), eUnitType.Lux);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Footcandles.GetHashCode(), eUnitType.CandlesPerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Footlamberts.GetHashCode(), eUnitType.LambertPerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CandelasPerSquareMeter.GetHashCode(), eUnitType.CandelaPerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Candelas.GetHashCode(), eUnitType.Candela);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Lumens.GetHashCode(), eUnitType.Lumens);
                // VoltAmperes, KilovoltAmperes and Horsepower each have a code of their own, apart
                // from the watt codes above.
                RevitToTalrinixUnitMap.Add(UnitTypeId.VoltAmperes.GetHashCode(), eUnitType.VoltAmpere);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilovoltAmperes.GetHashCode(), eUnitType.KilovoltAmpere);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Horsepower.GetHashCode(), eUnitType.Horsepower);
                // The force units keep their scale in the code. Kips gives KiloPoundForce, and
                // Dekanewtons gives Decanewtons.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Newtons.GetHashCode(), eUnitType.Newtons);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Dekanewtons.GetHashCode(), eUnitType.Decanewtons);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilonewtons.GetHashCode(), eUnitType.KiloNewtons);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Meganewtons.GetHashCode(), eUnitType.MegaNewtons);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kips.GetHashCode(), eUnitType.KiloPoundForce);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsForce.GetHashCode(), eUnitType.KilogramForce);
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonnesForce.GetHashCode(), eUnitType.TonneForce);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsForce.GetHashCode(), eUnitType.PoundForce);
                // Each force-per-length unit maps to a matching per-meter or per-foot code, such
                // as KipsPerFoot giving KilopoundForcePerFoot.
                RevitToTalrinixUnitMap.Add(UnitTypeId.NewtonsPerMeter.GetHashCode(), eUnitType.NewtonsPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.DekanewtonsPerMeter.GetHashCode(), eUnitType.DecanewtonsPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonsPerMeter.GetHashCode(), eUnitType.KilonewtonsPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MeganewtonsPerMeter.GetHashCode(), eUnitType.MeganewtonsPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerFoot.GetHashCode(), eUnitType.KilopoundForcePerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsForcePerMeter.GetHashCode(), eUnitType.KilogramForcePerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonnesForcePerMeter.GetHashCode(), eUnitType.TonneForcePerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsForcePerFoot.GetHashCode(), eUnitType.PoundForcePerFoot);
                // NewtonsPerSquareMeter gives Pascals, the same code as UnitTypeId.Pascals above.
                // Two parameters, one in each unit, therefore return the same code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.NewtonsPerSquareMeter.GetHashCode(), eUnitType.Pascals);
                RevitToTalrinixUnitMap.Add(UnitTypeId.DekanewtonsPerSquareMeter.GetHashCode(), eUnitType.DecanewtonsPerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMeter.GetHashCode(), eUnitType.KiloNewtonsPerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MeganewtonsPerSquareMeter.GetHashCode(), eUnitType.MegaNewtonsPerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerSquareFoot.GetHashCode(), eUnitType.KipPerFoot2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsForcePerSquareMeter.GetHashCode(), eUnitType.KilogramForcePerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonnesForcePerSquareMeter.GetHashCode(), eUnitType.TonneForcePerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsForcePerSquareFoot.GetHashCode(), eUnitType.PoundsForcePerFoot2);
                // Moment units map one to one, such as KipFeet giving KilopoundForceFoot and
                // PoundForceFeet giving PoundForceFoot.
                RevitToTalrinixUnitMap.Add(UnitTypeId.NewtonMeters.GetHashCode(), eUnitType.NewtonMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.DekanewtonMeters.GetHashCode(), eUnitType.DecanewtonMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonMeters.GetHashCode(), eUnitType.KilonewtonMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MeganewtonMeters.GetHashCode(), eUnitType.MeganewtonMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipFeet.GetHashCode(), eUnitType.KilopoundForceFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramForceMeters.GetHashCode(), eUnitType.KilogramForceMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonneForceMeters.GetHashCode(), eUnitType.TonneForceMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundForceFeet.GetHashCode(), eUnitType.PoundForceFoot);
                // The per-force units, from length per force through volume per force and the
                // inverse forces, each have their own code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersPerKilonewton.GetHashCode(), eUnitType.MetersPerKilonewton);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetPerKip.GetHashCode(), eUnitType.FeetPerKip);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMetersPerKilonewton.GetHashCode(), eUnitType.Meters2PerKilonewton);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareFeetPerKip.GetHashCode(), eUnitType.Feet2PerKip);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicMetersPerKilonewton.GetHashCode(), eUnitType.Meters3PerKilonewton);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeetPerKip.GetHashCode(), eUnitType.Feet3PerKip);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InverseKilonewtons.GetHashCode(), eUnitType.InverseKilonewton);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InverseKips.GetHashCode(), eUnitType.InverseKip);
                // The feet-of-water pair follows the inches-of-water pair. The per-100-feet unit
                // gives None and so Double, while the plain unit gives FeetOfWater.
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheitPer100Feet.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetOfWater39_2DegreesFahrenheit.GetHashCode(), eUnitType.FeetOfWater);
                // The viscosity units each keep their own code, such as Centipoises giving
                // Centipoise.
                RevitToTalrinixUnitMap.Add(UnitTypeId.PascalSeconds.GetHashCode(), eUnitType.PascalSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerFootSecond.GetHashCode(), eUnitType.PoundsPerFootSecond);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Centipoises.GetHashCode(), eUnitType.Centipoise);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetPerSecond.GetHashCode(), eUnitType.FeetPerSecond);
                // These stress and force-per-volume units each map to their own code. Kip units
                // stay apart from the pound-force ones.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerSquareInch.GetHashCode(), eUnitType.KipPerInch2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonsPerCubicMeter.GetHashCode(), eUnitType.KilonewtonsPerMeter3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsForcePerCubicFoot.GetHashCode(), eUnitType.PoundForcePerFoot3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerCubicInch.GetHashCode(), eUnitType.KipPerInch3);
                // Inverse temperature units map to InverseFahrenheit and InverseCelsius, so a
                // coefficient per degree keeps a unit code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.InverseDegreesFahrenheit.GetHashCode(), eUnitType.InverseFahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InverseDegreesCelsius.GetHashCode(), eUnitType.InverseCelsius);
                // The moment-per-length units map one to one across the newton, kip,
                // kilogram-force, tonne-force and pound-force scales.
                RevitToTalrinixUnitMap.Add(UnitTypeId.NewtonMetersPerMeter.GetHashCode(), eUnitType.NewtonMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.DekanewtonMetersPerMeter.GetHashCode(), eUnitType.DecanewtonMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonMetersPerMeter.GetHashCode(), eUnitType.KilonewtonMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MeganewtonMetersPerMeter.GetHashCode(), eUnitType.MeganewtonMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipFeetPerFoot.GetHashCode(), eUnitType.KipFeetPerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramForceMetersPerMeter.GetHashCode(), eUnitType.KilogramForceMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonneForceMetersPerMeter.GetHashCode(), eUnitType.TonneForceMetersPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundForceFeetPerFoot.GetHashCode(), eUnitType.PoundForceFeetPerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerFootHour.GetHashCode(), eUnitType.PoundsPerFootHour);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerInch.GetHashCode(), eUnitType.KilopoundForcePerInch);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipsPerCubicFoot.GetHashCode(), eUnitType.KipPerFoot3);
                // These four rotational stiffness units map to None. A Double parameter in, for
                // example, KipFeetPerDegree returns Double with no unit code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipFeetPerDegree.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegree.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KipFeetPerDegreePerFoot.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonMetersPerDegreePerMeter.GetHashCode(), eUnitType.None);
                // The heat-transfer and airflow-per-area units each have their own code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerSquareMeterKelvin.GetHashCode(), eUnitType.WattsPerMeter2Kelvin);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerHourFoot2Fahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeetPerMinuteSquareFoot.GetHashCode(), eUnitType.Feet3PerMinuteFoot2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.LitersPerSecondSquareMeter.GetHashCode(), eUnitType.LitersPerSecondMeter2);
                // The ratio units map to None. A Double ratio parameter in OneToRatio therefore
                // returns Double, and its unit is not passed on.
                RevitToTalrinixUnitMap.Add(UnitTypeId.OneToRatio.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RatioTo10.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RatioTo12.GetHashCode(), eUnitType.None);
                // SlopeDegrees gives Degrees, but the rise-per-run slopes that follow give None.
                // Only a slope shown as an angle keeps a unit code; the others return Double or
                // Integer.
                RevitToTalrinixUnitMap.Add(UnitTypeId.SlopeDegrees.GetHashCode(), eUnitType.Degrees);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RiseDividedBy12Inches.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RiseDividedBy120Inches.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RiseDividedBy1Foot.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RiseDividedBy10Feet.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RiseDividedBy1000Millimeters.GetHashCode(), eUnitType.None);
                // The power and heat flow per volume or area units keep their own codes, such as
                // WattsPerCubicMeter giving WattsPerMeter3.
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerCubicFoot.GetHashCode(), eUnitType.WattsPerFoot3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerCubicMeter.GetHashCode(), eUnitType.WattsPerMeter3);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourSquareFoot.GetHashCode(), eUnitType.BTUPerHourFoot2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourCubicFoot.GetHashCode(), eUnitType.BTUPerHourFoot3);
                // Refrigeration and the HVAC per-capacity or per-volume rates here map to None. A
                // Double in TonsOfRefrigeration, for example, returns Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.TonsOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeetPerMinuteCubicFoot.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.LitersPerSecondCubicMeter.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CubicFeetPerMinuteTonOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.LitersPerSecondKilowatt.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareFeetPerTonOfRefrigeration.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMetersPerKilowatt.GetHashCode(), eUnitType.None);
                // Currency maps to None, so a cost parameter stored as Double returns Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Currency.GetHashCode(), eUnitType.None);
                // LumensPerWatt keeps its own code, and so does not fall back to Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.LumensPerWatt.GetHashCode(), eUnitType.LumensPerWatt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareFeetPer1000BritishThermalUnitsPerHour.GetHashCode(), eUnitType.None);
                // These per-area force units for centimeters and millimeters map one to one, such
                // as NewtonsPerSquareMillimeter giving NewtonsPerMillimeter2.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonsPerSquareCentimeter.GetHashCode(), eUnitType.KiloNewtonsPerCentimeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.NewtonsPerSquareMillimeter.GetHashCode(), eUnitType.NewtonsPerMillimeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilonewtonsPerSquareMillimeter.GetHashCode(), eUnitType.KiloNewtonsPerMillimeter2);
                // The thermal resistance and heat capacity units each have a code of their own, in
                // both imperial and metric forms.
                RevitToTalrinixUnitMap.Add(UnitTypeId.HourSquareFootDegreesFahrenheitPerBritishThermalUnit.GetHashCode(), eUnitType.HourFoot2FahrenheitPerBTU);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMeterKelvinsPerWatt.GetHashCode(), eUnitType.Meter2KelvinPerWatt);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerFahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.JoulesPerKelvin.GetHashCode(), eUnitType.JoulePerKelvin);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilojoulesPerKelvin.GetHashCode(), eUnitType.KilojoulePerKelvin);
                // The mass units map one to one. PoundsMass gives Pound and Tonnes gives Tonne.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilograms.GetHashCode(), eUnitType.Kilogram);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Tonnes.GetHashCode(), eUnitType.Tonne);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMass.GetHashCode(), eUnitType.Pound);
                // Each acceleration unit keeps its own code, from meters to miles per second
                // squared.
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersPerSecondSquared.GetHashCode(), eUnitType.MetersPerSecond2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilometersPerSecondSquared.GetHashCode(), eUnitType.KilometersPerSecond2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesPerSecondSquared.GetHashCode(), eUnitType.InchesPerSecond2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetPerSecondSquared.GetHashCode(), eUnitType.FeetPerSecond2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MilesPerSecondSquared.GetHashCode(), eUnitType.MilesPerSecond2);
                // All fourth- and sixth-power length units map to None. A Double parameter in
                // MetersToTheFourthPower, for example, returns Double, while a squared or cubed
                // length keeps its code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MillimetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CentimetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersToTheFourthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.FeetToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.InchesToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MillimetersToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.CentimetersToTheSixthPower.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MetersToTheSixthPower.GetHashCode(), eUnitType.None);
                // Area-per-length units keep codes that combine both parts, such as
                // SquareFeetPerFoot giving Feet2PerFoot.
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareFeetPerFoot.GetHashCode(), eUnitType.Feet2PerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareInchesPerFoot.GetHashCode(), eUnitType.Inches2PerFoot);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMillimetersPerMeter.GetHashCode(), eUnitType.Millimeters2PerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareCentimetersPerMeter.GetHashCode(), eUnitType.Centimeters2PerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.SquareMetersPerMeter.GetHashCode(), eUnitType.Meters2PerMeter);
                // Mass-per-length units map to KilogramPerMeter and PoundsPerFoot.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsPerMeter.GetHashCode(), eUnitType.KilogramPerMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerFoot.GetHashCode(), eUnitType.PoundsPerFoot);
                // Radians and Gradians keep separate codes from Degrees, so the caller can tell
                // which angle unit a value uses.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Radians.GetHashCode(), eUnitType.Radians);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Gradians.GetHashCode(), eUnitType.Gradians);
                RevitToTalrinixUnitMap.Add(UnitTypeId.RadiansPerSecond.GetHashCode(), eUnitType.RadiansPerSecond);
                // Time units from milliseconds to hours each have their own code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Milliseconds.GetHashCode(), eUnitType.Milliseconds);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Seconds.GetHashCode(), eUnitType.Seconds);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Minutes.GetHashCode(), eUnitType.Minutes);
                RevitToTalrinixUnitMap.Add(UnitTypeId.Hours.GetHashCode(), eUnitType.Hours);
                // KilometersPerHour and MilesPerHour have codes apart from the per-second and
                // per-minute speeds above.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilometersPerHour.GetHashCode(), eUnitType.KilometersPerHour);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MilesPerHour.GetHashCode(), eUnitType.MilesPerHour);
                // Kilojoules is added here, apart from the other energy units. Place in this list
                // has no effect, because each entry is found by key.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Kilojoules.GetHashCode(), eUnitType.Kilojoule);
                // Mass-per-area units map one to one, to KilogramsPerMeter2 and PoundsPerFoot2.
                RevitToTalrinixUnitMap.Add(UnitTypeId.KilogramsPerSquareMeter.GetHashCode(), eUnitType.KilogramsPerMeter2);
                RevitToTalrinixUnitMap.Add(UnitTypeId.PoundsMassPerSquareFoot.GetHashCode(), eUnitType.PoundsPerFoot2);
                // The material thermal units for conductivity, specific heat and specific energy
                // each keep their own code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.WattsPerMeterKelvin.GetHashCode(), eUnitType.WattsPerMeterKelvin);
                RevitToTalrinixUnitMap.Add(UnitTypeId.JoulesPerGramDegreeCelsius.GetHashCode(), eUnitType.JoulePerGramCelsius);
                RevitToTalrinixUnitMap.Add(UnitTypeId.JoulesPerGram.GetHashCode(), eUnitType.JoulePerGram);
                RevitToTalrinixUnitMap.Add(UnitTypeId.NanogramsPerPascalSecondSquareMeter.GetHashCode(), eUnitType.NanogramsPerPascalSecondMeter2);
                // OhmMeters and the BTU-based material units each have a code, so none of them
                // falls back to Double.
                RevitToTalrinixUnitMap.Add(UnitTypeId.OhmMeters.GetHashCode(), eUnitType.OhmMeter);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerHourFootDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerFootHourFahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPoundDegreeFahrenheit.GetHashCode(), eUnitType.BTUPerPoundFahrenheit);
                RevitToTalrinixUnitMap.Add(UnitTypeId.BritishThermalUnitsPerPound.GetHashCode(), eUnitType.BTUPerPound);
                // GrainsPerHourSquareFootInchMercury maps to GrainPerFoot2HourInHg, the target
                // name as written.
                RevitToTalrinixUnitMap.Add(UnitTypeId.GrainsPerHourSquareFootInchMercury.GetHashCode(), eUnitType.GrainPerFoot2HourInHg);
                // PerMille has its own code, while the ratio units above map to None. A per-mille
                // value keeps its unit, but a 1:10 ratio does not.
                RevitToTalrinixUnitMap.Add(UnitTypeId.PerMille.GetHashCode(), eUnitType.PerMille);
                // Decimeters gives Decimeter. It has no link to Meters, so each length scale keeps
                // a separate code.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Decimeters.GetHashCode(), eUnitType.Decimeter);
                // The thermal expansion units keep codes per unit system, such as
                // MicrometersPerMeterDegreeCelsius giving MicrometersPerMeterCelsius.
                RevitToTalrinixUnitMap.Add(UnitTypeId.JoulesPerKilogramDegreeCelsius.GetHashCode(), eUnitType.JoulePerKilogramCelsius);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MicrometersPerMeterDegreeCelsius.GetHashCode(), eUnitType.MicrometersPerMeterCelsius);
                RevitToTalrinixUnitMap.Add(UnitTypeId.MicroinchesPerInchDegreeFahrenheit.GetHashCode(), eUnitType.MicroinchesPerInchFahrenheit);
                // UsTonnesMass and UsTonnesForce give the separate USTon and USTonForce codes,
                // apart from Tonne and TonneForce.
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsTonnesMass.GetHashCode(), eUnitType.USTon);
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsTonnesForce.GetHashCode(), eUnitType.USTonForce);
                // Custom maps to None, so a parameter in a custom unit returns Double or Integer
                // according to its storage.
                RevitToTalrinixUnitMap.Add(UnitTypeId.Custom.GetHashCode(), eUnitType.None);
                RevitToTalrinixUnitMap.Add(UnitTypeId.LitersPerMinute.GetHashCode(), eUnitType.LitersPerMinute);
                // UsSurveyFeet gives USSurveyFeet and not Feet. Survey-foot lengths stay apart
                // from international feet, just as the stationing units keep their own codes.
                RevitToTalrinixUnitMap.Add(UnitTypeId.StationingFeet.GetHashCode(), eUnitType.StationingFeet);
                RevitToTalrinixUnitMap.Add(UnitTypeId.UsSurveyFeet.GetHashCode(), eUnitType.USSurveyFeet);
                RevitToTalrinixUnitMap.Add(UnitTypeId.StationingMeters.GetHashCode(), eUnitType.StationingMeters);
                // The flag is set only after the last Add, so it is true only when every entry
                // above has been added.
                UnitMapInitialized = true;
            }
            // None is also the no-unit code, so a GetUnitTypeId that throws before TryGetValue runs
            // still ends as Double or Integer below. When the lookup runs, TryGetValue overwrites it.
            eUnitType theUnitType = eUnitType.None;

            // Only Double and Integer storage run a unit lookup. Each branch repeats the same
            // lookup and differs only in the fallback type it gives for None.
            if (Param.StorageType == StorageType.Double)
            {
                // GetUnitTypeId can throw for a parameter whose definition has no unit spec. The
                // empty catch keeps the value already held, so the None check below decides the
                // result.
                try
                {
                    // The key is found the same way as in the fill above. Example: a Double
                    // parameter whose unit is UnitTypeId.SquareMeters hashes to the key added for
                    // SquareMeters, the lookup yields Meters2, and that code is returned.
                    RevitToTalrinixUnitMap.TryGetValue(Param.GetUnitTypeId().GetHashCode(), out theUnitType);
                }
                catch { }
                // Units listed as None, and misses whose written default equals None, are reported
                // as the plain Double type. The caller then still knows it holds a number.
                if (theUnitType == eUnitType.None)
                {
                    // Example: a Double parameter in UnitTypeId.General yields None from the
                    // lookup, and this line turns it into Double.
                    theUnitType = eUnitType.Double;
                }
            }
            else if (Param.StorageType == StorageType.Integer)
            {
                // This lookup matches the Double branch. GetUnitTypeId can throw here too, and the
                // empty catch keeps the None set before the branches.
                try
                {
                    // An Integer parameter whose unit maps to a code other than None returns that
                    // code, the same way a Double parameter does.
                    RevitToTalrinixUnitMap.TryGetValue(Param.GetUnitTypeId().GetHashCode(), out theUnitType);
                }
                catch { }
                // Integer parameters whose unit maps to None are reported as Integer, so that
                // whole-number storage is kept.
                if (theUnitType == eUnitType.None)
                {
                    // Example: an Integer parameter in UnitTypeId.Fixed yields None from the
                    // lookup, and this line turns it into Integer.
                    theUnitType = eUnitType.Integer;
                }
            }
            else
            {
                // Every storage type other than Double and Integer, such as String, ElementId or
                // None, lands here without a unit lookup. The result is Text whatever unit the
                // parameter has.
                theUnitType = eUnitType.Text;
            }
            // Double parameters with a known unit give that unit's code. Double or Integer
            // parameters whose unit maps to None give Double or Integer. All other parameters give
            // Text.
            return theUnitType;
        }
    }
}
