/*
 * Exports Revit revision clouds and CAD import elements to the Talrinix library, which builds each
 * object through a begin call, a run of setter calls and a matching end call. ExportRevisionCloud
 * turns each curve in a revision cloud's geometry into one straight segment and writes those
 * segments along with the name, levels, scene, document, workset, systems and optional instance
 * parameters. ExportCADFile first creates a container and exports the element's triangle meshes
 * into it. It then gathers CAD lines and curve primitives and writes them as a line drawing in the
 * same container. Both methods record whether a library object is open, so that an exception can
 * close it before they return false.
 */
using System;
using System.Collections.Generic;
using static TalrinixLibInterface;
using static TalrinixUtils;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
namespace PririRia
{
    public partial class Utils
    {
        #region Component3DExport
        /// <summary>
        /// Returns false when the element is not a RevisionCloud, when it has no document, or when
        /// any step throws. On success it stores the id from VLIBBeginRevisionCloud in
        /// FE.TalrinixObjectId; FE is passed by ref so the caller sees that id.
        /// </summary>
        public static bool ExportRevisionCloud( 
            Autodesk.Revit.DB.Options opt, 
            ref TalrinixUtils.FILTEREDELEMENT FE, 
            ref Dictionary<long, uint> RevitToTalrinixLevelMap,
            ref AppSettings settings,
            TalrinixLibInterface.eComponentType _ObjectClass, 
            uint WorksetUniqueId,
            Autodesk.Revit.DB.Transform transform, 
            uint DocumentUniqueId,
            List<uint> SystemUniqueIdList,
            ref Dictionary<string, uint> RevitToTalrinixParameterMap,
            ref Dictionary<string, uint> RevitToTalrinixFamilyMap)
        {
            // This flag becomes true only after VLIBBeginRevisionCloud succeeds. The catch block
            // checks it so that the end call is made only for an object that was actually begun.
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.RevisionCloud RevElement = FE.Element as Autodesk.Revit.DB.RevisionCloud;
                if (RevElement == null) { return false; }
                Autodesk.Revit.DB.Document RevDoc = RevElement.Document;
                if (RevDoc == null) { return false; }

                // The Comments parameter supplies the classification code and the Mark parameter
                // supplies the category type code. VLIBSetName takes them in the opposite order:
                // type code third, classification fourth.
                string ElementClassificationCode = TalrinixUtils.GetParameterString(RevElement, Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                string ElementCategoryTypeCode = TalrinixUtils.GetParameterString(RevElement, Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MARK);

                // A missing top or bottom level becomes id 0. Otherwise the Revit level id and the
                // document index are mapped through the shared level map.
                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BotLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                string FamilyTypeName;
                string RevitElementName;
                GetElementName(RevElement, out FamilyTypeName, out RevitElementName);

                // If get_Geometry returns null, the foreach below throws; the catch block handles
                // that and the method returns false.
                Autodesk.Revit.DB.GeometryElement geomElement = RevElement.get_Geometry(opt);

                List<VECTOR3D> Vertices = new List<VECTOR3D>();
                List<int> Indices = new List<int>();
                foreach (Autodesk.Revit.DB.GeometryObject geomObj in geomElement)
                {
                    // Geometry objects that are not curves, such as solids or instances, add
                    // nothing to the line list.
                    Autodesk.Revit.DB.Curve curve = geomObj as Autodesk.Revit.DB.Curve;
                    if (curve != null)
                    {
                        // collect tesselated edges
                        if (!transform.IsIdentity) { curve = curve.CreateTransformed(transform); };
                        // Only the first and last tessellation points are kept. An arc that
                        // tessellates into 10 points becomes one chord from pts[0] to pts[9], and
                        // a curve with fewer than two points is dropped.
                        IList<Autodesk.Revit.DB.XYZ> pts = curve.Tessellate();
                        if (pts.Count >= 2)
                        {
                            // this returns the ends of straight lines, but no vertices for curves
                            VECTOR3D pt0 = ConvertVector(pts[0]);
                            VECTOR3D pt1 = ConvertVector(pts[pts.Count-1]);
                            // Each segment gets two new vertices, and no vertex is shared between
                            // segments. The third kept curve, for example, adds vertices 4 and 5
                            // and the index pair 4, 5.
                            int iV0 = Vertices.Count;
                            Vertices.Add(pt0);
                            Vertices.Add(pt1);
                            Indices.Add(iV0);
                            Indices.Add(iV0 + 1);
                       }
                    }
                }

                List<uint> instanceParameterIds = new List<uint>();
                List<Autodesk.Revit.DB.Parameter> instanceParameters = new List<Autodesk.Revit.DB.Parameter>();
                // The ids and parameters are collected before the library object is opened. The
                // two lists are parallel, so entry i of one matches entry i of the other, and the
                // loop that calls AddInstanceParameter depends on that.
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(RevElement, ref instanceParameterIds, ref instanceParameters, ref RevitToTalrinixParameterMap);
                }


                // Every setter from here to VLIBEndRevisionCloud applies to the revision cloud
                // opened by this call.
                uint RevisionCloudId = TalrinixLibInterface.VLIBBeginRevisionCloud();
                objectOpen = true;
                TalrinixLibInterface.VLIBSetName(RevitElementName, "", ElementCategoryTypeCode, ElementClassificationCode);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetLevels(BotLevelId, TopLevelId);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                for (int iParm = 0; iParm < instanceParameterIds.Count; iParm++)
                {
                    AddInstanceParameter(RevDoc, instanceParameterIds[iParm], instanceParameters[iParm]);
                }
                // Vertices.Count always equals Indices.Count because each kept curve adds two of
                // each. An empty cloud passes zero counts and empty arrays.
                TalrinixLibInterface.VLIBSetRevisionCloudLines(Vertices.Count, Vertices.ToArray(), Indices.Count, Indices.ToArray());
                TalrinixLibInterface.VLIBSetRevitId(RevElement.Id.IntegerValue);
                // A null or empty Revit UniqueId falls back to an id generated from the component
                // class and the element name.
                TalrinixLibInterface.VLIBSetUniqueId(RevElement.UniqueId != null && RevElement.UniqueId.Length > 0 
                    ? RevElement.UniqueId
                    : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, RevitElementName).AsTalrinixUniqueIdString(),
                    false);
                TalrinixLibInterface.VLIBEndRevisionCloud();
                // The object id is stored only after VLIBEndRevisionCloud has returned without
                // throwing.
                FE.TalrinixObjectId = RevisionCloudId;
            }
            catch
            {
                // An exception raised before the begin call leaves nothing open, so no end call is
                // made in that case.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndRevisionCloud();
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Writes a CAD import as a CADFile container that holds the element's triangle meshes
        /// (type CADObject) and a line drawing (type CADDrawing). Returns false on a missing
        /// element or document, when GetCADPrimitives fails, or on any exception.
        /// </summary>
        public static bool ExportCADFile(Autodesk.Revit.DB.Options opt,
         ref Dictionary<long, uint> RevitToTalrinixLevelMap,
         ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
         ref TalrinixUtils.FILTEREDELEMENT FE, ref AppSettings settings, double _TessellateDetail,
         TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, int ExportCacheSize, int WriteCacheSize,
         Autodesk.Revit.DB.Transform transform, uint DocumentUniqueId,
         List<uint> SystemUniqueIdList,
         ref Dictionary<string, uint> RevitToTalrinixParameterMap,
         ref Dictionary<string, uint> RevitToTalrinixFamilyMap
         )
        {
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.Element _Element = FE.Element;
                if (_Element == null) { return false; }
                Autodesk.Revit.DB.Document _Document = _Element.Document;
                if (_Document == null) { return false; }

                string ElementClassificationCode = TalrinixUtils.GetParameterString(_Element, Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                string ElementCategoryTypeCode = TalrinixUtils.GetParameterString(_Element, Autodesk.Revit.DB.BuiltInParameter.ALL_MODEL_MARK);

                uint TopLevelId = FE.TopLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                uint BotLevelId = FE.BotLevel == null ? 0 : TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);

                // When both a top and a bottom level are known, the curve element level parameter
                // takes priority if it exists. It sets both level ids to the same mapped level, so
                // the container and the drawing sit on that single level.
                if (FE.TopLevel != null && FE.BotLevel != null)
                {
                    Autodesk.Revit.DB.Parameter p = _Element.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.CURVE_ELEM_LEVEL_PARAM);
                    if (p != null)
                    {
                        BotLevelId = TopLevelId = TalrinixUtils.GetElementTalrinixLevelId(p.AsElementId(), FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                    }
                }
                // get line work
                List<COLOREDLINE> Lines = new List<COLOREDLINE>();
                List<PRIMITIVE3D> Primitives = new List<PRIMITIVE3D>();

                string FamilyTypeName, RevitElementName;
                GetElementName(_Element, out FamilyTypeName, out RevitElementName);

                // Reading UniqueId has its own try block, so any exception there leaves the string
                // empty instead of aborting the export. The empty string then triggers the
                // generated fallback id below.
                string _UniqueId = "";
                try
                {
                    if (_Element.UniqueId != null)
                    {
                        _UniqueId = _Element.UniqueId;
                    }
                }            
                catch { }
                if (_UniqueId.Length == 0)
                {
                    _UniqueId = TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(TalrinixLibInterface.eComponentType.CADFile, RevitElementName).AsTalrinixUniqueIdString();
                }
                // The container is created before any content, and both the meshes and the line
                // drawing are attached to NewContainer. It receives the same name, codes, levels,
                // document and workset as the drawing.
                uint NewContainer = TalrinixLibInterface.VLIBCreateContainer(
                RevitElementName, ElementClassificationCode, ElementCategoryTypeCode, "",
                BotLevelId, TopLevelId, DocumentUniqueId, WorksetUniqueId, TalrinixLibInterface.eComponentType.CADFile,
                _UniqueId, _Element.Id.IntegerValue);
                // The mesh part and the drawing part derive their ids from the same base id using
                // different fixed suffixes. A base id "abc" gives "abc-40000000" for the meshes
                // and "abc-20000000" for the drawing.
                string MeshDisplayComponentUniqueId = _UniqueId + "-40000000";

                // The write queue is waited on with the same cache sizes both before and after the
                // mesh export.
                TalrinixLibInterface.VLIBWaitForWriteQueue(ExportCacheSize, WriteCacheSize);

                ExportElementTriangleMeshes(
                    ref FE,
                    opt,
                    ref RevitToTalrinixLevelMap,
                    ref settings,
                    _TessellateDetail,
                    ref RevitToTalrinixMaterialMap,
                    TalrinixLibInterface.eComponentType.CADObject,
                    WorksetUniqueId,
                    transform, DocumentUniqueId,
                    SystemUniqueIdList,
                    ref RevitToTalrinixParameterMap,
                    ref RevitToTalrinixFamilyMap,
                    false,
                    true,
                    NewContainer, MeshDisplayComponentUniqueId);

                TalrinixLibInterface.VLIBWaitForWriteQueue(ExportCacheSize, WriteCacheSize);

                // Any Lines or Primitives collected so far are discarded if this call fails. At
                // that point no line drawing has been opened, so objectOpen is still false and no
                // end call is needed.
                if (!GetCADPrimitives(
				    _Document, 
				    opt, 
				    _Element, 
				    ref Lines,
                    ref Primitives,
                    transform))
                {
                    return false;
                }

                List<uint> instanceParameterIds = new List<uint>();
                List<Autodesk.Revit.DB.Parameter> instanceParameters = new List<Autodesk.Revit.DB.Parameter>();
                // As in the revision cloud export, the parameter lists are filled before the
                // drawing is opened and are read in parallel by index.
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(_Element, ref instanceParameterIds, ref instanceParameters, ref RevitToTalrinixParameterMap);
                }

                string _LineDrawingUniqueId = _UniqueId + "-20000000";
			    // The line drawing is opened inside the container created above, and every setter
			    // and add call until VLIBEndLineDrawing applies to it.
			    TalrinixLibInterface.VLIBBeginCADLineDrawing(NewContainer);
			    objectOpen = true;
			    TalrinixLibInterface.VLIBSetUniqueId(_LineDrawingUniqueId, false);
			    TalrinixLibInterface.VLIBSetLevels(BotLevelId, TopLevelId);
			    TalrinixLibInterface.VLIBSetName(RevitElementName, "", ElementCategoryTypeCode, ElementClassificationCode);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                // The drawing's component type is set explicitly to CADDrawing. The container was
                // created as CADFile and the meshes were exported as CADObject.
                TalrinixLibInterface.VLIBSetComponentType(TalrinixLibInterface.eComponentType.CADDrawing);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                for (int iParm = 0; iParm < instanceParameterIds.Count; iParm++)
                {
                    AddInstanceParameter(_Document, instanceParameterIds[iParm], instanceParameters[iParm]);
                }
                // Each straight line keeps its own color and is added as a single segment.
                foreach (COLOREDLINE L in Lines)
                {
                    TalrinixLibInterface.VLIBAddLineDrawingSegment(L.Pt0, L.Pt1, L.Color);
                }
                // Each primitive is matched by runtime type in this order: arc, circle, elliptical
                // arc, ellipse, NURBS, Hermite. The first cast that succeeds handles it and
                // continue skips the rest. A primitive matching none of these types is silently
                // left out of the drawing.
                foreach (PRIMITIVE3D P in Primitives)
                {
                    kArc3D _Arc = P as kArc3D;
                    if (_Arc != null)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingArc(_Arc.Center, _Arc.Radius, _Arc.XAxis, _Arc.YAxis, _Arc.StartAngle, _Arc.EndAngle, _Arc.Color);
                        continue;
                    }
                    CIRCLE3D _Circle = P as CIRCLE3D;
                    if (_Circle != null)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingCircle(_Circle.Center, _Circle.Radius, _Circle.Normal, _Circle.Color);
                        continue;
                    }
                    ELLIPTICALARC3D _EllipticalArc = P as ELLIPTICALARC3D;
                    if (_EllipticalArc != null)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingEllipseArc(_EllipticalArc.Center, _EllipticalArc.RadiusX, _EllipticalArc.RadiusY, _EllipticalArc.XAxis, _EllipticalArc.YAxis, _EllipticalArc.StartAngle, _EllipticalArc.EndAngle, _EllipticalArc.Color);
                        continue;
                    }
                    kEllipse3D _Ellipse = P as kEllipse3D;
                    if (_Ellipse != null)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingEllipse(_Ellipse.Center, _Ellipse.RadiusX, _Ellipse.RadiusY, _Ellipse.NormalX, _Ellipse.NormalY, _Ellipse.Color);
                        continue;
                    }
                    NURBSPLINE3D _NurbsSpline = P as NURBSPLINE3D;
                    if (_NurbsSpline != null)
                    {
                        // The control point count is passed together with the weights array, and
                        // the knot count is taken from UniqueKnots rather than from a full knot
                        // vector.
                        TalrinixLibInterface.VLIBAddLineDrawingNURBSCurve(_NurbsSpline.ControlPoints.Count, _NurbsSpline.ControlPoints.ToArray(), _NurbsSpline.Weights.ToArray(), _NurbsSpline.Degree, _NurbsSpline.Closed, _NurbsSpline.Cyclic, _NurbsSpline.UniqueKnots.Count, _NurbsSpline.UniqueKnots.ToArray(), _NurbsSpline.Color);
                        continue;
                    }
                    HERMITESPLINE3D _HermiteSpline = P as HERMITESPLINE3D;
                    if (_HermiteSpline != null)
                    {
                        // The Positions count sizes both arrays, so each position is paired with
                        // the tangent at the same index.
                        TalrinixLibInterface.VLIBAddLineDrawingHermiteSpline(_HermiteSpline.Positions.Count, _HermiteSpline.Positions.ToArray(), _HermiteSpline.Tangents.ToArray(), _HermiteSpline.Color);
                        continue;
                    }
                }
                TalrinixLibInterface.VLIBEndLineDrawing();
            }
            catch
            {
                // An exception raised before VLIBBeginCADLineDrawing only returns false. The
                // container and the meshes created before that point are not touched here.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLineDrawing();
                }
                return false;
            }
            return true;
        }

        #endregion

    }
}
