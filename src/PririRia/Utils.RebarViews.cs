/*
 * Turns Revit area, path and single rebar, and round MEP curves, into circular-extrusion objects
 * through TalrinixLibInterface, and writes views that point at objects already exported.
 * ExportRebar picks a branch by element kind and tessellates each bar's or curve's centerline into
 * points in export space. It then opens one extrusion, sets name, scene, workset, levels,
 * parameters, family and materials, adds one path per bar, closes it and stores the new object id
 * in the filtered element. ExportView reads those stored ids back through each view's visible
 * element indices, so it must run after the elements it shows have been exported. The level,
 * material, parameter and family maps are passed by ref and shared across calls.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using System.Linq;
using System.Security.Permissions;

namespace PririRia
{
  public partial class Utils
  {
    /// <summary>
    /// Tries area reinforcement, path reinforcement, single rebar, then round MEP curves, in that
    /// order. The first matching branch decides the result. An element of none of these kinds
    /// returns false. A matching element returns true even when no bar or path survives; then no
    /// object is written and FE.TalrinixObjectId keeps its previous value.
    /// </summary>
    public static Boolean ExportRebar(Autodesk.Revit.DB.Options opt, ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<Int64, UInt32> RevitToTalrinixLevelMap, ref AppSettings settings, 
                                      TalrinixLibInterface.eComponentType _ObjectClass, UInt32 WorksetUniqueId, ref Dictionary<String, UInt32> RevitToTalrinixMaterialMap, Autodesk.Revit.DB.Transform transform, UInt32 DocumentUniqueId, List<UInt32> SystemUniqueIdList, ref Dictionary<String, UInt32> RevitToTalrinixParameterMap, ref Dictionary<String, UInt32> RevitToTalrinixFamilyMap)
    {
      // Without an element or its document nothing can be looked up, so the method reports failure
      // before trying any branch.
      Element rvElement = FE.Element;
      if (rvElement == null)
      {
        return false;
      }
      Document rvDocument = rvElement.Document;
      if (rvDocument == null)
      {
        return false;
      }

      // Shared by all four try blocks. It turns true right after VLIBBeginCircularExtrusion, so a
      // catch knows an extrusion is open and must be closed before returning false.
      bool objectOpen = false;
      try
      {
        AreaReinforcement rvAreaReinforcement = rvElement as AreaReinforcement;

        if (rvAreaReinforcement != null)
        {
          if (FE.BotLevel != null)
            TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

          string fullname;
          string family;
          GetElementName(rvAreaReinforcement, out family, out fullname);

          string rvTypeMark = TalrinixUtils.GetParameterString(rvAreaReinforcement, BuiltInParameter.ALL_MODEL_TYPE_MARK);
          string rvManufacturer = TalrinixUtils.GetParameterString(rvAreaReinforcement, BuiltInParameter.ALL_MODEL_MANUFACTURER);

          // A missing top or bottom level becomes 0, and both values are passed to VLIBSetLevels
          // as a range.
          uint _TopLevelId = FE.TopLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
          uint _BotLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;

          List<UInt32> _ParameterIdList = new List<UInt32>();
          List<Parameter> revitParameters = new List<Parameter>();

          // Parameters are gathered in two parallel lists, an id list and a Revit parameter list.
          // Index i of one matches index i of the other, and the loop before VLIBSetRevitId
          // depends on that pairing.
          if (settings.exportInstanceParameters == true)
            ExportElementInstanceParameters(rvAreaReinforcement, ref _ParameterIdList, ref revitParameters, ref RevitToTalrinixParameterMap);

          UInt32 TalrinixCoreMaterialId = 0;
          UInt32 TalrinixSurfaceMaterialId = 0;

          // Collects every bar of every rebar set in the area system. All of them later go into a
          // single extrusion object, one path per bar.
          List<kRebarBar> barList = new List<kRebarBar>();
          // Rebar in system ids
          var barInSystemIds = rvAreaReinforcement.GetRebarInSystemIds();
          // Go through id;s
          for (int barIdIndex = 0; barIdIndex < barInSystemIds.Count; barIdIndex++)
          {
            // rebar in system
            var rebarInSystem = rvDocument.GetElement(barInSystemIds[barIdIndex]) as RebarInSystem;
            // Find rebar type
            var typeId = rebarInSystem.GetTypeId();
            // Each rebar set can have its own bar type, so diameter and material are read per set
            // and not once for the whole system.
            var rebarType = rvDocument.GetElement(typeId) as RebarBarType;

            // Only the first set whose type yields a nonzero core or surface id sets the material.
            // After that, the material lookup is skipped for all later sets, so a mixed system
            // takes the first set's material.
            if ((TalrinixCoreMaterialId == 0) && (TalrinixSurfaceMaterialId == 0))
              GetTalrinixMaterialIdFromRevitElement(rebarType, ref RevitToTalrinixMaterialMap, out TalrinixCoreMaterialId, out TalrinixSurfaceMaterialId);

            double diameter = rebarType.BarDiameter;

            // Get centerline of bars
            var curves = rebarInSystem.GetCenterlineCurves(false, false, false);

            // Go through actual bars
            for (int barIndex = 0; barIndex < rebarInSystem.Quantity; barIndex++)
            {
              kRebarBar bar = new kRebarBar();
              bar.Diameter = rebarType.BarDiameter;
              bar.Curve = new List<TalrinixUtils.VECTOR3D>();
              // Each bar index from 0 to Quantity-1 has its own placement transform. For example,
              // a set with Quantity 5 gives five copies of the same centerline, each shifted to
              // one bar's position.
              var transformation = rebarInSystem.GetBarPositionTransform(barIndex);

              for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++)
              {
                // The bar's position transform is applied before the export transform. Reversing
                // the order would place bars in the wrong frame.
                var transformedCurve = curves[curveIndex].CreateTransformed(transformation);

                // transform
                if (transform.IsIdentity == false)
                  transformedCurve = transformedCurve.CreateTransformed(transform);

                // Tessellate turns each curve into a polyline of points, so lines give their two
                // ends and arcs give many points along the arc.
                var points = transformedCurve.Tessellate();

                for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
                {
                  // A continuous centerline repeats the end of one curve as the start of the next.
                  // For example, curve 0 gives A,B,C and curve 1 gives C,D; skipping the first
                  // point of curve 1 gives A,B,C,D with no doubled C.
                  if (pointIndex == 0 && curveIndex > 0) continue;
                  bar.Curve.Add(ConvertVector(points[pointIndex]));
                }
              }
              // A path needs at least two points, so a bar that tessellates to fewer is dropped
              // instead of sent to the library.
              if (bar.Curve.Count >= 2)
                barList.Add(bar);
            }
          }

          // If no bar survives, no object is begun. The method still returns true and
          // FE.TalrinixObjectId keeps its earlier value.
          if (barList.Count > 0)
          {
            // Begin returns the new object's id. All setters and paths below are issued between
            // Begin and VLIBEndCircularExtrusion, which bracket this one object.
            UInt32 tempTalrinixObjectId = TalrinixLibInterface.VLIBBeginCircularExtrusion();
            objectOpen = true;

            TalrinixLibInterface.VLIBSetName(fullname, "", rvManufacturer, rvTypeMark);
            TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
            TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
            // The component type is fixed to AreaRebar here, not taken from _ObjectClass.
            // _ObjectClass only feeds the fallback unique id.
            TalrinixLibInterface.VLIBSetComponentType(TalrinixLibInterface.eComponentType.AreaRebar);
            TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
            TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
            TalrinixLibInterface.VLIBSetLevels(_BotLevelId, _TopLevelId);

            // Instance parameters
            for (int index = 0; index < _ParameterIdList.Count; index++)
              AddInstanceParameter(rvDocument, _ParameterIdList[index], revitParameters[index]);

            TalrinixLibInterface.VLIBSetRevitId(rvAreaReinforcement.Id.IntegerValue);
            // A nonempty Revit UniqueId is used as is. Otherwise an id is generated from the
            // component class and the element's full name.
            TalrinixLibInterface.VLIBSetUniqueId(rvAreaReinforcement.UniqueId != null && rvAreaReinforcement.UniqueId.Length > 0 ? rvAreaReinforcement.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, fullname).AsTalrinixUniqueIdString(), false);

            ExportElementFamily(rvAreaReinforcement, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

            // A zero id means no material was found, so that material setter is skipped.
            if (TalrinixCoreMaterialId > 0)
              TalrinixLibInterface.VLIBSetCoreMaterial(TalrinixCoreMaterialId);

            if (TalrinixSurfaceMaterialId > 0)
              TalrinixLibInterface.VLIBSetSurfaceMaterial(TalrinixSurfaceMaterialId);

            for (int index = 0; index < barList.Count; index++)
              TalrinixLibInterface.VLIBAddCircularExtrusionPath(barList[index].Diameter, 0.0, barList[index].Curve.Count, barList[index].Curve.ToArray());

            TalrinixLibInterface.VLIBEndCircularExtrusion();

            // The id is stored only after End has run, so a failure partway leaves the filtered
            // element without a new object id.
            FE.TalrinixObjectId = tempTalrinixObjectId;
          }

          return true;
        }
      }
      catch
      {
        // Closes the extrusion begun before the failure, so the library is not left with an open
        // object when false is returned.
        if (objectOpen)
        {
          TalrinixLibInterface.VLIBEndCircularExtrusion();
        }
        return false;
      }

      try
      {
        // Reached only when the element was not area reinforcement. It follows the same steps as
        // the area branch, but its component type is PathRebar.
        PathReinforcement rvPathReinforcement = rvElement as PathReinforcement;
        if (rvPathReinforcement != null)
        {
          if (FE.BotLevel != null)
            TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

          string fullname;
          string family;
          GetElementName(rvPathReinforcement, out family, out fullname);

          string rvTypeMark = TalrinixUtils.GetParameterString(rvPathReinforcement, BuiltInParameter.ALL_MODEL_TYPE_MARK);
          string rvManufacturer = TalrinixUtils.GetParameterString(rvPathReinforcement, BuiltInParameter.ALL_MODEL_MANUFACTURER);


          uint _TopLevelId = FE.TopLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
          uint _BotLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;

          // Bars are built before the instance parameters here, while the area branch gathers
          // parameters first. Neither list depends on the other, so the order has no effect on the
          // result.
          List<kRebarBar> barList = new List<kRebarBar>();

          UInt32 TalrinixCoreMaterialId = 0;
          UInt32 TalrinixSurfaceMaterialId = 0;

          // Rebar in system ids
          var barInSystemIds = rvPathReinforcement.GetRebarInSystemIds();
          // Go through id;s
          for (int barIdIndex = 0; barIdIndex < barInSystemIds.Count; barIdIndex++)
          {
            // rebar in system
            var rebarInSystem = rvDocument.GetElement(barInSystemIds[barIdIndex]) as RebarInSystem;
            // Find rebar type
            var typeId = rebarInSystem.GetTypeId();
            var rebarType = rvDocument.GetElement(typeId) as RebarBarType;

            // As in the area branch, the first rebar set whose type gives a nonzero id decides
            // both materials.
            if ((TalrinixCoreMaterialId == 0) && (TalrinixSurfaceMaterialId == 0))
              GetTalrinixMaterialIdFromRevitElement(rebarType, ref RevitToTalrinixMaterialMap, out TalrinixCoreMaterialId, out TalrinixSurfaceMaterialId);

            double diameter = rebarType.BarDiameter;

            // Get centerline of bars
            var curves = rebarInSystem.GetCenterlineCurves(false, false, false);

            // Go through actual bars
            for (int barIndex = 0; barIndex < rebarInSystem.Quantity; barIndex++)
            {
              kRebarBar bar = new kRebarBar();
              bar.Diameter = rebarType.BarDiameter;
              bar.Curve = new List<TalrinixUtils.VECTOR3D>();
              var transformation = rebarInSystem.GetBarPositionTransform(barIndex);

              for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++)
              {
                var transformedCurve = curves[curveIndex].CreateTransformed(transformation);

                // transform
                if (transform.IsIdentity == false)
                  transformedCurve = transformedCurve.CreateTransformed(transform);

                var points = transformedCurve.Tessellate();

                for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
                {
                  // Drops the repeated join point between consecutive curves of the centerline, as
                  // in the area branch.
                  if (pointIndex == 0 && curveIndex > 0) continue;
                  bar.Curve.Add(ConvertVector(points[pointIndex]));
                }
              }
              if (bar.Curve.Count >= 2)
                barList.Add(bar);
            }
          }

          List<UInt32> _ParameterIdList = new List<UInt32>();
          List<Parameter> revitParameters = new List<Parameter>();

          if (settings.exportInstanceParameters == true)
            ExportElementInstanceParameters(rvPathReinforcement, ref _ParameterIdList, ref revitParameters, ref RevitToTalrinixParameterMap);

          if (barList.Count > 0)
          {
            UInt32 tempTalrinixObjectId = TalrinixLibInterface.VLIBBeginCircularExtrusion();
            objectOpen = true;

            TalrinixLibInterface.VLIBSetName(fullname, "", rvManufacturer, rvTypeMark);
            TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
            TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
            // Path reinforcement is tagged PathRebar so it can be told apart from area and single
            // rebar objects.
            TalrinixLibInterface.VLIBSetComponentType(TalrinixLibInterface.eComponentType.PathRebar);
            TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
            TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
            TalrinixLibInterface.VLIBSetLevels(_BotLevelId, _TopLevelId);

            // Instance parameters
            for (int index = 0; index < _ParameterIdList.Count; index++)
              AddInstanceParameter(rvDocument, _ParameterIdList[index], revitParameters[index]);

            TalrinixLibInterface.VLIBSetRevitId(rvPathReinforcement.Id.IntegerValue);
            TalrinixLibInterface.VLIBSetUniqueId(rvPathReinforcement.UniqueId != null && rvPathReinforcement.UniqueId.Length > 0 ? rvPathReinforcement.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, fullname).AsTalrinixUniqueIdString(), false);

            ExportElementFamily(rvPathReinforcement, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

            if (TalrinixCoreMaterialId > 0)
              TalrinixLibInterface.VLIBSetCoreMaterial(TalrinixCoreMaterialId);

            if (TalrinixSurfaceMaterialId > 0)
              TalrinixLibInterface.VLIBSetSurfaceMaterial(TalrinixSurfaceMaterialId);

            for (int index = 0; index < barList.Count; index++)
              TalrinixLibInterface.VLIBAddCircularExtrusionPath(barList[index].Diameter, 0.0, barList[index].Curve.Count, barList[index].Curve.ToArray());

            TalrinixLibInterface.VLIBEndCircularExtrusion();

            // Set only after the extrusion is closed, so the filtered element keeps no id for a
            // half-written object.
            FE.TalrinixObjectId = tempTalrinixObjectId;
          }

          return true;
        }
      }
      catch
      {
        if (objectOpen)
        {
          TalrinixLibInterface.VLIBEndCircularExtrusion();
        }
        return false;
      }

      try
      {
        // A single rebar element, handled after both reinforcement systems. It uses one bar type
        // for every bar position.
        Rebar rvRebar = rvElement as Rebar;
        if (rvRebar != null)
        {
          var rebarShapeId = rvRebar.GetShapeId();
          var rebarShape = rvDocument.GetElement(rebarShapeId);

          var typeId = rvRebar.GetTypeId();
          var rebarType = rvDocument.GetElement(typeId) as RebarBarType;

          uint TalrinixCoreMaterialId;
          uint TalrinixSurfaceMaterialId;
          // Material comes directly from the single bar type, with no first-found rule, since
          // there is only one type.
          GetTalrinixMaterialIdFromRevitElement(rebarType, ref RevitToTalrinixMaterialMap, out TalrinixCoreMaterialId, out TalrinixSurfaceMaterialId);

          FamilyInstance rvInstance = rvElement as FamilyInstance;
          // Single rebar records only the bottom level, written later with VLIBSetLevel and not as
          // a range.
          uint talrinixLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
          string _Family = rvInstance != null && rvInstance.Symbol != null ? rvInstance.Symbol.FamilyName : "";
          string _UniqueId = rvElement.UniqueId != null && rvElement.UniqueId.Length > 0 ? rvElement.UniqueId : "";

          string _TypeMark = TalrinixUtils.GetParameterString(rvElement, BuiltInParameter.ALL_MODEL_TYPE_MARK);
          string _Manufacturer = TalrinixUtils.GetParameterString(rvElement, BuiltInParameter.ALL_MODEL_MANUFACTURER);

          List<kRebarBar> barList = new List<kRebarBar>();

          // Bar positions run from 0 to NumberOfBarPositions-1. A position with no bar is skipped,
          // so for example 6 positions with 2 removed give 4 paths.
          for (int barIndex = 0; barIndex < rvRebar.NumberOfBarPositions; barIndex++)
          {
            if (rvRebar.DoesBarExistAtPosition(barIndex) == false)
              continue;

            kRebarBar bar = new kRebarBar();
            bar.Diameter = rebarType.BarDiameter;
            bar.Curve = new List<TalrinixUtils.VECTOR3D>();

            // Unlike rebar in a system, the centerline is read per position, with only planar
            // curves included.
            var curves = rvRebar.GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeOnlyPlanarCurves, barIndex);

            // The position transform comes from the shape-driven accessor and moves the bar to its
            // position before the export transform is applied.
            var transformation = rvRebar.GetShapeDrivenAccessor().GetBarPositionTransform(barIndex);

            for (int curveIndex = 0; curveIndex < curves.Count; curveIndex++)
            {
              var transformedCurve = curves[curveIndex].CreateTransformed(transformation);

              // transform
              if (transform.IsIdentity == false)
                transformedCurve = transformedCurve.CreateTransformed(transform);

              var points = transformedCurve.Tessellate();

              for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
              {
                // Skips the first point of every curve after the first, so the joint shared by
                // consecutive curves appears once in the path.
                if (pointIndex == 0 && curveIndex > 0) continue;

                bar.Curve.Add(ConvertVector(points[pointIndex]));
              }
            }

            barList.Add(bar);
          }

          List<UInt32> _ParameterIdList = new List<UInt32>();
          List<Parameter> revitParameters = new List<Parameter>();

          if (settings.exportInstanceParameters == true)
            ExportElementInstanceParameters(rvRebar, ref _ParameterIdList, ref revitParameters, ref RevitToTalrinixParameterMap);

          if (barList.Count > 0)
          {
            UInt32 tempTalrinixObjectId = TalrinixLibInterface.VLIBBeginCircularExtrusion();
            objectOpen = true;

            // The object name is the rebar's own name, and the family comes from the family symbol
            // when the element is a family instance.
            TalrinixLibInterface.VLIBSetName(rvRebar.Name, _Family, _Manufacturer, _TypeMark);
            TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
            TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
            TalrinixLibInterface.VLIBSetComponentType(TalrinixLibInterface.eComponentType.Rebar);
            TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
            TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
            TalrinixLibInterface.VLIBSetLevel(talrinixLevelId);

            // Instance parameters
            for (int index = 0; index < _ParameterIdList.Count; index++)
              AddInstanceParameter(rvDocument, _ParameterIdList[index], revitParameters[index]);

            TalrinixLibInterface.VLIBSetRevitId(rvRebar.Id.IntegerValue);
            // A nonempty Revit UniqueId is used as is. Otherwise an id is generated from the class
            // and the rebar's name.
            TalrinixLibInterface.VLIBSetUniqueId(rvRebar.UniqueId != null && rvRebar.UniqueId.Length > 0 ? rvRebar.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, rvRebar.Name).AsTalrinixUniqueIdString(), false);

            ExportElementFamily(rvRebar, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

            if (TalrinixCoreMaterialId > 0)
              TalrinixLibInterface.VLIBSetCoreMaterial(TalrinixCoreMaterialId);

            if (TalrinixSurfaceMaterialId > 0)
              TalrinixLibInterface.VLIBSetSurfaceMaterial(TalrinixSurfaceMaterialId);

            for (int index = 0; index < barList.Count; index++)
              TalrinixLibInterface.VLIBAddCircularExtrusionPath(barList[index].Diameter, 0.0, barList[index].Curve.Count, barList[index].Curve.ToArray());

            TalrinixLibInterface.VLIBEndCircularExtrusion();

            FE.TalrinixObjectId = tempTalrinixObjectId;
          }

          return true;
        }
      }
      catch
      {
        if (objectOpen)
        {
          TalrinixLibInterface.VLIBEndCircularExtrusion();
        }
        return false;
      }

      try
      {
        // The last branch: an MEP curve exported as one hollow circular extrusion along its
        // location curve.
        MEPCurve mep = rvElement as MEPCurve;
        if (mep != null)
        {
          // Three diameters drive the result: the outer diameter, an inner diameter and a liner
          // diameter. The inner and liner values start from the element's parameters and stay 0.0
          // when those parameters are absent.
          double diameter = mep.Diameter;
          double diameter_inner = 0.0;
          Parameter rv_diameter = rvElement.get_Parameter(BuiltInParameter.RBS_CURVE_INNER_DIAMETER);
          if (rv_diameter != null)
            diameter_inner = rv_diameter.AsDouble();

          double diameter_liner = 0.0;
          Parameter rv_linerDiameter = rvElement.get_Parameter(BuiltInParameter.RBS_CURVE_LINER_DIAMETER);
          if (rv_linerDiameter != null)
            diameter_liner = rv_linerDiameter.AsDouble();

          TalrinixUtils.VECTOR3D[] points;
          List<TalrinixUtils.VECTOR3D> pointList = new List<TalrinixUtils.VECTOR3D>();

          Curve rvCurve = null;
          InsulationLiningBase insulationLining = rvElement as InsulationLiningBase;
          if (insulationLining != null)
          {
            // For insulation or lining, the inner diameter is the lining's diameter and the liner
            // diameter is that minus twice its thickness. For example, 0.6 and 0.05 give 0.5.
            diameter_inner = insulationLining.Diameter;
            diameter_liner = insulationLining.Diameter - (2 * insulationLining.Thickness);
            if (insulationLining.HostElementId != ElementId.InvalidElementId)
            {
              Element hostElement = insulationLining.Document.GetElement(insulationLining.HostElementId);
              if (hostElement != null)
              {
                double hostInnerDiameter = 0.0;
                Parameter host_rv_diameter = hostElement.get_Parameter(BuiltInParameter.RBS_CURVE_INNER_DIAMETER);
                if (host_rv_diameter != null)
                  hostInnerDiameter = host_rv_diameter.AsDouble();

                double hostThickness = insulationLining.Thickness;
                // The inset thickness is read from the lining element itself and falls back to its
                // Thickness when the parameter is absent.
                Parameter host_rv_thickness = rvElement.get_Parameter(BuiltInParameter.INSULATION_INSET);
                if (host_rv_thickness != null)
                  hostThickness = host_rv_thickness.AsDouble();

                // When both host values are positive, they replace the lining's own values. For
                // example, host inner 0.3 and thickness 0.05 give liner 0.3 and inner 0.4.
                if ((hostInnerDiameter > 0.0) && (hostThickness > 0.0))
                {
                  diameter_liner = hostInnerDiameter;
                  diameter_inner = hostInnerDiameter + (2 * hostThickness);
                }

                // A lining follows its host's path, so the host's location curve is used when the
                // host is an MEP curve.
                var hostMEP = hostElement as MEPCurve;
                if (hostMEP != null)
                {
                  LocationCurve rv_hostLocationCurve = hostMEP.Location as LocationCurve;
                  if (rv_hostLocationCurve != null)
                  {
                    rvCurve = rv_hostLocationCurve.Curve;
                  }
                }
              }
            }
          }

          // Without a usable host curve, the element's own location curve is used.
          if (rvCurve == null)
          {
            LocationCurve rv_locationCurve = mep.Location as LocationCurve;
            if (rv_locationCurve != null)
            {
              rvCurve = rv_locationCurve.Curve;
            }
          }

          // Unlike the other branches, this one returns false even though the element matched,
          // when the outer diameter is not positive or no curve was found.
          if ((diameter <= 0.0) || (rvCurve == null))
            return false;

          // A zero inner diameter falls back to the outer diameter, so the extrusion keeps a real
          // size.
          if (diameter_inner == 0.0)
            diameter_inner = diameter;

          // transform
          if (transform.IsIdentity == false)
            rvCurve = rvCurve.CreateTransformed(transform);

          // The whole location curve becomes one polyline. There is one curve, so there are no
          // join points to skip.
          var curvePoints = rvCurve.Tessellate();
          for (int index = 0; index < curvePoints.Count; index++)
            pointList.Add(ConvertVector(curvePoints[index]));

          // With fewer than two points, no object is written and the method still returns true.
          if (pointList.Count >= 2)
          {
            points = pointList.ToArray();

            List<UInt32> _ParameterIdList = new List<UInt32>();
            List<Parameter> revitParameters = new List<Parameter>();

            if (settings.exportInstanceParameters == true)
              ExportElementInstanceParameters(rvElement, ref _ParameterIdList, ref revitParameters, ref RevitToTalrinixParameterMap);

            UInt32 TalrinixCoreMaterialId;
            UInt32 TalrinixSurfaceMaterialId;
            GetTalrinixMaterialIdFromRevitElement(rvElement, ref RevitToTalrinixMaterialMap, out TalrinixCoreMaterialId, out TalrinixSurfaceMaterialId);

            FamilyInstance rvInstance = rvElement as FamilyInstance;
            uint talrinixLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
            string _Family = (rvInstance != null && rvInstance.Symbol != null) ? rvInstance.Symbol.FamilyName : "";
            string _UniqueId = (rvElement.UniqueId != null && rvElement.UniqueId.Length > 0) ? rvElement.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, rvElement.Name).AsTalrinixUniqueIdString();
            // The inset is half the gap between the inner and liner diameters, and only when the
            // liner is positive and smaller. For example, inner 0.4 and liner 0.3 give 0.05; any
            // other case gives 0.0.
            double _Inset = ((diameter_liner > 0.0) && (diameter_liner < diameter_inner)) ? (diameter_inner - diameter_liner) / 2.0 : 0.0;

            // The points were already copied into the array, so clearing the list does not affect
            // the path added below.
            pointList.Clear();

            string _TypeMark = TalrinixUtils.GetParameterString(rvElement, BuiltInParameter.ALL_MODEL_TYPE_MARK);
            string _Manufacturer = TalrinixUtils.GetParameterString(rvElement, BuiltInParameter.ALL_MODEL_MANUFACTURER);

            UInt32 tempTalrinixObjectId = TalrinixLibInterface.VLIBBeginCircularExtrusion();
            objectOpen = true;

            TalrinixLibInterface.VLIBSetName(rvElement.Name, _Family, _Manufacturer, _TypeMark);
            TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
            TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
            // MEP objects take their component type from the filtered element instead of a fixed
            // value.
            TalrinixLibInterface.VLIBSetComponentType(FE.ObjectClass);
            TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
            TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
            TalrinixLibInterface.VLIBSetLevel(talrinixLevelId);

            // Instance parameters
            for (int index = 0; index < _ParameterIdList.Count; index++)
              AddInstanceParameter(rvDocument, _ParameterIdList[index], revitParameters[index]);

            TalrinixLibInterface.VLIBSetRevitId(rvElement.Id.IntegerValue);
            TalrinixLibInterface.VLIBSetUniqueId(_UniqueId, false);

            ExportElementFamily(rvElement, settings.exportFamilyParameters ,ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

            if (TalrinixCoreMaterialId > 0)
              TalrinixLibInterface.VLIBSetCoreMaterial(TalrinixCoreMaterialId);

            if (TalrinixSurfaceMaterialId > 0)
              TalrinixLibInterface.VLIBSetSurfaceMaterial(TalrinixSurfaceMaterialId);

            // One path carries the inner diameter and the computed inset, so the object is a tube
            // and not a solid bar.
            TalrinixLibInterface.VLIBAddCircularExtrusionPath(diameter_inner, _Inset, points.Count(), points);

            TalrinixLibInterface.VLIBEndCircularExtrusion();

            FE.TalrinixObjectId = tempTalrinixObjectId;
          }

          return true;
        }
      }
      catch
      {
        if (objectOpen)
        {
          TalrinixLibInterface.VLIBEndCircularExtrusion();
        }
        return false;
      }

      // The element matched none of the four kinds, so nothing was exported.
      return false;
    }

    /// <summary>
    /// Writes one view object whose members are the exported objects among that view's visible
    /// elements. VisibleElements holds indices into ElementList, and each entry's TalrinixObjectId
    /// must already be set by an earlier export call.
    /// </summary>
    public static void ExportView(ref List<VIEWEX> ViewList, Int32 ViewIndex, Autodesk.Revit.DB.Transform transform, ref List<TalrinixUtils.FILTEREDELEMENT> ElementList)
    {
      List<UInt32> referenceList = new List<UInt32>();

      for (int index = 0; index < ViewList[ViewIndex].VisibleElements.Count; index++)
      {
        Int32 visibleElementIndex = ViewList[ViewIndex].VisibleElements[index];
        UInt32 objId = ElementList[visibleElementIndex].TalrinixObjectId;
        // An id of 0 means the element produced no object, so it cannot be referenced.
        if (objId > 0)
          referenceList.Add(objId);
      }

      VIEWEX viewEx = ViewList[ViewIndex];
      View rvView = viewEx.v;

      // A view whose visible elements produced no objects writes nothing at all.
      if (referenceList.Count > 0)
      {
        var _Title = viewEx.Title;
        // Only a null UniqueId falls back to an id generated from the view title; an empty string
        // is used as is.
        var _UniqueId = (rvView.UniqueId != null) ? rvView.UniqueId : TalrinixLibInterface.VLIBCreateNamedResourceUniqueId(TalrinixLibInterface.eResourceType.View, _Title).AsTalrinixUniqueIdString();
        string _TypeMark = TalrinixUtils.GetParameterString(rvView, BuiltInParameter.ALL_MODEL_TYPE_MARK);
        string _Manufacturer = TalrinixUtils.GetParameterString(rvView, BuiltInParameter.ALL_MODEL_MANUFACTURER);

        // Basis X is right, Y is the view direction and Z is up. Multiplying by the export
        // transform puts the camera in the same space as the exported geometry.
        var _Transform = new Transform(Transform.Identity);

        _Transform.BasisX = rvView.RightDirection;
        _Transform.BasisY = rvView.ViewDirection;
        _Transform.BasisZ = rvView.UpDirection;
        _Transform.Origin = rvView.Origin;

        // Composing with the export transform maps the camera's origin and axes from model space
        // into export space. For example, a translation in the export transform shifts Origin and
        // leaves the directions unchanged.
        var tf = transform * _Transform;

        XYZ ViewDirection = tf.BasisY;
        XYZ RightDirection = tf.BasisX;
        XYZ UpDirection = tf.BasisZ;
        XYZ Origin = tf.Origin;

        Boolean _Perspective = false;
        View3D rvView3d = rvView as View3D;
        if (rvView3d != null)
        {
          // Only 3D views can be perspective. Every other view kind is exported with a
          // non-perspective camera.
          _Perspective = rvView3d.IsPerspective;
        }

        // VLIBBeginView and VLIBEndView bracket the view, and the name, camera, section box and
        // object list are set between them.
        TalrinixLibInterface.VLIBBeginView(_UniqueId);

        TalrinixLibInterface.VLIBSetName(_Title, "", _Manufacturer, _TypeMark);

        TalrinixLibInterface.VLIBSetViewCamera(ConvertVector(Origin), ConvertVector(ViewDirection), ConvertVector(RightDirection), ConvertVector(UpDirection), _Perspective, 0.0);

        // The section box is written while the view is open, so it belongs to this view.
        TalrinixUtils.ExportViewSectionBox(rvView);

        if (referenceList.Count > 0)
          TalrinixLibInterface.VLIBSetViewObjects(referenceList.Count, referenceList.ToArray());

        TalrinixLibInterface.VLIBEndView();
      }
    }

  }
}
