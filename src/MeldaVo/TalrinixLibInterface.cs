/*
 * Declares managed bindings to one native library: export-side calls that set up scenes, levels,
 * documents, worksets, systems, parameters, geometry, loads, views, materials and saved settings,
 * and import-side calls that read back components, families and operations with their issues. The
 * static class holds no managed state beyond the library name, so every session, current-object or
 * import state lives behind the native calls. Create and Begin calls hand back UInt32 handles that
 * later Set and Create calls take as arguments, while some identities come back as kUniqueId
 * structs by value. Enums cross the boundary as their raw underlying integers, so the position of
 * each member fixes the number that native code sees.
 */
using System;
using System.Runtime.InteropServices;

//----------------------------------------------------------------------------

namespace MeldaVo
{

/// <summary>
/// The native library functions
/// </summary>
public static class TalrinixLibInterface
{
	/// <summary>
	/// The runtime resolves this name through its normal native-library search on the first call to
	/// any method here, not when the class loads. If the file is not found, that first call throws
	/// DllNotFoundException. An export whose name is absent throws EntryPointNotFoundException on
	/// its own first call. Every import below uses this one constant.
	/// </summary>
	const string TALRINIX_LIB_NAME = "TalrinixLib.dll";

	/// <summary>
	/// The four ref ints are passed as pointers for the native side to write into. C# requires each
	/// variable to be assigned before a ref call, so a caller gives each a value, such as 0, and
	/// reads the filled numbers afterwards.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBGetVersion(ref int Major, ref int Minor, ref int Build, ref int Revision);

	/// <summary>
	/// Without this return attribute, the runtime would convert the returned native string and then
	/// release its buffer with CoTaskMemFree. The custom marshaler named ConstStringMarshaler does
	/// that conversion instead. Its name is a string resolved at run time, so renaming or moving
	/// that type breaks these returns only when a call runs, not at compile time. The same pattern
	/// recurs on every string-returning import below.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetComponentTypeName(eComponentType _ComponentType);

	/// <summary>
	/// LPWStr sends the input as a null-terminated UTF-16 buffer. Without it, the default ANSI
	/// conversion would apply. The result comes back as one byte and is cast to eComponentType with
	/// no validation, so an out-of-range native value arrives as an unnamed enum value rather than
	/// as an error.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eComponentType VLIBGetComponentType([MarshalAs(UnmanagedType.LPWStr)] string _szComponentType);

	/// <summary>
	/// This is the category counterpart of VLIBGetComponentTypeName. The argument goes over as its
	/// byte value, so COUNT or any out-of-range cast reaches native code without a managed check.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetComponentCategoryName(eComponentCategory _ComponentCategory);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eComponentCategory VLIBGetComponentCategory([MarshalAs(UnmanagedType.LPWStr)] string _szComponentCategory);

	/// <summary>
	/// The mapping from a component type to its category happens entirely in native code. No table
	/// in this class relates eComponentType members to eComponentCategory members.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eComponentCategory VLIBGetComponentTypeCategory(eComponentType _ComponentType);

	/// <summary>
	/// kUniqueId is returned by value, so its field order and field sizes decide how the native
	/// result bytes are read. Both the resource-type and the component-type variants share that
	/// layout.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBCreateNamedResourceUniqueId(eResourceType _ResourceType, [MarshalAs(UnmanagedType.LPWStr)] string Name);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBCreateNamedComponentUniqueId(eComponentType _ComponentType, [MarshalAs(UnmanagedType.LPWStr)] string Name);

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBInitialize();

	/// <summary>
	/// Like the other string returns, this one goes through ConstStringMarshaler.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetInstallFolder();

	/// <summary>
	/// The name pairs this with VLIBEndAPIExport. No managed field records whether an export is
	/// open, so keeping the two balanced rests with callers and the native library.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBBeginAPIExport([MarshalAs(UnmanagedType.LPWStr)] string ProjectName);

	/// <summary>
	/// Both the bool argument and the bool result use the default four-byte Win32 BOOL marshaling.
	/// true is sent as 1, and any nonzero native value reads back as true.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBEndAPIExport(bool _bLaunchProgram);

	/// <summary>
	/// VLIBInitialize above and this call bracket use of the library by name only. Nothing here
	/// calls either of them automatically.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBShutdown();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetAxisRotationAngle(double _Angle);

	/// <summary>
	/// All four parameters are strings, so the compiler cannot catch swapped arguments. The order
	/// here is Name, Description, Mark, Comments. VLIBBeginGeneral takes Name, GeometryName,
	/// Comments, Mark, Description, and VLIBCreateContainer takes Name, Comments, Mark,
	/// Description, so copying arguments between these calls needs care.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetName([MarshalAs(UnmanagedType.LPWStr)] string Name, [MarshalAs(UnmanagedType.LPWStr)] string Description, [MarshalAs(UnmanagedType.LPWStr)] string Mark, [MarshalAs(UnmanagedType.LPWStr)] string Comments);

	/// <summary>
	/// This takes a scene handle of the type VLIBCreateScene returns. uint and UInt32 are the same
	/// type, so the mixed spellings across these signatures carry no difference.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetScene(uint _SceneId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetGeometryName([MarshalAs(UnmanagedType.LPWStr)] string Name);

	/// <summary>
	/// The flag is a four-byte BOOL like every other bool parameter here. The id itself is a UTF-16
	/// string, not a kUniqueId.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetUniqueId([MarshalAs(UnmanagedType.LPWStr)] string UniqueID, bool bSetColorFromUniqueId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetRevitId(int _Id);

	/// <summary>
	/// The component type goes across as a single byte.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetComponentType(eComponentType ComponentType);

	/// <summary>
	/// Percent is a plain int with no managed range check. The bool result is the native answer,
	/// marshaled as a four-byte BOOL.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBSetProgress(int Percent);

	/// <summary>
	/// The show and hide calls pair by name only, and no managed flag tracks whether progress is
	/// visible.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBShowProgress([MarshalAs(UnmanagedType.LPWStr)] string Title);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBHideProgress();

	/// <summary>
	/// eUnitType is backed by Int16, so this call passes a 16-bit value, while the eDataType result
	/// comes back as one byte.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eDataType VLIBGetUnitDataType(eUnitType _Unit);

	/// <summary>
	/// Both cache sizes are plain ints. eRegistryVariable has ExportCacheSize_Processing and
	/// ExportCacheSize_FileWrite entries, but no code in this class moves a stored setting into
	/// this call.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBWaitForWriteQueue(int _ExportCacheSize, int _WriteCacheSize);

	/// <summary>
	/// This takes a UInt32 of the same type that VLIBCreateContainer returns.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetComponentContainer(UInt32 _CADFileId);

	/// <summary>
	/// The core and surface setters take a UInt32 of the same type that VLIBBeginMaterial returns
	/// as uint.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetCoreMaterial(UInt32 MaterialUniqueID);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetSurfaceMaterial(UInt32 MaterialUniqueID);

	/// <summary>
	/// The two VECTOR3D points are passed by value, copied onto the call, so their managed layout
	/// defines what the native side reads. The returned UInt32 is the kind of value that
	/// VLIBSetScene and VLIBCreateLevel take as a scene id.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateScene([MarshalAs(UnmanagedType.LPWStr)] string SceneName, [MarshalAs(UnmanagedType.LPWStr)] string RevitDocumentUniqueId, TalrinixUtils.VECTOR3D _SurveyPoint, TalrinixUtils.VECTOR3D _ProjectBasePoint, double _ProjectBaseAngle);

	/// <summary>
	/// The scene id here is a UInt32 handle, while the document id is a UTF-16 string.
	/// VLIBCreateDocument, by contrast, returns its document as a UInt32.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateLevel(double Elevation, [MarshalAs(UnmanagedType.LPWStr)] string Name, [MarshalAs(UnmanagedType.LPWStr)] string UniqueId, UInt32 _SceneId, [MarshalAs(UnmanagedType.LPWStr)] string _DocumentUniqueId);

	/// <summary>
	/// VLIBSetLevels takes two level handles, bottom first and then top. The same bottom-then-top
	/// order reappears in VLIBCreateContainer, whereas wall and column setters give top before
	/// bottom.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetLevel(UInt32 Level);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetLevels(UInt32 Bottom, UInt32 Top);

	/// <summary>
	/// eDocumentSource goes across as one byte. The returned UInt32 is the kind of value that
	/// VLIBSetDocument, VLIBBeginGeneral and VLIBCreateContainer take as a document id.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateDocument([MarshalAs(UnmanagedType.LPWStr)] string Name, eDocumentSource _DocumentSource, [MarshalAs(UnmanagedType.LPWStr)] string UniqueId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetDocument(UInt32 DocumentUniqueId);

	/// <summary>
	/// The array goes across as a bare pointer to its first element with no length attached, so
	/// _Count is the only size the native side receives. A count larger than the array describes
	/// memory past its end, and a null array is passed as a null pointer.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetSystems(int _Count, [MarshalAs(UnmanagedType.LPArray)]UInt32[] pUniqueIds);

	/// <summary>
	/// The returned UInt32 is the CustomPropertyId that the three VLIBAddParameter calls below
	/// take.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateParameter([MarshalAs(UnmanagedType.LPWStr)] string GroupName, [MarshalAs(UnmanagedType.LPWStr)] string ParameterName, eUnitType _Type);

	/// <summary>
	/// Text, double and integer values each have their own adder. Only the double adder carries a
	/// unit, passed as a 16-bit eUnitType.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddParameterText(UInt32 CustomPropertyId, [MarshalAs(UnmanagedType.LPWStr)] string Value);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddParameterDouble(UInt32 CustomPropertyId, double Value, eUnitType _Unit);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddParameterInteger(UInt32 CustomPropertyId, int Value);

	/// <summary>
	/// The three trailing doubles are positional and of one type, so swapped pressure-loss, flow
	/// and static-pressure arguments compile silently. The system type goes across as one byte.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateMechanicalSystem([MarshalAs(UnmanagedType.LPWStr)] string _szUniqueId, [MarshalAs(UnmanagedType.LPWStr)] string _szName, eMechanicalSystemType _Type, [MarshalAs(UnmanagedType.LPWStr)] string _BaseEquipment, [MarshalAs(UnmanagedType.LPWStr)] string _Abbreviation, double _PressureLossOfCriticalPath, double _Flow, double _StaticPressure);

	/// <summary>
	/// This matches the mechanical signature in its first eight parameters and adds _FixtureUnits
	/// at the end. Its type enum has different member values, so the two system-type enums cannot
	/// stand in for each other.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreatePlumbingSystem([MarshalAs(UnmanagedType.LPWStr)] string _szUniqueId, [MarshalAs(UnmanagedType.LPWStr)] string _szName, ePlumbingSystemType _Type, [MarshalAs(UnmanagedType.LPWStr)] string _BaseEquipment, [MarshalAs(UnmanagedType.LPWStr)] string _Abbreviation, double _PressureLossOfCriticalPath, double _Flow, double _StaticPressure, double _FixtureUnits);

	/// <summary>
	/// The parameter list runs long, with blocks of adjacent doubles: apparent current, apparent
	/// load, true current and true load, each followed by phases A, B and C. Two doubles passed in
	/// swapped slots are not caught. _CircuitType and _PowerFactorState are plain ints rather than
	/// enums, so no named values bound them here.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateElectricalSystem([MarshalAs(UnmanagedType.LPWStr)] string _szUniqueId, [MarshalAs(UnmanagedType.LPWStr)] string _szName, eElectricalSystemType _Type, int _CircuitType, [MarshalAs(UnmanagedType.LPWStr)] string _BaseEquipment, [MarshalAs(UnmanagedType.LPWStr)] string _Abbreviation, double _ApparentCurrent, double _ApparentCurrentPhaseA, double _ApparentCurrentPhaseB, double _ApparentCurrentPhaseC, double _ApparentLoad, double _ApparentLoadPhaseA, double _ApparentLoadPhaseB, double _ApparentLoadPhaseC, bool _BalancedLoad, int _GroundConductorsNumber, int _HotConductorsNumber, int _NeutralConductorsNumber, int _PolesNumber, [MarshalAs(UnmanagedType.LPWStr)] string _LoadClassifications, [MarshalAs(UnmanagedType.LPWStr)] string _LoadName, double _PowerFactor, int _PowerFactorState, double _Rating, int _RunsNumber, double _TrueCurrent, double _TrueCurrentPhaseA, double _TrueCurrentPhaseB, double _TrueCurrentPhaseC, double _TrueLoad, double _TrueLoadPhaseA, double _TrueLoadPhaseB, double _TrueLoadPhaseC, double _Voltage, double _VoltageDrop);

	/// <summary>
	/// The returned uint is the kind of value that VLIBSetWorkset, VLIBBeginGeneral and
	/// VLIBCreateContainer take as a workset id.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern uint VLIBCreateWorkset([MarshalAs(UnmanagedType.LPWStr)] string Name, [MarshalAs(UnmanagedType.LPWStr)] string _UniqueId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetWorkset(uint WorksetUniqueId);

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginGeneralLineDrawing();

	/// <summary>
	/// Unlike the general variant, this Begin takes a container id of the type VLIBCreateContainer
	/// returns. Both Begin variants share the single VLIBEndLineDrawing.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginCADLineDrawing(UInt32 _ContainerId);

	/// <summary>
	/// Color here is a packed UInt32, whereas VLIBAddTriangleMesh takes a VECTOR4D color. Each
	/// point is copied by value.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingSegment(TalrinixUtils.VECTOR3D Pt0, TalrinixUtils.VECTOR3D Pt1, UInt32 Color);

	/// <summary>
	/// Angles and radius are plain doubles with no managed range check. The arc is placed by its
	/// own XAxis and YAxis vectors rather than by a normal.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingArc(TalrinixUtils.VECTOR3D Center, double Radius, TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, double StartAngle, double EndAngle, UInt32 Color);

	/// <summary>
	/// A circle is given by a Normal vector, unlike the arc and ellipse calls, which take an
	/// in-plane XAxis and YAxis.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingCircle(TalrinixUtils.VECTOR3D Center, double Radius, TalrinixUtils.VECTOR3D Normal, UInt32 Color);

	/// <summary>
	/// This is the elliptical form of the arc call, with separate X and Y radii and the same
	/// StartAngle and EndAngle pair.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingEllipseArc(TalrinixUtils.VECTOR3D Center, double RadiusX, double RadiusY, TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, double StartAngle, double EndAngle, UInt32 Color);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingEllipse(TalrinixUtils.VECTOR3D Center, double RadiusX, double RadiusY, TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, UInt32 Color);

	/// <summary>
	/// There are three arrays but only two counts. pControlPoints and pWeights are both sized by
	/// _ControlPointCount, and pKnots by KnotCount. Each array is a bare pointer, so a weights
	/// array shorter than the control-point count is not detected here.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingNURBSCurve(int _ControlPointCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pControlPoints, [MarshalAs(UnmanagedType.LPArray)]double[] pWeights, int Degree, bool Closed, bool Cyclic, int KnotCount, [MarshalAs(UnmanagedType.LPArray)]double[] pKnots, UInt32 Color);

	/// <summary>
	/// Positions and tangents share one count, so both arrays need at least _ControlPointCount
	/// elements.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddLineDrawingHermiteSpline(int _ControlPointCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] _pPositions, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] _pTangents, uint Color);

	/// <summary>
	/// A single End serves both the general and the CAD Begin variants.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndLineDrawing();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginFloor();

	/// <summary>
	/// The normal is copied by value. Between VLIBBeginFloor and VLIBEndFloor this is the only
	/// floor-specific setter.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetFloorNormal(TalrinixUtils.VECTOR3D Normal);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndFloor();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginLoad(UInt32 _LoadCaseId, bool _bIsReaction);

	/// <summary>
	/// The boundary is a bare pointer sized only by _PointCount. The Begin just above takes a
	/// load-case id of the type VLIBCreateLoadCase returns, plus a four-byte BOOL flag.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetAreaLoadBoundary(int _PointCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] _pPoints);

	/// <summary>
	/// Each load is described by a point, a force vector and a moment vector, all VECTOR3D and all
	/// positional, so swapping force and moment compiles without complaint.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetPointLoad(TalrinixUtils.VECTOR3D _Point, TalrinixUtils.VECTOR3D _Force, TalrinixUtils.VECTOR3D _Moment);

	/// <summary>
	/// A line load repeats the point, force and moment triple twice, once for each end, in the
	/// order Point0, Force0, Moment0, then Point1, Force1, Moment1.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetLineLoad(TalrinixUtils.VECTOR3D _Point0, TalrinixUtils.VECTOR3D _Force0, TalrinixUtils.VECTOR3D _Moment0, TalrinixUtils.VECTOR3D _Point1, TalrinixUtils.VECTOR3D _Force1, TalrinixUtils.VECTOR3D _Moment1);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetUniformAreaLoad(TalrinixUtils.VECTOR3D _Force, TalrinixUtils.VECTOR3D _Moment);

	/// <summary>
	/// The non-uniform area load takes three point, force and moment triples in a row. The uniform
	/// variant takes only one force and one moment, with no point.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetNonUniformAreaLoad(TalrinixUtils.VECTOR3D _Point0, TalrinixUtils.VECTOR3D _Force0, TalrinixUtils.VECTOR3D _Moment0, TalrinixUtils.VECTOR3D _Point1, TalrinixUtils.VECTOR3D _Force1, TalrinixUtils.VECTOR3D _Moment1, TalrinixUtils.VECTOR3D _Point2, TalrinixUtils.VECTOR3D _Force2, TalrinixUtils.VECTOR3D _Moment2);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndLoad();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBPointCloudBegin();

	/// <summary>
	/// Here the count is a UInt32, while most other counts in this class are int. The points use
	/// VECTOR3DC rather than VECTOR3D, so each element follows that type's layout.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBPointCloudSetPoints(UInt32 _Count, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3DC[] _pPoints);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBPointCloudEnd();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddTriangleMesh(int VertexCount, [MarshalAs(UnmanagedType.LPArray)] TalrinixUtils.VECTOR3D[] pVertices, int IndexCount, [MarshalAs(UnmanagedType.LPArray)] UInt32[] pIndices, TalrinixUtils.VECTOR4D Color, bool bIsSolid);

	/// <summary>
	/// One call carries values that also have separate setters above: name strings, workset,
	/// document and systems. It adds an axis frame, origin, scale and two mirror flags.
	/// _pSystemUniqueIds is a bare pointer sized by _SystemCount. _CategoryId is a plain int, not
	/// eComponentCategory.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginGeneral(TalrinixUtils.VECTOR3D XAxis, TalrinixUtils.VECTOR3D YAxis, TalrinixUtils.VECTOR3D ZAxis, TalrinixUtils.VECTOR3D Origin, double Scale, bool _MirrorX, bool _MirrorY, [MarshalAs(UnmanagedType.LPWStr)] string Name, [MarshalAs(UnmanagedType.LPWStr)] string GeometryName, [MarshalAs(UnmanagedType.LPWStr)] string Comments, [MarshalAs(UnmanagedType.LPWStr)] string Mark, [MarshalAs(UnmanagedType.LPWStr)] string Description, int _CategoryId, UInt32 _WorksetUniqueId, UInt32 _DocumentUniqueId, int _SystemCount, [MarshalAs(UnmanagedType.LPArray)]UInt32[] _pSystemUniqueIds);

	/// <summary>
	/// This closes the object opened by VLIBBeginGeneral.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndGeneral();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginWall();

	/// <summary>
	/// One Count sizes both arrays, so the top and bottom point arrays each need at least Count
	/// elements. Top comes first in the argument order.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetWallPoints(int Count, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pPointsTop, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pPointsBot);

	/// <summary>
	/// Thickness is a plain double with no managed check.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetWallCrossSection(double Thickness);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndWall();

	/// <summary>
	/// This takes a normal vector copied by value. It is declared after VLIBEndWall, but its place
	/// in this class implies nothing about when it may be called.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetWallCreationNormal(TalrinixUtils.VECTOR3D Normal);

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginColumn();

	/// <summary>
	/// The top point comes before the bottom point, as in the wall call, and the reverse of
	/// VLIBSetLevels.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetColumnEndPoints(TalrinixUtils.VECTOR3D PtTop, TalrinixUtils.VECTOR3D PtBot);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndColumn();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginCircularExtrusion();

	/// <summary>
	/// Diameter and thickness are given per path, and the vertex array is a bare pointer sized by
	/// _VertexCount. The name Add suggests repeated calls, but no managed code limits or counts
	/// them.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddCircularExtrusionPath(double _Diameter, double _Thickness, int _VertexCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] _pVertices);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndCircularExtrusion();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginBeam();

	/// <summary>
	/// The array is sized only by Count, with no managed check against its real length.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetBeamPoints(int Count, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pPoints);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndBeam();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginGridLine();

	/// <summary>
	/// This is one segment with a packed uint color, the same shape as VLIBAddLineDrawingSegment.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetGridLineEndPoints(TalrinixUtils.VECTOR3D Pt0, TalrinixUtils.VECTOR3D Pt1, uint Color);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndGridLine();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginMarkup3D(eComponentType _Type);

	/// <summary>
	/// _LeaderElbow and _LeaderEnd must be supplied even when _bHasLeader is false, because every
	/// parameter is positional and has no default. eAlignment2D goes across as one byte.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMarkup3DTextNote([MarshalAs(UnmanagedType.LPWStr)] string Note, double Width, double Height, TalrinixUtils.VECTOR3D Origin, TalrinixUtils.VECTOR3D BaseDir, TalrinixUtils.VECTOR3D UpDir, eAlignment2D Alignment, uint Color, bool _bHasLeader, TalrinixUtils.VECTOR3D _LeaderElbow, TalrinixUtils.VECTOR3D _LeaderEnd);

	/// <summary>
	/// This is the point-to-point form. The markup kind itself is chosen by the eComponentType
	/// passed to VLIBBeginMarkup3D.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMarkup3DPointToPointDimension(TalrinixUtils.VECTOR3D _StartPoint, TalrinixUtils.VECTOR3D _EndPoint, uint Color);

	/// <summary>
	/// This closes the markup opened by VLIBBeginMarkup3D.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndMarkup3D();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginRevisionCloud();

	/// <summary>
	/// The vertices and the indices each carry their own count. The indices here are int[], while
	/// VLIBAddTriangleMesh uses UInt32[], so the two index arrays cannot be shared without
	/// conversion.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetRevisionCloudLines(int LineVertexCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pLineVertices, int LineIndexCount, [MarshalAs(UnmanagedType.LPArray)]int[] pLineIndices);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndRevisionCloud();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginBox();

	/// <summary>
	/// This has the same shape as the revision-cloud call: a vertex array plus an int index array,
	/// each sized only by its own count.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetBoxLines(int LineVertexCount, [MarshalAs(UnmanagedType.LPArray)]TalrinixUtils.VECTOR3D[] pLineVertices, int LineIndexCount, [MarshalAs(UnmanagedType.LPArray)]int[] pLineIndices);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndBox();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginView([MarshalAs(UnmanagedType.LPWStr)] string UniqueId);

	/// <summary>
	/// pObjectIds is a bare pointer sized by _Count. Unlike the other Set calls here, this one
	/// returns a UInt32.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBSetViewObjects(int _Count, [MarshalAs(UnmanagedType.LPArray)]UInt32[] pObjectIds);

	/// <summary>
	/// The basis vectors are passed separately, all copied by value, and the compiler cannot catch
	/// a swapped right and up. _Perspective is a four-byte BOOL.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetViewCamera(TalrinixUtils.VECTOR3D _Origin, TalrinixUtils.VECTOR3D _Fwd, TalrinixUtils.VECTOR3D _Right, TalrinixUtils.VECTOR3D _Up, bool _Perspective, double _Scale);

	/// <summary>
	/// Each clip plane is an origin and a direction. The Add name allows several per view, with no
	/// managed limit.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBAddViewClipPlane(TalrinixUtils.VECTOR3D _Origin, TalrinixUtils.VECTOR3D _Direction);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndView();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern uint VLIBBeginMaterial([MarshalAs(UnmanagedType.LPWStr)]string Name, eMaterialType Type, uint Color, [MarshalAs(UnmanagedType.LPWStr)]string UniqueId);

	/// <summary>
	/// This closes the material opened by VLIBBeginMaterial, whose uint result is the handle the
	/// core and surface material setters take.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndMaterial();

	/// <summary>
	/// Young's modulus, Poisson's ratio and shear modulus are VECTOR3D rather than scalars. The
	/// behavior enum, sent as one byte, names the isotropic and direction-dependent cases.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMaterialMechanicalProperties(eMaterialPhysicalBehavior Behavior, double Density, TalrinixUtils.VECTOR3D YoungsModulus, TalrinixUtils.VECTOR3D PoissonsRatio, TalrinixUtils.VECTOR3D ShearModulus);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMaterialConcreteProperties(double Compression, double ShearStrengthModification, bool Lightweight);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMaterialStrengthProperties(double YieldStrength, double TensileStrength);

	/// <summary>
	/// Two strings lead, followed by eight positional doubles of one type and a one-byte
	/// construction enum.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMaterialWoodProperties([MarshalAs(UnmanagedType.LPWStr)]string Species, [MarshalAs(UnmanagedType.LPWStr)] string StrengthGrade, double Bending, double TensileStrength, double CompressionParallelToGrain, double CompressionPerpendicularToGrain, double ShearParallelToGrain, double TensionParallelToGrain, double TensionPerpendicularToGrain, double AverageModulus, eMaterialWoodConstruction Construction);

	/// <summary>
	/// The parameter list is long and mixes two VECTOR3D values with many scalar doubles. The
	/// conductivity and expansion vectors sit among the scalars, so argument order needs care.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetMaterialThermalProperties(eMaterialThermalBehavior Behavior, TalrinixUtils.VECTOR3D ExpansionCoefficient, bool TransmitsLight, TalrinixUtils.VECTOR3D Conductivity, double SpecificHeat, double Emissivity,double Permeability, double Porosity, double Reflectivity, double ElectricalResistivity, double Viscosity, double SpecificHeatOfVaporization, double VaporPressure, double Compressibility);

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetVariableText(eRegistryVariable _Variable, [MarshalAs(UnmanagedType.LPWStr)] string _Value);

	/// <summary>
	/// Each typed setter takes an eRegistryVariable. Nothing on the managed side checks that the
	/// chosen variable holds an integer, double, boolean or text, so the matching setter must be
	/// picked by the caller.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetVariableInteger(eRegistryVariable _Variable, Int32 _Value);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetVariableDouble(eRegistryVariable _Variable, double _Value);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetVariableBoolean(eRegistryVariable _Variable, bool _Value);

	/// <summary>
	/// Save and Read are separate calls, so values set through the setters above are written only
	/// when this call runs.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSave();

	/// <summary>
	/// All three arguments are small: a four-byte BOOL and two one-byte enums.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsRead(bool _bExport, eDocumentSource _Source, eUnitMode _UnitMode);

	/// <summary>
	/// The text getter uses ConstStringMarshaler. The integer, double and boolean getters below
	/// return plain values.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBStickySettingsGetVariableValueText(eRegistryVariable _Variable);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBStickySettingsGetVariableValueInteger(eRegistryVariable _Variable);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern double VLIBStickySettingsGetVariableValueDouble(eRegistryVariable _Variable);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBStickySettingsGetVariableValueBoolean(eRegistryVariable _Variable);

	/// <summary>
	/// The type goes over as one byte and the answer comes back as a four-byte BOOL.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBStickySettingsIsComponentTypeExcluded(eComponentType _Type);

	/// <summary>
	/// The result is a four-byte BOOL. The profile name goes over as UTF-16.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBStickySettingsSelectProfile([MarshalAs(UnmanagedType.LPWStr)] string _szProfileName);

	/// <summary>
	/// Unlike the other setters, this one returns a string, converted by ConstStringMarshaler.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBStickySettingsSetCurrentProfileName([MarshalAs(UnmanagedType.LPWStr)] string _szProfileName);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsDeleteProfile([MarshalAs(UnmanagedType.LPWStr)] string _szProfileName);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBStickySettingsGetDefaultProfile();

	/// <summary>
	/// The count and the name getter together allow enumeration by Int32 index from 0 upward. No
	/// managed code checks an index against the count.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBStickySettingsGetProfileCount();

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBStickySettingsGetProfileName(Int32 _Index);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetCurrentProfileDefaults();

	/// <summary>
	/// Each byte is one array element, sent through a bare pointer sized by _Count.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBStickySettingsSetIncludedComponents(int _Count, [MarshalAs(UnmanagedType.LPArray)] byte[] _pIncludedComponents);

	/// <summary>
	/// This is a long positional call: nine project strings, then eight eUnitType values, then
	/// eight decimal-place ints in the same order (distance, force, temperature, area, volume,
	/// angle, mass, pressure), then a thread count and three BOOL flags. Swapped strings or unit
	/// slots compile silently.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetOptions([MarshalAs(UnmanagedType.LPWStr)] string ProjectAuthor, [MarshalAs(UnmanagedType.LPWStr)] string ProjectOrgName, [MarshalAs(UnmanagedType.LPWStr)] string ProjectOrgDesc, [MarshalAs(UnmanagedType.LPWStr)] string ProjectClient, [MarshalAs(UnmanagedType.LPWStr)] string ProjectName, [MarshalAs(UnmanagedType.LPWStr)] string ProjectNumber, [MarshalAs(UnmanagedType.LPWStr)] string ProjectBuildingName, [MarshalAs(UnmanagedType.LPWStr)] string ProjectAddress, [MarshalAs(UnmanagedType.LPWStr)] string ProjectStatus, eUnitType DisplayUnitsDistance, eUnitType DisplayUnitsForce, eUnitType DisplayUnitsTemperature, eUnitType DisplayUnitsArea, eUnitType DisplayUnitsVolume, eUnitType DisplayUnitsAngle, eUnitType DisplayUnitsMass, eUnitType DisplayUnitsPressure, int DisplayUnitsDistanceDecimalPlaces, int DisplayUnitsForceDecimalPlaces, int DisplayUnitsTemperatureDecimalPlaces, int DisplayUnitsAreaDecimalPlaces, int DisplayUnitsVolumeDecimalPlaces, int DisplayUnitsAngleDecimalPlaces, int DisplayUnitsMassDecimalPlaces, int DisplayUnitsPressureDecimalPlaces, int revitThreadCount, bool DetectCircleSections, bool LowMemoryMode, bool AutoCompact);
	

	/// <summary>
	/// This reuses the level, document and workset handles from the Create calls above. The
	/// returned UInt32 is the kind of value the CAD line-drawing Begin and
	/// VLIBSetComponentContainer take.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateContainer([MarshalAs(UnmanagedType.LPWStr)] string szName, [MarshalAs(UnmanagedType.LPWStr)] string szComments, [MarshalAs(UnmanagedType.LPWStr)] string szMark, [MarshalAs(UnmanagedType.LPWStr)] string szDescription, UInt32 BotLevelId, UInt32 TopLevelId, UInt32 DocumentId, UInt32 WorksetId, eComponentType Type, [MarshalAs(UnmanagedType.LPWStr)] string UniqueId, int RevitId);

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetOnmiClass([MarshalAs(UnmanagedType.LPWStr)] string _szName, [MarshalAs(UnmanagedType.LPWStr)] string _szNumber);

	/// <summary>
	/// This takes the kind of UInt32 that VLIBBeginFamily returns.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBSetFamily(UInt32 _FamilyUniqueId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginFamily([MarshalAs(UnmanagedType.LPWStr)] string _szName);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndFamily();
	
	/// <summary>
	/// Load cases and combinations are created between this call and
	/// VLIBEndLoadCasesAndCombinations. The UInt32 from VLIBCreateLoadCase is the kind of id
	/// VLIBBeginLoad takes.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBBeginLoadCasesAndCombinations();

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateLoadCase([MarshalAs(UnmanagedType.LPWStr)] string _szName, [MarshalAs(UnmanagedType.LPWStr)] string _szType, [MarshalAs(UnmanagedType.LPWStr)] string _szUniqueId);

	/// <summary>
	/// The formula is an opaque UTF-16 string with no managed parsing.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBCreateLoadCombination([MarshalAs(UnmanagedType.LPWStr)] string _szName, [MarshalAs(UnmanagedType.LPWStr)] string _szFormula, [MarshalAs(UnmanagedType.LPWStr)] string _szUniqueId);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndLoadCasesAndCombinations();

	/// <summary>
	/// This returns a UInt32 for a component of the given one-byte type.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern UInt32 VLIBBeginComponent(eComponentType _Type);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndComponent();
	
	/// <summary>
	/// The four-byte BOOL result reports the outcome. The import getters below take Int32 indices,
	/// and no managed code bounds them by the reported counts.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBBeginImport([MarshalAs(UnmanagedType.LPWStr)] string _szFile);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentCount();

	/// <summary>
	/// A component index can be checked here before its name, type, geometry or parameters are
	/// read.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern bool VLIBGetImportedComponentValid(Int32 _Component);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedComponentName(Int32 _Component);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eComponentType VLIBGetImportedComponentType(Int32 _Component);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBGetImportedComponentUniqueId(Int32 _Component);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentGeometryCount(Int32 _Component);

	/// <summary>
	/// The geometry type is a plain Int32, not an enum, so no named values bound it here.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentGeometryType(Int32 _Component, Int32 _Geometry);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentGeometryProfileLoopCount(Int32 _Component, Int32 _Geometry);

	/// <summary>
	/// ExactSpelling skips the runtime's probing for A or W suffixed names. Cdecl applies only on
	/// 32-bit x86, since x64 has one convention. The out pointer refers to memory the managed side
	/// did not allocate and nothing here frees, so read at most vertexCount elements. VECTOR3D must
	/// be an unmanaged type for the pointer to compile.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void VLIBGetImportedComponentGeometryProfileLoop(Int32 _Component, Int32 _Geometry, Int32 Loop, out TalrinixUtils.VECTOR3D *vertices, out Int32 vertexCount);

	/// <summary>
	/// This returns the same raw pointer and count pair as the profile-loop call, without a loop
	/// index.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void VLIBGetImportedComponentGeometryPath(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D *vertices, out Int32 vertexCount);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern double VLIBGetImportedComponentGeometryThickness(Int32 _Component, Int32 _Geometry);

	/// <summary>
	/// Unlike the pointer getters, this one has the native side write one VECTOR3D directly into a
	/// managed out variable.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBGetImportedComponentGeometryDirection(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D Direction);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern double VLIBGetImportedComponentGeometryCircleRadius(Int32 _Component, Int32 _Geometry);

	/// <summary>
	/// This returns two independent pointer and count pairs, vertices and indices, with the same
	/// read limits as the other pointer getters. The bool result is a four-byte BOOL.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern bool VLIBGetImportedComponentGeometryMesh(Int32 _Component, Int32 _Geometry, out TalrinixUtils.VECTOR3D *vertices, out Int32 vertexCount, out UInt32 *indices, out Int32 indexCount);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentParameterCount(Int32 _Component);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedComponentParameterName(Int32 _Component, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedComponentParameterGroup(Int32 _Component, Int32 _Parameter);

	/// <summary>
	/// eUnitType includes Integer, Text and Double members alongside physical units, so a unit
	/// value can name a non-physical kind.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eUnitType VLIBGetImportedComponentParameterUnit(Int32 _Component, Int32 _Parameter);

	/// <summary>
	/// Double, integer and text getters sit side by side, all indexed by component and then
	/// parameter.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern double VLIBGetImportedComponentParameterDoubleValue(Int32 _Component, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedComponentParameterIntegerValue(Int32 _Component, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedComponentParameterTextValue(Int32 _Component, Int32 _Parameter);

	/// <summary>
	/// Parameter identity comes back as a kUniqueId by value, with the same layout as component
	/// ids.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBGetImportedComponentParameterUniqueId(Int32 _Component, Int32 _Parameter);

	/// <summary>
	/// Family getters mirror the component parameter getters but take a family index in place of a
	/// component index.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern int VLIBGetImportedFamilyCount();

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedFamilyName(Int32 _Family);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBGetImportedFamilyUniqueId(Int32 _Family);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedFamilyParameterCount(Int32 _Family);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedFamilyParameterName(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedFamilyParameterGroup(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eUnitType VLIBGetImportedFamilyParameterUnit(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern double VLIBGetImportedFamilyParameterDoubleValue(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedFamilyParameterIntegerValue(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedFamilyParameterTextValue(Int32 _Family, Int32 _Parameter);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBGetImportedFamilyParameterUniqueId(Int32 _Family, Int32 _Parameter);

	/// <summary>
	/// Operations have their own count and index space, and issues are indexed within an operation.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedOperationCount();

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationName(Int32 _Operation);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationTypeName(Int32 _Operation);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationCategoryName(Int32 _Operation);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationComments(Int32 _Operation);

	/// <summary>
	/// The issue count is taken per operation, and each issue getter below takes an operation index
	/// and then an issue index.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedOperationIssueCount(Int32 _Operation);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueName(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueReporter(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueAssignee(Int32 _Operation, Int32 _Issue);

	/// <summary>
	/// Severity and status each come back as one byte and are cast without validation.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eSeverity VLIBGetImportedOperationIssueSeverity(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern eIssueStatus VLIBGetImportedOperationIssueStatus(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueSummary(Int32 _Operation, Int32 _Issue);

	/// <summary>
	/// Creation and due dates come back as strings, converted by ConstStringMarshaler, with no
	/// managed parsing.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueCreationDate(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueDueDate(Int32 _Operation, Int32 _Issue);

	/// <summary>
	/// An issue id comes back as a string, while components, families and parameters use kUniqueId.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueUniqueId(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "ConstStringMarshaler")]
	public static extern string VLIBGetImportedOperationIssueUserComments(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedOperationIssueNumber(Int32 _Operation, Int32 _Issue);

	/// <summary>
	/// The object count is the bound for the third index taken by
	/// VLIBGetImportedOperationIssueObjectId.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern Int32 VLIBGetImportedOperationIssueObjectCount(Int32 _Operation, Int32 _Issue);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern kUniqueId VLIBGetImportedOperationIssueObjectId(Int32 _Operation, Int32 _Issue, Int32 _Object);

	/// <summary>
	/// This closes the import opened by VLIBBeginImport. Indices read earlier carry no managed
	/// guard against use after it.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndImport();

	//------------------------------------------------------------------------

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBBeginSelectionReflection();

	/// <summary>
	/// Ids comes back as a raw pointer into memory not allocated by the managed side, with the same
	/// Cdecl and ExactSpelling settings as the geometry pointer getters. _Type is a plain Int32.
	/// </summary>
	[DllImport(TALRINIX_LIB_NAME, ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern Int32 VLIBGetSelectionReflection(out UInt32 *Ids, out Int32 _Type);

	[DllImport(TALRINIX_LIB_NAME)]
	public static extern void VLIBEndSelectionReflection();


	/// <summary>
	/// A unique id
	/// </summary>
	public struct kUniqueId
	{
		/// <summary>
		/// The fields follow C#'s default sequential layout for structs: one uint, two ushorts and
		/// eight bytes (16 bytes), then two uints, 24 bytes in all. Because native calls return
		/// this struct by value, reordering or resizing any field changes how those bytes are read.
		/// </summary>
		private uint Data1;
		private ushort Data2;
		private ushort Data3;
		private byte Data4a;
		private byte Data4b;
		private byte Data4c;
		private byte Data4d;
		private byte Data4e;
		private byte Data4f;
		private byte Data4g;
		private byte Data4h;

		/// <summary>
		/// These two indices follow the 16-byte block. AsRevitUniqueIdString prints only Index,
		/// while AsTalrinixUniqueIdString and Equals also use Index2.
		/// </summary>
		private uint Index;
		private uint Index2;

		/// <summary>
		/// The fields are formatted as uppercase hex in 8-4-4-4-12 groups plus one 8-digit Index
		/// group, leaving out Index2. For example, Data1 0x1A2B3C4D, Data2 0x5E6F, Data3 1, Data4a
		/// through Data4h 1 to 8 and Index 42 give 1A2B3C4D-5E6F-0001-0102-030405060708-0000002A.
		/// </summary>
		public string AsRevitUniqueIdString()
		{
			return string.Format("{0:X8}-{1:X4}-{2:X4}-{3:X2}{4:X2}-{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}-{11:X8}", Data1, Data2, Data3, Data4a, Data4b, Data4c, Data4d, Data4e, Data4f, Data4g, Data4h, Index);
		}

		/// <summary>
		/// This is the same text as AsRevitUniqueIdString with Index2 appended as another 8-digit
		/// group. The example above with Index2 0 ends in -0000002A-00000000.
		/// </summary>
		public string AsTalrinixUniqueIdString()
		{
			return string.Format("{0:X8}-{1:X4}-{2:X4}-{3:X2}{4:X2}-{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}-{11:X8}-{12:X8}",
								 Data1,
								 Data2,
								 Data3,
								 Data4a,
								 Data4b,
								 Data4c,
								 Data4d,
								 Data4e,
								 Data4f,
								 Data4g,
								 Data4h,
								 Index,
								 Index2);
		}



		/// <summary>
		/// The comparison checks every field in declaration order and stops at the first mismatch,
		/// so two ids that print the same Revit-style string can still differ through Index2. This
		/// is an overload, not an override of Equals(object), so boxed comparisons and default
		/// collection comparers use ValueType.Equals instead.
		/// </summary>
		public bool Equals(kUniqueId other)
		{
			if (Data1 != other.Data1)
				return false;

			if (Data2 != other.Data2)
				return false;

			if (Data3 != other.Data3)
				return false;

			if (Data4a != other.Data4a)
				return false;

			if (Data4b != other.Data4b)
				return false;

			if (Data4c != other.Data4c)
				return false;

			if (Data4d != other.Data4d)
				return false;

			if (Data4e != other.Data4e)
				return false;

			if (Data4f != other.Data4f)
				return false;

			if (Data4g != other.Data4g)
				return false;

			if (Data4h != other.Data4h)
				return false;

			if (Index != other.Index)
				return false;

			if (Index2 != other.Index2)
				return false;

			return true;
		}

		/// <summary>
		/// This returns false only when all thirteen fields are zero, so both default(kUniqueId)
		/// and a value after Clear report false.
		/// </summary>
		public bool IsValid()
		{
			if (Data1 != 0)
				return true;

			if (Data2 != 0)
				return true;

			if (Data3 != 0)
				return true;

			if (Data4a != 0)
				return true;

			if (Data4b != 0)
				return true;

			if (Data4c != 0)
				return true;

			if (Data4d != 0)
				return true;

			if (Data4e != 0)
				return true;

			if (Data4f != 0)
				return true;

			if (Data4g != 0)
				return true;

			if (Data4h != 0)
				return true;

			if (Index != 0)
				return true;

			if (Index2 != 0)
				return true;

			return false;
		}

		/// <summary>
		/// Every field is zeroed, which leaves the same value as default(kUniqueId).
		/// </summary>
		public void Clear()
		{
			Data1 = 0;
			Data2 = 0;
			Data3 = 0;
			Data4a = 0;
			Data4b = 0;
			Data4c = 0;
			Data4d = 0;
			Data4e = 0;
			Data4f = 0;
			Data4g = 0;
			Data4h = 0;
			Index = 0;
			Index2 = 0;
		}
	};




	//------------------------------------------------------------------------

	public enum eAlignment2D : byte
	{
		/// <summary>
		/// The eight compass positions run 0 to 7, with Center at 8. Values go across as one byte.
		/// </summary>
		TopLeft = 0,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		BottomLeft,
		Left,
		Center,

		/// <summary>
		/// COUNT is 9, one past the last real alignment, and can bound a range check.
		/// </summary>
		COUNT
	};

	public enum eComponentCategory : byte
	{
		/// <summary>
		/// The members run from 0 to 26 with COUNT at 27. VLIBGetComponentTypeCategory and
		/// VLIBGetComponentCategory return these as raw bytes.
		/// </summary>
		Generic = 0,
		Grids,
		FloorSystems,
		GeneralFraming,
		Roofs,
		Columns,
		Walls,
		FacadeAndWindows,
		Reinforcement,
		Loads,
		External,
		Annotations2D,
		Annotations3D,
		Dimensions,
		Analytic,
		GeneralArchitectural,
		Doors,
		Furniture,
		PlumbingSystems,
		ElectricalSystems,
		MechanicalSystems,
		Topography,
		PointClouds,
		Spaces,
		Results,
		Tendons,
		Bridges,

		COUNT
	};

	public enum eComponentType : byte
	{
		/// <summary>
		/// Values start at 0 and rise by one with each line. GridSystem is 135, so the whole set,
		/// COUNT included, fits in the byte backing. Inserting a member anywhere shifts every later
		/// number that crosses the native boundary.
		/// </summary>
		Unknown = 0,
		Unsupported,
		GeneralObject,
		GridLine,
		PointCloud,
		Floor,
		FloorEdge,
		StructuralFloor,
		Ramp,
		FoundationFloor,
		Foundation,
		Ceiling,
		Beam,
		StructuralBeam,
		Brace,
		Truss,
		Framing,
		Joist,
		Girder,
		Stiffner,
		Roof,
		Purlin,
		Skylight,
		Gutter,
		Column,
		StructuralColumn,
		FoundationColumn,
		Wall,
		StructuralWall,
		FoundationWall,
		CurtainWall,
		StructuralCurtainWall,
		Window,
		Mullion,
		Panel,
		Fascia,
		Cornice,
		Glazing,
		Rebar,
		PathRebar,
		AreaRebar,
		Tendon,
		Fabric,
		PointLoad,
		LineLoad,
		AreaLoad,
		CADDrawing,
		CADObject,
		CADFile,
		Tributary,
		AnalyticMass,
		Span,
		ArchitecturalObject,
		Stair,
		Railing,
		Vegetation,
		Door,
		FurnitureObject,
		Casework,
		PlumbingObject,
		PlumbingFixture,
		Pipe,
		PipeFitting,
		PipeInsulation,
		Sprinkler,
		Sewer,
		ElectricalObject,
		ElectricalFixture,
		Light,
		LightingFixture,
		CableTray,
		Wire,
		Switch,
		FireAlarm,
		DataDevice,
		CommunicationDevice,
		SecurityDevice,
		Conduit,
		MechanicalObject,
		Duct,
		DuctFitting,
		DuctInsulation,
		SpecialtyEquipment,
		Fixture,
		Connector,
		TopographyObject,
		Road,
		Parking,
		BuildingPad,
		Room,
		Area,
		BooleanRegionAdded,
		BooleanRegionRemoved,
		PointToPointDimension,
		OneToManyDimension,
		LineStripDimension,
		ClearanceDimension,
		AreaDimension,
		AngleDimension,
		SpotSlopeMarkup3D,
		LineMarkup3D,
		SpotTagMarkup3D,
		SpotElevationMarkup3D,
		SpotCoordinateMarkup3D,
		RevisionCloudMarkup3D,
		BoxMarkup3D,
		TextMarkup3D,
		LineMarkup2D,
		RectangleMarkup2D,
		CircleMarkup2D,
		ArrowMarkup2D,
		TextMarkup2D,
		CalloutMarkup2D,
		LineStripMarkup2D,
		PolygonMarkup2D,
		FabricationPart,
		FabricationPartInsulation,

		Massing,
		GroupedRebar,
		Coupler,
		Bolt,
		Anchor,
		Plate,
		DuctLining,
		Hanger,

		BridgeBearing,
		BridgeGirder,
		BridgeFoundation,
		BridgeDeck,
		BridgeArch,
		BridgeCable,
		BridgeTower,
		BridgePier,
		BridgeAbutment,
		PipeFittingInsulation,
		GridSystem,

		//-------------------------

		COUNT_VERSION_247, // exclusive
		/// <summary>
		/// ModelLines shares COUNT_VERSION_247's value, 136, so that marker both counts the members
		/// before it and equals the first member after it.
		/// </summary>
		ModelLines = COUNT_VERSION_247,

		//-------------------------

		COUNT_VERSION_314, // exclusive
		/// <summary>
		/// VolumeDimension and COUNT_VERSION_314 are both 137, and CountDimension follows at 138.
		/// </summary>
		VolumeDimension = COUNT_VERSION_314,
		CountDimension,

		//-------------------------

		COUNT_VERSION_327, // exclusive
		/// <summary>
		/// Marker and COUNT_VERSION_327 are both 139, and COUNT follows at 140.
		/// </summary>
		Marker = COUNT_VERSION_327,

		//-------------------------

		COUNT
	}

	public enum eDataType : byte
	{
		/// <summary>
		/// VLIBGetUnitDataType returns these as one byte, with None at 0 and COUNT at 11.
		/// </summary>
		None = 0,
		Integer,
		Double,
		Boolean,
		Text,
		Vector2D,
		Vector3D,
		Pointer,
		Color,
		UniqueId,
		Transform,

		COUNT
	};

	public enum eDocumentSource : byte
	{
		/// <summary>
		/// The values run from 0 to 30 with COUNT at 31. They go across as one byte in
		/// VLIBCreateDocument and VLIBStickySettingsRead.
		/// </summary>
		Unknown = 0,
		Talrinix,
		ADAPT,
		ETABS,
		Tekla,
		IFC,
		CyclonePTS,
		CyclonePTX,
		WavefrontOBJ,
		Revit2015,
		Revit2016,
		Revit2017,
		Revit2018,
		Revit2019,
		Revit2020,
		Revit2021,
		Revit2022,
		Revit2023,
		Revit2024,
		Revit2025,
		Revit2026,
		Revit2027,
		Revit2028,
		Revit2029,
		Revit2030,
		LAS,
		LAZ,
		PCD,
		E57,
		XYZ,
		ASC,

		COUNT
	};

	public enum eElectricalSystemType : byte
	{
		/// <summary>
		/// This is sent as one byte in VLIBCreateElectricalSystem, while the separate circuit type
		/// there stays a plain int.
		/// </summary>
		Unknown = 0,
		Communication,
		Controls,
		Data,
		FireAlarm,
		NurseCall,
		PowerBalanced,
		PowerCircuit,
		PowerUnBalanced,
		Security,
		Telephone,

		COUNT
	};

	public enum eIssueStatus : byte
	{
		/// <summary>
		/// New is 0, so a zero byte from native code reads as New.
		/// </summary>
		New = 0,
		Assigned,
		Invalid,
		Resolved,
		Verified,

		COUNT
	};

	public enum eMaterialPhysicalBehavior : byte
	{
		Isotropic = 0,		//Standard material with uniform mechanical properties
		Orthotropic,		//Properties vary with direction (along principal axes)
		TransverseIsotropic,//Isotropic except in direction normal to a plane of symmetry
		Uniaxial,			//Specific to direction, for modeling composites such as tension-only materials like cables

		COUNT
	};

	public enum eMaterialThermalBehavior : byte
	{
		/// <summary>
		/// Only two behaviors exist here, against four in the mechanical-behavior enum above.
		/// </summary>
		Isotropic = 0,
		Orthotropic,

		COUNT
	};

	public enum eMaterialType : byte
	{
		/// <summary>
		/// Asphalt, not Unknown, is 0, so default(eMaterialType) is Asphalt. Unknown sits at 26,
		/// and COUNT is 29.
		/// </summary>
		Asphalt = 0,
		Ceramic,
		Concrete,
		Earth,
		Fabric,
		Gas,
		Glass,
		Gravel,
		Laminate,
		Liquid,
		Masonry,
		Metal,
		Steel,
		Aluminum,
		PaintAndCoating,
		Paper,
		Plaster,
		Plastic,
		ResinAndEpoxy,
		Rubber,
		Sand,
		Soil,
		Stone,
		Stucco,
		Substrate,
		Tile,
		Unknown,
		Wood,
		Prestressing,

		COUNT
	}

	public enum eMaterialWoodConstruction : byte
	{
		/// <summary>
		/// This is passed as the last argument of VLIBSetMaterialWoodConstruction's caller,
		/// VLIBSetMaterialWoodProperties, as one byte.
		/// </summary>
		Natural = 0,
		Glued,
		GluedKertoS,
		GluedKertoQ,
		LVL,

		COUNT
	}

	public enum eMechanicalSystemType : byte
	{
		/// <summary>
		/// Fitting is 5 and Global is 6 here, but 7 and 8 in ePlumbingSystemType, so casting
		/// between the two enums changes meaning.
		/// </summary>
		Unknown = 0,
		SupplyAir,
		ReturnAir,
		ExhaustAir,
		OtherAir,
		Fitting,
		Global,

		COUNT
	};

	public enum ePlumbingSystemType : byte
	{
		/// <summary>
		/// The members are indented with spaces unlike the rest of the file, which does not affect
		/// their values, 0 through 13 with COUNT at 14.
		/// </summary>
		Unknown = 0,
        DomesticColdWater,
        DomesticHotWater,
        FireProtectDry,
        FireProtectOther,
        FireProtectPreaction,
        FireProtectWet,
        Fitting,
        Global,
        OtherPipe,
        ReturnHydronic,
        Sanitary,
        SupplyHydronic,
        Vent,

        COUNT
	};

	public enum eRegistryVariable : byte
	{
		/// <summary>
		/// The values run from 0 to 25 with COUNT at 26. Each variable is read and written through
		/// the typed sticky-settings calls, and the enum itself records no value type per variable.
		/// </summary>
		IncludeHidden = 0,
		TessellateDetail,
		TessellateCustom,
		ExportCacheSize_Processing,
		ExportCacheSize_FileWrite,
		RevitThreadCount,
		PointCloudsMaximumPointCount,
		PointCloudsPointAverageDistance,
		PointCloudsExportAll,
		ExportViews,
		ConsiderSurveyPointAndTrueNorth,
		ExportInstanceParameters,
		ExportFamilyParameters,
		DetectCircleSections,
		OriginalGeometry,
		ExportViewSpecificElements,
		ExportViewName,
		IncludeLinkedFiles,
		ExcludedComponentTypes,
		LowMemoryMode,
		AutoCompact,
		IncludeParameters,
		IncludeIssues,
		ImportFileName,
		IncludeGeometry,
		ForceFineDetailLevel,

		COUNT
	};

	public enum eResourceType : byte
	{
		/// <summary>
		/// This is used by VLIBCreateNamedResourceUniqueId. The values run from 0 to 22 with COUNT
		/// at 23.
		/// </summary>
		Geometry = 0,
		Parameter,
		Filter,
		Family,
		Issue,
		Operation,
		Document,
		Material,
		System,
		User,
		Workset,
		Scene,
		Level,
		View,
		SolidGeometry,
		UserGroup,
		LoadCase,
		LoadCombination,
		Rule,
		RuleSet,
		Report,
		ReportSet,
		TakeoffCategory,

		COUNT
	};

	public enum eSeverity : byte
	{
		/// <summary>
		/// None is 0, so a zero byte reads as no severity rather than Low.
		/// </summary>
		None = 0,
		Low,
		Medium,
		High,
		Critical,

		COUNT
	};

	public enum eUnitMode : byte
	{
		/// <summary>
		/// This is passed as one byte to VLIBStickySettingsRead.
		/// </summary>
		SI = 0,
		Imperial,
		Custom,

		COUNT
	};

	public enum eUnitType : Int16
	{
		/// <summary>
		/// This is the only Int16-backed enum here, so every unit argument crosses as 16 bits. None
		/// is 0 and Meters is 1.
		/// </summary>
		None = 0,

		// Distance
		Meters,
		Feet,
		Inches,
		Centimeters,
		Millimeters,
		Micrometers,
		Yards,
		Decimeter,
		Kilometers,
		Miles,
		StationingMeters,
		StationingFeet,
		USSurveyFeet,

		/// <summary>
		/// The unused placeholders reserve slots inside each unit group, so a new named unit can
		/// take one and leave every later value unchanged. The distance group spans 1 to 20, with
		/// USSurveyFeet at 13.
		/// </summary>
		UnusedDistance3,
		UnusedDistance4,
		UnusedDistance5,
		UnusedDistance6,
		UnusedDistance7,
		UnusedDistance8,
		UnusedDistance9,

		// Area
		Meters2,
		/// <summary>
		/// Area starts at Meters2 = 21, after the 20 distance slots. Its 11 named units reach
		/// Miles2 = 31, and 10 placeholders carry it to 41.
		/// </summary>
		Feet2,
		Inches2,
		Centimeters2,
		Millimeters2,
		Micrometers2,
		Yards2,
		Acres,
		Hectares,
		Kilometers2,
		Miles2,

		UnusedArea0,
		UnusedArea1,
		UnusedArea2,
		UnusedArea3,
		UnusedArea4,
		UnusedArea5,
		UnusedArea6,
		UnusedArea7,
		UnusedArea8,
		UnusedArea9,

		// Volume
		Meters3,
		/// <summary>
		/// Volume starts at Meters3 = 42. Liters is 49 and USGallons 50, and placeholders fill 51
		/// to 60.
		/// </summary>
		Feet3,
		Inches3,
		Centimeters3,
		Millimeters3,
		Micrometers3,
		Yards3,
		Liters,
		USGallons,

		UnusedVolume0,
		UnusedVolume1,
		UnusedVolume2,
		UnusedVolume3,
		UnusedVolume4,
		UnusedVolume5,
		UnusedVolume6,
		UnusedVolume7,
		UnusedVolume8,
		UnusedVolume9,

		// Force
		KiloNewtons,
		/// <summary>
		/// Force starts at KiloNewtons = 61, so TonneForce is 62. This group has 11 placeholders,
		/// 72 to 82, not 10, so group sizes cannot be assumed uniform when counting values.
		/// </summary>
		TonneForce,
		KiloPoundForce,
		KilogramForce,
		PoundForce,
		Newtons,
		OunceForce,
		GramForce,
		MegaNewtons,
		Decanewtons,
		USTonForce,

		UnusedForce0,
		UnusedForce1,
		UnusedForce2,
		UnusedForce3,
		UnusedForce4,
		UnusedForce5,
		UnusedForce6,
		UnusedForce7,
		UnusedForce8,
		UnusedForce9,
		UnusedForce10,

		// Angle
		Degrees,
		/// <summary>
		/// Degrees is 83, so Radians is 84 and Gradians 85.
		/// </summary>
		Radians,
		Gradians,

		UnusedAngle0,
		UnusedAngle1,
		UnusedAngle2,
		UnusedAngle3,
		UnusedAngle4,
		UnusedAngle5,
		UnusedAngle6,
		UnusedAngle7,
		UnusedAngle8,
		UnusedAngle9,

		// Mass
		Kiloton,
		/// <summary>
		/// Mass starts at Kiloton = 96, so Tonne is 97. The 9 named units end at USTon = 104,
		/// before 10 placeholders.
		/// </summary>
		Tonne,
		KiloPound,
		Kilogram,
		Pound,
		Ounce,
		Gram,
		Milligram,
		USTon,

		UnusedMass0,
		UnusedMass1,
		UnusedMass2,
		UnusedMass3,
		UnusedMass4,
		UnusedMass5,
		UnusedMass6,
		UnusedMass7,
		UnusedMass8,
		UnusedMass9,

		// ThermalExpansion
		InverseCelsius,
		InverseFahrenheit,
		MicrometersPerMeterCelsius,
		MicroinchesPerInchFahrenheit,

		UnusedThermalExpansion0,
		UnusedThermalExpansion1,
		UnusedThermalExpansion2,
		UnusedThermalExpansion3,
		UnusedThermalExpansion4,
		UnusedThermalExpansion5,
		UnusedThermalExpansion6,
		UnusedThermalExpansion7,
		UnusedThermalExpansion8,
		UnusedThermalExpansion9,

		// Temperature,
		Celsius,
		Fahrenheit,
		Kelvin,
		Rankine,

		UnusedTemperature0,
		UnusedTemperature1,
		UnusedTemperature2,
		UnusedTemperature3,
		UnusedTemperature4,
		UnusedTemperature5,
		UnusedTemperature6,
		UnusedTemperature7,
		UnusedTemperature8,
		UnusedTemperature9,

		// PressureAndForceScalar,
		MetersPerKilonewton,
		FeetPerKip,

		UnusedForceScale0,
		UnusedForceScale1,
		UnusedForceScale2,
		UnusedForceScale3,
		UnusedForceScale4,
		UnusedForceScale5,
		UnusedForceScale6,
		UnusedForceScale7,
		UnusedForceScale8,
		UnusedForceScale9,

		// Pressure
		Pascals,
		/// <summary>
		/// The pressure group begins with Pascals just above. Its 21 named units are the largest
		/// group so far, followed by ten placeholders.
		/// </summary>
		KilogramForcePerMeter2,
		PoundsForcePerInch2,
		Bar,
		Atmospheres,
		KipPerInch2,
		KipPerFoot2,
		PoundsForcePerFoot2,
		KiloPascals,
		KiloNewtonsPerMeter2,
		MegaPascals,
		NewtonsPerMillimeter2,
		MegaNewtonsPerMeter2,
		KiloNewtonsPerCentimeter2,
		TonneForcePerMeter2,
		InchesOfMercury,
		MillimetersOfMercury,
		DecanewtonsPerMeter2,
		KiloNewtonsPerMillimeter2,
		InchesOfWater,
		FeetOfWater,

		UnusedPressure0,
		UnusedPressure1,
		UnusedPressure2,
		UnusedPressure3,
		UnusedPressure4,
		UnusedPressure5,
		UnusedPressure6,
		UnusedPressure7,
		UnusedPressure8,
		UnusedPressure9,

		// Time,
		Days,
		Hours,
		Minutes,
		Seconds,
		Milliseconds,

		UnusedTime0,
		UnusedTime1,
		UnusedTime2,
		UnusedTime3,
		UnusedTime4,
		UnusedTime5,
		UnusedTime6,
		UnusedTime7,
		UnusedTime8,
		UnusedTime9,

		// Percentages,
		Percent,
		PerMille,

		UnusedPercent0,
		UnusedPercent1,
		UnusedPercent2,
		UnusedPercent3,
		UnusedPercent4,
		UnusedPercent5,
		UnusedPercent6,
		UnusedPercent7,
		UnusedPercent8,
		UnusedPercent9,

		// Current,
		Ampere,
		Kiloampere,
		Milliampere,

		UnusedCurrent0,
		UnusedCurrent1,
		UnusedCurrent2,
		UnusedCurrent3,
		UnusedCurrent4,
		UnusedCurrent5,
		UnusedCurrent6,
		UnusedCurrent7,
		UnusedCurrent8,
		UnusedCurrent9,

		// Voltage,
		Volt,
		Kilovolt,
		Millivolt,

		UnusedVoltage0,
		UnusedVoltage1,
		UnusedVoltage2,
		UnusedVoltage3,
		UnusedVoltage4,
		UnusedVoltage5,
		UnusedVoltage6,
		UnusedVoltage7,
		UnusedVoltage8,
		UnusedVoltage9,

		// Resistance,
		Ohms,

		UnusedResistance0,
		UnusedResistance1,
		UnusedResistance2,
		UnusedResistance3,
		UnusedResistance4,
		UnusedResistance5,
		UnusedResistance6,
		UnusedResistance7,
		UnusedResistance8,
		UnusedResistance9,

		// ElectricalPower,
		Watt,
		DecibelMilliwatt,
		DecibelWatt,
		Kilowatt,
		BTUPerSecond,
		BTUPerHour,
		CaloriePerSecond,
		KilocaloriePerSecond,
		Horsepower,

		UnusedElectricalPower0,
		UnusedElectricalPower1,
		UnusedElectricalPower2,
		UnusedElectricalPower3,
		UnusedElectricalPower4,
		UnusedElectricalPower5,
		UnusedElectricalPower6,
		UnusedElectricalPower7,
		UnusedElectricalPower8,
		UnusedElectricalPower9,

		// ReactivePower,			 
		VoltAmpereReactive,

		UnusedReactivePower0,
		UnusedReactivePower1,
		UnusedReactivePower2,
		UnusedReactivePower3,
		UnusedReactivePower4,
		UnusedReactivePower5,
		UnusedReactivePower6,
		UnusedReactivePower7,
		UnusedReactivePower8,
		UnusedReactivePower9,

		// ApparentPower,
		VoltAmpere,
		KilovoltAmpere,

		UnusedApparentPower0,
		UnusedApparentPower1,
		UnusedApparentPower2,
		UnusedApparentPower3,
		UnusedApparentPower4,
		UnusedApparentPower5,
		UnusedApparentPower6,
		UnusedApparentPower7,
		UnusedApparentPower8,
		UnusedApparentPower9,

		// Capacitance,
		Farad,

		UnusedCapacitance0,
		UnusedCapacitance1,
		UnusedCapacitance2,
		UnusedCapacitance3,
		UnusedCapacitance4,
		UnusedCapacitance5,
		UnusedCapacitance6,
		UnusedCapacitance7,
		UnusedCapacitance8,
		UnusedCapacitance9,

		// Inductance,
		Henry,

		UnusedInductance0,
		UnusedInductance1,
		UnusedInductance2,
		UnusedInductance3,
		UnusedInductance4,
		UnusedInductance5,
		UnusedInductance6,
		UnusedInductance7,
		UnusedInductance8,
		UnusedInductance9,

		// ElectricCharge,
		Coulomb,
		AmpereHour,

		UnusedElectricCharge0,
		UnusedElectricCharge1,
		UnusedElectricCharge2,
		UnusedElectricCharge3,
		UnusedElectricCharge4,
		UnusedElectricCharge5,
		UnusedElectricCharge6,
		UnusedElectricCharge7,
		UnusedElectricCharge8,
		UnusedElectricCharge9,

		// Energy,
		Joule,
		KilowattHour,
		ElectronVolt,
		Kilojoule,
		Calorie,
		Kilocalorie,

		UnusedEnergy0,
		UnusedEnergy1,
		UnusedEnergy2,
		UnusedEnergy3,
		UnusedEnergy4,
		UnusedEnergy5,
		UnusedEnergy6,
		UnusedEnergy7,
		UnusedEnergy8,
		UnusedEnergy9,

		// Resistivity,
		OhmMeter,

		UnusedResistivity0,
		UnusedResistivity1,
		UnusedResistivity2,
		UnusedResistivity3,
		UnusedResistivity4,
		UnusedResistivity5,
		UnusedResistivity6,
		UnusedResistivity7,
		UnusedResistivity8,
		UnusedResistivity9,

		// ElectricField,
		VoltsPerMeter,
		NewtonsPerCoulomb,

		UnusedElectricField0,
		UnusedElectricField1,
		UnusedElectricField2,
		UnusedElectricField3,
		UnusedElectricField4,
		UnusedElectricField5,
		UnusedElectricField6,
		UnusedElectricField7,
		UnusedElectricField8,
		UnusedElectricField9,

		// ElectricFlux,
		VoltMeter,

		UnusedElectricFlux0,
		UnusedElectricFlux1,
		UnusedElectricFlux2,
		UnusedElectricFlux3,
		UnusedElectricFlux4,
		UnusedElectricFlux5,
		UnusedElectricFlux6,
		UnusedElectricFlux7,
		UnusedElectricFlux8,
		UnusedElectricFlux9,

		// MagneticField,
		Tesla,
		Gauss,

		UnusedMagneticField0,
		UnusedMagneticField1,
		UnusedMagneticField2,
		UnusedMagneticField3,
		UnusedMagneticField4,
		UnusedMagneticField5,
		UnusedMagneticField6,
		UnusedMagneticField7,
		UnusedMagneticField8,
		UnusedMagneticField9,

		// MagneticFlux,	 
		Weber,

		UnusedMagneticFlux0,
		UnusedMagneticFlux1,
		UnusedMagneticFlux2,
		UnusedMagneticFlux3,
		UnusedMagneticFlux4,
		UnusedMagneticFlux5,
		UnusedMagneticFlux6,
		UnusedMagneticFlux7,
		UnusedMagneticFlux8,
		UnusedMagneticFlux9,

		// Frequency,
		Hertz,
		Kilohertz,
		Megahertz,
		Gigahertz,

		UnusedFrequency0,
		UnusedFrequency1,
		UnusedFrequency2,
		UnusedFrequency3,
		UnusedFrequency4,
		UnusedFrequency5,
		UnusedFrequency6,
		UnusedFrequency7,
		UnusedFrequency8,
		UnusedFrequency9,

		// Speed,
		MetersPerSecond,
		KilometersPerHour,
		FeetPerSecond,
		MilesPerHour,
		FeetPerMinute,
		CentimetersPerMinute,

		UnusedSpeed0,
		UnusedSpeed1,
		UnusedSpeed2,
		UnusedSpeed3,
		UnusedSpeed4,
		UnusedSpeed5,
		UnusedSpeed6,
		UnusedSpeed7,
		UnusedSpeed8,
		UnusedSpeed9,

		// Acceleration,
		MetersPerSecond2,
		FeetPerSecond2,
		KilometersPerSecond2,
		InchesPerSecond2,
		MilesPerSecond2,

		UnusedAcceleration0,
		UnusedAcceleration1,
		UnusedAcceleration2,
		UnusedAcceleration3,
		UnusedAcceleration4,
		UnusedAcceleration5,
		UnusedAcceleration6,
		UnusedAcceleration7,
		UnusedAcceleration8,
		UnusedAcceleration9,

		// Flow,
		Meters3PerSecond,
		Meters3PerMinute,
		Meters3PerHour,
		Centimeters3PerSecond,
		Centimeters3PerMinute,
		Centimeters3PerHour,
		LitersPerSecond,
		LitersPerMinute,
		LitersPerHour,
		Feet3PerSecond,
		Feet3PerMinute,
		Feet3PerHour,
		Inch3PerSecond,
		Inch3PerMinute,
		Inch3PerHour,
		GallonsPerSecond,
		GallonsPerMinute,
		GallonsPerHour,

		UnusedFlow0,
		UnusedFlow1,
		UnusedFlow2,
		UnusedFlow3,
		UnusedFlow4,
		UnusedFlow5,
		UnusedFlow6,
		UnusedFlow7,
		UnusedFlow8,
		UnusedFlow9,

		// Density,
		KilogramsPerMeter3,
		PoundsPerFoot3,
		PoundsPerInch3,

		UnusedDensity0,
		UnusedDensity1,
		UnusedDensity2,
		UnusedDensity3,
		UnusedDensity4,
		UnusedDensity5,
		UnusedDensity6,
		UnusedDensity7,
		UnusedDensity8,
		UnusedDensity9,

		// Torque,
		NewtonMeter,
		KilonewtonMeter,
		KilogramForceMeter,
		GramForceMeter,
		OunceForceFoot,
		PoundForceFoot,
		KilopoundForceFoot,
		DecanewtonMeter,
		MeganewtonMeter,
		TonneForceMeter,

		UnusedTorque0,
		UnusedTorque1,
		UnusedTorque2,
		UnusedTorque3,
		UnusedTorque4,
		UnusedTorque5,
		UnusedTorque6,
		UnusedTorque7,
		UnusedTorque8,
		UnusedTorque9,

		// DataSize,
		Byte,
		Kilobyte,
		Megabyte,
		Gigabyte,
		Terabyte,

		UnusedDataSize0,
		UnusedDataSize1,
		UnusedDataSize2,
		UnusedDataSize3,
		UnusedDataSize4,
		UnusedDataSize5,
		UnusedDataSize6,
		UnusedDataSize7,
		UnusedDataSize8,
		UnusedDataSize9,

		// DynamicViscosity,
		Poise,
		Centipoise,
		PascalSecond,
		PoundsPerFootHour,
		PoundsPerFootSecond,

		UnusedDynamicViscosity0,
		UnusedDynamicViscosity1,
		UnusedDynamicViscosity2,
		UnusedDynamicViscosity3,
		UnusedDynamicViscosity4,
		UnusedDynamicViscosity5,
		UnusedDynamicViscosity6,
		UnusedDynamicViscosity7,
		UnusedDynamicViscosity8,
		UnusedDynamicViscosity9,

		// Conductivity,
		WattsPerMeterKelvin,
		BTUPerFootHourFahrenheit,

		UnusedConductivity0,
		UnusedConductivity1,
		UnusedConductivity2,
		UnusedConductivity3,
		UnusedConductivity4,
		UnusedConductivity5,
		UnusedConductivity6,
		UnusedConductivity7,
		UnusedConductivity8,
		UnusedConductivity9,

		// HeatCapacity,
		JoulePerKelvin,
		KilojoulePerKelvin,
		BTUPerFahrenheit,

		UnusedHeatCapacity0,
		UnusedHeatCapacity1,
		UnusedHeatCapacity2,
		UnusedHeatCapacity3,
		UnusedHeatCapacity4,
		UnusedHeatCapacity5,
		UnusedHeatCapacity6,
		UnusedHeatCapacity7,
		UnusedHeatCapacity8,
		UnusedHeatCapacity9,

		// SpecificHeatCapacity,
		JoulePerGramCelsius,
		JoulePerKilogramCelsius,
		BTUPerPoundFahrenheit,

		UnusedSpecificHeatCapacity0,
		UnusedSpecificHeatCapacity1,
		UnusedSpecificHeatCapacity2,
		UnusedSpecificHeatCapacity3,
		UnusedSpecificHeatCapacity4,
		UnusedSpecificHeatCapacity5,
		UnusedSpecificHeatCapacity6,
		UnusedSpecificHeatCapacity7,
		UnusedSpecificHeatCapacity8,
		UnusedSpecificHeatCapacity9,

		// Permeability,
		NanogramsPerPascalSecondMeter2,
		KilogramsPerPascalSecondMeter2,
		GrainPerFoot2HourInHg,

		UnusedPermeability1,
		UnusedPermeability2,
		UnusedPermeability3,
		UnusedPermeability4,
		UnusedPermeability5,
		UnusedPermeability6,
		UnusedPermeability7,
		UnusedPermeability8,
		UnusedPermeability9,

		// Heat,
		Therms,
		BTU,

		UnusedHeat0,
		UnusedHeat1,
		UnusedHeat2,
		UnusedHeat3,
		UnusedHeat4,
		UnusedHeat5,
		UnusedHeat6,
		UnusedHeat7,
		UnusedHeat8,
		UnusedHeat9,

		// PowerDensity,
		WattsPerMeter2,
		WattsPerFoot2,
		BTUPerHourFoot2,

		UnusedPowerDensity0,
		UnusedPowerDensity1,
		UnusedPowerDensity2,
		UnusedPowerDensity3,
		UnusedPowerDensity4,
		UnusedPowerDensity5,
		UnusedPowerDensity6,
		UnusedPowerDensity7,
		UnusedPowerDensity8,
		UnusedPowerDensity9,

		// Illuminance,
		Lux,
		CandlesPerFoot,
		LambertPerFoot,

		UnusedIlluminance0,
		UnusedIlluminance1,
		UnusedIlluminance2,
		UnusedIlluminance3,
		UnusedIlluminance4,
		UnusedIlluminance5,
		UnusedIlluminance6,
		UnusedIlluminance7,
		UnusedIlluminance8,
		UnusedIlluminance9,

		// Luminance,
		CandelaPerMeter2,

		UnusedLuminance0,
		UnusedLuminance1,
		UnusedLuminance2,
		UnusedLuminance3,
		UnusedLuminance4,
		UnusedLuminance5,
		UnusedLuminance6,
		UnusedLuminance7,
		UnusedLuminance8,
		UnusedLuminance9,

		// LuminousIntensity,
		Candela,
		CandlePower,

		UnusedLuminousIntensity0,
		UnusedLuminousIntensity1,
		UnusedLuminousIntensity2,
		UnusedLuminousIntensity3,
		UnusedLuminousIntensity4,
		UnusedLuminousIntensity5,
		UnusedLuminousIntensity6,
		UnusedLuminousIntensity7,
		UnusedLuminousIntensity8,
		UnusedLuminousIntensity9,

		// LuminousFlux,
		Lumens,

		UnusedLuminousFlux0,
		UnusedLuminousFlux1,
		UnusedLuminousFlux2,
		UnusedLuminousFlux3,
		UnusedLuminousFlux4,
		UnusedLuminousFlux5,
		UnusedLuminousFlux6,
		UnusedLuminousFlux7,
		UnusedLuminousFlux8,
		UnusedLuminousFlux9,

		// LuminousEfficacy,
		LumensPerWatt,

		UnusedLuminousEfficacy0,
		UnusedLuminousEfficacy1,
		UnusedLuminousEfficacy2,
		UnusedLuminousEfficacy3,
		UnusedLuminousEfficacy4,
		UnusedLuminousEfficacy5,
		UnusedLuminousEfficacy6,
		UnusedLuminousEfficacy7,
		UnusedLuminousEfficacy8,
		UnusedLuminousEfficacy9,

		// LinearForce,
		NewtonsPerMeter,
		DecanewtonsPerMeter,
		KilonewtonsPerMeter,
		MeganewtonsPerMeter,
		KilopoundForcePerFoot,
		KilogramForcePerMeter,
		TonneForcePerMeter,
		PoundForcePerFoot,
		NewtonsPerMillimeter,
		KilopoundForcePerInch,

		UnusedLinearForce2,
		UnusedLinearForce3,
		UnusedLinearForce4,
		UnusedLinearForce5,
		UnusedLinearForce6,
		UnusedLinearForce7,
		UnusedLinearForce8,
		UnusedLinearForce9,

		// ThermalTransmittance,
		WattsPerMeter2Kelvin,
		BTUPerHourFoot2Fahrenheit,

		UnusedThermalTransmittance0,
		UnusedThermalTransmittance1,
		UnusedThermalTransmittance2,
		UnusedThermalTransmittance3,
		UnusedThermalTransmittance4,
		UnusedThermalTransmittance5,
		UnusedThermalTransmittance6,
		UnusedThermalTransmittance7,
		UnusedThermalTransmittance8,
		UnusedThermalTransmittance9,

		// ThermalResistance,
		Meter2KelvinPerWatt,
		HourFoot2FahrenheitPerBTU,

		UnusedThermalResistance0,
		UnusedThermalResistance1,
		UnusedThermalResistance2,
		UnusedThermalResistance3,
		UnusedThermalResistance4,
		UnusedThermalResistance5,
		UnusedThermalResistance6,
		UnusedThermalResistance7,
		UnusedThermalResistance8,
		UnusedThermalResistance9,

		// LinearDensity,
		KilogramPerMeter,
		PoundsPerFoot,

		UnusedLinearDensity0,
		UnusedLinearDensity1,
		UnusedLinearDensity2,
		UnusedLinearDensity3,
		UnusedLinearDensity4,
		UnusedLinearDensity5,
		UnusedLinearDensity6,
		UnusedLinearDensity7,
		UnusedLinearDensity8,
		UnusedLinearDensity9,

		// SpecificEnergy
		JoulePerGram,
		BTUPerPound,

		UnusedSpecificEnergy0,
		UnusedSpecificEnergy1,
		UnusedSpecificEnergy2,
		UnusedSpecificEnergy3,
		UnusedSpecificEnergy4,
		UnusedSpecificEnergy5,
		UnusedSpecificEnergy6,
		UnusedSpecificEnergy7,
		UnusedSpecificEnergy8,
		UnusedSpecificEnergy9,

		// Unit
		UnusedUnit0,
		/// <summary>
		/// This block holds only placeholders and no named unit. It still occupies eleven values,
		/// which every later member depends on.
		/// </summary>
		UnusedUnit1,
		UnusedUnit2,
		UnusedUnit3,
		UnusedUnit4,
		UnusedUnit5,
		UnusedUnit6,
		UnusedUnit7,
		UnusedUnit8,
		UnusedUnit9,
		UnusedUnit10,

		// SpecificWeight,
		KilonewtonsPerMeter3,
		PoundForcePerFoot3,
		KipPerInch3,
		KipPerFoot3,

		UnusedSpecificWeight0,
		UnusedSpecificWeight1,
		UnusedSpecificWeight2,
		UnusedSpecificWeight3,
		UnusedSpecificWeight4,
		UnusedSpecificWeight5,
		UnusedSpecificWeight6,
		UnusedSpecificWeight7,
		UnusedSpecificWeight8,
		UnusedSpecificWeight9,

		// HeatGenerationPerVolume
		WattsPerMeter3,
		WattsPerFoot3,
		BTUPerHourFoot3,

		UnusedHeatGenerationPerVolume0,
		UnusedHeatGenerationPerVolume1,
		UnusedHeatGenerationPerVolume2,
		UnusedHeatGenerationPerVolume3,
		UnusedHeatGenerationPerVolume4,
		UnusedHeatGenerationPerVolume5,
		UnusedHeatGenerationPerVolume6,
		UnusedHeatGenerationPerVolume7,
		UnusedHeatGenerationPerVolume8,
		UnusedHeatGenerationPerVolume9,

		// Currency
		AustralianDollar,
		/// <summary>
		/// Currencies are treated as units here, so a currency parameter travels through the same
		/// 16-bit unit argument as a length.
		/// </summary>
		BahrainiDinar,
		BrazilianReal,
		BritishPound,
		CanadianDollar,
		CaymanIslandDollar,
		ChileanPeso,
		ChineseYuanRenminbi,
		CzechKoruna,
		DanishKrone,
		Euro,
		HongKongDollar,
		HungarianForint,
		IndianRupee,
		IndonesiaRupiah,
		IsraeliNewShekel,
		JapaneseYen,
		KoreanWon,
		KuwaitiDinar,
		MalaysianRinggit,
		MexicanPeso,
		NewZealandDollar,
		NorwegianKrone,
		OmaniRial,
		PakistanRupee,
		PhilippinePiso,
		PolishZloty,
		RussianRuble,
		SingaporeDollar,
		SouthAfricanRand,
		SwedishKrona,
		SwissFranc,
		TaiwanDollar,
		ThaiBaht,
		TurkishLira,
		USDollar,

		UnusedCurrency0,
		UnusedCurrency1,
		UnusedCurrency2,
		UnusedCurrency3,
		UnusedCurrency4,
		UnusedCurrency5,
		UnusedCurrency6,
		UnusedCurrency7,
		UnusedCurrency8,
		UnusedCurrency9,

		// LinearPressure
		PascalsPerMeter,

		UnusedLinearPressure0,
		UnusedLinearPressure1,
		UnusedLinearPressure2,
		UnusedLinearPressure3,
		UnusedLinearPressure4,
		UnusedLinearPressure5,
		UnusedLinearPressure6,
		UnusedLinearPressure7,
		UnusedLinearPressure8,
		UnusedLinearPressure9,
		UnusedLinearPressure10,

		// AngularVelocity
		RadiansPerSecond,

		UnusedAngularVelocity0,
		UnusedAngularVelocity1,
		UnusedAngularVelocity2,
		UnusedAngularVelocity3,
		UnusedAngularVelocity4,
		UnusedAngularVelocity5,
		UnusedAngularVelocity6,
		UnusedAngularVelocity7,
		UnusedAngularVelocity8,
		UnusedAngularVelocity9,

		// Meters3PerKilonewton,
		Meters3PerKilonewton,
		Feet3PerKip,

		UnusedAreaForceScale0,
		UnusedAreaForceScale1,
		UnusedAreaForceScale2,
		UnusedAreaForceScale3,
		UnusedAreaForceScale4,
		UnusedAreaForceScale5,
		UnusedAreaForceScale6,
		UnusedAreaForceScale7,
		UnusedAreaForceScale8,
		UnusedAreaForceScale9,
		UnusedAreaForceScale10,

		// Meters2PerKilonewton
		Meters2PerKilonewton,
		Feet2PerKip,

		UnusedLinearForceScale0,
		UnusedLinearForceScale1,
		UnusedLinearForceScale2,
		UnusedLinearForceScale3,
		UnusedLinearForceScale4,
		UnusedLinearForceScale5,
		UnusedLinearForceScale6,
		UnusedLinearForceScale7,
		UnusedLinearForceScale8,
		UnusedLinearForceScale9,

		// InverseKilonewton
		InverseKilonewton,
		InverseKip,

		UnusedMomentScale0,
		UnusedMomentScale1,
		UnusedMomentScale2,
		UnusedMomentScale3,
		UnusedMomentScale4,
		UnusedMomentScale5,
		UnusedMomentScale6,
		UnusedMomentScale7,
		UnusedMomentScale8,
		UnusedMomentScale9,

		// NewtonMetersPerMeter
		NewtonMetersPerMeter,
		DecanewtonMetersPerMeter,
		KilonewtonMetersPerMeter,
		MeganewtonMetersPerMeter,
		KilogramForceMetersPerMeter,
		TonneForceMetersPerMeter,
		KipFeetPerFoot,
		PoundForceFeetPerFoot,

		UnusedLinearMoment0,
		UnusedLinearMoment1,
		UnusedLinearMoment2,
		UnusedLinearMoment3,
		UnusedLinearMoment4,
		UnusedLinearMoment5,
		UnusedLinearMoment6,
		UnusedLinearMoment7,
		UnusedLinearMoment8,
		UnusedLinearMoment9,

		// KilonewtonMetersPerRadian
		KilonewtonMetersPerRadian,
		KipFeetPerRadian,

		UnusedForceLengthPerAngle0,
		UnusedForceLengthPerAngle1,
		UnusedForceLengthPerAngle2,
		UnusedForceLengthPerAngle3,
		UnusedForceLengthPerAngle4,
		UnusedForceLengthPerAngle5,
		UnusedForceLengthPerAngle6,
		UnusedForceLengthPerAngle7,
		UnusedForceLengthPerAngle8,
		UnusedForceLengthPerAngle9,

		// KilonewtonMetersPerRadianPerMeter
		KilonewtonMetersPerRadianPerMeter,
		KipFeetPerRadianPerFoot,

		UnusedLinearForceLengthPerAngle0,
		UnusedLinearForceLengthPerAngle1,
		UnusedLinearForceLengthPerAngle2,
		UnusedLinearForceLengthPerAngle3,
		UnusedLinearForceLengthPerAngle4,
		UnusedLinearForceLengthPerAngle5,
		UnusedLinearForceLengthPerAngle6,
		UnusedLinearForceLengthPerAngle7,
		UnusedLinearForceLengthPerAngle8,
		UnusedLinearForceLengthPerAngle9,

		// AirflowDensity
		LitersPerSecondMeter2,
		Feet3PerMinuteFoot2,

		UnusedAirflowDensity0,
		UnusedAirflowDensity1,
		UnusedAirflowDensity2,
		UnusedAirflowDensity3,
		UnusedAirflowDensity4,
		UnusedAirflowDensity5,
		UnusedAirflowDensity6,
		UnusedAirflowDensity7,
		UnusedAirflowDensity8,
		UnusedAirflowDensity9,

		// AreaPerUnitLength
		Meters2PerMeter,
		Centimeters2PerMeter,
		Millimeters2PerMeter,
		Feet2PerFoot,
		Inches2PerFoot,

		UnusedAreaPerUnitLength0,
		UnusedAreaPerUnitLength1,
		UnusedAreaPerUnitLength2,
		UnusedAreaPerUnitLength3,
		UnusedAreaPerUnitLength4,
		UnusedAreaPerUnitLength5,
		UnusedAreaPerUnitLength6,
		UnusedAreaPerUnitLength7,
		UnusedAreaPerUnitLength8,
		UnusedAreaPerUnitLength9,

		// MassPerUnitArea
		KilogramsPerMeter2,
		PoundsPerFoot2,

		UnusedMassPerUnitArea0,
		UnusedMassPerUnitArea1,
		UnusedMassPerUnitArea2,
		UnusedMassPerUnitArea3,
		UnusedMassPerUnitArea4,
		UnusedMassPerUnitArea5,
		UnusedMassPerUnitArea6,
		UnusedMassPerUnitArea7,
		UnusedMassPerUnitArea8,
		UnusedMassPerUnitArea9,

		// Unitless,
		Integer,
		/// <summary>
		/// Integer, Text and Double let a parameter's unit name a plain value kind. The
		/// moment-per-area units follow directly, without placeholders before them.
		/// </summary>
		Text,
		Double,

		NewtonMetersPerMeter2,
		DecanewtonMetersPerMeter2,
		KilonewtonMetersPerMeter2,
		MeganewtonMetersPerMeter2,
		KilogramForceMetersPerMeter2,
		TonneForceMetersPerMeter2,
		KipFeetPerFoot2,
		PoundForceFeetPerFoot2,

		UnusedAreaMoment0,
		UnusedAreaMoment1,
		UnusedAreaMoment2,
		UnusedAreaMoment3,
		UnusedAreaMoment4,
		UnusedAreaMoment5,
		UnusedAreaMoment6,
		UnusedAreaMoment7,
		UnusedAreaMoment8,
		UnusedAreaMoment9,

		// AngularAcceleration
		RadiansPerSecond2,

		UnusedAngularAcceleration0,
		UnusedAngularAcceleration1,
		UnusedAngularAcceleration2,
		UnusedAngularAcceleration3,
		UnusedAngularAcceleration4,
		UnusedAngularAcceleration5,
		UnusedAngularAcceleration6,
		UnusedAngularAcceleration7,
		UnusedAngularAcceleration8,
		UnusedAngularAcceleration9,

		// DisplayLinearVelocity,
		MetersPerPixel,
		CentimetersPerPixel,
		MillimetersPerPixel,
		FeetPerPixel,
		InchesPerPixel,

		UnusedDisplayLinearVelocity0,
		UnusedDisplayLinearVelocity1,
		UnusedDisplayLinearVelocity2,
		UnusedDisplayLinearVelocity3,
		UnusedDisplayLinearVelocity4,
		UnusedDisplayLinearVelocity5,
		UnusedDisplayLinearVelocity6,
		UnusedDisplayLinearVelocity7,
		UnusedDisplayLinearVelocity8,
		UnusedDisplayLinearVelocity9,

		// DisplayLinearAcceleration
		MetersPerPixel2,
		CentimetersPerPixel2,
		MillimetersPerPixel2,
		FeetPerPixel2,
		InchesPerPixel2,

		UnusedDisplayLinearAcceleration0,
		UnusedDisplayLinearAcceleration1,
		UnusedDisplayLinearAcceleration2,
		UnusedDisplayLinearAcceleration3,
		UnusedDisplayLinearAcceleration4,
		UnusedDisplayLinearAcceleration5,
		UnusedDisplayLinearAcceleration6,
		UnusedDisplayLinearAcceleration7,
		UnusedDisplayLinearAcceleration8,
		UnusedDisplayLinearAcceleration9,

		// DisplayAngularVelocity	
		RadiansPerPixel,
		DegreesPerPixel,

		UnusedDisplayAngularVelocity0,
		UnusedDisplayAngularVelocity1,
		UnusedDisplayAngularVelocity2,
		UnusedDisplayAngularVelocity3,
		UnusedDisplayAngularVelocity4,
		UnusedDisplayAngularVelocity5,
		UnusedDisplayAngularVelocity6,
		UnusedDisplayAngularVelocity7,
		UnusedDisplayAngularVelocity8,
		UnusedDisplayAngularVelocity9,

		// DisplayAngularAcceleration
		RadiansPerPixel2,
		DegreesPerPixel2,

		UnusedDisplayAngularAcceleration0,
		UnusedDisplayAngularAcceleration1,
		UnusedDisplayAngularAcceleration2,
		UnusedDisplayAngularAcceleration3,
		UnusedDisplayAngularAcceleration4,
		UnusedDisplayAngularAcceleration5,
		UnusedDisplayAngularAcceleration6,
		UnusedDisplayAngularAcceleration7,
		UnusedDisplayAngularAcceleration8,
		UnusedDisplayAngularAcceleration9,

		/// <summary>
		/// COUNT is one past the last member and can bound a range check on a unit read back from
		/// native code. Int16 backing leaves room up to 32767.
		/// </summary>
		COUNT, // exclusive
	};
}
}
