/*
 * Holds helpers for exporting Revit data through the TalrinixLibInterface calls: wildcard string
 * matching, parameter group labels, point-cloud sampling inside a box, and the export of
 * materials, parameters and floors. Material and floor export each open a library block
 * (VLIBBeginMaterial / VLIBBeginFloor), write properties into it, and close it again, even when a
 * step fails part way. Parameter export shares caller-owned state: a dictionary that maps a
 * composite parameter key to a created library parameter id, so each distinct parameter is created
 * once, and two parallel lists of ids and Parameter objects that ExportFloor later walks by index.
 * The point-cloud helpers append transformed points to a caller-supplied list, and the complete
 * variant splits its box into octants whenever a query reaches its point cap.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using static TalrinixUtils;
using static TalrinixLibInterface;

namespace PririRia
{
	public partial class Utils
    {
        /// <summary>
        /// Returns true when the whole input matches the whole pattern, where singleWildcard
        /// matches exactly one character and multipleWildcard matches any run, including an empty
        /// one. Each search state is a pair (input position, pattern position), and every stacked
        /// state has its pattern position either at the end of the pattern or on a multiple
        /// wildcard. Example with '?' and '*': "abc" against "a*c" consumes 'a', stacks (1,1), then
        /// tries letting '*' swallow zero, one or two characters; swallowing one leaves "c" against
        /// "c", which stacks (3,3) and matches.
        /// </summary>
        public static bool StringMatchWithWildcards(string input, string pattern, char singleWildcard, char multipleWildcard)
        {
            // 
            // Do a non-recursive depth-first search for matching pattern
            //

            int[] backtrackInputStack = new int[(input.Length + 1) * (pattern.Length + 1)];
            // Both stacks are sized for every possible (input, pattern) pair; the visited cache
            // stops any pair from being pushed twice, so the stack can never overflow.
            int[] backtrackPatternStack = new int[backtrackInputStack.Length];
            // -1 means the stack is empty; a push pre-increments before writing and a pop
            // post-decrements after reading.
            int backtrackStackDepth = -1;                           // keeps track of the top of the stack
            // Each dimension has one extra slot so that a position equal to the string length (end
            // reached) can be recorded.
            bool[,] backtrackStateVisitedCache = new bool[input.Length + 1, pattern.Length + 1];

            int inputPos = 0;
            int patternPos = 0;

            //
            // Advance as far as the input and pattern match before the first multiple wildcard
            //
            while (inputPos < input.Length
                    && patternPos < pattern.Length
                    && pattern[patternPos] != multipleWildcard
                    && (input[inputPos] == pattern[patternPos] || pattern[patternPos] == singleWildcard))
            {
                // Literal characters and single wildcards consume one input and one pattern
                // character together.
                ++inputPos;
                ++patternPos;
            }

            //
            // Check if we got to the end of the pattern
            //
            if (patternPos == pattern.Length || pattern[patternPos] == multipleWildcard)
            {
                // A start state is stacked only if the literal prefix reached a multiple wildcard
                // or the pattern's end; a mismatch in the prefix leaves the stack empty, so the
                // method returns false at once. With both strings empty, (0,0) is stacked and then
                // accepted as the goal.
                backtrackStateVisitedCache[inputPos, patternPos] = true;

                backtrackInputStack[++backtrackStackDepth] = inputPos;
                backtrackPatternStack[backtrackStackDepth] = patternPos;
            }

            // Becomes true only when a popped state has consumed both strings completely.
            bool foundMatch = false;

            // The loop ends when a match is found or when every reachable state has been explored
            // without one.
            while (backtrackStackDepth >= 0 && !foundMatch)
            {
                // 
                // Retrieve the backtrack state
                //

                inputPos = backtrackInputStack[backtrackStackDepth];
                // Pops the top state, so the search is depth-first: the most recently found state
                // is expanded next.
                patternPos = backtrackPatternStack[backtrackStackDepth--];

                //
                // Check if this is the goal state (we reach the end of input and pattern at the same time)
                //
                if (inputPos == input.Length
                    && patternPos == pattern.Length)
                {
                    // A state at the end of both strings means every character was accounted for.
                    foundMatch = true;
                    // Leaves the search loop straight away; the remaining stacked states are not
                    // needed.
                    break;
                }
                else
                {
                    //
                    //  Evaluate the next states given that the current characters match
                    //

                    for (int i = inputPos; i <= input.Length; ++i)
                    {
                        // i is where the current multiple wildcard stops swallowing input: i equal
                        // to inputPos swallows nothing, i equal to input.Length swallows the rest.
                        int inpos = i;
                        // The literal segment to check starts just after the multiple wildcard.
                        int patpos = patternPos + 1;
                        //
                        // Advance as far as we can while the input and pattern matches
                        //
                        if (patpos == pattern.Length)
                        {
                            // A trailing multiple wildcard can take the rest of the input, so this
                            // choice jumps to the end of both strings. For the state stacked when
                            // the pattern was already exhausted, patpos lies past the end and no
                            // new state can come out of it.
                            inpos = input.Length;
                        }
                        else
                        {
                            // Matches the literal segment after the wildcard, stopping at a
                            // mismatch, at the next multiple wildcard, or at the end of either
                            // string.
                            while (inpos < input.Length && patpos < pattern.Length && pattern[patpos] != multipleWildcard
                                    && (input[inpos] == pattern[patpos] || pattern[patpos] == singleWildcard))
                            {
                                ++inpos;
                                ++patpos;
                            }
                        }


                        //
                        // Check if we reach the end of the pattern and input
                        //
                        if (((patpos == pattern.Length && inpos == input.Length)
                              || (patpos < pattern.Length && pattern[patpos] == multipleWildcard)))
                        {
                            //
                            // Check if we already traversed this state
                            //
                            if (!backtrackStateVisitedCache[inpos, patpos])
                            {
                                //
                                // Add the state to the stack
                                //

                                backtrackInputStack[++backtrackStackDepth] = inpos;
                                // A new state is kept only if it is a full match or is parked on
                                // the next multiple wildcard; segments that stopped on a mismatch
                                // are dropped.
                                backtrackPatternStack[backtrackStackDepth] = patpos;
                                // Marked when pushed rather than when popped, so the same pair
                                // reached through different wildcard choices is pushed only once.
                                backtrackStateVisitedCache[inpos, patpos] = true;
                            }
                        }
                    }
                }
            }

            // False when the stack emptied without any state reaching the end of both strings.
            return foundMatch;
        }

        /// <summary>
        /// Returns the display label Revit gives a parameter group, falling back to the enum
        /// member's name when the label lookup throws or gives back null or an empty string.
        /// </summary>
        public static string GetBuiltInParameterGroupName(BuiltInParameterGroup bipg)
        {
            string sLabel = "";
            try
            {
                // Any exception is swallowed here so the fallback below still produces a name.
                sLabel = Autodesk.Revit.DB.LabelUtils.GetLabelFor(bipg);
            }
            catch
            {
            }
            if (sLabel == null || sLabel.Length == 0)
            {
                // An enum name is always non-empty, so the caller always receives some text.
                sLabel = bipg.ToString();
            }
            return sLabel;
        }

        /// <summary>
        /// Appends to points at most a capped number of cloud points that lie inside the box from
        /// BoundingBoxMin to BoundingBoxMax, converted to model coordinates and carrying their
        /// colours. Returns false if any Revit call throws; points already appended before the
        /// failure stay in the list.
        /// </summary>
        public static bool HelperGetPointCloudPointsPartial(PointCloudInstance pointCloud
            , int _MaxPoints
            , double _AvgDist
            , XYZ BoundingBoxMin, XYZ BoundingBoxMax
            , ref List<TalrinixUtils.VECTOR3DC> points)
        {
            try
            {
                // Six planes, one pair per axis: the positive-axis normal sits at the minimum
                // corner and the negated normal at the maximum corner, so together the planes
                // bound the box on all sides.
                Autodesk.Revit.DB.PointClouds.PointCloudFilter filter = Autodesk.Revit.DB.PointClouds.PointCloudFilterFactory.CreateMultiPlaneFilter(
                    new System.Collections.Generic.List<Autodesk.Revit.DB.Plane>()
                    {
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisX, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisX, BoundingBoxMax),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisY, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisY, BoundingBoxMax),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisZ, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisZ, BoundingBoxMax)
                    });
                // Sets the instance's selection filter action before the query; this is state on
                // the point cloud instance itself, not on the filter.
                pointCloud.FilterAction = SelectionFilterAction.Ignore;
                // Cloud points come back in the instance's own coordinates; this transform places
                // them in the model.
                Autodesk.Revit.DB.Transform t = pointCloud.GetTotalTransform();
                // Clamps the requested count to the range 2 to 999999, for example 0 becomes 2 and
                // 5,000,000 becomes 999999.
                int pointCount = Math.Max(2, Math.Min(999999, _MaxPoints));
                // _AvgDist is passed as the average distance between the returned points, so a
                // larger value yields a sparser sample.
                var ret = pointCloud.GetPoints(filter, _AvgDist, pointCount); // up to limit points.
                foreach (Autodesk.Revit.DB.PointClouds.CloudPoint pnt in ret)
                {
                    // Each point is transformed before it is stored, so callers receive model
                    // coordinates.
                    Autodesk.Revit.DB.XYZ p = t.OfPoint(new XYZ(pnt.X, pnt.Y, pnt.Z));
                    VECTOR3DC vc = new VECTOR3DC();
                    vc.x = p.X;
                    vc.y = p.Y;
                    vc.z = p.Z;
                    vc.color = pnt.Color;
                    points.Add(vc);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects every point in the box by fetching with a fixed cap of 999999 and, when that
        /// cap is reached, splitting the box into eight octants and repeating the query on each.
        /// The recursion stops in any region that returns fewer points than the cap, so dense areas
        /// are subdivided more deeply than sparse ones.
        /// </summary>
        public static bool HelperGetPointCloudPointsComplete(PointCloudInstance pointCloud
            , double _AvgDist
            , XYZ BoundingBoxMin, XYZ BoundingBoxMax
            , ref List<TalrinixUtils.VECTOR3DC> points)
        {
            try
            {
                Autodesk.Revit.DB.PointClouds.PointCloudFilter filter = Autodesk.Revit.DB.PointClouds.PointCloudFilterFactory.CreateMultiPlaneFilter(
                    new System.Collections.Generic.List<Autodesk.Revit.DB.Plane>()
                    {
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisX, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisX, BoundingBoxMax),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisY, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisY, BoundingBoxMax),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(XYZ.BasisZ, BoundingBoxMin),
                        Autodesk.Revit.DB.Plane.CreateByNormalAndOrigin(-XYZ.BasisZ, BoundingBoxMax)
                    });
                pointCloud.FilterAction = SelectionFilterAction.Ignore;
                Autodesk.Revit.DB.Transform t = pointCloud.GetTotalTransform();
                // The same cap is used below to decide whether this query may have been cut short.
                Autodesk.Revit.DB.PointClouds.PointCollection ret = pointCloud.GetPoints(filter, _AvgDist, 999999); // up to limit points.
                // Fewer points than the cap means the query returned everything in this box, so
                // its points are kept; a full result is thrown away and the box is subdivided
                // instead.
                if (ret.Count < 999999)
                {
                    foreach (Autodesk.Revit.DB.PointClouds.CloudPoint pnt in ret)
                    {
                        Autodesk.Revit.DB.XYZ p = t.OfPoint(new XYZ(pnt.X, pnt.Y, pnt.Z));
                        VECTOR3DC vc = new VECTOR3DC();
                        vc.x = p.X;
                        vc.y = p.Y;
                        vc.z = p.Z;
                        vc.color = pnt.Color;
                        points.Add(vc);
                    }
                    return true;
                }
                else
                {
                    // Splits at the box centre. For example, min (0,0,0) and max (10,20,4) give
                    // mid (5,10,2); the first octant is (0,0,0)-(5,10,2) and the last is
                    // (5,10,2)-(10,20,4).
                    XYZ mid = (BoundingBoxMin + BoundingBoxMax) / 2.0;
                    XYZ bmin = BoundingBoxMin;
                    XYZ bmax = BoundingBoxMax;
                    // The eight calls cover the octants with x changing fastest, then y, then z;
                    // each writes into the same points list.
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(bmin.X, bmin.Y, bmin.Z)
                        , new XYZ(mid.X, mid.Y, mid.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(mid.X, bmin.Y, bmin.Z)
                        , new XYZ(bmax.X, mid.Y, mid.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(bmin.X, mid.Y, bmin.Z)
                        , new XYZ(mid.X, bmax.Y, mid.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(mid.X, mid.Y, bmin.Z)
                        , new XYZ(bmax.X, bmax.Y, mid.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(bmin.X, bmin.Y, mid.Z)
                        , new XYZ(mid.X, mid.Y, bmax.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(mid.X, bmin.Y, mid.Z)
                        , new XYZ(bmax.X, mid.Y, bmax.Z)
                        , ref points);
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(bmin.X, mid.Y, mid.Z)
                        , new XYZ(mid.X, bmax.Y, bmax.Z)
                        , ref points);
                    // The octant calls' return values are not inspected; this level returns true
                    // once all eight have run without throwing here.
                    HelperGetPointCloudPointsComplete(pointCloud
                        , _AvgDist
                        , new XYZ(mid.X, mid.Y, mid.Z)
                        , new XYZ(bmax.X, bmax.Y, bmax.Z)
                        , ref points);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one material into the export library and returns the id that VLIBBeginMaterial
        /// gives it, or 0 without writing anything when the material has no document. The name,
        /// type, colour and unique id are sent first; structural and thermal properties follow when
        /// their assets exist, and VLIBEndMaterial closes the block in every other case.
        /// </summary>
        public static uint ExportMaterial(Material m)
        {
            Autodesk.Revit.DB.Document doc = m.Document;
            if (doc == null)
            {
                return 0;
            }
            uint MaterialId = TalrinixLibInterface.VLIBBeginMaterial(m.Name
                , GetMaterialType(m)
                , GetMaterialColor(m).ToRGBA8()
                , m.UniqueId);
            // An exception anywhere in the asset section is swallowed, which skips the remaining
            // property calls but still lets the block be closed below.
            try
            {
                StructuralAsset asset = null;
                // A material without a structural asset keeps asset null, and no mechanical,
                // strength, concrete or wood properties are sent.
                ElementId AssetId = m.StructuralAssetId;
                PropertySetElement AssetPropSetElem = null;
                if (AssetId != ElementId.InvalidElementId)
                {
                    // AssetPropSetElem is kept because the wood branch reads extra built-in
                    // parameters directly from it.
                    AssetPropSetElem = doc.GetElement(AssetId) as PropertySetElement;
                    if (AssetPropSetElem != null)
                    {
                        asset = AssetPropSetElem.GetStructuralAsset();
                    }
                }
                ThermalAsset asset2 = null;
                AssetId = m.ThermalAssetId;
                if (AssetId != ElementId.InvalidElementId)
                {
                    PropertySetElement thermalpse = doc.GetElement(AssetId) as PropertySetElement;
                    if (thermalpse != null)
                    {
                        asset2 = thermalpse.GetThermalAsset();
                    }
                }
                // Thermal expansion comes from the structural asset but is sent with the thermal
                // properties; it is zero when there is no structural asset.
                XYZ thermalExpansion = (asset != null) ? asset.ThermalExpansionCoefficient : new XYZ(0, 0, 0);
                // Takes the larger of the structural and thermal densities, with a missing asset
                // counting as 0; for example 2400 and 0 give 2400.
                double density = Math.Max((asset != null) ? asset.Density : 0, (asset2 != null) ? asset2.Density : 0);
                if (asset != null)
                {
                    // Young's and shear moduli are converted per axis from Revit internal units to
                    // pascals before being sent.
                    XYZ youngMod = new XYZ(UnitUtils.ConvertFromInternalUnits(asset.YoungModulus.X, UnitTypeId.Pascals)
                        , UnitUtils.ConvertFromInternalUnits(asset.YoungModulus.Y, UnitTypeId.Pascals)
                        , UnitUtils.ConvertFromInternalUnits(asset.YoungModulus.Z, UnitTypeId.Pascals));
                    XYZ shearMod = new XYZ(UnitUtils.ConvertFromInternalUnits(asset.ShearModulus.X, UnitTypeId.Pascals)
                        , UnitUtils.ConvertFromInternalUnits(asset.ShearModulus.Y, UnitTypeId.Pascals)
                        , UnitUtils.ConvertFromInternalUnits(asset.ShearModulus.Z, UnitTypeId.Pascals));
                    // Isotropic and orthotropic map directly; any other structural behaviour is
                    // sent as transversely isotropic.
                    TalrinixLibInterface.VLIBSetMaterialMechanicalProperties(
                        (asset.Behavior == StructuralBehavior.Isotropic) ? eMaterialPhysicalBehavior.Isotropic :
                        ((asset.Behavior == StructuralBehavior.Orthotropic) ? eMaterialPhysicalBehavior.Orthotropic : eMaterialPhysicalBehavior.TransverseIsotropic),
                        UnitUtils.ConvertFromInternalUnits(density, UnitTypeId.KilogramsPerCubicMeter),
                        ConvertVector(youngMod),
                        ConvertVector(asset.PoissonRatio),
                        ConvertVector(shearMod)
                        );
                    TalrinixLibInterface.VLIBSetMaterialStrengthProperties(
                        UnitUtils.ConvertFromInternalUnits(asset.MinimumYieldStress, UnitTypeId.Pascals),
                        UnitUtils.ConvertFromInternalUnits(asset.MinimumTensileStrength, UnitTypeId.Pascals)
                        );
                    // Concrete and wood are checked separately; any other asset class gets only
                    // the mechanical and strength properties.
                    if (asset.StructuralAssetClass == StructuralAssetClass.Concrete)
                    {
                        TalrinixLibInterface.VLIBSetMaterialConcreteProperties(
                            UnitUtils.ConvertFromInternalUnits(asset.ConcreteCompression, UnitTypeId.Pascals),
                            asset.ConcreteShearStrengthReduction,
                            asset.Lightweight
                            );
                    }
                    if (asset.StructuralAssetClass == StructuralAssetClass.Wood)
                    {
                        // Each wood value read from a parameter defaults to 0 when the property
                        // set lacks that parameter.
                        double woodFlexTension = 0;
                        var pAssetTension = AssetPropSetElem.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET_WOOD_FLEXURAL_TENSION_STRENGTH);
                        if (pAssetTension != null)
                            woodFlexTension = pAssetTension.AsDouble();
                        double woodCompression45Strength = 0;
                        var pAssetCompression45 = AssetPropSetElem.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET_WOOD_45_COMPRESSION_STRENGTH);
                        if (pAssetCompression45 != null)
                            woodCompression45Strength = pAssetCompression45.AsDouble();
                        int woodConstrType = 0;
                        var pAssetConType = AssetPropSetElem.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET_WOOD_CONSTRUCTION_TYPE);
                        if (pAssetConType != null)
                            woodConstrType = pAssetConType.AsInteger();
                        double woodSheerStr = 0;
                        var pAssetSheer = AssetPropSetElem.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET_WOOD_SHEAR_STRENGTH);
                        if (pAssetSheer != null)
                            woodSheerStr = pAssetSheer.AsDouble();
                        eMaterialWoodConstruction woodConstr = eMaterialWoodConstruction.Natural;
                        // Only integers inside the library's enum range are cast; anything else,
                        // including a missing parameter, falls back to Natural.
                        if (woodConstrType >= 0 && woodConstrType < (int)eMaterialWoodConstruction.COUNT)
                        {
                            woodConstr = (eMaterialWoodConstruction)woodConstrType;
                        }
                        TalrinixLibInterface.VLIBSetMaterialWoodProperties(
                            asset.WoodSpecies,
                            asset.WoodGrade,
                            UnitUtils.ConvertFromInternalUnits(asset.WoodBendingStrength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(asset.MinimumTensileStrength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(asset.WoodParallelCompressionStrength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(asset.WoodPerpendicularCompressionStrength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(asset.WoodParallelShearStrength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(woodFlexTension, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(woodCompression45Strength, UnitTypeId.Pascals),
                            UnitUtils.ConvertFromInternalUnits(woodSheerStr, UnitTypeId.Pascals),
                            woodConstr
                            );
                    }
                }
                if (asset2 != null)
                {
                    // The asset gives one scalar conductivity, so the same value is used on all
                    // three axes.
                    double d = UnitUtils.ConvertFromInternalUnits(asset2.ThermalConductivity, UnitTypeId.WattsPerMeterKelvin);
                    XYZ ThermalConductivity = new XYZ(d, d, d);
                    double Permeability = UnitUtils.ConvertFromInternalUnits(asset2.Permeability, UnitTypeId.NanogramsPerPascalSecondSquareMeter);
                    // Thermal behaviour is Isotropic only for an isotropic asset; every other
                    // behaviour is sent as Orthotropic.
                    TalrinixLibInterface.VLIBSetMaterialThermalProperties(
                        (asset2.Behavior == StructuralBehavior.Isotropic) ? eMaterialThermalBehavior.Isotropic : eMaterialThermalBehavior.Orthotropic,
                        ConvertVector(thermalExpansion),
                        asset2.TransmitsLight,
                        ConvertVector(ThermalConductivity),
                        UnitUtils.ConvertFromInternalUnits(asset2.SpecificHeat, UnitTypeId.JoulesPerGramDegreeCelsius),
                        asset2.Emissivity,
                        Permeability,
                        asset2.Porosity,
                        asset2.Reflectivity,
                        UnitUtils.ConvertFromInternalUnits(asset2.ElectricalResistivity, UnitTypeId.OhmMeters),
                        (UnitUtils.ConvertFromInternalUnits(Math.Max(asset2.GasViscosity, asset2.LiquidViscosity), UnitTypeId.Centipoises)) / 100.0,
                        UnitUtils.ConvertFromInternalUnits(asset2.SpecificHeatOfVaporization, UnitTypeId.BritishThermalUnitsPerPound), // Assume current units is BTU/lb (or BTU/lbm)
                        UnitUtils.ConvertFromInternalUnits(asset2.VaporPressure, UnitTypeId.Pascals),
                        asset2.Compressibility);
                }
            }
            catch { }
            // Closes the material block even after a swallowed exception, so the next block does
            // not open inside this one.
            TalrinixLibInterface.VLIBEndMaterial();
            return MaterialId;
        }

        /// <summary>
        /// Registers one Revit parameter for export: the parameter is skipped if filtered out,
        /// otherwise its library parameter id is looked up by a composite key, or created on first
        /// sight, and appended together with the Parameter itself. The two output lists grow
        /// together, so an index into one names the matching entry in the other; callers rely on
        /// that pairing.
        /// </summary>
        public static void ExportParameter(ref Autodesk.Revit.DB.Parameter myPar, ref Dictionary<string, uint> RevitToTalrinixParameterMap, 
            ref List<uint> ExportedParameterUniqueIDs, ref List<Autodesk.Revit.DB.Parameter> ExportedParameters)
        {
            if (myPar == null)
            {
                return;
            }
            // Drops element-id parameters whose group and type are both invalid.
            if (myPar.Definition.ParameterGroup == BuiltInParameterGroup.INVALID
                && myPar.Definition.ParameterType == ParameterType.Invalid
                && myPar.StorageType == StorageType.ElementId)
            {
                return;
            }
            // Image parameters are never exported.
            if (myPar.Definition.ParameterType == ParameterType.Image)
            {
                return;
            }
            // The key combines the group's integer value, the parameter name, and below the
            // storage type and built-in parameter name, giving for example
            // "<group>$$$Comments$$$String$$$ALL_MODEL_INSTANCE_COMMENTS". Parameters that share a
            // name but differ in any part therefore get separate library parameters.
            string nm = ((int)myPar.Definition.ParameterGroup) + "$$$" + myPar.Definition.Name;
            try
            {
                string s = myPar.StorageType.ToString();
                if (s.Length > 0)
                    nm = nm + "$$$" + s;
            }
            catch { }
            {
                // Only internal definitions carry a built-in parameter; other definitions keep the
                // key without that last part.
                InternalDefinition internalDefinition = myPar.Definition as InternalDefinition;
                if (internalDefinition != null)
                {
                    try
                    {
                        BuiltInParameter bip = internalDefinition.BuiltInParameter;
                        string s = bip.ToString();
                        if (s.Length > 0)
                            nm = nm + "$$$" + s;
                    }
                    catch { }
                }
            }
            try
            {
                // The definition is checked again here so that the listed built-in parameters are
                // excluded before anything is created or recorded.
                InternalDefinition internalDefinition = myPar.Definition as InternalDefinition;
                if (internalDefinition != null)
                {
                    var bip = internalDefinition.BuiltInParameter;
                    bool IgnoreParam = false;
                    if (
                        bip == BuiltInParameter.FUNCTION_PARAM
                        || bip == BuiltInParameter.IFC_EXPORT_ELEMENT_AS
                        || bip == BuiltInParameter.IFC_EXPORT_PREDEFINEDTYPE
                        || bip == BuiltInParameter.VIEWER_INTERNAL_EXTERNAL
                        || bip == BuiltInParameter.VIEWER_EVERYTHING_ONOFF
                        || bip == BuiltInParameter.VIEWER_SURFACES_ONOFF
                        || bip == BuiltInParameter.VIEWER_BOUND_OFFSET_TOP
                        )
                    {
                        IgnoreParam = true;
                    }
                    if (IgnoreParam)
                    {
                        return;
                    }
                }
            }
            catch { }
            // A key seen before, from this element or an earlier one, reuses its id, so the
            // library parameter is created only once per map.
            uint ParId = 0;
            if (false == RevitToTalrinixParameterMap.TryGetValue(nm, out ParId))
            {
                eUnitType UnitType = GetTalrinixUnitType(myPar);
                // The library parameter is created with the group's display label and the
                // parameter name; the unit type is derived from the Revit parameter.
                ParId = TalrinixLibInterface.VLIBCreateParameter(GetBuiltInParameterGroupName(myPar.Definition.ParameterGroup), myPar.Definition.Name, UnitType);
                RevitToTalrinixParameterMap.Add(nm, ParId);
            }
            // Appended for every accepted parameter, so a parameter passed in twice appears twice
            // in both lists.
            ExportedParameterUniqueIDs.Add(ParId);
            ExportedParameters.Add(myPar);
        }

        /// <summary>
        /// Runs every non-null instance parameter of the element through ExportParameter, adding to
        /// the shared map and lists.
        /// </summary>
        public static void ExportElementInstanceParameters(Element e
            , ref List<uint> ExportedParameterUniqueIDs, ref List<Autodesk.Revit.DB.Parameter> ExportedParameters
            , ref Dictionary<string, uint> RevitToTalrinixParameterMap)
        {
            // A null iterator means there is nothing to export, and the method returns without
            // change.
            var pi = e.Parameters.ForwardIterator();
            if (pi == null)
                return;
            while (pi.MoveNext())
            {
                var myPar = (Parameter)pi.Current;
                if (myPar != null)
                {
                    ExportParameter(ref myPar, ref RevitToTalrinixParameterMap, ref ExportedParameterUniqueIDs, ref ExportedParameters);
                }
            }
        }
        /// <summary>
        /// Exports the parameters of the element's type rather than of the element itself. A family
        /// instance uses its symbol's parameters; otherwise the type is looked up by the element's
        /// type id and tried first as an ElementType, then as a FamilySymbol.
        /// </summary>
        public static void ExportElementFamilyParameters(Element e
            , ref List<uint> ExportedParameterUniqueIDs, ref List<Autodesk.Revit.DB.Parameter> ExportedParameters
            , ref Dictionary<string, uint> RevitToTalrinixParameterMap)
        {
            ParameterSetIterator pspi = null;
            {
                var fi = e as Autodesk.Revit.DB.FamilyInstance;
                if (fi != null)
                {
                    if (fi.Symbol != null && fi.Symbol.Parameters != null)
                    {
                        pspi = fi.Symbol.Parameters.ForwardIterator();
                    }
                }
            }
            // Reached for elements that are not family instances, or whose symbol has no parameter
            // set.
            if (pspi == null)
            {
                var eti = e.GetTypeId();
                // Needs both a valid type id and a document to resolve the type element.
                if (eti != null && eti != ElementId.InvalidElementId && e.Document != null)
                {
                    Autodesk.Revit.DB.Element te = e.Document.GetElement(eti);
                    if (te != null)
                    {
                        {
                            ElementType tet = te as Autodesk.Revit.DB.ElementType;
                            if (tet != null && tet.Parameters != null)
                            {
                                pspi = tet.Parameters.ForwardIterator();
                            }
                        }
                        if (pspi == null)
                        {
                            FamilySymbol tet = te as Autodesk.Revit.DB.FamilySymbol;
                            if (tet != null && tet.Parameters != null)
                            {
                                pspi = tet.Parameters.ForwardIterator();
                            }
                        }
                    }
                }
            }
            // No type parameters were found, so nothing is added to the lists or the map.
            if (pspi == null)
                return;
            while (pspi.MoveNext())
            {
                var myPar = (Parameter)pspi.Current;
                if (myPar != null)
                {
                    ExportParameter(ref myPar, ref RevitToTalrinixParameterMap, ref ExportedParameterUniqueIDs, ref ExportedParameters);
                }
            }
        }

        /// <summary>
        /// Exports one floor element as a library floor object and stores the new object id in
        /// FE.TalrinixObjectId. Returns false if the element or its document is missing or if any
        /// step throws; an element with no meshes returns true without exporting.
        /// </summary>
        public static bool ExportFloor(Autodesk.Revit.DB.Options opt, ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<long, uint> RevitToTalrinixLevelMap, ref AppSettings settings,
            double _TessellateDetail, ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
            TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, Autodesk.Revit.DB.Transform transform, uint DocumentUniqueId, List<uint> SystemUniqueIdList
            , ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.Element elem = FE.Element;
                if (elem == null)
                {
                    return false;
                }
                var doc = elem.Document;
                if (doc == null)
                {
                    return false;
                }
                List<TalrinixUtils.TriangleMesh> meshes = new List<TriangleMesh>();
                // Tessellates the element's geometry with the given detail and transform before
                // anything else is written, so an empty floor never opens a block.
                GetElementTriangleMeshes(elem, opt, _TessellateDetail, transform, true, true, settings.originalGeometry, ref meshes);
                if (meshes.Count == 0)
                {
                    // An element with no meshes counts as success but exports nothing, and
                    // FE.TalrinixObjectId is left unchanged.
                    return true;
                }
                // A floor is reclassified as a structural floor when IsStructural reports it so;
                // any other class passed in is kept.
                if (_ObjectClass == eComponentType.Floor && IsStructural(elem))
                {
                    _ObjectClass = eComponentType.StructuralFloor;
                }
                string comments = TalrinixUtils.GetParameterString(elem, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                string mark = TalrinixUtils.GetParameterString(elem, BuiltInParameter.ALL_MODEL_MARK);
                // A level that is absent is sent as 0; otherwise the Revit level id is mapped to a
                // library level id through the shared level map.
                uint topLevel = (FE.TopLevel != null) ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
                uint bottomLevel = (FE.BotLevel != null) ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
                string instanceName, familyName;
                GetElementName(elem, out familyName, out instanceName);
                // Defaults to straight up and is replaced only for ceiling and floor elements,
                // using the export transform.
                TalrinixUtils.VECTOR3D normal = new VECTOR3D(0, 0, 1);
                {
                    var cf = elem as Autodesk.Revit.DB.CeilingAndFloor;
                    if (cf != null)
                    {
                        normal = GetHostNormal(cf, false, transform);
                    }
                }

                UInt32 core_mat_id = 0, surf_mat_id = 0;
                // An id of 0 means no material was found; such ids are not sent below.
                GetTalrinixMaterialIdFromRevitElement(elem, ref RevitToTalrinixMaterialMap, out core_mat_id, out surf_mat_id);
                List<uint> ExportedParameterUniqueIDs = new List<uint>();
                List<Autodesk.Revit.DB.Parameter> ExportedParameters = new List<Autodesk.Revit.DB.Parameter>();
                // Instance parameters are collected, and any new parameter definitions created,
                // before the floor block opens; their values are attached inside the block further
                // down.
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(elem
                        , ref ExportedParameterUniqueIDs, ref ExportedParameters
                        , ref RevitToTalrinixParameterMap
                        );
                }
                uint LocalObjectId = TalrinixLibInterface.VLIBBeginFloor();
                // Set right after the block opens, so the handler below closes only a block that
                // was actually opened.
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(instanceName, "", mark, comments); // object name
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetGeometryName(familyName);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                TalrinixLibInterface.VLIBSetLevels(
                    // bottom level
                    bottomLevel,
                    // top level
                    topLevel
                    );
                TalrinixLibInterface.VLIBSetFloorNormal(normal);

                if (core_mat_id > 0)
                {
                    TalrinixLibInterface.VLIBSetCoreMaterial(core_mat_id);
                }

                if (surf_mat_id > 0)
                {
                    TalrinixLibInterface.VLIBSetSurfaceMaterial(surf_mat_id);
                }

                for (int iExportedParameters = 0; iExportedParameters < ExportedParameterUniqueIDs.Count; iExportedParameters++)
                {
                    // Walks the two lists in step, pairing each library parameter id with the
                    // Revit parameter it came from.
                    AddInstanceParameter(doc, ExportedParameterUniqueIDs[iExportedParameters], ExportedParameters[iExportedParameters]);
                }
                // Uses the element's Revit unique id when it has one; otherwise a unique id is
                // generated from the component class and the instance name.
                TalrinixLibInterface.VLIBSetUniqueId((elem.UniqueId != null && elem.UniqueId.Length > 0) ? (elem.UniqueId) : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, instanceName).AsTalrinixUniqueIdString(), false);
                TalrinixLibInterface.VLIBSetRevitId(elem.Id.IntegerValue);

                {
                    // Family data, including family parameters when the settings ask for them, is
                    // written inside the open floor block.
                    ExportElementFamily(elem
                        , settings.exportFamilyParameters
                        , ref RevitToTalrinixParameterMap
                        , ref RevitToTalrinixFamilyMap
                        );
                }

                for (int i = 0; i < meshes.Count; ++i)
                {
                    // Meshes are written last, just before the block closes.
                    meshes[i].Export();
                }
                TalrinixLibInterface.VLIBEndFloor();
                // The object id is stored only after the block closes successfully; on failure FE
                // keeps its earlier value.
                FE.TalrinixObjectId = LocalObjectId;
            }
            catch
            {
                // A floor block left open would take in the objects exported after it.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndFloor();
                }
                return false;
            }

            return true;
        }

    }
}
