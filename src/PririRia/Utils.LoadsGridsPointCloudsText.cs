/*
 * Exports Revit load elements, straight grid lines, point clouds and text notes to the Talrinix
 * library, and computes points along a linear dimension. Each export method follows the same
 * sequence. It casts FE.Element and checks its document, then reads the mark, description, levels
 * and geometry, moving positions by the given transform. It collects instance parameters, opens a
 * library object with a Begin call, fills it with setter calls and closes it with the matching End
 * call. The caller's maps and FE are shared by reference, and FE.TalrinixObjectId is written only
 * once End has returned. The two dimension helpers work as a pair: the first finds a start point
 * on the dimension line, and the second lays points out from it by the segment values.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

using PririRia;

namespace PririRia
{
	public partial class Utils
    {
        /// <summary>
        /// Exports a point, line or area load as one library load object and stores its id in
        /// FE.TalrinixObjectId. Returns false, with nothing written to FE, when the element is not
        /// one of the three load kinds or when anything throws.
        /// </summary>
        public static bool ExportLoad(ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<long, uint> RevitToTalrinixLevelMap, ref AppSettings settings, TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, Transform transform, uint DocumentUniqueId, List<uint> SystemUniqueIdList, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap, ref Dictionary<string, uint> RevitToTalrinixLoadCaseMap)
        {
            // Set to true right after VLIBBeginLoad, so the catch block ends the library object
            // only if one was begun; otherwise an exception would leave the load open.
            bool objectOpen = false;
            try
            {
                Element element = FE.Element;
                if (element == null)
                {
                    return false;
                }
                bool isLoadExported = false;
                var loadbase = element as LoadBase;
                if (loadbase == null)
                {
                    return false;
                }
                Document doc = loadbase.Document;
                if (doc == null)
                {
                    return false;
                }
                uint talrinixLoadCaseId = 0;
                // TryGetValue leaves talrinixLoadCaseId at 0 when the load case name has no entry
                // in the map, so unmapped cases are exported with id 0 rather than failing.
                RevitToTalrinixLoadCaseMap.TryGetValue(loadbase.LoadCaseName, out talrinixLoadCaseId);
                string description = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_DESCRIPTION);
                string tag = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_MARK);
                // The reaction flag is passed to VLIBBeginLoad.
                Boolean isReaction = TalrinixUtils.GetParameterBoolean(element, BuiltInParameter.LOAD_IS_REACTION);
                // A missing top or bottom level gives id 0; otherwise the Revit level id and
                // document index are looked up in the level map.
                uint idLevelTop = (FE.TopLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint idLevelBottom = (FE.BotLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                string type, name;
                GetElementName(element, out type, out name);
                List<TalrinixUtils.VECTOR3D> areaBoundaryPointList = new List<TalrinixUtils.VECTOR3D>();
                // Each array has three slots. A point load fills slot 0, a line load fills slots 0
                // and 1, and an area load fills all three, either with three distinct reference
                // points or with one uniform value copied into every slot.
                TalrinixUtils.VECTOR3D[] loadRefPoint = new TalrinixUtils.VECTOR3D[3];
                TalrinixUtils.VECTOR3D[] loadForceVector = new TalrinixUtils.VECTOR3D[3];
                TalrinixUtils.VECTOR3D[] loadMomentVector = new TalrinixUtils.VECTOR3D[3];
                // Set only by the uniform area-load branches; it later chooses between the uniform
                // and non-uniform area setters.
                bool isUniform = false;
                {
                    var pointLoad = element as PointLoad;
                    if (pointLoad != null)
                    {
                        // Only the position goes through the transform. The force and moment
                        // vectors are copied as Revit stores them, and their units are converted
                        // below.
                        loadRefPoint[0] = ConvertVector(transform.OfPoint(pointLoad.Point));
                        loadForceVector[0] = ConvertVector(pointLoad.ForceVector);
                        loadMomentVector[0] = ConvertVector(pointLoad.MomentVector);
                        // Revit's internal units are converted to newtons for force and
                        // newton-metres for moment, component by component.
                        loadForceVector[0].x = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[0].x, UnitTypeId.Newtons);
                        loadForceVector[0].y = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[0].y, UnitTypeId.Newtons);
                        loadForceVector[0].z = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[0].z, UnitTypeId.Newtons);
                        loadMomentVector[0].x = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[0].x, UnitTypeId.NewtonMeters);
                        loadMomentVector[0].y = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[0].y, UnitTypeId.NewtonMeters);
                        loadMomentVector[0].z = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[0].z, UnitTypeId.NewtonMeters);
                        isLoadExported = true;
                    }
                }
                // isLoadExported makes the three casts exclusive, so once one kind has matched,
                // the later checks are skipped.
                if (!isLoadExported)
                {
                    var lineLoad = element as LineLoad;
                    if (lineLoad != null)
                    {
                        // Both ends are moved by the transform before they are stored as the two
                        // reference points.
                        var pntStart = transform.OfPoint(lineLoad.StartPoint);
                        var pntEnd = transform.OfPoint(lineLoad.EndPoint);
                        loadRefPoint[0] = ConvertVector(pntStart);
                        loadForceVector[0] = ConvertVector(lineLoad.ForceVector1);
                        loadMomentVector[0] = ConvertVector(lineLoad.MomentVector1);
                        loadRefPoint[1] = ConvertVector(pntEnd);
                        loadForceVector[1] = ConvertVector(lineLoad.ForceVector2);
                        loadMomentVector[1] = ConvertVector(lineLoad.MomentVector2);
                        // Line loads are per unit length, so both ends use newtons per metre and
                        // newton-metres per metre.
                        for (int i = 0; i < 2; i++)
                        {
                            loadForceVector[i].x = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].x, UnitTypeId.NewtonsPerMeter);
                            loadForceVector[i].y = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].y, UnitTypeId.NewtonsPerMeter);
                            loadForceVector[i].z = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].z, UnitTypeId.NewtonsPerMeter);
                            loadMomentVector[i].x = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[i].x, UnitTypeId.NewtonMetersPerMeter);
                            loadMomentVector[i].y = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[i].y, UnitTypeId.NewtonMetersPerMeter);
                            loadMomentVector[i].z = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadMomentVector[i].z, UnitTypeId.NewtonMetersPerMeter);
                        }
                        isLoadExported = true;
                    }
                }
                if (!isLoadExported)
                {
                    var areaLoad = element as AreaLoad;
                    if (areaLoad != null)
                    {
                        IList<Autodesk.Revit.DB.CurveLoop> loops = areaLoad.GetLoops();
                        // Math.Min(1, loops.Count) limits the boundary to the first curve loop.
                        // With no loops the loop body never runs, the boundary list stays empty,
                        // and the boundary setter further down is skipped.
                        int max = Math.Min(1, loops.Count);
                        for (int i = 0; i < max; i++)
                        {
                            Autodesk.Revit.DB.CurveLoopIterator iterator = loops[i].GetCurveLoopIterator();
                            iterator.Reset();
                            int cnt = 0;
                            while (iterator.MoveNext())
                            {
                                IList<Autodesk.Revit.DB.XYZ> pLst = iterator.Current.Tessellate();
                                // Every curve after the first skips its first tessellated point,
                                // because that point is the end of the previous curve. For
                                // example, curves A→B and B→C give A, B, C rather than A, B, B, C.
                                // In a closed loop the last curve ends at the first point, so that
                                // point appears again at the end of the list.
                                int j = cnt == 0 ? 0 : 1;
                                for (; j < pLst.Count; j++)
                                {
                                    areaBoundaryPointList.Add(ConvertVector(transform.OfPoint(pLst[j])));
                                }
                                cnt++;
                            }
                        }
                        // With a single reference point the load is uniform. All three slots get
                        // ForceVector1, and the reference points and moments are zero.
                        if (areaLoad.NumRefPoints == 1)
                        {
                            loadRefPoint[0] = loadRefPoint[1] = loadRefPoint[2] = new TalrinixUtils.VECTOR3D(0, 0, 0);
                            loadForceVector[0] = loadForceVector[1] = loadForceVector[2] = ConvertVector(areaLoad.ForceVector1);
                            loadMomentVector[0] = loadMomentVector[1] = loadMomentVector[2] = new TalrinixUtils.VECTOR3D(0, 0, 0);
                            isUniform = true;
                        }
                        else if (areaLoad.NumRefPoints == 3)
                        {
                            // Three reference points, moved by the transform as the boundary is,
                            // give a non-uniform load, with each point paired with its own force
                            // vector and a zero moment.
                            loadRefPoint[0] = ConvertVector(transform.OfPoint(areaLoad.GetRefPoint(0)));
                            loadForceVector[0] = ConvertVector(areaLoad.ForceVector1);
                            loadMomentVector[0] = new TalrinixUtils.VECTOR3D(0, 0, 0);

                            loadRefPoint[1] = ConvertVector(transform.OfPoint(areaLoad.GetRefPoint(1)));
                            loadForceVector[1] = ConvertVector(areaLoad.ForceVector2);
                            loadMomentVector[1] = new TalrinixUtils.VECTOR3D(0, 0, 0);

                            loadRefPoint[2] = ConvertVector(transform.OfPoint(areaLoad.GetRefPoint(2)));
                            loadForceVector[2] = ConvertVector(areaLoad.ForceVector3);
                            loadMomentVector[2] = new TalrinixUtils.VECTOR3D(0, 0, 0);
                        }
                        else
                        {
                            // Use the longest force vector as a uniform load.
                            var v = new Autodesk.Revit.DB.XYZ(0, 0, 0);
                            // Uniform fallback for other reference-point counts. The force vector
                            // with the greatest length wins; for lengths 3 and 5, the second is
                            // chosen. If every vector has zero length, v stays at zero.
                            for (int i = 0; i < areaLoad.NumRefPoints; ++i)
                            {
                                var p = areaLoad.GetRefPoint(i);
                                var r = (i == 0) ? areaLoad.ForceVector1 : ((i == 1) ? areaLoad.ForceVector2 : areaLoad.ForceVector3);
                                if (r.GetLength() > v.GetLength())
                                {
                                    v = r;
                                }
                            }
                            loadRefPoint[0] = loadRefPoint[1] = loadRefPoint[2] = new TalrinixUtils.VECTOR3D(0, 0, 0);
                            loadForceVector[0] = loadForceVector[1] = loadForceVector[2] = ConvertVector(v);
                            loadMomentVector[0] = loadMomentVector[1] = loadMomentVector[2] = new TalrinixUtils.VECTOR3D(0, 0, 0);
                            isUniform = true;
                        }
                        // All three force slots are converted to newtons per square metre. Moments
                        // are left as they are, since every area branch sets them to zero.
                        for (int i = 0; i < 3; ++i)
                        {
                            loadForceVector[i].x = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].x, UnitTypeId.NewtonsPerSquareMeter);
                            loadForceVector[i].y = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].y, UnitTypeId.NewtonsPerSquareMeter);
                            loadForceVector[i].z = Autodesk.Revit.DB.UnitUtils.ConvertFromInternalUnits(loadForceVector[i].z, UnitTypeId.NewtonsPerSquareMeter);
                        }
                        isLoadExported = true;
                    }
                }
                // Elements that are none of the three load kinds leave here, before any library
                // object is opened.
                if (!isLoadExported)
                {
                    return false;
                }
                // Two parallel lists: entry k of the index list belongs with entry k of the value
                // list. They are filled before the object is opened and replayed after the load
                // values have been set.
                List<uint> FamilyParameterIndexList = new List<uint>();
                List<Parameter> FamilyParameterValueList = new List<Parameter>();
                // export the Element's instance parameters (pset)
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(element, ref FamilyParameterIndexList, ref FamilyParameterValueList, ref RevitToTalrinixParameterMap);
                }
                // Every call from here to VLIBEndLoad applies to the object this call opens, so
                // they must stay between the Begin and End calls.
                uint ObjectId = TalrinixLibInterface.VLIBBeginLoad(talrinixLoadCaseId, isReaction);
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(name, "" /*object name*/, tag, description);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                // A boundary is sent only for area loads that produced at least one tessellated
                // point.
                if (areaBoundaryPointList.Count > 0)
                {
                    TalrinixLibInterface.VLIBSetAreaLoadBoundary(areaBoundaryPointList.Count, areaBoundaryPointList.ToArray());
                }
                // The setter is chosen by _ObjectClass, not by the cast that matched above, so the
                // caller has to pass the class that matches the element. With any other class, no
                // load values are set.
                if (_ObjectClass == TalrinixLibInterface.eComponentType.PointLoad)
                {
                    TalrinixLibInterface.VLIBSetPointLoad(loadRefPoint[0], loadForceVector[0], loadMomentVector[0]);
                }
                else if (_ObjectClass == TalrinixLibInterface.eComponentType.LineLoad)
                {
                    TalrinixLibInterface.VLIBSetLineLoad(loadRefPoint[0], loadForceVector[0], loadMomentVector[0], loadRefPoint[1], loadForceVector[1], loadMomentVector[1]);
                }
                else if (_ObjectClass == TalrinixLibInterface.eComponentType.AreaLoad)
                {
                    if (isUniform)
                    {
                        // The uniform form sends only slot 0, which already holds the chosen force
                        // and a zero moment.
                        TalrinixLibInterface.VLIBSetUniformAreaLoad(loadForceVector[0], loadMomentVector[0]);
                    }
                    else
                    {
                        TalrinixLibInterface.VLIBSetNonUniformAreaLoad(loadRefPoint[0], loadForceVector[0], loadMomentVector[0], loadRefPoint[1], loadForceVector[1], loadMomentVector[1], loadRefPoint[2], loadForceVector[2], loadMomentVector[2]);
                    }
                }
                TalrinixLibInterface.VLIBSetLevels(idLevelBottom, idLevelTop);
                // Each collected parameter is added with the index and value at the same position
                // in the two lists.
                for (int k = 0; k < FamilyParameterIndexList.Count; k++)
                {
                    AddInstanceParameter(doc, FamilyParameterIndexList[k], FamilyParameterValueList[k]);
                }
                TalrinixLibInterface.VLIBSetRevitId(element.Id.IntegerValue);
                // The element's Revit UniqueId is used when it is non-empty; otherwise a unique id
                // is generated from the component type and the element name.
                TalrinixLibInterface.VLIBSetUniqueId((element.UniqueId != null && element.UniqueId.Length > 0) ? element.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, name).AsTalrinixUniqueIdString(), false);
                // The family is exported while the load object is still open, after its own values
                // are set.
                ExportElementFamily(element, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);
                TalrinixLibInterface.VLIBEndLoad();
                // Reached only after End has returned, so FE keeps its previous id whenever the
                // export fails.
                FE.TalrinixObjectId = ObjectId;
            }
            catch
            {
                // Any exception closes an open object and reports failure; the exception itself is
                // not passed on.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLoad();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports a straight grid as a library grid line with its two transformed end points and a
        /// colour taken from the grid type. Returns false for non-grids, curved grids, or when
        /// anything throws, and FE.TalrinixObjectId is then left unchanged.
        /// </summary>
        public static bool ExportGridLine(ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<long, uint> RevitToTalrinixLevelMap, ref AppSettings settings, TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, Transform transform, uint DocumentUniqueId, List<uint> SystemUniqueIdList, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            bool objectOpen = false;
            try
            {
                Grid grid = FE.Element as Grid;
                if (grid == null)
                {
                    return false;
                }
                Document doc = grid.Document;
                if (doc == null)
                {
                    return false;
                }
                var description = TalrinixUtils.GetParameterString(grid, BuiltInParameter.ALL_MODEL_DESCRIPTION);
                var tag = TalrinixUtils.GetParameterString(grid, BuiltInParameter.ALL_MODEL_MARK);
                uint idLevelTop = (FE.TopLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint idLevelBottom = (FE.BotLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint lineColorCode = 0;
                ElementType el_type = doc.GetElement(grid.GetTypeId()) as ElementType;
                if (el_type != null)
                {
                    // The type's LINE_COLOR integer is cast to uint. If the grid has no element
                    // type, the code stays 0.
                    lineColorCode = (uint)el_type.get_Parameter(BuiltInParameter.LINE_COLOR).AsInteger();
                }
                // The OR always sets the top eight bits, whatever the type gave; for example,
                // 0x000000FF becomes 0xFF0000FF.
                lineColorCode = lineColorCode | 0xFF000000;
                string type, name;
                GetElementName(grid, out type, out name);
                TalrinixUtils.VECTOR3D ptStart = new TalrinixUtils.VECTOR3D(0, 0, 0);
                TalrinixUtils.VECTOR3D ptEnd = new TalrinixUtils.VECTOR3D(0, 0, 0);
                Curve gCurve = grid.Curve;
                // Curved grids are rejected before any library object is begun, so nothing needs
                // closing.
                if (grid.IsCurved)
                {
                    return false;
                }
                else
                {
                    // Endpoint 0 becomes the start and endpoint 1 the end, both moved by the
                    // transform.
                    ptStart = ConvertVector(transform.OfPoint(gCurve.GetEndPoint(0)));
                    ptEnd = ConvertVector(transform.OfPoint(gCurve.GetEndPoint(1)));
                }
                List<uint> FamilyParameterIndexList = new List<uint>();
                List<Parameter> FamilyParameterValueList = new List<Parameter>();
                // export the Element's instance parameters (pset)
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(grid, ref FamilyParameterIndexList, ref FamilyParameterValueList, ref RevitToTalrinixParameterMap);
                }
                // objectOpen is set right after this call so the catch block can close the grid
                // line.
                uint ObjectId = TalrinixLibInterface.VLIBBeginGridLine();
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(name, "" /*object name*/, tag, description);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                // The end points and the colour code are sent together in one call.
                TalrinixLibInterface.VLIBSetGridLineEndPoints(ptStart, ptEnd, lineColorCode);
                TalrinixLibInterface.VLIBSetLevels(idLevelBottom, idLevelTop);
                for (int k = 0; k < FamilyParameterIndexList.Count; k++)
                {
                    AddInstanceParameter(doc, FamilyParameterIndexList[k], FamilyParameterValueList[k]);
                }
                TalrinixLibInterface.VLIBSetRevitId(grid.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId((grid.UniqueId != null && grid.UniqueId.Length > 0) ? grid.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, name).AsTalrinixUniqueIdString(), false);
                TalrinixLibInterface.VLIBEndGridLine();
                FE.TalrinixObjectId = ObjectId;
            }
            catch
            {
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndGridLine();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports a point cloud instance as a library point cloud. Points are sampled inside the
        /// instance's bounding box, either completely or up to MaxPointCloudPoints, using
        /// AveragePointCloudDistance, and then moved by the transform. Returns false for other
        /// elements or when anything throws.
        /// </summary>
        public static bool ExportPointCloud(ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<long, uint> RevitToTalrinixLevelMap, ref AppSettings settings, TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, Transform transform, uint DocumentUniqueId, List<uint> SystemUniqueIdList, bool ExportAllPointCloudData, int MaxPointCloudPoints, double AveragePointCloudDistance, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            bool objectOpen = false;
            try
            {
                PointCloudInstance pointCloud = FE.Element as PointCloudInstance;
                if (pointCloud == null)
                {
                    return false;
                }
                Document doc = pointCloud.Document;
                if (doc == null)
                {
                    return false;
                }
                var description = TalrinixUtils.GetParameterString(pointCloud, BuiltInParameter.ALL_MODEL_DESCRIPTION);
                var tag = TalrinixUtils.GetParameterString(pointCloud, BuiltInParameter.ALL_MODEL_MARK);
                uint idLevelTop = (FE.TopLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint idLevelBottom = (FE.BotLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                string type, name;
                GetElementName(pointCloud, out type, out name);
                List<TalrinixUtils.VECTOR3DC> points = new List<TalrinixUtils.VECTOR3DC>();
                // A null view asks for the element's model bounding box; its Min and Max corners
                // bound the sampling.
                BoundingBoxXYZ box = pointCloud.get_BoundingBox(null);
                // ExportAllPointCloudData chooses between the complete sampler and the partial
                // one, which also takes MaxPointCloudPoints as a limit.
                if (ExportAllPointCloudData)
                {
                    HelperGetPointCloudPointsComplete(pointCloud, AveragePointCloudDistance, box.Min, box.Max, ref points);
                }
                else
                {
                    HelperGetPointCloudPointsPartial(pointCloud, MaxPointCloudPoints, AveragePointCloudDistance, box.Min, box.Max, ref points);
                }
                // The points are moved by the document instance's transform, as every other element is.
                points = points.ConvertAll(pc => { XYZ p = transform.OfPoint(new XYZ(pc.x, pc.y, pc.z)); pc.x = p.X; pc.y = p.Y; pc.z = p.Z; return pc; });
                List<uint> FamilyParameterIndexList = new List<uint>();
                List<Parameter> FamilyParameterValueList = new List<Parameter>();
                // export the Element's instance parameters (pset)
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(pointCloud, ref FamilyParameterIndexList, ref FamilyParameterValueList, ref RevitToTalrinixParameterMap);
                }
                uint ObjectId = TalrinixLibInterface.VLIBPointCloudBegin();
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(name, "" /*object name*/, tag, description);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetLevels(idLevelBottom, idLevelTop);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                // The transformed points are sent in one call, with their count cast to uint.
                TalrinixLibInterface.VLIBPointCloudSetPoints((uint)points.Count, points.ToArray());
                for (int k = 0; k < FamilyParameterIndexList.Count; k++)
                {
                    AddInstanceParameter(doc, FamilyParameterIndexList[k], FamilyParameterValueList[k]);
                }
                TalrinixLibInterface.VLIBSetRevitId(pointCloud.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId((pointCloud.UniqueId != null && pointCloud.UniqueId.Length > 0) ? pointCloud.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, name).AsTalrinixUniqueIdString(), false);
                TalrinixLibInterface.VLIBPointCloudEnd();
                FE.TalrinixObjectId = ObjectId;
            }
            catch
            {
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBPointCloudEnd();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports a text note as a TextMarkup3D markup, whatever _ObjectClass says, though
        /// _ObjectClass still seeds the fallback unique id. This method leaves FE.TalrinixObjectId
        /// unchanged.
        /// </summary>
        public static bool ExportTextNote(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE, ref Dictionary<long, uint> RevitToTalrinixLevelMap, ref AppSettings settings, TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, Transform transform, uint DocumentUniqueId, List<uint> SystemUniqueIdList, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            bool objectOpen = false;
            try
            {
                TextNote tNote = FE.Element as TextNote;
                if (tNote == null)
                {
                    return false;
                }
                Document doc = tNote.Document;
                if (doc == null)
                {
                    return false;
                }
                var description = TalrinixUtils.GetParameterString(tNote, BuiltInParameter.ALL_MODEL_DESCRIPTION);
                var tag = TalrinixUtils.GetParameterString(tNote, BuiltInParameter.ALL_MODEL_MARK);

                // OfVector applies only the rotation part of the transform, so the text axes are
                // turned but not shifted, while Coord is mapped as a point.
                TalrinixUtils.VECTOR3D widthAxis = ConvertVector(transform.OfVector(tNote.BaseDirection));
                TalrinixUtils.VECTOR3D heightAxis = ConvertVector(transform.OfVector(tNote.UpDirection));
                TalrinixUtils.VECTOR3D origin = ConvertVector(transform.OfPoint(tNote.Coord));

                var location = tNote.Location as LocationPoint;
                // When the note has a LocationPoint, its point replaces the transformed Coord as
                // the origin.
                if (location != null)
                {
                    origin = ConvertVector(location.Point);
                }
                uint idLevelTop = (FE.TopLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint idLevelBottom = (FE.BotLevel == null) ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                string type, name;
                GetElementName(tNote, out type, out name);
                bool hasLeader = false;
                TalrinixUtils.VECTOR3D leaderStart = new TalrinixUtils.VECTOR3D(0, 0, 0);
                TalrinixUtils.VECTOR3D leaderEndPoint = new TalrinixUtils.VECTOR3D(0, 0, 0);
                IList<Leader> tLeaders = tNote.GetLeaders();
                // A leader is exported only when the note has exactly one. With none or with
                // several, hasLeader stays false and both leader points stay at zero.
                if (tLeaders.Count == 1)
                {
                    hasLeader = true;
                    leaderStart = ConvertVector(tLeaders[0].Elbow);
                    leaderEndPoint = ConvertVector(tLeaders[0].End);
                }
                // A fixed colour code is passed for every text note instead of one read from the
                // note.
                var lineColorCode = 4278190080;
                List<uint> FamilyParameterIndexList = new List<uint>();
                List<Parameter> FamilyParameterValueList = new List<Parameter>();
                // export the Element's instance parameters (pset)
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(tNote, ref FamilyParameterIndexList, ref FamilyParameterValueList, ref RevitToTalrinixParameterMap);
                }
                // The markup type is fixed here; _ObjectClass is used only as the component type
                // for the fallback unique id.
                TalrinixLibInterface.VLIBBeginMarkup3D(TalrinixLibInterface.eComponentType.TextMarkup3D);
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(name, "" /*object name*/, "", "");
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetLevels(idLevelBottom, idLevelTop);
                // Text, size, placement, alignment, colour and leader are all sent in one call.
                // The alignment comes from GetTalrinixTextAlignment, built from the note's
                // horizontal and vertical alignment.
                TalrinixLibInterface.VLIBSetMarkup3DTextNote(tNote.Text, tNote.Width, tNote.Height, origin, widthAxis, heightAxis, GetTalrinixTextAlignment(tNote.HorizontalAlignment, tNote.VerticalAlignment), lineColorCode, hasLeader, leaderStart, leaderEndPoint);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                // Unlike the other export methods, systems are sent only when the list is
                // non-empty.
                if (SystemUniqueIdList.Count > 0)
                {
                    TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                }
                for (int k = 0; k < FamilyParameterIndexList.Count; k++)
                {
                    AddInstanceParameter(doc, FamilyParameterIndexList[k], FamilyParameterValueList[k]);
                }
                TalrinixLibInterface.VLIBSetRevitId(tNote.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId((tNote.UniqueId != null && tNote.UniqueId.Length > 0) ? tNote.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, name).AsTalrinixUniqueIdString(), false);
                TalrinixLibInterface.VLIBEndMarkup3D();
            }
            catch
            {
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndMarkup3D();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds a point on the dimension line from the dimension's first reference. It returns
        /// null when the dimension curve is not a Line, when there are no references, or when no
        /// point can be taken from the first reference. The loop always stops after that first
        /// reference.
        /// </summary>
        public static XYZ GetDimensionStartPointFirstAttempt(Dimension dim)
        {
            Document doc = dim.Document;
            Line line = dim.Curve as Line;
            if (line == null)
            {
                return null;
            }
            // The line is bounded from parameter 0 to 1 so that GetEndPoint(0) gives a point on
            // the dimension line to project against.
            line.MakeBound(0, 1);
            XYZ pStart = null;
            XYZ linePnt = line.GetEndPoint(0); // start point.

            foreach (Reference r in dim.References)
            {
                XYZ pRef = null;
                Element e = doc.GetElement(r.ElementId);
                GeometryObject o = e.GetGeometryObjectFromReference(r);
                // A null geometry object means the reference is the element itself. Reference
                // planes give their plane origin and grids give the start of their curve.
                if (o == null)
                {
                    ReferencePlane rp = e as ReferencePlane;
                    if (rp != null)
                    {
                        pRef = rp.GetPlane().Origin;
                    }
                    Grid g = e as Grid;
                    if (g != null)
                    {
                        pRef = g.Curve.GetEndPoint(0);
                    }
                }
                else
                {
                    // For geometric references, a Line gives its start point and a PlanarFace
                    // gives its origin; any other geometry leaves pRef null.
                    Line l = o as Line;
                    if (l != null)
                    {
                        pRef = l.GetEndPoint(0);
                    }
                    PlanarFace face = o as PlanarFace;
                    if (face != null)
                    {
                        pRef = face.Origin;
                    }
                }
                // When no point could be taken, the loop ends and pStart stays null.
                if (pRef == null)
                {
                    break;
                }
                // project 'pRef' onto the view plane.

                var plane = dim.View.SketchPlane.GetPlane();
                var planeNormal = plane.Normal.Normalize();
                // Removes the component of pRef along the sketch plane normal, which places it in
                // the view's plane.
                var pRefProj = pRef - (planeNormal.DotProduct(pRef - plane.Origin)) * planeNormal;

                // project onto the dimension line within the view plane.

                XYZ vDir = planeNormal.CrossProduct(line.Direction).Normalize();
                pStart = pRefProj - (vDir.DotProduct(pRefProj - linePnt)) * vDir;
                break;
            }
            return pStart;
        }

        /// <summary>
        /// Lays out points along a linear dimension from pStart, which is treated as the centre of
        /// the first segment, or of the whole dimension when it has no segments. Returns null for
        /// non-line dimensions, otherwise the segment count plus one points, or two points when
        /// there are no segments.
        /// </summary>
        public static System.Collections.Generic.List<XYZ> GetDimensionPoints(Dimension dim, XYZ pStart)
        {
            Line line = dim.Curve as Line;
            if (line == null)
            {
                return null;
            }
            var points = new System.Collections.Generic.List<XYZ>();
            XYZ dir = line.Direction;
            // A single-value dimension is centred on pStart. For a value of 4 along (1,0,0) from
            // the origin, the points are (-2,0,0) and (2,0,0).
            if (dim.Segments.Size == 0)
            {
                XYZ delta = 0.5 * dim.Value.Value * dir;
                points.Add(pStart - delta);
                points.Add(pStart + delta);
            }
            else
            {
                XYZ p = pStart;
                // The first point sits half of the first segment before pStart, and each segment
                // then adds its length along the line. For segments of 2 and 3 from the origin
                // along x, the points are (-1,0,0), (1,0,0) and (4,0,0).
                foreach (DimensionSegment seg in dim.Segments)
                {
                    XYZ delta = seg.Value.Value * dir;
                    if (points.Count == 0)
                    {
                        p = pStart - 0.5 * delta;
                        points.Add(p);
                    }
                    p = p.Add(delta);
                    points.Add(p);
                }
            }
            return points;
        }
	}
}
