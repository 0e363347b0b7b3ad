/*
 * Classifies a Revit element as an eComponentType by running a fixed chain of tests and returning
 * at the first one that decides. Hidden family instances are rejected first. Then come, in order,
 * the structural type of a family instance, the exact runtime type name, and the element's
 * category id looked up in a static map. Last, for results the map leaves as Unknown, a
 * view-specific test and namespace-prefix tests on the type name. The method fills the map itself
 * on the first call that finds it empty, and every later call reuses it.
 */
using System;

using static TalrinixLibInterface;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PririRia
{
	public partial class Utils
	{
		/// <summary>
		/// Returns the kind for e, which must not be null: e.Category, e.GetType() and
		/// e.ViewSpecific are read without a null check on e. Earlier tests always beat later ones,
		/// so the order of the blocks below is part of the result. For example, a family instance
		/// placed as a beam returns Beam even if its category id maps to Framing. A Wall object
		/// returns Wall before its category is looked at. Callers get Unsupported for rejected
		/// elements and may also get Unknown, so both need handling.
		/// </summary>
		public static eComponentType ClassifyElement(Element e)
		{
			// First, eliminate those selections that are a pain...
			FamilyInstance fi = e as FamilyInstance;
			// Only a FamilyInstance can be rejected here; for any other element fi is null and the
			// && short-circuits, so Invisible is never read through a null reference.
			if (fi != null && fi.Invisible)     // ... since this tends to mess up structural type...
				return eComponentType.Unsupported;

			// -1 stands for an element with no category. No key added to the map below equals -1,
			// so such an element gets whatever TryGetValue leaves for a missing key and then goes
			// through the fallback tests at the end.
			int iCat = -1;
			if (e.Category != null)
				iCat = e.Category.Id.IntegerValue;

			// Elements that are not family instances get NonStructural, which no case of the next
			// switch handles, so they go straight to the type-name switch. A family instance with
			// any structural type other than Column, Beam or Brace also continues.
			StructuralType structuralType = fi != null ? fi.StructuralType : StructuralType.NonStructural;
			// Read once and used twice: as the key of the exact-name switch and in the
			// namespace-prefix tests at the end.
			Type eType = e.GetType();

			// Structural type is checked before type name and category, so a family instance
			// placed as a column, beam or brace keeps that kind even when its category id would
			// map to something else, such as Framing or Truss.
			switch (structuralType)
			{
				// Only these three structural types decide here; other StructuralType values, such
				// as Footing, leave the switch and are classified by type name or category.
				case StructuralType.Column:
					return eComponentType.Column;
				case StructuralType.Beam:
					return eComponentType.Beam;
				case StructuralType.Brace:
					return eComponentType.Brace;
			}
			// Exact match on the runtime type's full name. A class derived from one of these types
			// has a different FullName, is not matched, and is classified by its category instead.
			// Cases that break rather than return also continue to the category lookup.
			switch (eType.FullName)
			{
				case "Autodesk.Revit.DB.Group":
					// The name test already ensures the object is a Group; the null check only
					// guards the cast. HasCurves receives both the group and its document.
					Group group = e as Group;
					if ((group != null) && TalrinixUtils.GroupUtils.HasCurves(group.Document, group))
						return eComponentType.ModelLines;
					// A group without curves is not ModelLines; it leaves the switch and is
					// classified by its category like any other element.
					break;
				// These two classes are rejected outright by class, before their category is
				// consulted, so no map entry can change their result.
				case "Autodesk.Revit.DB.FilledRegion":
				case "Autodesk.Revit.DB.Structure.AnalyticalModelSurface":
					return eComponentType.Unsupported;
				// Point cloud instances return here; the PointCloud entry in the map further down
				// only matters for elements of other classes.
				case "Autodesk.Revit.DB.PointCloudInstance":
					return eComponentType.PointCloud;
				// An import instance is a CADFile by class alone; its category id is never looked
				// at.
				case "Autodesk.Revit.DB.ImportInstance":
					return eComponentType.CADFile;
				// Grid objects return here; the GridLine entry in the map serves only elements of
				// other classes.
				case "Autodesk.Revit.DB.Grid":
					return eComponentType.GridLine;
				// Load objects are matched by class here. The map below gives the same three kinds
				// by category, so load elements of other classes end up with matching kinds.
				case "Autodesk.Revit.DB.Structure.AreaLoad":
					return eComponentType.AreaLoad;
				case "Autodesk.Revit.DB.Structure.LineLoad":
					return eComponentType.LineLoad;
				case "Autodesk.Revit.DB.Structure.PointLoad":
					return eComponentType.PointLoad;
				// Wall objects return here, so the many Wall entries in the map decide only for
				// elements whose class is not exactly Wall.
				case "Autodesk.Revit.DB.Wall":
					return eComponentType.Wall;
				// Rigid and flexible variants share one kind: a FlexDuct is reported as Duct, and
				// below a FlexPipe as Pipe.
				case "Autodesk.Revit.DB.Mechanical.Duct":
				case "Autodesk.Revit.DB.Mechanical.FlexDuct":
					return eComponentType.Duct;
				case "Autodesk.Revit.DB.Plumbing.Pipe":
				case "Autodesk.Revit.DB.Plumbing.FlexPipe":
					return eComponentType.Pipe;
				// Pipe insulation objects return by class; the PipeInsulation keys in the map
				// serve elements of other classes.
				case "Autodesk.Revit.DB.Plumbing.PipeInsulation":
					return eComponentType.PipeInsulation;
				// Reinforcement
				case "Autodesk.Revit.DB.Structure.FabricSheet":
					return eComponentType.Fabric;
				// Text notes and dimensions leave the switch with no result. Unlike the default
				// branch, they also skip the OST_Floors test. A mapped category decides them. If
				// the lookup leaves componentType at Unknown, the view-specific test at the end
				// applies.
				case "Autodesk.Revit.DB.TextNote":
				case "Autodesk.Revit.DB.Dimension":
					break;
				// Ceiling objects return by class; the Ceiling entries in the map serve elements
				// of other classes.
				case "Autodesk.Revit.DB.Ceiling":
					return eComponentType.Ceiling;
				case "Autodesk.Revit.DB.Floor":
					Floor floor = e as Floor;
					// A foundation slab is told apart from an ordinary floor only by the
					// IsFoundationSlab flag of its FloorType, which is read without a null check,
					// so each Floor reaching here must have a type.
					if ((floor != null) && floor.FloorType.IsFoundationSlab)
						return eComponentType.FoundationFloor;
					else
						return eComponentType.Floor;
				// Reached by every type name not listed above. Before the category map is used,
				// elements in the floors category are caught here so they never depend on a map
				// entry.
				default:
					if (iCat == (int)BuiltInCategory.OST_Floors)
					{
						// For an element in the floors category whose class is not Floor, the cast
						// gives null and the element is reported as Floor, never as
						// FoundationFloor.
						Floor catFloor = e as Floor;
						if ((catFloor != null) && catFloor.FloorType.IsFoundationSlab)
							return eComponentType.FoundationFloor;
						else
							return eComponentType.Floor;
					}
					// Elements outside the floors category leave the switch and are classified by
					// the category map below.
					break;
			}
			// The map is filled lazily. The first call that gets this far finds it empty and adds
			// every entry below; later calls skip the block. Because the test is on Count == 0, if
			// anything else has already put even one entry into this map, none of these entries
			// are added.
			if (RevitCategoryToTalrinixObjectSubClassMap.Count == 0)
			{
				// Keys are compared with the element's Category.Id.IntegerValue. This long first
				// run maps to Unsupported, so elements in these categories are rejected directly
				// and never reach the view-specific or namespace tests. If the map is a standard
				// Dictionary, a key added twice makes Add throw part way through the list. That
				// would leave the map non-empty but incomplete, and the Count test means later
				// calls would not refill it. So each key must appear only once in the whole list.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009643, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009642, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009641, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009640, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009639, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009638, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009637, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009636, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009635, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009634, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009633, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009632, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009631, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009630, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009614, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009608, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008141, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008140, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008139, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008136, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-20034100, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001342, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001341, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009029, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009028, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009026, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009019, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009018, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009017, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008192, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008184, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008174, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008107, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008142, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008143, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008145, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008147, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008146, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009610, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003101, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006070, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006045, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000112, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000700, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000535, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009609, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000500, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000301, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000552, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001272, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001271, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000924, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008163, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000576, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000045, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000261, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008095, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008054, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005204, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005200, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003600, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003417, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003323, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001353, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001332, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001331, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000999, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000998, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000997, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000996, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000995, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000994, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000899, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000898, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000897, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000810, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000922, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009537, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000546, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000545, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000321, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000320, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000300, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000240, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003303, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003304, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000123, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008186, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000190, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000107, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005301, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000279, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000182, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000575, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003100, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000262, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000530, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000919, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000920, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000939, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000938, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000937, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000936, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000935, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000934, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000933, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000932, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000931, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000930, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000710, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000083, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000900, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000079, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000066, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008071, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008050, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000831, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000051, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000070, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000069, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000068, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000067, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000193, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008072, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008066, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008021, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008045, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008001, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000291, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001352, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001265, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000945, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000221, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000260, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000304, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008051, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008101, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009604, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009603, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009602, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009601, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000340, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000323, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000095, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000977, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009062, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009061, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009037, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009036, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009035, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009034, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009033, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008219, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008218, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008217, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008216, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008215, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008214, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008213, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008212, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008211, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008210, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008209, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008207, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008206, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008205, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008204, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008202, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008201, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008200, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008199, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008196, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008194, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005031, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000979, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000978, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009043, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006178, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006177, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006176, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006175, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006174, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006173, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006172, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006171, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006170, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006158, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006157, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006156, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006155, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006154, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006153, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006152, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006151, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006150, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000984, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000983, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000982, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000573, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009064, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009063, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009059, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009058, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009057, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009056, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009055, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009049, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009047, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009046, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009045, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009044, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000989, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000988, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000987, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009048, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001010, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001009, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001008, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001007, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001006, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001005, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001004, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001003, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001002, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001001, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000834, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000833, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001276, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001017, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001016, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001015, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001014, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001013, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001012, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001011, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006276, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006275, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006273, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006272, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006266, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006264, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006262, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006261, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006243, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006242, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006230, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006226, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006222, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006220, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006211, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006210, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006209, eComponentType.Unsupported);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006208, eComponentType.Unsupported);
				// These nine keys map explicitly to Unknown. Unlike absent keys, they always leave
				// componentType equal to Unknown, so elements in these categories always go
				// through the view-specific and namespace tests below. When none of those tests
				// applies, they return Unknown.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009008, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009016, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008106, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003411, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2002000, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001200, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000267, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000060, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001359, eComponentType.Unknown);
				// This key sits after the Unknown group but maps to Unsupported. Like the first
				// run, it rejects its category without the fallback tests.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000986, eComponentType.Unsupported);
				// From here on, categories map to concrete kinds. A key found here is returned as
				// it stands after the lookup, with no further checks.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003200, eComponentType.Area);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000160, eComponentType.Room);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001370, eComponentType.GeneralObject);
				// The map is many-to-one: several keys can share a kind, as these three Truss
				// entries do. The order of the Add calls has no effect on lookups.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009606, eComponentType.Truss);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009605, eComponentType.Truss);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009600, eComponentType.Truss);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001340, eComponentType.TopographyObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009027, eComponentType.Wire);
				// Rebar entries apply to elements whose class did not return earlier; fabric
				// sheets were already reported as Fabric by class.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009009, eComponentType.Rebar);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009003, eComponentType.Rebar);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009000, eComponentType.Rebar);
				// Doors, skylights and windows come only from category, since the type-name switch
				// has no case for them.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008183, eComponentType.Door);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008182, eComponentType.Door);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008181, eComponentType.Skylight);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008180, eComponentType.Skylight);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008179, eComponentType.Window);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008178, eComponentType.Window);
				// Ceiling, Floor and Wall appear again here under further keys. Each decides only
				// for elements whose class did not already return one of these kinds in the
				// type-name switch.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008177, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008176, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008175, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008173, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008172, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008171, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008170, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008169, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008168, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008167, eComponentType.Wall);
				// Pipe and Duct entries here serve elements whose class is not exactly Pipe,
				// FlexPipe, Duct or FlexDuct, since those returned in the type-name switch.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008161, eComponentType.Pipe);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008160, eComponentType.Duct);
				// Electrical kinds found in the map take precedence over the Electrical namespace
				// prefix test at the end. That test runs only when the lookup leaves componentType
				// at Unknown.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008152, eComponentType.ElectricalObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008150, eComponentType.CableTray);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008149, eComponentType.Conduit);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008138, eComponentType.Conduit);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008137, eComponentType.Conduit);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008135, eComponentType.CableTray);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008134, eComponentType.CableTray);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008132, eComponentType.Conduit);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008130, eComponentType.CableTray);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008128, eComponentType.Conduit);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008126, eComponentType.CableTray);
				// Duct lining and insulation keys keep these layers apart from the duct itself, so
				// a caller can tell an insulated run from its insulation.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008124, eComponentType.DuctLining);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008123, eComponentType.DuctInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008122, eComponentType.PipeInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008112, eComponentType.Wire);
				// Fitting keys give PipeFitting and DuctFitting, which are separate from the plain
				// Pipe and Duct kinds used for straight runs.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008103, eComponentType.PipeFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008099, eComponentType.Sprinkler);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008087, eComponentType.Light);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008085, eComponentType.FireAlarm);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008083, eComponentType.DataDevice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008081, eComponentType.CommunicationDevice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008079, eComponentType.SecurityDevice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008077, eComponentType.CommunicationDevice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008075, eComponentType.CommunicationDevice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008074, eComponentType.Wire);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008073, eComponentType.PipeFittingInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008068, eComponentType.DuctFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008067, eComponentType.DuctInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008065, eComponentType.DuctInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008064, eComponentType.Duct);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008063, eComponentType.DuctInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008062, eComponentType.Duct);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008055, eComponentType.PipeFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008049, eComponentType.PipeFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008043, eComponentType.Pipe);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008041, eComponentType.ElectricalObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008039, eComponentType.Wire);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008037, eComponentType.ElectricalObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008016, eComponentType.DuctFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008015, eComponentType.Duct);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008013, eComponentType.DuctFitting);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008010, eComponentType.DuctFitting);
				// Connector is reached from more than one key; another Connector entry is added
				// further down the list.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2007000, eComponentType.Connector);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006060, eComponentType.RevisionCloudMarkup3D);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006000, eComponentType.BoxMarkup3D);
				// These six keys give the same three load kinds as the type-name switch, each kind
				// under two keys.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005207, eComponentType.AreaLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005206, eComponentType.LineLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005205, eComponentType.PointLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005203, eComponentType.AreaLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005202, eComponentType.LineLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005201, eComponentType.PointLoad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003500, eComponentType.Wall);
				// Massing takes a run of keys. All of them decide by category alone, whatever the
				// element's class.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003423, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003422, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003421, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003420, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003419, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003416, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003415, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003414, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003413, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003412, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003403, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003400, eComponentType.Massing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000185, eComponentType.Massing);
				// Ramp and Truss entries in this block are reached only by elements that did not
				// return in the structural switch; a family instance placed as a beam or brace
				// already returned.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003302, eComponentType.Ramp);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003301, eComponentType.Ramp);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003300, eComponentType.Truss);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001393, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001392, eComponentType.FloorEdge);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001391, eComponentType.Gutter);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001390, eComponentType.Fascia);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001360, eComponentType.Vegetation);
				// The kind name Stiffner is used exactly as the enum defines it.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001354, eComponentType.Stiffner);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001350, eComponentType.SpecialtyEquipment);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001336, eComponentType.Truss);
				// Category-based Column and Brace apply when StructuralType did not decide. A
				// family instance with StructuralType Column has already returned Column, whatever
				// its category.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001330, eComponentType.Column);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001328, eComponentType.Brace);
				// Framing, Purlin, Joist and Girder split framing categories into finer kinds;
				// only family instances that are not placed as column, beam or brace get them.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001327, eComponentType.Framing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001326, eComponentType.Brace);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001325, eComponentType.Brace);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001324, eComponentType.Purlin);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001323, eComponentType.Joist);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001322, eComponentType.Girder);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001321, eComponentType.Framing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001320, eComponentType.Framing);
				// Foundation here is separate from FoundationFloor, which is given only to Floor
				// objects or floors-category elements with a foundation-slab type in the switch
				// above.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001300, eComponentType.Foundation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001263, eComponentType.BuildingPad);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001260, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001240, eComponentType.Sewer);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001220, eComponentType.Road);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001180, eComponentType.Parking);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001160, eComponentType.PlumbingFixture);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001140, eComponentType.MechanicalObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001121, eComponentType.LightingFixture);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001120, eComponentType.LightingFixture);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001100, eComponentType.FurnitureObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001060, eComponentType.ElectricalFixture);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001040, eComponentType.ElectricalObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001000, eComponentType.Casework);
				// Railing and Stair take long runs of keys; every one of them returns its kind
				// directly after the lookup.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000954, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000953, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000952, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000951, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000950, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000949, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000948, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000947, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000946, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000921, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000918, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000916, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000915, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000914, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000913, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000912, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000911, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000910, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000909, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000908, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000907, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000906, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000905, eComponentType.Railing);
				// This block maps runs of keys to Ceiling, Floor, Roof and Wall. Floor and Ceiling
				// objects returned earlier by class, so these entries decide only for elements of
				// other classes.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000616, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000615, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000614, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000613, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000612, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000611, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000610, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000609, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000606, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000605, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000604, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000603, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000602, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000601, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000600, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000598, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000596, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000595, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000594, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000593, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000592, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000591, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000590, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000586, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000585, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000584, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000583, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000582, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000581, eComponentType.Wall);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000580, eComponentType.Wall);
				// GridLine and PointCloud entries repeat kinds that the type-name switch gives
				// Grid and PointCloudInstance objects, covering elements of other classes in these
				// categories.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000220, eComponentType.GridLine);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2010001, eComponentType.PointCloud);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000181, eComponentType.Cornice);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000180, eComponentType.Ramp);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000176, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000171, eComponentType.Mullion);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000170, eComponentType.Panel);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000151, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000140, eComponentType.Fixture);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000132, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000128, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000127, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000126, eComponentType.Railing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000124, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000122, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000121, eComponentType.Stair);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000120, eComponentType.Stair);
				// Light is also reached from another key earlier in the list, while lighting
				// fixtures get the separate LightingFixture kind.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000520, eComponentType.Light);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000269, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000100, eComponentType.Column);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000080, eComponentType.FurnitureObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000038, eComponentType.Ceiling);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000035, eComponentType.Roof);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000032, eComponentType.Floor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000023, eComponentType.Door);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000014, eComponentType.Window);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000011, eComponentType.Wall);
				// Entries added late in the list behave the same as the earlier ones; position in
				// the list does not matter, only that each key is unique.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009030, eComponentType.Connector);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008044, eComponentType.Pipe);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009060, eComponentType.Coupler);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009042, eComponentType.Connector);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009041, eComponentType.Bolt);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009039, eComponentType.Anchor);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009038, eComponentType.Plate);
				// PipeInsulation and DuctLining are reached from further keys here, in addition to
				// their earlier entries.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008221, eComponentType.PipeInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008220, eComponentType.DuctLining);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008208, eComponentType.Pipe);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008203, eComponentType.Hanger);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008198, eComponentType.DuctInsulation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008193, eComponentType.Duct);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000980, eComponentType.Stair);
				// Bridge parts each get their own kind, one key per kind.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006138, eComponentType.BridgeBearing);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006137, eComponentType.BridgeGirder);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006136, eComponentType.BridgeFoundation);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006135, eComponentType.BridgeDeck);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006134, eComponentType.BridgeArch);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006133, eComponentType.BridgeCable);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006132, eComponentType.BridgeTower);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006131, eComponentType.BridgePier);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006130, eComponentType.BridgeAbutment);
				// This final run keeps its categories as GeneralObject rather than rejecting them.
				// Neighbouring keys in the same range map to Unsupported in the first run.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006274, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006271, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006265, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006263, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006248, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006246, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006245, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006241, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006229, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006225, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006221, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006219, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006205, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006204, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006203, eComponentType.GeneralObject);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006202, eComponentType.GeneralObject);
			}
			eComponentType componentType = eComponentType.Unknown;
			// TryGetValue always writes its out parameter. When iCat is not a key, componentType is set
			// to the enum's default value, not to the Unknown assigned above. So what happens to
			// unmapped categories depends on how that default compares with Unknown.
			RevitCategoryToTalrinixObjectSubClassMap.TryGetValue(iCat, out componentType);
			// Only an Unknown result gets the fallback tests; any other kind from the map,
			// Unsupported included, is returned unchanged.
			if (componentType == eComponentType.Unknown)
			{
				// The view-specific test comes first, so an element that belongs to a single view
				// is rejected even when its class lies in one of the namespaces tested next.
				if (e.ViewSpecific)
					return eComponentType.Unsupported;
				// Prefix tests on the runtime type's full name give a broad discipline kind to
				// classes no earlier test named. None of the four prefixes is a prefix of another,
				// so at most one can match.
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Electrical"))
					return eComponentType.ElectricalObject;
				// Duct and FlexDuct returned in the type-name switch, so only other classes whose
				// full name starts with this prefix become MechanicalObject here.
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Mechanical"))
					return eComponentType.MechanicalObject;
				// Pipe, FlexPipe and PipeInsulation returned in the type-name switch, so only
				// other classes whose full name starts with this prefix become PlumbingObject.
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Plumbing"))
					return eComponentType.PlumbingObject;
				// If none of the four prefixes matches, componentType is returned as it stands
				// after the lookup.
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Architectural"))
					return eComponentType.ArchitecturalObject;
			}
			// This is the mapped kind for the category, or whatever componentType holds when no category
			// entry and no namespace matched.
			return componentType;
		}

	}
}
