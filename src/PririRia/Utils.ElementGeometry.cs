/*
 * Gathers the geometry of Revit elements, measures it and writes it into the Talrinix library as
 * either triangle-mesh objects or line drawings. For meshes, the outer ExportElementTriangleMeshes
 * calls GetElementTriangleMeshes. That method collects solids and meshes (recursing through
 * GetGeometryInstanceTriangleMeshes), then tessellates them into TriangleMesh entries. The inner
 * overload then resolves materials, names from GetElementName, levels, transform and parameters,
 * and writes one object. ExportLineDrawing follows the same pattern for curves and primitives. The
 * library property calls carry no object id, so they must run between the matching Begin and End
 * calls; the Revit-to-Talrinix id maps are shared through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;


namespace PririRia
{
    public partial class Utils
    {
        //----------------------------------------------------------------------

        public static bool GetElementGeometryBounds(  Options opt
                                                    , Element element
                                                    , out double XMin
                                                    , out double XMax
                                                    , out double YMin
                                                    , out double YMax
                                                    , out double ZMin
                                                    , out double ZMax
                                                    , Transform transform)
        {
            // Computes one axis-aligned box around all solids of an element, measured in the given
            // transform. It takes solids from the top-level geometry and from the placed geometry
            // of each top-level instance, then merges the per-solid boxes from GetSolidBounds.
            // bFirst doubles as the found-anything flag, and all six outputs stay 0.0 when it
            // stays false.
            bool bFirst = false;
            XMin = XMax = 0.0;
            YMin = YMax = 0.0;
            ZMin = ZMax = 0.0;

            // Solids are gathered first and measured afterwards, so both the direct and the
            // instance branches feed one merge loop.
            List<Solid> solids = new List<Solid>();
            GeometryElement geom = element.get_Geometry(opt);
            if( geom != null)
            {
                foreach (GeometryObject geom_obj in geom)
                {              
                    // Top-level objects that are neither instances nor solids, such as meshes or
                    // curves, are skipped.
                    GeometryInstance gi = geom_obj as GeometryInstance;
                    if( gi == null)
                    {
                        Solid solid = geom_obj as Solid;
                        if (solid != null)
                        {
                            solids.Add(solid);
                        }
                    }
                    else
                    {
                        // GetInstanceGeometry returns the instance's contents already placed. Only
                        // solids directly inside are taken; instances nested further down and
                        // meshes are not opened.
                        GeometryElement geom_inst = gi.GetInstanceGeometry();
                        if (! (geom_inst == null))
                        {
                            foreach (GeometryObject geom_inst_obj in geom_inst)
                            {
                                Solid solid = geom_inst_obj as Solid;
                                if (!(solid == null))
                                {
                                    solids.Add(solid);
                                }
                            }
                        }
                    }        
                }
            }

            // A solid for which GetSolidBounds returns false adds nothing and does not set bFirst.
            foreach (Solid solid in solids)
            {
                double _XMin, _XMax, _YMin, _YMax, _ZMin, _ZMax;
                if (GetSolidBounds(   solid
                                    , out _XMin
                                    , out _XMax
                                    , out _YMin
                                    , out _YMax
                                    , out _ZMin
                                    , out _ZMax
                                    , transform))
                {
                    // The first solid that yields bounds seeds the box and later ones only widen
                    // it. For example, solid A spanning X 0..2 and solid B spanning X 1..5 give
                    // XMin 0 and XMax 5.
                    if (!bFirst)
                    {
                        XMin = _XMin;
                        XMax = _XMax;
                        YMin = _YMin;
                        YMax = _YMax;
                        ZMin = _ZMin;
                        ZMax = _ZMax;

                        bFirst = true;
                    }
                    else
                    {
                        XMin = Math.Min(XMin, _XMin);
                        XMax = Math.Max(XMax, _XMax);

                        YMin = Math.Min(YMin, _YMin);
                        YMax = Math.Max(YMax, _YMax);

                        ZMin = Math.Min(ZMin, _ZMin);
                        ZMax = Math.Max(ZMax, _ZMax);
                    }
                }
            }
            // True only when at least one solid produced bounds.
            return bFirst;
        }



        //----------------------------------------------------------------------

        public static void GetGeometryInstanceTriangleMeshes(GeometryInstance gi, Transform transform, ref List<TalrinixUtils.kTriangleMeshInfo> _InfoList, bool _bOriginalGeometry)
        {
            // Appends one kTriangleMeshInfo for every non-empty solid or mesh under the instance,
            // recursing into nested instances. The list is passed by ref, so results accumulate
            // into the caller's list. A null instance adds nothing.
            if (gi == null)
            {
                return;
            }
            GeometryElement geom_elem = null;

            // With _bOriginalGeometry set, the symbol geometry is placed by the instance transform
            // composed with the given transform. Otherwise the instance geometry is placed by the
            // given transform alone. Any exception is swallowed, leaving geom_elem null so the
            // instance is skipped without error.
            try
            {
                if (_bOriginalGeometry)
                {
                    geom_elem = gi.GetSymbolGeometry(gi.Transform.Multiply(transform));
                }
                else
                {
                    geom_elem = gi.GetInstanceGeometry(transform);
                }
            }
            catch
            {
            }

            if (geom_elem == null)
            {
                return;
            }
            foreach (GeometryObject obj in geom_elem)
            {     
                // An object matches at most one of the Solid, Mesh and GeometryInstance casts, so
                // each object yields at most one action.
                Solid solideHelper = obj as Solid;
                if (solideHelper != null)
                {
                    // Solids with no faces are skipped. Each entry sets exactly one of solid or
                    // mesh and leaves the other null, and GetElementTriangleMeshes relies on that
                    // to choose a converter.
                    if (solideHelper.Faces.Size > 0)
                    {
                        TalrinixUtils.kTriangleMeshInfo mi;
                        mi.mesh = null;
                        mi.solid = solideHelper;
                        _InfoList.Add(mi);
                    }
                }
                Mesh meshHelper = obj as Mesh;
                if (meshHelper != null)
                {
                    // Meshes with zero triangles are skipped in the same way as empty solids.
                    if (meshHelper.NumTriangles > 0)
                    {
                        TalrinixUtils.kTriangleMeshInfo mi;
                        mi.mesh = meshHelper;
                        mi.solid = null;
                        _InfoList.Add(mi);
                    }
                }
                GeometryInstance giHelper = obj as GeometryInstance;
                if (giHelper != null)
                {
                    // A nested instance comes back already placed by this instance's transform.
                    GetGeometryInstanceTriangleMeshes(giHelper, Transform.Identity, ref _InfoList, _bOriginalGeometry);
                }
            }
        }

        //----------------------------------------------------------------------

        public static bool GetElementTriangleMeshes(Element element
                                            , Options opt
                                            , double _TessellateDetail
                                            , Transform transform
                                            , bool _ForceWorldSpace
                                            , bool _SplitVolumes
                                            , bool _bOriginalGeometry
                                            , ref List<TalrinixUtils.TriangleMesh> ElementMeshes )
        {
            // Collects usable geometry into meshInfos, then converts each entry into TriangleMesh
            // items appended to ElementMeshes. Returns false when the element has no geometry or
            // nothing usable is found. The transform is not applied while collecting; it is handed
            // to the converters at the end.
            GeometryElement geom_elem = element.get_Geometry(opt);
            if( geom_elem == null)
            {
                return false;
            }
            List<TalrinixUtils.kTriangleMeshInfo> meshInfos = new List<TalrinixUtils.kTriangleMeshInfo>();
            foreach (GeometryObject obj in geom_elem)
            {
                GeometryInstance gi = obj as GeometryInstance;
                if (gi != null)
                {
                    // Top-level instances are expanded with the identity transform. The continue
                    // keeps an instance from also being tested as a solid or mesh.
                    GetGeometryInstanceTriangleMeshes(gi, Transform.Identity, ref meshInfos, _bOriginalGeometry);
                    continue;
                }

                Solid solideHelper = obj as Solid;
                if (solideHelper != null)
                {
                    if (solideHelper.Faces.Size > 0)
                    {
                        TalrinixUtils.kTriangleMeshInfo mi;
                        mi.mesh = null;
                        mi.solid = solideHelper;
                        meshInfos.Add(mi);
                    }
                }
                Mesh meshHelper = obj as Mesh;
                if (meshHelper != null)
                {
                    if (meshHelper.NumTriangles > 0)
                    {
                        TalrinixUtils.kTriangleMeshInfo mi;
                        mi.mesh = meshHelper;
                        mi.solid = null;
                        meshInfos.Add(mi);
                    }
                }
            }
            // Fallback for rebar couplers whose own geometry produced nothing. The coupler's
            // FamilySymbol geometry is placed once per coupler position, so a quantity of 3
            // transforms the type geometry three times. Every face-bearing solid from each copy is
            // added, while meshes in the type geometry are ignored.
            if( meshInfos.Count == 0)
            {
                RebarCoupler coupler = element as RebarCoupler;
                if (coupler != null)
                {
                    ElementId id = coupler.GetTypeId();
                    if (element.Document != null)
                    {
                        FamilySymbol sym = element.Document.GetElement(id) as FamilySymbol;
                        if (sym != null)
                        {
                            GeometryElement geom_elemType = sym.get_Geometry(opt);
                            if (geom_elemType != null)
                            {
                                for( int i=0; i < coupler.GetCouplerQuantity(); i++)
                                {
                                    // GetTransformed gives a copy of the type geometry moved to
                                    // position i, leaving geom_elemType itself unchanged for the
                                    // next iteration.
                                    GeometryElement sol = geom_elemType.GetTransformed(coupler.GetCouplerPositionTransform(i));
                                    if (sol != null)
                                    {
                                        foreach (GeometryObject obj in sol)
                                        {
                                            Solid solideHelper = obj as Solid;
                                            if (solideHelper != null)
                                            {
                                                if (solideHelper.Faces.Size > 0)
                                                {
                                                    TalrinixUtils.kTriangleMeshInfo mi;
                                                    mi.mesh = null;
                                                    mi.solid = solideHelper;
                                                    meshInfos.Add(mi);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Still empty after the fallback: false is returned and ElementMeshes is left as it
            // was.
            if( meshInfos.Count == 0)
            {
                return false;
            }
            // Solid entries go to GetSolidTriangleMesh, which also receives _SplitVolumes; mesh
            // entries go to GetMeshTriangleMesh. Both receive the tessellation detail and the
            // final transform.
            foreach (TalrinixUtils.kTriangleMeshInfo obj in meshInfos)
            {
                if (obj.solid != null)
                {
                    GetSolidTriangleMesh(element.Document, obj.solid, ref ElementMeshes, _TessellateDetail, transform, _SplitVolumes);
                    continue;
                }
                if (obj.mesh != null)
                {
                    GetMeshTriangleMesh(element.Document, obj.mesh, ref ElementMeshes, _TessellateDetail, transform);
                }
            }
            // Returns true even if the converters appended nothing, which is why the outer export
            // overload checks ElementMeshes.Count separately.
            return true;
        }

        //----------------------------------------------------------------------

        public static void GetElementName(Element element, out string FamilyName, out string InstanceName)
        {
            // Fills a family (type) label and an instance label by testing element kinds in a
            // fixed order, stopping at the first kind that applies. Both outputs start as empty
            // strings and are never left null by this method.
            FamilyName = "";
            InstanceName = "";

            FamilyInstance fi = element as FamilyInstance;
            if (fi != null)
            {
                if (fi.Symbol != null)
                {
                    // Joining rule: both names non-empty and different give "Family: Type", so
                    // "Desk" and "1200 x 600" give "Desk: 1200 x 600". Equal names give the family
                    // name alone, and when only one is non-empty that one is used.
                    if (fi.Symbol.FamilyName.Length > 0 && fi.Symbol.Name.Length > 0 )
                    {
                        if( !fi.Symbol.Name.Equals(fi.Symbol.FamilyName))
                        {
                            FamilyName = fi.Symbol.FamilyName + ": " + fi.Symbol.Name;
                        }
                        else
                        {
                            FamilyName = fi.Symbol.FamilyName;
                        }
                    }
                    else if (fi.Symbol.FamilyName.Length > 0 && fi.Symbol.Name.Length == 0)
                    {
                        FamilyName = fi.Symbol.FamilyName; 
                    }
                    else if (fi.Symbol.FamilyName.Length == 0 && fi.Symbol.Name.Length > 0)
                    {
                        FamilyName = fi.Symbol.Name;
                    }
                    // When both symbol names are empty, the element name becomes the family label.
                    // The instance label falls back to the family label, and any family instance
                    // with a symbol returns here.
                    if (FamilyName.Length == 0 && element.Name.Length > 0)
                    {
                        FamilyName = element.Name;
                    }

                    InstanceName = element.Name;
                    if (InstanceName.Length == 0  && FamilyName.Length > 0)
                    {
                        InstanceName = FamilyName;
                    }
                    return;
                }
            }

            // Wall foundations look up their type by type id in the owning document and use the
            // same joining rule. Their instance label falls back to the category name rather than
            // the family label. If the type cannot be found, the later checks run.
            if( FamilyName.Length == 0)
            {
                WallFoundation wf = element as WallFoundation;
                if (wf != null)
                {
                    if (element.Document != null)
                    {
                        WallFoundationType wt = element.Document.GetElement(wf.GetTypeId()) as WallFoundationType;
                        if (wt != null)
                        {
                            FamilyName = wt.FamilyName;
                            if (wt.Name != null)
                            {
                                if (wt.Name.Length > 0 && !wt.Name.Equals(FamilyName))
                                {
                                    FamilyName = FamilyName + ": " + wt.Name;
                                }
                            }

                            InstanceName = element.Name;
                            if (InstanceName.Length == 0)
                            {
                                InstanceName = element.Category.Name;
                            }
                            return;
                        }
                    }
                }
            }
            // Floors read their type straight from FloorType with the same joining rule and
            // category-name fallback.
            if (FamilyName.Length == 0)
            {
                Floor floor = element as Floor;
                if (floor != null)
                {
                    FamilyName = floor.FloorType.FamilyName;
                    if (floor.FloorType.Name != null)
                    {
                        if (floor.FloorType.Name.Length > 0 && !floor.FloorType.Name.Equals(FamilyName))
                        {
                            FamilyName = FamilyName + ": " + floor.FloorType.Name;
                        }
                    }

                    InstanceName = element.Name;
                    if (InstanceName.Length == 0)
                    {
                        InstanceName = element.Category.Name;
                    }
                    return;
                }
            }
            // Walls follow the same pattern as floors, using WallType.
            if (FamilyName.Length == 0)
            {
                Wall wall = element as Wall;
                if (wall != null)
                {
                    FamilyName = wall.WallType.FamilyName;
                    if (wall.WallType.Name != null)
                    {
                        if (wall.WallType.Name.Length > 0 && !wall.WallType.Name.Equals(FamilyName))
                        {
                            FamilyName = FamilyName + ": " + wall.WallType.Name;
                        }
                    }

                    InstanceName = element.Name;
                    if (InstanceName.Length == 0)
                    {
                        InstanceName = element.Category.Name;
                    }
                    return;
                }
            }

            // Fabric sheets get the fixed prefix "Fabric Sheet: " plus the sheet name. A sheet
            // with an empty name falls through to the default at the end.
            if( FamilyName.Length == 0)
            {
                FabricSheet sheet = element as FabricSheet;
                if(sheet != null)
                {
                    if (sheet.Name.Length > 0)
                    {
                        FamilyName = "Fabric Sheet: " + sheet.Name;
                        InstanceName = element.Name;
                        if (InstanceName.Length == 0)
                        {
                            InstanceName = element.Category.Name;
                        }
                        return;
                    }
                }
            }




            // Imported CAD instances use their category name, or the path of their external file
            // reference when that name is empty. The instance label is the same string.
            if (FamilyName.Length == 0)
            {
                ImportInstance imp = element as ImportInstance;
                if (imp != null)
                {
                    FamilyName = imp.Category.Name;
                    if( FamilyName.Length == 0)
                    {
                        FamilyName = imp.GetExternalFileReference().GetPath().ToString();
                    }
                    InstanceName = FamilyName;
                    return;
                }
            }
            // Default for every other element and for any branch above that did not return: both
            // labels become the element name.
            InstanceName = element.Name;
            FamilyName = InstanceName;
        }



        public static bool ExportElementTriangleMeshes(ref TalrinixUtils.FILTEREDELEMENT FE, Options opt, ref List<TalrinixUtils.TriangleMesh> ElementMeshes, ref Dictionary<Int64, uint> RevitToTalrinixLevelMap, ref AppSettings settings, double _TessellateDetail, ref Dictionary<string, uint> RevitToTalrinixMaterialMap, TalrinixLibInterface.eComponentType _ObjectClass, uint WorksetUniqueId, uint DocumentUniqueId, List<uint> SystemUniqueIdList, ref Dictionary<string, uint> RevitToTalrinixParameterMap, ref Dictionary<string, uint> RevitToTalrinixFamilyMap, bool _ForceWorldSpace, bool _SplitVolumes, uint CADFileId, string uniqueId)
        {
            // Writes one general object from meshes that are already built. Materials, names,
            // comment, mark, levels, transform and parameters are all gathered before
            // VLIBBeginGeneral. After that come the property calls, the mesh exports and finally
            // VLIBEndGeneral. Those calls take no object id, so they must stay inside that
            // Begin/End pair.
            Element element = FE.Element;
            if (element == null)
            {
                return false;
            }

            {
                uint coreMaterialId, surfaceMaterialId;
                GetTalrinixMaterialIdFromRevitElement(element, ref RevitToTalrinixMaterialMap, out coreMaterialId, out surfaceMaterialId);

                // A single element material is kept only when every mesh has the same color as the
                // first one. Colors red, red, blue stop at index 2 and clear both ids, so no
                // material is set. With one mesh, or a core id of 0, no check runs and a surface
                // id is kept as found.
                if( coreMaterialId > 0 && ElementMeshes.Count > 1)
                {
                    for (int i = 1; i < ElementMeshes.Count; i++)
                    {
                        TalrinixUtils.VECTOR4D c = ElementMeshes[i].GetColor();
                        if (!c.Equals(ElementMeshes[0].GetColor()))
                        {
                            coreMaterialId = 0;
                            surfaceMaterialId = 0;
                            break;
                        }
                    }
                }




                string InstanceName, FamilyName;
                GetElementName(element, out FamilyName, out InstanceName);
                string comments = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                string mark = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_MARK);

                // A missing level gives id 0. The TopLevel value goes to topLevelId and the
                // BotLevel value to botLevelId, and VLIBSetLevels receives the bottom one first.
                uint topLevelId = FE.TopLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
                uint botLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;

                bool bMirrored, bIsWinding;
                // The element transform supplies the basis vectors, origin and mirror/winding
                // flags passed to VLIBBeginGeneral.
                Transform trans = TalrinixUtils.GetElementTransform(element, out bMirrored, out bIsWinding);

                TalrinixUtils.VECTOR3D vX = ConvertVector(trans.BasisX);
                TalrinixUtils.VECTOR3D vY = ConvertVector(trans.BasisY);
                TalrinixUtils.VECTOR3D vZ = ConvertVector(trans.BasisZ);
                TalrinixUtils.VECTOR3D vO = ConvertVector(trans.Origin);

                // Scale stays 1.0 if reading trans.Scale throws.
                double scale = 1.0;
                try
                {
                    scale = trans.Scale;
                }
                catch
                {
                }

                // Parameter ids and Parameter objects are kept in two parallel lists at matching
                // indices. They are consumed pairwise by AddInstanceParameter once the object is
                // open.
                List< uint > IParamIdList = new List<uint>();
                List<Parameter> IParamList = new List<Parameter>();
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(element, ref IParamIdList, ref IParamList, ref RevitToTalrinixParameterMap);
                }

                // VLIBBeginGeneral opens the object and returns its id, which is stored in FE at
                // once; FE is passed by ref, so the caller sees it.
                uint objectId = TalrinixLibInterface.VLIBBeginGeneral(  vX
                                                                     , vY
                                                                     , vZ
                                                                     , vO
                                                                     , scale
                                                                     , bMirrored
                                                                     , bIsWinding
                                                                     , InstanceName
                                                                     , FamilyName
                                                                     , comments
                                                                     , mark
                                                                     ,""
                                                                     , (byte)(_ObjectClass)
                                                                     , WorksetUniqueId
                                                                     , DocumentUniqueId
                                                                     , SystemUniqueIdList.Count
                                                                     , SystemUniqueIdList.ToArray());
                TalrinixLibInterface.VLIBSetScene( FE.TalrinixSceneId);
                FE.TalrinixObjectId = objectId;

                // The container and both materials are set only for non-zero ids, because 0 is the
                // value used here for none.
                if (CADFileId > 0)
                {
                    TalrinixLibInterface.VLIBSetComponentContainer(CADFileId);
                }

                if (coreMaterialId > 0)
                {
                    TalrinixLibInterface.VLIBSetCoreMaterial(coreMaterialId);
                }
                if (surfaceMaterialId > 0)
                {
                    TalrinixLibInterface.VLIBSetSurfaceMaterial(surfaceMaterialId);
                }

                TalrinixLibInterface.VLIBSetLevels(botLevelId, topLevelId);              

                for (int i = 0; i < IParamIdList.Count; i++)
                {
                    AddInstanceParameter(element.Document, IParamIdList[i], IParamList[i]);
                }

                // Unique id priority: an explicit uniqueId, then the element's UniqueId, then one
                // generated from the component class and InstanceName.
                if (uniqueId != null && uniqueId.Length > 0)
                {
                    TalrinixLibInterface.VLIBSetUniqueId(uniqueId, false);
                }
                else
                {
                    TalrinixLibInterface.VLIBSetUniqueId(element.UniqueId != null && element.UniqueId.Length > 0 ? element.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, InstanceName).AsTalrinixUniqueIdString(), false);
                }

                // The Revit element id is written through its IntegerValue form.
                TalrinixLibInterface.VLIBSetRevitId(element.Id.IntegerValue);

               // Family data is exported while the object is still open.
               ExportElementFamily(element, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);

                // Each mesh writes itself into the open object, so this loop has to run before
                // VLIBEndGeneral.
                for (int i = 0; i < ElementMeshes.Count; i++)
                {
                    ElementMeshes[i].Export();
                }
                TalrinixLibInterface.VLIBEndGeneral();

                FE.TalrinixObjectId = objectId;
            }
            // Returns true once the element is non-null; the results of the library calls are not
            // inspected.
            return true;
        }



        //------------------------------------------------------------------------

        public static bool ExportElementTriangleMeshes(ref TalrinixUtils.FILTEREDELEMENT FE
                                                        , Options opt
                                                        , ref Dictionary<Int64, uint> RevitToTalrinixLevelMap
                                                        , ref AppSettings settings
                                                        , double _TessellateDetail
                                                        , ref Dictionary<string, uint> RevitToTalrinixMaterialMap
                                                        , TalrinixLibInterface.eComponentType _ObjectClass
                                                        , uint WorksetUniqueId
                                                        , Transform transform      
                                                        , uint DocumentUniqueId
                                                        , List< uint > SystemUniqueIdList
                                                        , ref Dictionary<string, uint> RevitToTalrinixParameterMap
                                                        , ref Dictionary<string, uint> RevitToTalrinixFamilyMap
                                                        , bool _ForceWorldSpace = false
                                                        , bool _SplitVolumes = true,
                                                        uint CADFileId = 0,
                                                        string uniqueId = "")
        {
            // Tessellates the element, with settings.originalGeometry choosing symbol or instance
            // geometry, then hands the meshes to the other overload. Nothing is written to the
            // library when it returns false.
            List<TalrinixUtils.TriangleMesh> ElementMeshes = new List<TalrinixUtils.TriangleMesh>();
            if( !GetElementTriangleMeshes(FE.Element
                            , opt
                            , _TessellateDetail
                            , transform
                            , _ForceWorldSpace
                            , _SplitVolumes
                            , settings.originalGeometry
                            , ref ElementMeshes))
            {
                return false;
            }

            // A successful gather can still add no meshes, because the converters may emit none;
            // that case also stops here.
            if (ElementMeshes.Count == 0)
            {
                return false;
            }

            // Delegates with the same maps and ids; ElementMeshes is passed by ref to match that
            // overload's signature.
            return ExportElementTriangleMeshes( ref FE
                                        , opt
                                        , ref ElementMeshes
                                        , ref RevitToTalrinixLevelMap
                                        , ref settings
                                        , _TessellateDetail
                                        , ref RevitToTalrinixMaterialMap
                                        , _ObjectClass
                                        , WorksetUniqueId
                                        , DocumentUniqueId
                                        , SystemUniqueIdList
                                        , ref RevitToTalrinixParameterMap
                                        , ref RevitToTalrinixFamilyMap
                                        , _ForceWorldSpace
                                        , _SplitVolumes
                                        , CADFileId
                                        ,uniqueId);
        }

        //------------------------------------------------------------------------

        public static bool ExportLineDrawing(ref TalrinixUtils.FILTEREDELEMENT FE
                                                        , Options opt
                                                        , ref Dictionary<Int64, uint> RevitToTalrinixLevelMap
                                                        , ref AppSettings settings
                                                        , double _TessellateDetail
                                                        , ref Dictionary<string, uint> RevitToTalrinixMaterialMap
                                                        , TalrinixLibInterface.eComponentType _ObjectClass
                                                        , uint WorksetUniqueId
                                                        , Transform transform
                                                        , uint DocumentUniqueId
                                                        , List<uint> SystemUniqueIdList
                                                        , ref Dictionary<string, uint> RevitToTalrinixParameterMap
                                                        , ref Dictionary<string, uint> RevitToTalrinixFamilyMap
                                                        , bool _ForceWorldSpace
                                                        , bool _SplitVolumes,
                                                        uint CADFileId)
        {
            // Any exception while gathering or writing returns false. In that case
            // FE.TalrinixObjectId is not assigned by this method.
            bool objectOpen = false;
            try
            {
                // Collects straight segments and curved primitives for the element, then writes
                // them as one line-drawing object with names, levels, scene, workset, type,
                // document, systems and parameters.
                Element element = FE.Element;
                if (element == null)
                {
                    return false;
                }
                Document doc = element.Document;
                if (doc == null)
                {
                    return false;
                }
                List<TalrinixUtils.COLOREDLINE> lines = new List<TalrinixUtils.COLOREDLINE>();
                List<TalrinixUtils.PRIMITIVE3D> prims = new List<TalrinixUtils.PRIMITIVE3D>();

                // Groups are read through GetGroupModelLinePrimitives and all other elements
                // through GetCADPrimitives. Both fill the same two lists using the given
                // transform.
                Group group = element as Group;
                if( group != null)
                {
                    GetGroupModelLinePrimitives(doc, opt, group, ref lines, ref prims, transform);
                }
                else
                {
                    GetCADPrimitives(doc, opt, element, ref lines, ref prims, transform);
                }

                
                // With nothing to draw, false is returned before any library object is opened, so
                // no empty drawing is created.
                if( lines.Count == 0 && prims.Count == 0)
                {
                    return false;
                }




                string mark = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_MARK);
                string comments = TalrinixUtils.GetParameterString(element, BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

                uint topLevelId = FE.TopLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.TopLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
                uint botLevelId = FE.BotLevel != null ? TalrinixUtils.GetElementTalrinixLevelId(FE.BotLevel.Id, FE.DocumentIndex, ref RevitToTalrinixLevelMap) : 0;
                
                string InstanceName, FamilyName;
                GetElementName(element, out FamilyName, out InstanceName);


                // Same parallel id and parameter lists as in the mesh export, paired by index in
                // AddInstanceParameter.
                List<uint> IParamIdList = new List<uint>();
                List<Parameter> IParamList = new List<Parameter>();
                if (settings.exportInstanceParameters)
                {
                    ExportElementInstanceParameters(element, ref IParamIdList, ref IParamList, ref RevitToTalrinixParameterMap);
                }

                // objectOpen is set right after the Begin call, so the catch block issues the
                // matching VLIBEndLineDrawing for any exception thrown from here on.
                uint objectId = TalrinixLibInterface.VLIBBeginGeneralLineDrawing();
                objectOpen = true;

                TalrinixLibInterface.VLIBSetLevels( botLevelId, topLevelId);
                // VLIBSetName receives FamilyName, an empty second argument, the mark and the
                // comments.
                TalrinixLibInterface.VLIBSetName(FamilyName, "", mark, comments);
                TalrinixLibInterface.VLIBSetScene(FE.TalrinixSceneId);
                TalrinixLibInterface.VLIBSetWorkset(WorksetUniqueId);
                TalrinixLibInterface.VLIBSetComponentType(_ObjectClass);
                TalrinixLibInterface.VLIBSetDocument(DocumentUniqueId);

                // The systems list is passed as a count plus an array copy.
                TalrinixLibInterface.VLIBSetSystems(SystemUniqueIdList.Count, SystemUniqueIdList.ToArray());

                for (int i = 0; i < IParamIdList.Count; i++)
                {
                    AddInstanceParameter(element.Document, IParamIdList[i], IParamList[i]);
                }

                {
                    TalrinixLibInterface.VLIBSetRevitId(element.Id.IntegerValue);
                    // When the element has no UniqueId, the generated id is built from the
                    // component class and FamilyName. No caller-supplied id is accepted here,
                    // unlike the mesh export.
                    TalrinixLibInterface.VLIBSetUniqueId(element.UniqueId != null && element.UniqueId.Length > 0 ? element.UniqueId : TalrinixLibInterface.VLIBCreateNamedComponentUniqueId(_ObjectClass, FamilyName).AsTalrinixUniqueIdString(), false);

                    ExportElementFamily(element, settings.exportFamilyParameters, ref RevitToTalrinixParameterMap, ref RevitToTalrinixFamilyMap);


                    // Straight segments are written first, then the primitives in list order.
                    foreach (TalrinixUtils.COLOREDLINE L in lines)
                    {
                        TalrinixLibInterface.VLIBAddLineDrawingSegment(L.Pt0, L.Pt1, L.Color);
                    }
                    foreach (TalrinixUtils.PRIMITIVE3D P in prims)
                    {
                        // Each primitive is matched against the types in a fixed order and written
                        // by the first match. A primitive of any other type is skipped silently.
                        TalrinixUtils.kArc3D arc = P as TalrinixUtils.kArc3D;
                        if( arc != null)
                        {
                            TalrinixLibInterface.VLIBAddLineDrawingArc(arc.Center, arc.Radius, arc.XAxis, arc.YAxis, arc.StartAngle, arc.EndAngle, arc.Color);
                        }
                        else
                        {
                            TalrinixUtils.CIRCLE3D circle = P as TalrinixUtils.CIRCLE3D;
                            if (circle != null)
                            {
                                TalrinixLibInterface.VLIBAddLineDrawingCircle(circle.Center, circle.Radius, circle.Normal, circle.Color);
                            }
                            else
                            {
                                TalrinixUtils.ELLIPTICALARC3D ellarc = P as TalrinixUtils.ELLIPTICALARC3D;
                                if (ellarc != null)
                                {
                                    TalrinixLibInterface.VLIBAddLineDrawingEllipseArc(ellarc.Center, ellarc.RadiusX, ellarc.RadiusY, ellarc.XAxis, ellarc.YAxis, ellarc.StartAngle, ellarc.EndAngle, ellarc.Color);
                                }
                                else
                                {
                                    TalrinixUtils.kEllipse3D ell = P as TalrinixUtils.kEllipse3D;
                                    if( ell != null)
                                    {
                                        TalrinixLibInterface.VLIBAddLineDrawingEllipse(ell.Center, ell.RadiusX, ell.RadiusY, ell.NormalX, ell.NormalY, ell.Color);
                                    }
                                    else
                                    {
                                        TalrinixUtils.NURBSPLINE3D nurbs = P as TalrinixUtils.NURBSPLINE3D;
                                        if( nurbs != null)
                                        {
                                            // NURBS curves pass the control-point count with the
                                            // point and weight arrays, then the degree, the closed
                                            // and cyclic flags, and the unique knots as a count
                                            // plus an array.
                                            TalrinixLibInterface.VLIBAddLineDrawingNURBSCurve(nurbs.ControlPoints.Count, nurbs.ControlPoints.ToArray(), nurbs.Weights.ToArray(), nurbs.Degree, nurbs.Closed, nurbs.Cyclic, nurbs.UniqueKnots.Count, nurbs.UniqueKnots.ToArray(), nurbs.Color);
                                        }
                                        else
                                        {
                                            TalrinixUtils.HERMITESPLINE3D hermite = P as TalrinixUtils.HERMITESPLINE3D;
                                            if( hermite != null)
                                            {
                                                // Hermite splines pass the position count with the
                                                // position and tangent arrays.
                                                TalrinixLibInterface.VLIBAddLineDrawingHermiteSpline(hermite.Positions.Count, hermite.Positions.ToArray(), hermite.Tangents.ToArray(), hermite.Color);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }                                 
                }
                TalrinixLibInterface.VLIBEndLineDrawing();
                // The object id is recorded only after VLIBEndLineDrawing returns without
                // throwing.
                FE.TalrinixObjectId = objectId;
            }
            catch 
            {
                if (objectOpen)
                {
                    TalrinixLibInterface.VLIBEndLineDrawing();
                }
                return false;
            }
            // Reached only when every step above completed without an exception.
            return true;
        }


        /// <summary>
        /// Returns the end points of a family instance's straight location curve, moved by the
        /// transform. Instances placed by a point, or along a non-line curve, return false and
        /// leave Pt0 and Pt1 unchanged. CreateTransformed is skipped for the identity transform.
        /// </summary>
        public static bool ConvertToLine(FamilyInstance fi, ref TalrinixUtils.VECTOR3D Pt0, ref TalrinixUtils.VECTOR3D Pt1, Transform transform)
        {
            LocationCurve locationCurve = fi.Location as LocationCurve;
            if (locationCurve == null)
            {
                return false;
            }

            Curve curve = null;

            if( !transform.IsIdentity)
            {
                curve = locationCurve.Curve.CreateTransformed(transform);
            }
            else
            {
                curve = locationCurve.Curve;
            }

            Line line = curve as Line;
            if (line == null)
            {
                return false;
            }
            Pt0 = ConvertVector(line.GetEndPoint(0));
            Pt1 = ConvertVector(line.GetEndPoint(1));
            return true;
        }

        /// <summary>
        /// Returns a point-placed family instance's location through transform.OfPoint, which is
        /// applied even for identity. Returns false and leaves Pt unchanged when the location is
        /// not a point.
        /// </summary>
        public static bool ConvertToPoint(FamilyInstance fi, ref TalrinixUtils.VECTOR3D Pt, Transform transform)
        {
            LocationPoint lp = fi.Location as LocationPoint;
            if (lp == null)
            {
                return false;
            }
            XYZ p = transform.OfPoint( lp.Point);
            Pt = new TalrinixUtils.VECTOR3D(p.X, p.Y, p.Z);
            return true;
        }

        /// <summary>
        /// Scales each coordinate of the curve's first end point by UnitScale. An end point of (1,
        /// 2, 3) with UnitScale 2 gives (2, 4, 6).
        /// </summary>
        public static TalrinixUtils.VECTOR3D GetCurveStartPoint(Curve lc, double UnitScale)
        {
           return new TalrinixUtils.VECTOR3D(lc.GetEndPoint(0).X * UnitScale, lc.GetEndPoint(0).Y * UnitScale, lc.GetEndPoint(0).Z * UnitScale);
        }
        /// <summary>
        /// Same as GetCurveStartPoint, but for end point 1 of the curve.
        /// </summary>
        public static TalrinixUtils.VECTOR3D GetCurveEndPoint(Curve lc, double UnitScale)
        {
            return new TalrinixUtils.VECTOR3D(lc.GetEndPoint(1).X * UnitScale, lc.GetEndPoint(1).Y * UnitScale, lc.GetEndPoint(1).Z * UnitScale);
        }

        /// <summary>
        /// Copies the three components as they are, with no unit scaling, so callers needing other
        /// units scale before or after.
        /// </summary>
        public static TalrinixUtils.VECTOR3D ConvertVector( XYZ v)
        {
            return new TalrinixUtils.VECTOR3D(v.X, v.Y, v.Z);
        }               
    }
}
