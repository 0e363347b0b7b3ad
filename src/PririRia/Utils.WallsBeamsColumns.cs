/*
 * Exports Revit walls, beams and columns into the Talrinix library as typed components, each
 * carrying its axis geometry, levels, materials, parameters and tessellated meshes. Every export
 * method follows the same path: check and cast the element, tessellate its meshes, derive axis
 * points and a component type from Revit data, then write the component between a
 * VLIBBegin/VLIBEnd pair. The three methods share the caller's level, material, parameter and
 * family maps by reference, so ids created for one element are reused by later ones. On success
 * the new component id is written back into the FILTEREDELEMENT.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace PririRia
{
    public partial class Utils
    {
        /// <summary>
        /// Writes one Revit wall as a Talrinix wall described by paired base and top points along
        /// its centre line, plus a thickness. Returns false if the element is not a Wall, has too
        /// few centre-line points, or throws. Returns true both after a full export and when the
        /// wall produced no meshes, in which case nothing is written.
        /// </summary>
        public static bool ExportWall(Autodesk.Revit.ApplicationServices.Application app, Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
            ref System.Collections.Generic.Dictionary<long, uint> RevitToTalrinixLevelMap,
            ref AppSettings settings,
            double _TessellateDetail,
            ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
            TalrinixLibInterface.eComponentType _ObjectClass,
            uint WorksetUniqueId,
            Transform transform,
            uint DocumentUniqueId,
            List<uint> SystemUniqueIdList,
            ref Dictionary<string, uint> RevitToTalrinixParameterMap,
            ref Dictionary<string, uint> RevitToTalrinixFamilyMap
            )
        {
            // Tracks whether VLIBBeginWall has run, so the catch block closes the open wall only
            // when one exists.
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.Element element = FE.Element;
                // These early returns all happen before any library call, so nothing needs closing
                // on these paths.
                if (element == null) return false;
                Autodesk.Revit.DB.Wall theWall = element as Autodesk.Revit.DB.Wall;
                if (theWall == null) return false;

                Autodesk.Revit.DB.Document doc = theWall.Document;
                if (doc == null) return false;

                List<TalrinixUtils.TriangleMesh> meshes = new List<TalrinixUtils.TriangleMesh>();
                // Meshes are tessellated first because the whole export depends on there being at
                // least one. The same transform is passed here and later applied to the centre
                // line, so the axis points and meshes share one coordinate frame.
                GetElementTriangleMeshes(theWall, opt, _TessellateDetail, transform, true, true, settings.originalGeometry, ref meshes);

                // With no meshes the method skips the export and still returns true.
                if (meshes.Count > 0)
                {
                    TalrinixLibInterface.eComponentType theComponentType = TalrinixLibInterface.eComponentType.Wall;
                    // Curtain wall panels become CurtainWall or StructuralCurtainWall and every
                    // other wall becomes Wall or StructuralWall; IsStructural picks between the
                    // two in each branch. The Wall value assigned just above is always overwritten
                    // here.
                    if (element.Category.Id.IntegerValue != (int)BuiltInCategory.OST_CurtainWallPanels)
                    {
                        if (IsStructural(theWall))
                        {
                            theComponentType = TalrinixLibInterface.eComponentType.StructuralWall;
                        }
                        else
                        {
                            theComponentType = TalrinixLibInterface.eComponentType.Wall;
                        }
                    }
                    else
                    {
                        if (IsStructural(theWall))
                        {
                            theComponentType = TalrinixLibInterface.eComponentType.StructuralCurtainWall;
                        }
                        else
                        {
                            theComponentType = TalrinixLibInterface.eComponentType.CurtainWall;
                        }
                    }

                    LocationCurve theCurve = theWall.Location as LocationCurve;
                    Autodesk.Revit.DB.Curve revitCenterLine = null;
                    // Only a non-identity transform creates a transformed copy; otherwise the
                    // wall's own location curve is used as it is.
                    if (!transform.IsIdentity)
                    {
                        revitCenterLine = theCurve.Curve.CreateTransformed(transform);
                    }
                    else
                    {
                        revitCenterLine = theCurve.Curve;
                    }

                    string wallcomments = TalrinixUtils.GetParameterString(theWall, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                    string wallmark = TalrinixUtils.GetParameterString(theWall, BuiltInParameter.ALL_MODEL_MARK);
                    
                    List<TalrinixUtils.VECTOR3D> outerpoints = new List<TalrinixUtils.VECTOR3D>();
                    List<TalrinixUtils.VECTOR3D> innerpoints = new List<TalrinixUtils.VECTOR3D>();

                    string wallName;
                    string wallTypeName;
                    // GetElementName returns the type name first and the instance name second; the
                    // type name later becomes the geometry name.
                    GetElementName(theWall, out wallTypeName, out wallName);

                    // get levelids
                    uint TopLevelId = 0;
                    double TopElevation = 0.0;
                    // A missing level leaves its id at 0 and its elevation at 0.0, so the heights
                    // below are then measured from zero.
                    if (FE.TopLevel != null)
                    {
                        TopElevation = FE.TopLevel.ProjectElevation;
                        TopLevelId = TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                    }

                    uint BotLevelId = 0;
                    double BotElevation = 0.0;
                    if (FE.BotLevel != null)
                    {
                        BotElevation = FE.BotLevel.ProjectElevation;
                        BotLevelId = TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                    }

                    bool wallhasmultiplelevels = false;
                    // The wall counts as spanning levels only when both levels exist and are
                    // different elements.
                    if (FE.TopLevel != null && FE.BotLevel != null)
                    {
                        if (FE.TopLevel.Id != FE.BotLevel.Id)
                        {
                            wallhasmultiplelevels = true;
                        }
                    }

                    Autodesk.Revit.DB.Parameter bot_offsetparameter = theWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                    Autodesk.Revit.DB.Parameter top_offsetparameter = theWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);

                    // A missing offset parameter counts as zero offset.
                    double top_offset = (top_offsetparameter != null ? top_offsetparameter.AsDouble() : 0.0);
                    double bot_offset = (bot_offsetparameter != null ? bot_offsetparameter.AsDouble() : 0.0);

                    double wallHeight = 0.0;
                    double basez = 0.0;
                    // Spanning levels, the top is the top level's elevation plus its offset.
                    // Otherwise the height comes from the unconnected height parameter. Example:
                    // bottom elevation 10, base offset 1, height 12 gives base 11 and top 10 + 1 +
                    // 12 = 23. In both cases the base is the bottom elevation plus the base
                    // offset.
                    if (wallhasmultiplelevels)
                    {
                        basez = BotElevation + bot_offset;  // the height is specified by levels adjusted by the constraints
                        wallHeight = TopElevation + top_offset;
                    }
                    else
                    {
                        double wallHeightParameter = TalrinixUtils.GetParameterDouble(theWall, BuiltInParameter.WALL_USER_HEIGHT_PARAM); // wall height not level-to-level
                        basez = BotElevation + bot_offset;  // the height is specified by levels adjusted by the constraints
                        wallHeight = BotElevation + bot_offset + wallHeightParameter;
                    }

                    // extract points from center curve of wall
                    IList<Autodesk.Revit.DB.XYZ> wallcentercurvepoints = revitCenterLine.Tessellate();

                    // Each tessellated centre-line point gives one base and one top point with the
                    // same x and y, so the two lists stay the same length and index-aligned. A
                    // straight centre line usually yields only its two end points.
                    foreach (Autodesk.Revit.DB.XYZ curPoint in wallcentercurvepoints)
                    {
                        // top point of the wall
                        TalrinixUtils.VECTOR3D userpointoffset = ConvertVector(curPoint);
                        userpointoffset.z = wallHeight;

                        // base point of the wall
                        TalrinixUtils.VECTOR3D userpoint = ConvertVector(curPoint);
                        userpoint.z = basez;

                        // keep the upper point above the lower point
                        if (userpointoffset.z < userpoint.z)
                        {
                            // switch the order of the points
                            TalrinixUtils.VECTOR3D temp = userpointoffset;
                            userpointoffset = userpoint;
                            userpoint = temp;
                        }

                        // Inner points hold the lower z and outer points the higher z after the
                        // swap; a negative offset that puts the top below the base is corrected
                        // this way.
                        innerpoints.Add(userpoint);
                        outerpoints.Add(userpointoffset);
                    }

                    // generate only if there are valid points!
                    if (outerpoints.Count < 2 || innerpoints.Count < 2) return false;

                    // determine thickness of wall
                    double Thickness = 0.0;
                    // Thickness falls back through the instance width, the type width, the
                    // instance width parameter and then the type width parameter. If all of these
                    // are zero or missing, the cross section is set to 0.0.
                    if (theWall.Width > 0.0)
                    {
                        Thickness = theWall.Width;
                    }
                    else if (theWall.WallType.Width > 0.0)
                    {
                        Thickness = theWall.WallType.Width;
                    }
                    else
                    {
                        // one additional test doesn't hurt
                        Parameter thicknessParameter = theWall.get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
                        if (thicknessParameter != null)
                        {
                            Thickness = thicknessParameter.AsDouble();
                        }
                        else
                        {
                            Thickness = TalrinixUtils.GetParameterDouble(theWall.WallType, BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
                        }
                    }

                    // determine core material id and surface material id here..
                    uint _material_id = 0;
                    uint _material_id2 = 0;

                    // Fills both ids from the shared material map, which this call may extend; an
                    // id of 0 means no material was found for that slot.
                    GetTalrinixMaterialIdFromRevitElement(theWall, ref RevitToTalrinixMaterialMap, out _material_id, out _material_id2);

                    List<uint> parameterIdentifiersList = new List<uint>();
                    List<Autodesk.Revit.DB.Parameter> parameterValuesList = new List<Autodesk.Revit.DB.Parameter>();

                    // Parameters are collected before the wall is opened and added only once it is
                    // open. The two lists are filled together, so index p in one matches index p
                    // in the other.
                    if (settings.exportInstanceParameters)
                    {
                        // process wall instance parameters and add those that are not already part of the element export
                        Utils.ExportElementInstanceParameters(theWall, ref parameterIdentifiersList, ref parameterValuesList, ref RevitToTalrinixParameterMap);
                    }

                    // create ObjectClass wall (============================)
                    uint _component_id = TalrinixLibInterface.VLIBBeginWall();
                    // From here on any exception must be followed by VLIBEndWall, which the catch
                    // block takes care of.
                    objectOpen = true;
                    TalrinixLibInterface.VLIBSetName(wallName, "", wallmark, wallcomments);
                    TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                    TalrinixLibInterface.VLIBSetGeometryName(wallTypeName);
                    TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                    TalrinixLibInterface.VLIBSetComponentType(theComponentType);
                    TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                    // The count passed always equals the array length, as both come from the same
                    // list.
                    TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                    TalrinixLibInterface.VLIBSetLevels(BotLevelId, TopLevelId);
                    // Only the outer count is passed, which works because the loop above filled
                    // both lists to the same length.
                    TalrinixLibInterface.VLIBSetWallPoints(outerpoints.Count, outerpoints.ToArray(), innerpoints.ToArray());
                    TalrinixLibInterface.VLIBSetWallCrossSection(Thickness);
                    // A material id of 0 stands for none, so the material setter is skipped in
                    // that case.
                    if (_material_id > 0)
                    {
                        TalrinixLibInterface.VLIBSetCoreMaterial(_material_id);
                    }
                    if (_material_id2 > 0)
                    {
                        TalrinixLibInterface.VLIBSetSurfaceMaterial(_material_id2);
                    }
                    // Each identifier is paired with the parameter at the same index, so the loop
                    // relies on the lists staying the same length.
                    for (int p = 0; p < parameterIdentifiersList.Count; p++)
                    {
                        AddInstanceParameter(doc, parameterIdentifiersList[p], parameterValuesList[p]);
                    }

                    // Uses the Revit UniqueId when it is non-empty; otherwise it builds a named id
                    // from the object class and the wall name.
                    TalrinixLibInterface.VLIBSetUniqueId((theWall.UniqueId != null && theWall.UniqueId.Length > 0 ? theWall.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, wallName).AsTalrinixUniqueIdString()), false);
                    TalrinixLibInterface.VLIBSetRevitId(theWall.Id.IntegerValue);

                    ExportElementFamily(theWall, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

                    // Meshes are exported while the wall is still open, so they belong to this
                    // component; they must come before VLIBEndWall.
                    for (int p = 0; p < meshes.Count; p++)
                    {
                        meshes[p].Export();
                    }

                    TalrinixLibInterface.VLIBEndWall();
                    // The caller sees the component id only after the wall has closed without
                    // error; on the no-mesh path it is left unchanged.
                    FE.TalrinixObjectId = _component_id;
                    // end created ObjectClass wall (============================)
                }
            }
            catch
            {
                // Closes a wall left open by a failure part way through, so the next Begin call
                // does not start inside it.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndWall();
                }
                return false;
            }
            // Also reached when no meshes were found, so true does not by itself mean a component
            // was written.
            return true;
        }

        /// <summary>
        /// Writes one Revit family instance as a Talrinix beam given by its tessellated location
        /// curve, a roll angle and a component type. The type is refined from the family's
        /// classification text. Returns false if the element is not a FamilyInstance, the curve
        /// yields fewer than two points, or an exception is thrown; with no meshes it returns true
        /// without writing anything.
        /// </summary>
        public static bool ExportBeam(object mCmd, Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
            ref System.Collections.Generic.Dictionary<long, uint> RevitToTalrinixLevelMap,
            Autodesk.Revit.ApplicationServices.Application app,
            ref AppSettings settings,
            double _TessellateDetail,
            ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
            TalrinixLibInterface.eComponentType _ObjectClass,
            uint WorksetUniqueId,
            Transform transform,
            uint DocumentUniqueId,
            List<uint> SystemUniqueIdList,
            ref Dictionary<string, uint> RevitToTalrinixParameterMap,
            ref Dictionary<string, uint> RevitToTalrinixFamilyMap
            )
        {
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.Element component = FE.Element;
                if (component == null) return false;

                Autodesk.Revit.DB.FamilyInstance beam = component as Autodesk.Revit.DB.FamilyInstance;
                if (beam == null) return false;

                Autodesk.Revit.DB.Document doc = component.Document;
                if (doc == null) return false;

                List<TalrinixUtils.TriangleMesh> meshes = new List<TalrinixUtils.TriangleMesh>();
                // The meshes and the centre line below get the same transform, so they line up.
                GetElementTriangleMeshes(component, opt, _TessellateDetail, transform, true, true, settings.originalGeometry, ref meshes);

                if (meshes.Count > 0)
                {
                    string beamcomments = TalrinixUtils.GetParameterString(component, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                    string beammark = TalrinixUtils.GetParameterString(component, BuiltInParameter.ALL_MODEL_MARK);

                    // get levelids
                    uint TopLevelId = (FE.TopLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0);
                    // A missing level gives id 0, which the library receives unchanged through
                    // VLIBSetLevels.
                    uint BotLevelId = (FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0);

                    string beamName;
                    string beamTypeName;
                    GetElementName(component, out beamTypeName, out beamName);

                    TalrinixLibInterface.eComponentType theComponentType;
                    // Non-structural beams are always plain Beam. Structural beams default to
                    // StructuralBeam and are narrowed only when their type has a Symbol whose text
                    // names a known kind.
                    if (IsStructural(component))
                    {
                        theComponentType = TalrinixLibInterface.eComponentType.StructuralBeam;
                        // if structural determine more precisely what kind of structural beam it is
                        if (beam.Symbol != null)
                        {
                            // The OmniClass description is preferred; when it is missing or empty
                            // the family name is searched instead.
                            string typestring = "";
                            Parameter typestringparameter = beam.Symbol.get_Parameter(BuiltInParameter.OMNICLASS_DESCRIPTION);
                            if (typestringparameter != null)
                            {
                                typestring = typestringparameter.AsString();
                            }
                            if (typestring == null || typestring.Length == 0)
                            {
                                typestring = beam.Symbol.FamilyName;
                            }

                            // Matching is a case-insensitive substring test in the order girder,
                            // joist, truss, and the first hit wins. Example: "Steel Joist Girder"
                            // becomes Girder because "girder" is tested first; text with none of
                            // the three words keeps StructuralBeam.
                            if (typestring.IndexOf("girder", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                theComponentType = TalrinixLibInterface.eComponentType.Girder;
                            }
                            else if (typestring.IndexOf("joist", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                theComponentType = TalrinixLibInterface.eComponentType.Joist;
                            }
                            else if (typestring.IndexOf("truss", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                theComponentType = TalrinixLibInterface.eComponentType.Truss;
                            }
                        }
                    }
                    else
                    {
                        theComponentType = TalrinixLibInterface.eComponentType.Beam;
                    }

                    // get beam rotation angle, if it can't get it from parameter then determine from transform
                    double beamZAngle = 0.0; // radians here
                    // The bend direction angle parameter is preferred; the instance transform is
                    // used only when that parameter is absent. GetTransformZRotation is called
                    // with true as its second argument here, while the column export passes false.
                    Parameter rotationaroundtheaxis = component.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                    if (rotationaroundtheaxis != null)
                    {
                        // rotation around axis is along the centerline of the beam, we can use this directly 
                        beamZAngle = GetTransformZRotation(rotationaroundtheaxis.AsDouble(), true, false, false);
                    }
                    else
                    {
                        // we have to inspect the beam's roll angle using extra info from the beam's transform
                       beamZAngle = GetTransformZRotation(beam.GetTransform(), true, false, false);    // Instance.GetTransform for FamilyInstance
                    }

                    List<TalrinixUtils.VECTOR3D> pointList = new List<TalrinixUtils.VECTOR3D>();
                    // Assumes the beam is placed by a curve; a point-placed instance makes this
                    // cast yield null and the call lands in the catch block.
                    Autodesk.Revit.DB.Curve revitCenterLine = (component.Location as LocationCurve).Curve;
                    if (!transform.IsIdentity)
                    {
                        revitCenterLine = revitCenterLine.CreateTransformed(transform);
                    }

                    // tessellate curve for the points of the beam
                    IList<Autodesk.Revit.DB.XYZ> testPointsBeam = revitCenterLine.Tessellate();
                    foreach (Autodesk.Revit.DB.XYZ curPointBeam in testPointsBeam)
                    {
                        // Points keep the curve's own z values, unlike walls and columns, whose z
                        // values are rebuilt from level elevations and offsets.
                        pointList.Add(ConvertVector(curPointBeam));
                    }

                    // generate only if there are valid points
                    if (pointList.Count < 2) return false;

                    // determine core material id and surface material id here..
                    uint _material_id = 0;
                    uint _material_id2 = 0;

                    GetTalrinixMaterialIdFromRevitElement(component, ref RevitToTalrinixMaterialMap, out _material_id, out _material_id2);

                    List<uint> parameterIdentifiersList = new List<uint>();
                    List<Autodesk.Revit.DB.Parameter> parameterValuesList = new List<Autodesk.Revit.DB.Parameter>();

                    if (settings.exportInstanceParameters)
                    {
                        // process beam instance parameters and add those that are not already part of the element export
                        Utils.ExportElementInstanceParameters(component, ref parameterIdentifiersList, ref parameterValuesList, ref RevitToTalrinixParameterMap);
                    }

                    // create ObjectClass beam (============================)
                    uint _component_id = TalrinixLibInterface.VLIBBeginBeam();
                    // From here on a failure must be followed by VLIBEndBeam, which the catch
                    // block handles.
                    objectOpen = true;
                    TalrinixLibInterface.VLIBSetName(beamName, "", beammark, beamcomments);
                    TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                    TalrinixLibInterface.VLIBSetGeometryName(beamTypeName);
                    TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                    TalrinixLibInterface.VLIBSetComponentType(theComponentType);
                    TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                    TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                    TalrinixLibInterface.VLIBSetLevels(BotLevelId, TopLevelId);
                    // The angle is in radians, as the local variable notes.
                    TalrinixLibInterface.VLIBSetAxisRotationAngle(beamZAngle);
                    if (_material_id > 0)
                    {
                        TalrinixLibInterface.VLIBSetCoreMaterial(_material_id);
                    }
                    if (_material_id2 > 0)
                    {
                        TalrinixLibInterface.VLIBSetSurfaceMaterial(_material_id2);
                    }
                    // The count always equals the array length, as both come from pointList, which
                    // holds at least two points at this stage.
                    TalrinixLibInterface.VLIBSetBeamPoints(pointList.Count, pointList.ToArray());

                    for (int p = 0; p < parameterIdentifiersList.Count; p++)
                    {
                        AddInstanceParameter(doc, parameterIdentifiersList[p], parameterValuesList[p]);
                    }

                    // The Revit id and the unique id are set while the beam is open, so they
                    // attach to this component.
                    TalrinixLibInterface.VLIBSetRevitId(component.Id.IntegerValue);
                    TalrinixLibInterface.VLIBSetUniqueId((component.UniqueId != null && component.UniqueId.Length > 0 ? component.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, beamName).AsTalrinixUniqueIdString()), false);

                    ExportElementFamily(component, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

                    // Meshes must be exported before VLIBEndBeam to be attached to this beam.
                    for (int p = 0; p < meshes.Count; p++)
                    {
                        meshes[p].Export();
                    }

                    TalrinixLibInterface.VLIBEndBeam();
                    // Set only after the beam closes normally, so the caller never receives the id
                    // of a beam that failed part way through.
                    FE.TalrinixObjectId = _component_id;
                    // end created ObjectClass beam (============================)

                }
            }
            catch
            {
                // Only a beam that was actually opened is closed; failures before VLIBBeginBeam
                // simply return false.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndBeam();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes one Revit family instance as a Talrinix column with a start and end point, a roll
        /// angle and a component type. The x and y come from the column's line or point location;
        /// the z values come from the levels plus their offsets, or from the meshes when those give
        /// no height. Returns false if the element is not a FamilyInstance, has neither a line nor
        /// a point location, or throws; with no meshes it returns true without writing anything.
        /// </summary>
        public static bool ExportColumn(object mCmd, Options opt, ref TalrinixUtils.FILTEREDELEMENT FE,
            ref System.Collections.Generic.Dictionary<long, uint> RevitToTalrinixLevelMap,
            ref AppSettings settings,
            double _TessellateDetail,
            ref Dictionary<string, uint> RevitToTalrinixMaterialMap,
            TalrinixLibInterface.eComponentType _ObjectClass,
            uint WorksetUniqueId,
            Transform transform,
            uint DocumentUniqueId,
            List<uint> SystemUniqueIdList,
            ref Dictionary<string, uint> RevitToTalrinixParameterMap,
            ref Dictionary<string, uint> RevitToTalrinixFamilyMap
            )
        {
            bool objectOpen = false;
            try
            {
                Autodesk.Revit.DB.Element component = FE.Element;
                if (component == null) return false;

                Autodesk.Revit.DB.FamilyInstance column = component as Autodesk.Revit.DB.FamilyInstance;
                if (column == null) return false;

                Autodesk.Revit.DB.Document doc = component.Document;
                if (doc == null) return false;

                List<TalrinixUtils.TriangleMesh> meshes = new List<TalrinixUtils.TriangleMesh>();
                // Meshes are built first; they decide whether anything is exported and may also
                // supply the column's z range below.
                GetElementTriangleMeshes(component, opt, _TessellateDetail, transform, true, true, settings.originalGeometry, ref meshes);

                if (meshes.Count > 0)
                {
                    string columncomments = TalrinixUtils.GetParameterString(component, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                    string columnmark = TalrinixUtils.GetParameterString(component, BuiltInParameter.ALL_MODEL_MARK);

                    string columnName;
                    string typeName;
                    GetElementName(component, out typeName, out columnName);

                    // get levelids
                    uint TopLevelId = 0;
                    double TopElevation = 0.0;
                    if (FE.TopLevel != null)
                    {
                        // A missing level gives id 0 and elevation 0.0, the same defaults the wall
                        // export uses.
                        TopLevelId = TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                        TopElevation = FE.TopLevel.ProjectElevation;
                    }
                    uint BotLevelId = 0;
                    double BotElevation = 0.0;
                    if (FE.BotLevel != null)
                    {
                        BotLevelId = TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap);
                        BotElevation = FE.BotLevel.ProjectElevation;
                    }

                    TalrinixUtils.VECTOR3D startPoint = new TalrinixUtils.VECTOR3D(0.0, 0.0, 0.0);
                    TalrinixUtils.VECTOR3D endPoint = new TalrinixUtils.VECTOR3D(0.0, 0.0, 0.0);

                    // These are the family's top and base level offsets; a missing parameter
                    // counts as zero.
                    Parameter topoffsetparameter = component.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                    Parameter bottomoffsetparameter = component.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);

                    double top_offset = (topoffsetparameter != null ? topoffsetparameter.AsDouble() : 0.0);
                    double bot_offset = (bottomoffsetparameter != null ? bottomoffsetparameter.AsDouble() : 0.0);

                    // extract the points
                    if (!ConvertToLine(column, ref endPoint, ref startPoint, transform))
                    {
                        // column may be only a single point (instead of a line)
                        if (ConvertToPoint(column, ref endPoint, transform))
                        {
                            // A point-based column uses the same x and y for both ends; only the z
                            // values set below keep the two ends apart.
                            startPoint = endPoint;
                        }
                        else
                        {
                            // Neither a line nor a point could be found, so no column is written;
                            // this happens before anything is opened.
                            return false;
                        }
                    }

                    // Whatever z values the location gave are replaced. Example: bottom level at 0
                    // with base offset 0.5 and top level at 12 with offset -1 give endPoint.z 0.5
                    // and startPoint.z 11.
                    endPoint.z = BotElevation + bot_offset;
                    startPoint.z = TopElevation + top_offset;

                    // After this swap startPoint is never below endPoint, even when a negative top
                    // offset or reversed levels put the top under the base.
                    if (endPoint.z > startPoint.z)
                    {
                        TalrinixUtils.VECTOR3D temp = endPoint;
                        endPoint = startPoint;
                        startPoint = temp;
                    }

                    // Equal z values occur, for example, when both levels are missing and both
                    // offsets are zero, which leaves both ends at 0.
                    if (endPoint.z == startPoint.z)
                    {
                        // when the extents are zero, take the z range from the meshes
                        for (int p = 0; p < meshes.Count; p++)
                        {
                            // Each mesh receives both z values by reference, so the mesh geometry
                            // sets the column's vertical range.
                            meshes[p].MergeZRange(ref endPoint.z, ref startPoint.z);
                        }
                    }

                    // get column rotation angle, if it can't get it from parameter then determine from transform
                    double columnZAngle = 0.0; // radians here
                    // Same preference as the beam export: the bend direction parameter first, the
                    // instance transform otherwise, with false as the second argument here.
                    Parameter rotationaroundtheaxis = component.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                    if (rotationaroundtheaxis != null)
                    {
                        // rotation around axis is along the centerline of the column, we can use this directly
                        columnZAngle = GetTransformZRotation(rotationaroundtheaxis.AsDouble(), false, false, false);
                    }
                    else
                    {
                        // we have to inspect the column's roll angle using extra info from the column's transform
                        columnZAngle = GetTransformZRotation(column.GetTransform(), false, false, false);    // Instance.GetTransform for FamilyInstance
                    }

                    // determine the Talrinix component type
                    TalrinixLibInterface.eComponentType theComponentType;
                    // The FoundationColumn object class passed in by the caller overrides the
                    // structural test; the rest are StructuralColumn or Column depending on
                    // IsStructural.
                    if (_ObjectClass == TalrinixLibInterface.eComponentType.FoundationColumn)
                    {
                        theComponentType = TalrinixLibInterface.eComponentType.FoundationColumn;
                    }
                    else if (IsStructural(component))
                    {
                        theComponentType = TalrinixLibInterface.eComponentType.StructuralColumn;
                    }
                    else
                    {
                        theComponentType = TalrinixLibInterface.eComponentType.Column;
                    }

                    // determine core material id and surface material id here..
                    uint _material_id = 0;
                    uint _material_id2 = 0;

                    GetTalrinixMaterialIdFromRevitElement(component, ref RevitToTalrinixMaterialMap, out _material_id, out _material_id2);

                    List<uint> parameterIdentifiersList = new List<uint>();
                    List<Autodesk.Revit.DB.Parameter> parameterValuesList = new List<Autodesk.Revit.DB.Parameter>();

                    if (settings.exportInstanceParameters)
                    {
                        // process column instance parameters and add those that are not already part of the element export
                        Utils.ExportElementInstanceParameters(component, ref parameterIdentifiersList, ref parameterValuesList, ref RevitToTalrinixParameterMap);
                    }

                    // create ObjectClass column (============================)
                    uint _component_id = TalrinixLibInterface.VLIBBeginColumn();
                    // From here on a failure must be followed by VLIBEndColumn, which the catch
                    // block takes care of.
                    objectOpen = true;
                    TalrinixLibInterface.VLIBSetName(columnName, "", columnmark, columncomments);
                    TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                    TalrinixLibInterface.VLIBSetGeometryName(typeName);
                    TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                    TalrinixLibInterface.VLIBSetComponentType(theComponentType);
                    TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);
                    TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());
                    TalrinixLibInterface.VLIBSetLevels(BotLevelId, TopLevelId);
                    // Start is the upper end and end is the lower end, as arranged by the swap
                    // above.
                    TalrinixLibInterface.VLIBSetColumnEndPoints(startPoint, endPoint);
                    TalrinixLibInterface.VLIBSetAxisRotationAngle(columnZAngle);
                    if (_material_id > 0)
                    {
                        TalrinixLibInterface.VLIBSetCoreMaterial(_material_id);
                    }
                    if (_material_id2 > 0)
                    {
                        TalrinixLibInterface.VLIBSetSurfaceMaterial(_material_id2);
                    }

                    for (int p = 0; p < parameterIdentifiersList.Count; p++)
                    {
                        AddInstanceParameter(doc, parameterIdentifiersList[p], parameterValuesList[p]);
                    }

                    TalrinixLibInterface.VLIBSetRevitId(component.Id.IntegerValue);
                    // Uses the Revit UniqueId when it is non-empty; otherwise a named id is built
                    // from the object class and the column name.
                    TalrinixLibInterface.VLIBSetUniqueId((component.UniqueId != null && component.UniqueId.Length > 0 ? component.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, columnName).AsTalrinixUniqueIdString()), false);

                    ExportElementFamily(component, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

                    // Meshes have to be exported before VLIBEndColumn so they belong to this
                    // column.
                    for (int p = 0; p < meshes.Count; p++)
                    {
                        meshes[p].Export();
                    }

                    TalrinixLibInterface.VLIBEndColumn();
                    // Reached only after a normal close, so FE gets an id only for a fully written
                    // column.
                    FE.TalrinixObjectId = _component_id;
                    // end created ObjectClass column (============================)
                }
            }
            catch
            {
                // Closes a column left open by an exception so the library is not left inside an
                // unfinished component.
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndColumn();
                }
                return false;
            }
            // True is also returned when there were no meshes, so callers check
            // FE.TalrinixObjectId to know whether a column was written.
            return true;
        }
    }
}
