// Stand-in for Revit's API, written for this project (not Autodesk code): the enumerations of
// Autodesk.Revit.DB. BuiltInCategory values are Revit's (the code compares raw category ids);
// BuiltInParameter values are distinct stand-in numbers apart from the two raw ids the code casts.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011, OST_Floors = -2000032, OST_Roofs = -2000035,
        OST_Ceilings = -2000038, OST_SketchLines = -2000045, OST_Lines = -2000051, OST_IOSModelGroups = -2000095,
        OST_GenericModel = -2000151, OST_CurtainWallPanels = -2000170,
        OST_Grids = -2000220, OST_Levels = -2000240,
        OST_Views = -2000279, OST_WallsStructure = -2000581, OST_WallsFinish1 = -2000584,
        OST_WallsFinish2 = -2000585, OST_RoofsStructure = -2000591, OST_RoofsFinish1 = -2000594, OST_RoofsFinish2 = -2000595,
        OST_FloorsStructure = -2000601, OST_FloorsFinish1 = -2000604, OST_FloorsFinish2 = -2000605, OST_CeilingsStructure = -2000611,
        OST_CeilingsFinish1 = -2000614, OST_CeilingsFinish2 = -2000615, OST_Materials = -2000700,
        OST_StructuralFraming = -2001320, OST_StructuralColumns = -2001330,
        OST_RvtLinks = -2001352, OST_PointClouds = -2010001, OST_LoadCases = -2005210, OST_PointLoads = -2005201, OST_LineLoads = -2005202,
        OST_AreaLoads = -2005203, OST_Rebar = -2009000,
    }

    public enum BuiltInParameter
    {
        INVALID = -1,
        RBS_SYSTEM_ABBREVIATION_PARAM = -1140332,
        RBS_DUCT_PIPE_SYSTEM_ABBREVIATION_PARAM = -1150468,
        OMNICLASS_CODE = -1002500,
        ALL_MODEL_DESCRIPTION = -1010001,
        ALL_MODEL_INSTANCE_COMMENTS = -1010002,
        ALL_MODEL_MANUFACTURER = -1010003,
        ALL_MODEL_MARK = -1010004,
        ALL_MODEL_TYPE_MARK = -1010005,
        CURVE_ELEM_LEVEL_PARAM = -1010006,
        ELEM_FAMILY_PARAM = -1010007,
        ELEM_TYPE_PARAM = -1010008,
        FAMILY_BASE_LEVEL_OFFSET_PARAM = -1010009,
        FAMILY_BASE_LEVEL_PARAM = -1010010,
        FAMILY_LEVEL_PARAM = -1010011,
        FAMILY_TOP_LEVEL_OFFSET_PARAM = -1010012,
        FAMILY_TOP_LEVEL_PARAM = -1010013,
        FUNCTION_PARAM = -1010014,
        IFC_EXPORT_ELEMENT_AS = -1010015,
        IFC_EXPORT_PREDEFINEDTYPE = -1010016,
        INSTANCE_REFERENCE_LEVEL_PARAM = -1010017,
        INSULATION_INSET = -1010018,
        LEVEL_PARAM = -1010019,
        LINE_COLOR = -1010020,
        LOAD_IS_REACTION = -1010021,
        MATERIAL_ID_PARAM = -1010022,
        OMNICLASS_DESCRIPTION = -1010023,
        RBS_CURVE_INNER_DIAMETER = -1010024,
        RBS_CURVE_LINER_DIAMETER = -1010025,
        REBAR_ELEM_MATERIAL_PARAM = -1010026,
        STRUCTURAL_ASSET_WOOD_45_COMPRESSION_STRENGTH = -1010027,
        STRUCTURAL_ASSET_WOOD_CONSTRUCTION_TYPE = -1010028,
        STRUCTURAL_ASSET_WOOD_FLEXURAL_TENSION_STRENGTH = -1010029,
        STRUCTURAL_ASSET_WOOD_SHEAR_STRENGTH = -1010030,
        STRUCTURAL_BEND_DIR_ANGLE = -1010031,
        STRUCTURAL_MATERIAL_PARAM = -1010032,
        VIEWER_BOUND_OFFSET_TOP = -1010033,
        VIEWER_EVERYTHING_ONOFF = -1010034,
        VIEWER_INTERNAL_EXTERNAL = -1010035,
        VIEWER_SURFACES_ONOFF = -1010036,
        WALL_ATTR_WIDTH_PARAM = -1010037,
        WALL_BASE_CONSTRAINT = -1010038,
        WALL_BASE_OFFSET = -1010039,
        WALL_HEIGHT_TYPE = -1010040,
        WALL_TOP_OFFSET = -1010041,
        WALL_USER_HEIGHT_PARAM = -1010042,
    }

    public enum BuiltInParameterGroup { INVALID = -1, PG_DATA = -5000100, PG_IDENTITY_DATA = -5000101, PG_CONSTRAINTS = -5000000, PG_GEOMETRY = -5000103, PG_MATERIALS = -5000104, PG_STRUCTURAL = -5000105, PG_TEXT = -5000106, PG_GRAPHICS = -5000107 }
    public enum CategoryType { Invalid = 0, Model = 1, Annotation = 2, Internal = 3, AnalyticalModel = 4 }
    /// <summary>
    /// Revit's StorageType also has None (0), which parameters holding no value report; this stub
    /// has no such member, so none of these values stands for that case.
    /// </summary>
    public enum StorageType { Integer = 1, Double = 2, String = 3, ElementId = 4 }
    public enum ParameterType { Invalid = 0, Text = 1, Integer = 2, Number = 3, Length = 4, Material = 9, YesNo = 10, Image = 12 }
    public enum DisplayStyle { HLR = 2, Shading = 3, Rendering = 6, Raytrace = 9 }
    public enum ViewDetailLevel { Coarse = 1, Medium = 2, Fine = 3 }
    /// <summary>
    /// Revit's ViewType has more members than this stub, such as CeilingPlan (2) and Elevation (3);
    /// only the kinds listed here exist.
    /// </summary>
    public enum ViewType
    {
        Undefined = 0, FloorPlan = 1, ThreeD = 4, Schedule = 5, DrawingSheet = 6, ProjectBrowser = 7,
        Report = 8, DraftingView = 10, Legend = 11, SystemBrowser = 12, CostReport = 13, LoadsReport = 14, PresureLossReport = 15,
        PanelSchedule = 16, ColumnSchedule = 17, Rendering = 19, Section = 117, Detail = 118, Internal = 214,
    }
    public enum ViewFamily { ThreeDimensional = 101, FloorPlan = 109 }
    public enum ViewDuplicateOption { Duplicate = 0 }
    public enum TemporaryViewMode { TemporaryHideIsolate = 1 }
    public enum TransactionStatus { Uninitialized = 0, Started = 1, RolledBack = 2, Committed = 3 }
    public enum WallKind { Basic = 0, Curtain = 1, Stacked = 2 }
    public enum WorksetKind { UserWorkset = 3 }
    public enum MaterialFunctionAssignment { Structure = 1, Finish1 = 4, Finish2 = 5 }
    public enum ShellLayerType { Exterior = 0, Interior = 1 }
    public enum PlanViewPlane { TopClipPlane = 0, CutPlane = 1, BottomClipPlane = 2 }
    public enum HorizontalTextAlignment { Left = 0, Center = 1 }
    public enum VerticalTextAlignment { Top = 0, Middle = 1 }
    public enum SelectionFilterAction { Ignore = 0 }
    public enum SpatialElementBoundaryLocation { Center = 1 }
    public enum StructuralAssetClass { Metal = 3, Concrete = 4, Wood = 5, Liquid = 6, Gas = 7, Plastic = 8 }
    public enum StructuralBehavior { Isotropic = 0, Orthotropic = 1 }
    public enum ThermalMaterialType { Liquid = 2, Gas = 3 }
    public enum TessellatedShapeBuilderTarget { AnyGeometry = 0, Solid = 1, Mesh = 2 }
    public enum TessellatedShapeBuilderFallback { Mesh = 1 }
    public enum TessellatedShapeBuilderOutcome { Nothing = 0, Mesh = 1, Solid = 2, SolidOrMesh = 3 }
}
