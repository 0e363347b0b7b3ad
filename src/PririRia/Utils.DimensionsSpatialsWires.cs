/*
 * Converts several kinds of Revit elements into Talrinix library objects through the library's
 * begin, set and end call sequence. Point-to-point dimensions become 3D markups. Spatial elements
 * become triangle meshes, or line drawings of their boundaries when that fails. Scope boxes become
 * box outlines, and fabric sheets and wires become CAD line drawings. Each exporter casts
 * FE.Element, resolves level ids through the shared level map, optionally collects instance
 * parameters, then opens one object, sets its name, scene, levels, geometry, document, workset,
 * systems, parameters and ids, and closes it again, also after an exception. A last helper maps
 * Revit text alignment onto the library's nine-way alignment.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PririRia
{
    public partial class Utils
    {
        #region Export Dimension

        /// <summary>
        /// Exports a point-to-point dimension as a 3D markup between its two measured points.
        /// Returns false for other object classes, for non-straight dimensions or on any exception.
        /// Never sets FE.TalrinixObjectId.
        /// </summary>
        public static bool ExportDimension(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
                                           ref Dictionary<long, uint> RevitToTalrinixLevelMap,
                                           ref AppSettings settings,
                                           TalrinixLibInterface.eComponentType _ObjectClass,
                                           UInt32 WorksetUniqueId,
                                           Transform transform,
                                           UInt32 DocumentUniqueId,
                                           List<uint> SystemUniqueIdList,
                                           ref Dictionary<string, UInt32> RevitToTalrinixParameterMap,
                                           ref Dictionary<string, UInt32> RevitToTalrinixFamilyMap)
        {
            // objectOpen records whether VLIBBeginMarkup3D has run, so the catch below knows
            // whether a matching VLIBEndMarkup3D is still owed.
            bool objectOpen = false;
            try
            {
                // Any element that is not a Dimension returns false before anything is sent to the
                // library.
                Dimension dim = FE.Element as Dimension;
                if (dim == null) return (false);
                Document doc = dim.Document;
                if (doc == null) return (false);

                string strTypeName = TalrinixUtils.GetParameterString(dim, BuiltInParameter.ELEM_TYPE_PARAM);
                string strFamilyName = TalrinixUtils.GetParameterString(dim, BuiltInParameter.ELEM_FAMILY_PARAM);

                // A missing top or bottom level becomes id 0; otherwise the Revit level id is
                // looked up in the shared map for this FE.DocumentIndex.
                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BottomLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                string strName;
                string strFamilyTypeName;
                // GetElementName fills both outputs, but only strName is used below, as the
                // exported name and as the seed of a fallback unique id.
                GetElementName(dim, out strFamilyTypeName, out strName);

                // The markup kind is chosen by FE.ObjectClass, not by the _ObjectClass parameter,
                // which only feeds the fallback unique id; every other class takes the else branch
                // and returns false.
                if (FE.ObjectClass == TalrinixLibInterface.eComponentType.PointToPointDimension)
                {
                    Line line = dim.Curve as Line;
                    // A dimension whose curve is not a Line is rejected here, before any object is
                    // opened, so nothing needs closing.
                    if (line == null)
                    {
                        return false;
                    }

                    XYZ measuredPoint = GetDimensionStartPointFirstAttempt(dim);
                    // The first two returned points become the markup's ends; if fewer than two
                    // come back, the indexing below throws and the catch returns false with no
                    // markup open.
                    List<XYZ> measuredPoints = GetDimensionPoints(dim, measuredPoint);

                    XYZ start = measuredPoints[0];
                    XYZ end = measuredPoints[1];

                    // Parameters go into two parallel lists, entry i of one matching entry i of
                    // the other, and are written only after the markup is open.
                    List<uint> parameterIdList = new List<uint>();
                    List<Parameter> parameterList = new List<Parameter>();
                    if (settings.exportInstanceParameters)
                    {
                        ExportElementInstanceParameters(dim, ref parameterIdList, ref parameterList, ref RevitToTalrinixParameterMap);
                    }

                    // Every call up to VLIBEndMarkup3D applies to this one open markup; objectOpen
                    // is set straight after Begin so that any later exception still closes it.
                    TalrinixLibInterface.VLIBBeginMarkup3D(FE.ObjectClass);
                    objectOpen = true;
                    TalrinixLibInterface.VLIBSetName(strName, "", "", "");
                    TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                    TalrinixLibInterface.VLIBSetLevels(BottomLevelId, TopLevelId);
                    // Both end points are moved into the export frame by transform before they are
                    // converted.
                    TalrinixLibInterface.VLIBSetMarkup3DPointToPointDimension(ConvertVector(transform.OfPoint(start)), ConvertVector(transform.OfPoint(end)), 0xFF000000);
                    TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                    TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                    // Systems are set here only when the list has entries, while the line-drawing
                    // exporters below always call VLIBSetSystems.
                    if (SystemUniqueIdList.Count > 0)
                    {
                        TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                    }
                    for (int i = 0; i < parameterIdList.Count; i++)
                    {
                        AddInstanceParameter(doc, parameterIdList[i], parameterList[i]);
                    }
                    TalrinixLibInterface.VLIBSetRevitId(dim.Id.IntegerValue);
                    // The Revit UniqueId is preferred; when it is null or empty, an id generated
                    // from _ObjectClass and strName is used instead.
                    TalrinixLibInterface.VLIBSetUniqueId(dim.UniqueId != null && dim.UniqueId.Length > 0 ? dim.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, strName).AsTalrinixUniqueIdString(), false);
                    TalrinixLibInterface.VLIBEndMarkup3D();
                }
                else
                {
                    return (false);
                }
            }
            catch
            {
                // Ending the markup before returning false keeps every Begin matched by an End.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndMarkup3D();
                }
                return (false);
            }
            return (true);
        }

        #endregion
        #region Export Spatial

        /// <summary>
        /// Appends one tessellated curve to shared vertex and index lists as a polyline, each
        /// neighbouring pair of points forming one segment stored as two indices. Indices are
        /// offset by the vertex count found on entry, so several curves can share the lists without
        /// their segments joining. Example: with 5 vertices already present and a curve
        /// tessellating to 3 points, vertices 5, 6 and 7 are added and the indices 5, 6, 6, 7
        /// follow.
        /// </summary>
        public static void TessellateCurve(Curve curve, ref List<TalrinixUtils.VECTOR3D> Vertices, ref List<int> Indices)
        {
            IList<XYZ> curveVertices = curve.Tessellate();
            int theStartingVertexIndex = Vertices.Count;
            for (int i = 0; i < curveVertices.Count; i++)
            {
                Vertices.Add(ConvertVector(curveVertices[i]));
            }

            // Starting at 1 gives one segment fewer than points; a curve that tessellates to a
            // single point adds a vertex but no segment.
            for (int i = 1; i < curveVertices.Count; i++)
            {
                Indices.Add(i + theStartingVertexIndex - 1);
                Indices.Add(i + theStartingVertexIndex);
            }
        }

        /// <summary>
        /// Exports a spatial element as a 3D solid when Revit can calculate one, and otherwise as a
        /// 2D drawing of its boundary loops. An exception in the 3D attempt falls through to the 2D
        /// one, and so does a solid Revit reports it cannot calculate. A solid that yields no
        /// triangles returns false without trying 2D. The 3D path returns true after handing off to
        /// ExportElementTriangleMeshes; the 2D path returns true only once a line drawing has been
        /// written and its id stored in FE.
        /// </summary>
        public static bool ExportSpatial(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
                                         ref Dictionary<long, uint> RevitToTalrinixLevelMap,
                                         ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
                                         ref AppSettings settings,
                                         double _TessellateDetail,
                                         TalrinixLibInterface.eComponentType _ObjectClass,
                                         UInt32 WorksetUniqueId,
                                         Transform transform,
                                         UInt32 DocumentUniqueId,
                                         List<uint> SystemUniqueIdList,
                                         ref Dictionary<string, UInt32> RevitToTalrinixParameterMap,
                                         ref Dictionary<string, UInt32> RevitToTalrinixFamilyMap)
        {

            // The cast and the document check sit outside both try blocks; a non-spatial element
            // returns false at once.
            SpatialElement spatialElement = FE.Element as SpatialElement;
            if (spatialElement == null) return (false);
            Document doc = spatialElement.Document;
            if (doc == null) return (false);

            //create 3D geometry from spatial element
            try
            {
                // When this is false the whole block is skipped and control reaches the 2D
                // fallback, just as it does when anything inside throws.
                if (SpatialElementGeometryCalculator.CanCalculateGeometry(spatialElement))
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    SpatialElementBoundaryOptions seboptions = new SpatialElementBoundaryOptions();
#pragma warning restore CS0618 // Type or member is obsolete
                    // Boundaries are taken at the centre of the bounding elements, with free
                    // boundary faces kept; the fallback below sets the same two options.
                    seboptions.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Center;
                    seboptions.StoreFreeBoundaryFaces = true;
                    SpatialElementGeometryCalculator calc = new SpatialElementGeometryCalculator(doc, seboptions);
                    Solid geom = calc.CalculateSpatialElementGeometry(spatialElement).GetGeometry();
                    List<TalrinixUtils.TriangleMesh> triangleMeshList = new List<TalrinixUtils.TriangleMesh>();
                    // The solid is tessellated at _TessellateDetail with transform applied; the
                    // resulting list is used here only to check that at least one mesh comes out.
                    GetSolidTriangleMesh(doc, geom, ref triangleMeshList, _TessellateDetail, transform, false);
                    if (triangleMeshList.Count == 0)
                    {
                        // An empty mesh list ends the export with false; the 2D fallback is not
                        // tried in this case.
                        return false;
                    }

                    // ExportElementTriangleMeshes gets FE by ref together with the same maps and
                    // settings, but not the solid computed above; this path returns true whenever
                    // the call comes back without throwing.
                    ExportElementTriangleMeshes(
                        ref FE,
                        opt,
                        ref RevitToTalrinixLevelMap,
                        ref settings,
                        _TessellateDetail,
                        ref RevitToTalrinixMaterialMap,
                        _ObjectClass,
                        WorksetUniqueId,
                        transform,
                        DocumentUniqueId,
                        SystemUniqueIdList,
                        ref RevitToTalrinixParameterMap,
                        ref RevitToTalrinixFamilyMap
                        );
                    return (true);
                }
            }
            catch
            {
            }
            // if 3D doesn't work, generate a 2D line drawing from the polygon
            bool objectOpen = false;
            // The fallback tessellates every boundary curve into one shared pair of lists and
            // writes them as a single CAD line drawing, with objectOpen tracking whether that
            // drawing has been begun.
            try
            {
#pragma warning disable CS0618 // Type or member is obsolete
                SpatialElementBoundaryOptions options = new SpatialElementBoundaryOptions();
#pragma warning restore CS0618 // Type or member is obsolete
                options.SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Center;
                options.StoreFreeBoundaryFaces = true;
#pragma warning disable CS0618 // Type or member is obsolete
                // One inner list per boundary loop; every segment of every loop is appended to the
                // same vertex and index lists in loop order.
                IList<IList<BoundarySegment>> boundaryLoops = spatialElement.GetBoundarySegments(options);
#pragma warning restore CS0618 // Type or member is obsolete
                List<TalrinixUtils.VECTOR3D> Vertices = new List<TalrinixUtils.VECTOR3D>();
                List<Int32> Indices = new List<Int32>();

                for (int i = 0; i < boundaryLoops.Count; i++)
                {
                    for (int j = 0; j < boundaryLoops[i].Count; j++)
                    {
                        TessellateCurve(boundaryLoops[i][j].GetCurve(), ref Vertices, ref Indices);
                    }
                }

                // TessellateCurve only adds indices in pairs, so two or more indices mean at least
                // one segment; with none, no drawing is begun and the method ends with false.
                if (Vertices.Count >= 2 && Indices.Count >= 2)
                {
                    string strName;
                    string strFamilyTypeName;
                    GetElementName(spatialElement, out strFamilyTypeName, out strName);
                    // As above, a missing level becomes id 0.
                    uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                    uint BottomLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                    List<UInt32> parameterIdList = new List<uint>();
                    List<Parameter> parameterList = new List<Parameter>();
                    // Parameters are collected into parallel lists before the drawing is opened
                    // and attached after its segments.
                    if (settings.exportInstanceParameters)
                    {
                        ExportElementInstanceParameters(spatialElement, ref parameterIdList, ref parameterList, ref RevitToTalrinixParameterMap);
                    }

                    // The new object's id is kept locally and copied to FE.TalrinixObjectId only
                    // after VLIBEndLineDrawing, so a failed export leaves FE unchanged.
                    UInt32 TalrinixObjectId = TalrinixLibInterface.VLIBBeginCADLineDrawing(0);
                    objectOpen = true;
                    TalrinixLibInterface.VLIBSetName(strName, "", "", "");
                    TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                    TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                    TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                    TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                    TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                    TalrinixLibInterface.VLIBSetRevitId(spatialElement.Id.IntegerValue);
                    // Falls back to an id generated from _ObjectClass and strName when the Revit
                    // UniqueId is null or empty.
                    TalrinixLibInterface.VLIBSetUniqueId(spatialElement.UniqueId != null && spatialElement.UniqueId.Length > 0 ? spatialElement.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, strName).AsTalrinixUniqueIdString(), false);
                    ExportElementFamily(spatialElement, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);
                    TalrinixLibInterface.VLIBSetLevels(BottomLevelId, TopLevelId);
                    // Indices hold segments as consecutive pairs, so the loop steps by two and
                    // reads positions i and i + 1.
                    for (int i = 0; i < Indices.Count; i += 2)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingSegment(Vertices[Indices[i]], Vertices[Indices[i + 1]], 0);
                    }
                    for (int i = 0; i < parameterIdList.Count; i++)
                    {
                        AddInstanceParameter(doc, parameterIdList[i], parameterList[i]);
                    }

                    TalrinixLibInterface.VLIBEndLineDrawing();
                    FE.TalrinixObjectId = TalrinixObjectId;
                    return (true);
                }
            }
            catch
            {
                // A failure after Begin still ends the drawing so that Begin and End stay paired;
                // control then falls to the final return false.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLineDrawing();
                }
            }
            // Reached when the fallback throws or when the boundary produced no segment.
            return (false);
        }

        #endregion
        #region Export Scope Box

        /// <summary>
        /// Exports a scope box as a box object built from the straight lines in its geometry. Each
        /// line contributes its two transformed end points plus two indices pointing at them, so
        /// edges share no vertices. The export goes ahead only with exactly twelve lines;
        /// otherwise, or on any exception, false is returned and FE.TalrinixObjectId is left
        /// unchanged.
        /// </summary>
        public static bool ExportScopeBox(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
                                          ref Dictionary<long, uint> RevitToTalrinixLevelMap,
                                          ref AppSettings settings,
                                          TalrinixLibInterface.eComponentType _ObjectClass,
                                          UInt32 WorksetUniqueId,
                                          Transform transform,
                                          UInt32 DocumentUniqueId,
                                          List<uint> SystemUniqueIdList,
                                          ref Dictionary<string, UInt32> RevitToTalrinixParameterMap,
                                          ref Dictionary<string, UInt32> RevitToTalrinixFamilyMap)
        {
            bool objectOpen = false;
            try
            {
                // Unlike the other exporters, the element is not cast to a type; any non-null
                // element is accepted.
                Element el = FE.Element;
                if (el == null) return (false);
                Document doc = el.Document;
                if (doc == null) return (false);

                // el.Category is dereferenced here, so an element without a category throws and
                // the catch returns false.
                Autodesk.Revit.DB.Color RGB = el.Category.LineColor;
                TalrinixUtils.CreateColorRGBA8(RGB.Red, RGB.Green, RGB.Blue, 255 /*A*/);

                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BottomLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                List<TalrinixUtils.VECTOR3D> Vertices = new List<TalrinixUtils.VECTOR3D>();
                List<int> EdgesIndices = new List<int>();
                // Only Line objects are taken from the element geometry; every other geometry
                // object is skipped.
                foreach (GeometryObject geometryObject in el.get_Geometry(opt))
                {
                    Line line = geometryObject as Line;
                    if (line != null)
                    {
                        XYZ start = line.GetEndPoint(0);
                        XYZ end = line.GetEndPoint(1);
                        // An identity transform leaves points unchanged, so the two OfPoint calls
                        // are skipped in that case.
                        if (!transform.IsIdentity)
                        {
                            start = transform.OfPoint(start);
                            end = transform.OfPoint(end);
                        }
                        Vertices.Add(ConvertVector(start));
                        Vertices.Add(ConvertVector(end));
                        // Each line adds two vertices and two indices, so EdgesIndices.Count
                        // equals the index of the vertex being referenced. Example: the first line
                        // adds indices 0 and 1, the second 2 and 3.
                        EdgesIndices.Add(EdgesIndices.Count);
                        EdgesIndices.Add(EdgesIndices.Count);
                    }
                }

                // Twelve lines give 24 vertices (written as 8 * 3) and 24 indices (12 * 2). The
                // exception is caught below, and since no box is open yet, false is all that
                // results.
                if (Vertices.Count != 8 * 3 || EdgesIndices.Count != 12 * 2)
                {
                    throw new ArgumentException("Expected exactly 12 lines in scope box geometry");
                }

                string strName;
                string strFamilyTypeName;
                GetElementName(el, out strFamilyTypeName, out strName);

                List<UInt32> parameterIdList = new List<uint>();
                List<Parameter> parameterList = new List<Parameter>();
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(el, ref parameterIdList, ref parameterList, ref RevitToTalrinixParameterMap);
                }

                // The box id is kept locally and written to FE only after VLIBEndBox has run.
                uint TalrinixObjectId = TalrinixLibInterface.VLIBBeginBox();
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(strName, "", "", "");
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetLevels(BottomLevelId, TopLevelId);
                // The 24 vertices and the indices 0 to 23 go to the library as they are, one
                // separate pair per edge.
                TalrinixLibInterface.VLIBSetBoxLines(Vertices.Count, Vertices.ToArray(), EdgesIndices.Count, EdgesIndices.ToArray());
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                for (int i = 0; i < parameterIdList.Count; i++)
                {
                    AddInstanceParameter(doc, parameterIdList[i], parameterList[i]);
                }
                TalrinixLibInterface.VLIBSetRevitId(el.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId(el.UniqueId != null && el.UniqueId.Length > 0 ? el.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, strName).AsTalrinixUniqueIdString(), false);
                TalrinixLibInterface.VLIBEndBox();
                FE.TalrinixObjectId = TalrinixObjectId;
            }
            catch
            {
                // Closes the box begun above before returning false, keeping Begin and End paired.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndBox();
                }
                return (false);
            }
            return (true);
        }

        #endregion
        #region Export Fabric Sheet

        /// <summary>
        /// Exports a fabric sheet as one CAD line drawing of its wire centerlines, each centerline
        /// becoming its own polyline in shared vertex and index lists. A sheet that yields no
        /// segment counts as success without a drawing. Otherwise the drawing is opened, filled and
        /// closed, and its id is stored in FE.TalrinixObjectId. An exception returns false after
        /// closing any open drawing.
        /// </summary>
        public static bool ExportFabricSheet(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
                                             ref Dictionary<long, uint> RevitToTalrinixLevelMap,
                                             ref AppSettings settings,
                                             TalrinixLibInterface.eComponentType _ObjectClass,
                                             UInt32 WorksetUniqueId,
                                             Transform transform,
                                             UInt32 DocumentUniqueId,
                                             List<uint> SystemUniqueIdList,
                                             ref Dictionary<string, UInt32> RevitToTalrinixParameterMap,
                                             ref Dictionary<string, UInt32> RevitToTalrinixFamilyMap)
        {

            // objectOpen tells the catch whether VLIBBeginCADLineDrawing has run.
            bool objectOpen = false;
            try
            {
                // A non-FabricSheet element returns false before any geometry is read.
                FabricSheet fs = FE.Element as FabricSheet;
                if (fs == null) return (false);
                Document doc = fs.Document;
                if (doc == null) return (false);

                string strTypeName = TalrinixUtils.GetParameterString(fs, BuiltInParameter.ELEM_TYPE_PARAM);
                string strFamilyName = TalrinixUtils.GetParameterString(fs, BuiltInParameter.ELEM_FAMILY_PARAM);

                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BottomLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                string strName = "";
                string strFamilyTypeName = "";
                GetElementName(fs, out strFamilyTypeName, out strName);

                List<TalrinixUtils.VECTOR3D> Vertices = new List<TalrinixUtils.VECTOR3D>();
                List<int> Indices = new List<int>();
                // Each centerline is transformed as a curve before tessellation, rather than point
                // by point afterwards.
                foreach (Curve curve in fs.GetWireCenterlines())
                {
                    IList<XYZ> curveVertices = curve.CreateTransformed(transform).Tessellate();
                    // The vertex count before this curve offsets its indices, so separate wires
                    // never share a segment.
                    int theStartingVertexIndex = Vertices.Count;
                    for (int i = 0; i < curveVertices.Count; i++)
                    {
                        Vertices.Add(ConvertVector(curveVertices[i]));
                    }

                    // Neighbouring tessellation points form segments: n points give n - 1 index
                    // pairs. Example: 4 points added from vertex 10 give 10, 11, 11, 12, 12, 13.
                    for (int i = 1; i < curveVertices.Count; i++)
                    {
                        Indices.Add(i + theStartingVertexIndex - 1);
                        Indices.Add(i + theStartingVertexIndex);
                    }
                }

                // Nothing to draw still counts as success. True is returned without creating a
                // drawing, and FE.TalrinixObjectId is left unchanged.
                if (Indices.Count < 2 || Vertices.Count < 2)
                {
                    return (true);
                }

                // Parameters are collected before the drawing is opened and added after the
                // segments, entry i of both lists belonging together.
                List<UInt32> parameterIdList = new List<uint>();
                List<Parameter> parameterList = new List<Parameter>();
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(fs, ref parameterIdList, ref parameterList, ref RevitToTalrinixParameterMap);
                }

                // The id returned here is copied to FE only after VLIBEndLineDrawing succeeds.
                UInt32 TalrinixObjectId = TalrinixLibInterface.VLIBBeginCADLineDrawing(0);
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(strName, "", "", "");
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                TalrinixLibInterface.VLIBSetLevels(BottomLevelId, TopLevelId);
                // Steps by two because each segment occupies two consecutive index entries.
                for (int i = 0; i < Indices.Count; i += 2)
                {
                    TalrinixLibInterface.VLIBAddLineDrawingSegment(Vertices[Indices[i]], Vertices[Indices[i + 1]], 0);
                }
                for (int i = 0; i < parameterIdList.Count; i++)
                {
                    AddInstanceParameter(doc, parameterIdList[i], parameterList[i]);
                }
                TalrinixLibInterface.VLIBSetRevitId(fs.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId(fs.UniqueId != null && fs.UniqueId.Length > 0 ? fs.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, strName).AsTalrinixUniqueIdString(), false);
                // The family is exported while the drawing is still open, after its ids are set
                // and before it is closed.
                ExportElementFamily(fs, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);
                TalrinixLibInterface.VLIBEndLineDrawing();
                FE.TalrinixObjectId = TalrinixObjectId;
            }
            catch
            {
                // Ends the drawing begun above so that Begin and End stay paired before returning
                // false.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLineDrawing();
                }
                return (false);
            }
            return (true);
        }

        #endregion
        #region Export Wire

        /// <summary>
        /// Exports an electrical wire as a CAD line drawing that joins its vertices in order. Every
        /// vertex is transformed and converted, and each neighbouring pair becomes one segment. A
        /// wire with fewer than two vertices counts as success without a drawing and leaves
        /// FE.TalrinixObjectId unchanged. An exception returns false after closing any drawing
        /// already begun.
        /// </summary>
        public static bool ExportWire(Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
                                      ref Dictionary<long, uint> RevitToTalrinixLevelMap,
                                      ref AppSettings settings,
                                      TalrinixLibInterface.eComponentType _ObjectClass,
                                      UInt32 WorksetUniqueId,
                                      Transform transform,
                                      UInt32 DocumentUniqueId,
                                      List<uint> SystemUniqueIdList,
                                      ref Dictionary<string, UInt32> RevitToTalrinixParameterMap,
                                      ref Dictionary<string, UInt32> RevitToTalrinixFamilyMap)
        {

            bool objectOpen = false;
            try
            {
                // A non-Wire element returns false before any vertex is read.
                Wire w = FE.Element as Wire;
                if (w == null) return (false);
                Document doc = w.Document;
                if (doc == null) return (false);

                string strTypeName = TalrinixUtils.GetParameterString(w, BuiltInParameter.ELEM_TYPE_PARAM);
                string strFamilyName = TalrinixUtils.GetParameterString(w, BuiltInParameter.ELEM_FAMILY_PARAM);

                // Missing levels become id 0; present ones are mapped through the shared level map
                // for FE.DocumentIndex.
                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BottomLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                string strName = "";
                string strFamilyTypeName = "";
                GetElementName(w, out strFamilyTypeName, out strName);

                List<TalrinixUtils.VECTOR3D> Vertices = new List<TalrinixUtils.VECTOR3D>();
                // Vertices are read by position, 0 to NumberOfVertices - 1, and transformed one
                // point at a time.
                for (int i = 0; i < w.NumberOfVertices; i++)
                {
                    Vertices.Add(ConvertVector(transform.OfPoint(w.GetVertex(i))));
                }

                List<Int32> Indices = new List<Int32>();
                // N vertices give N - 1 segments linking neighbours. Example: 3 vertices give the
                // indices 0, 1, 1, 2, that is, segments 0 to 1 and 1 to 2.
                for (int i = 0; i < w.NumberOfVertices - 1; i++)
                {
                    Indices.Add(i);
                    Indices.Add(i + 1);
                }

                // With 0 or 1 vertex no segment exists; this is reported as success, but no object
                // is created.
                if (Indices.Count < 2 || Vertices.Count < 2)
                {
                    return (true);
                }

                List<UInt32> parameterIdList = new List<uint>();
                List<Parameter> parameterList = new List<Parameter>();
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(w, ref parameterIdList, ref parameterList, ref RevitToTalrinixParameterMap);
                }

                // The drawing id is kept locally and stored in FE only after VLIBEndLineDrawing
                // has run.
                UInt32 TalrinixObjectId = TalrinixLibInterface.VLIBBeginCADLineDrawing(0);
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(strName, "", "", "");
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                TalrinixLibInterface.VLIBSetLevels(BottomLevelId, TopLevelId);
                // Each step of two reads one segment from consecutive index entries.
                for (int i = 0; i < Indices.Count; i += 2)
                {
                    TalrinixLibInterface.VLIBAddLineDrawingSegment(Vertices[Indices[i]], Vertices[Indices[i + 1]], 0);
                }
                for (int i = 0; i < parameterIdList.Count; i++)
                {
                    AddInstanceParameter(doc, parameterIdList[i], parameterList[i]);
                }
                TalrinixLibInterface.VLIBSetRevitId(w.Id.IntegerValue);
                TalrinixLibInterface.VLIBSetUniqueId(w.UniqueId != null && w.UniqueId.Length > 0 ? w.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, strName).AsTalrinixUniqueIdString(), false);
                ExportElementFamily(w, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);
                TalrinixLibInterface.VLIBEndLineDrawing();
                FE.TalrinixObjectId = TalrinixObjectId;
            }
            catch
            {
                // Closes the drawing begun above so that Begin and End stay paired before
                // returning false.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLineDrawing();
                }
                return (false);
            }
            return (true);
        }

        #endregion
        #region Support for text alignment

        /// <summary>
        /// Combines Revit's separate horizontal and vertical text alignment into one of nine
        /// library values. Horizontally, only Left and Center are matched explicitly, and any other
        /// value is treated as the right side. Vertically, Top and Middle are matched, and any
        /// other value gives the bottom row. Middle maps to the plain side value with no vertical
        /// part. Examples: Left with Middle gives Left, Center with Middle gives Center, and Right
        /// with Bottom gives BottomRight.
        /// </summary>
        public static TalrinixLibInterface.eAlignment2D GetTalrinixTextAlignment(Autodesk.Revit.DB.HorizontalTextAlignment horizontal, Autodesk.Revit.DB.VerticalTextAlignment vertical)
        {
            if (horizontal == Autodesk.Revit.DB.HorizontalTextAlignment.Left)
            {
                if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Top)
                {
                    return TalrinixLibInterface.eAlignment2D.TopLeft;
                }
                else if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Middle)
                {
                    return TalrinixLibInterface.eAlignment2D.Left;
                }
                else
                {
                    return TalrinixLibInterface.eAlignment2D.BottomLeft;
                }
            }
            else if (horizontal == Autodesk.Revit.DB.HorizontalTextAlignment.Center)
            {
                if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Top)
                {
                    return TalrinixLibInterface.eAlignment2D.Top;
                }
                else if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Middle)
                {
                    return TalrinixLibInterface.eAlignment2D.Center;
                }
                else
                {
                    return TalrinixLibInterface.eAlignment2D.Bottom;
                }
            }
            else
            {
                if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Top)
                {
                    return TalrinixLibInterface.eAlignment2D.TopRight;
                }
                else if (vertical == Autodesk.Revit.DB.VerticalTextAlignment.Middle)
                {
                    return TalrinixLibInterface.eAlignment2D.Right;
                }
                else
                {
                    return TalrinixLibInterface.eAlignment2D.BottomRight;
                }
            }
        }

        #endregion
    }
}
