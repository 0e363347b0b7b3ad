using System;

using static TalrinixLibInterface;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PririRia
{
	public partial class Utils
	{
		/// <summary>
		/// Classifies a model element into an eComponentType. The checks run in a fixed order, and
		/// the first one that gives an answer wins: the invisible-instance filter, then the
		/// structural type, then the exact runtime type name, then the category table, and last the
		/// view-specific flag and the namespace. Moving a step changes the result for any element
		/// that more than one step would match.
		/// </summary>
		public static eComponentType ClassifyElement(Element e)
		{
			// First, eliminate those selections that are a pain...
			FamilyInstance fi = e as FamilyInstance;
			// This test must come before the structural switch below. Otherwise an invisible
			// column, beam or brace instance would be classified by its structural type instead of
			// being rejected.
			if (fi != null && fi.Invisible)     // ... since this tends to mess up structural type...
				return eComponentType.Unsupported;

			// -1 marks an element with no category. Every key in the table below is under
			// -2000000, so -1 is never found there and such an element is treated as unmapped in
			// the lookup.
			int iCat = -1;
			if (e.Category != null)
				iCat = e.Category.Id.IntegerValue;

			// Elements that are not family instances count as non-structural, so they always skip
			// the first switch and are sorted by type, category or namespace.
			StructuralType structuralType = fi != null ? fi.StructuralType : StructuralType.NonStructural;
			Type eType = e.GetType();

			// The structural type takes priority over everything else. A family instance set up as
			// a column, beam or brace gets that kind whatever its category is.
			switch (structuralType)
			{
				case StructuralType.Column:
					return eComponentType.Column;
				case StructuralType.Beam:
					return eComponentType.Beam;
				case StructuralType.Brace:
					return eComponentType.Brace;
			}
			// These cases compare the exact full type name, so a subclass of any listed type does
			// not match. Such an element falls to the default branch and then to the category
			// table.
			switch (eType.FullName)
			{
				case "Autodesk.Revit.DB.Group":
					Group group = e as Group;
					// A group only returns here when the helper reports curves in it. Any other
					// group breaks out and is classified by its category like an ordinary element.
					if ((group != null) && TalrinixUtils.GroupUtils.HasCurves(group.Document, group))
						return eComponentType.COUNT_VERSION_247;
					// The break, rather than a return, lets a group without curves go on to the
					// category lookup.
					break;
				case "Autodesk.Revit.DB.FilledRegion":
				case "Autodesk.Revit.DB.Structure.AnalyticalModelSurface":
					return eComponentType.Unsupported;
				case "Autodesk.Revit.DB.PointCloudInstance":
					return eComponentType.PointCloud;
				case "Autodesk.Revit.DB.ImportInstance":
					return eComponentType.CADFile;
				case "Autodesk.Revit.DB.Grid":
					return eComponentType.GridLine;
				case "Autodesk.Revit.DB.Structure.AreaLoad":
					return eComponentType.AreaLoad;
				case "Autodesk.Revit.DB.Structure.LineLoad":
					return eComponentType.LineLoad;
				case "Autodesk.Revit.DB.Structure.PointLoad":
					return eComponentType.PointLoad;
				case "Autodesk.Revit.DB.Wall":
					return eComponentType.Wall;
				case "Autodesk.Revit.DB.Mechanical.Duct":
				case "Autodesk.Revit.DB.Mechanical.FlexDuct":
					return eComponentType.Duct;
				case "Autodesk.Revit.DB.Plumbing.Pipe":
				case "Autodesk.Revit.DB.Plumbing.FlexPipe":
					return eComponentType.Pipe;
				case "Autodesk.Revit.DB.Plumbing.PipeInsulation":
					return eComponentType.PipeInsulation;
				// Reinforcement
				case "Autodesk.Revit.DB.Structure.FabricSheet":
					return eComponentType.Fabric;
				case "Autodesk.Revit.DB.TextNote":
				case "Autodesk.Revit.DB.Dimension":
					// Text notes and dimensions deliberately get no kind here. They go on to the
					// category table and, if unmapped there, are usually caught by the
					// view-specific check further down.
					break;
				case "Autodesk.Revit.DB.Ceiling":
					return eComponentType.Ceiling;
				case "Autodesk.Revit.DB.Floor":
					Floor floor = e as Floor;
					// A floor whose type is flagged as a foundation slab gets its own kind. Every
					// other Floor instance is an ordinary floor.
					if ((floor != null) && floor.FloorType.IsFoundationSlab)
						return eComponentType.FoundationFloor;
					else
						return eComponentType.Floor;
				// This branch catches elements in the floors category whose runtime type is not
				// exactly Floor. When the cast fails, catFloor is null and the element is still
				// returned as a plain floor, so any element in this category never reaches the
				// table.
				default:
					if (iCat == (int)BuiltInCategory.OST_Floors)
					{
						Floor catFloor = e as Floor;
						if ((catFloor != null) && catFloor.FloorType.IsFoundationSlab)
							return eComponentType.FoundationFloor;
						else
							return eComponentType.Floor;
					}
					// Everything that is not in the floors category goes on to the category table.
					break;
			}
			// The table is filled once, on the first call that finds it empty, and is then shared
			// by all later calls. The count check is what stops a second fill. Dictionary.Add
			// throws on a key that is already present, so each category id may appear only once in
			// this list. Adding an id twice would make the first classification throw.
			if (RevitCategoryToTalrinixObjectSubClassMap.Count == 0)
			{
				// Keys are category id integers and values are component kinds. Many ids share the
				// same value, so one kind can cover many categories.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009643, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009642, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009641, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009640, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009639, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009638, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009637, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009636, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009635, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009634, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009633, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009632, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009631, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009630, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009614, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009608, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008141, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008140, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008139, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008136, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-20034100, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001342, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001341, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009029, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009028, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009026, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009019, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009018, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009017, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008192, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008184, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008174, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008107, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008142, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008143, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008145, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008147, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008146, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009610, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003101, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006070, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006045, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000112, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000700, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000535, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009609, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000500, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000301, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000552, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001272, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001271, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000924, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008163, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000576, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000045, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000261, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008095, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008054, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005204, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005200, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003600, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003417, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003323, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001353, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001332, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001331, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000999, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000998, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000997, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000996, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000995, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000994, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000899, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000898, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000897, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000810, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000922, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009537, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000546, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000545, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000321, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000320, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000300, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000240, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003303, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003304, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000123, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008186, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000190, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000107, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005301, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000279, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000182, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000575, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003100, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000262, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000530, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000919, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000920, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000939, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000938, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000937, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000936, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000935, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000934, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000933, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000932, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000931, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000930, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000710, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000083, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000900, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000079, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000066, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008071, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008050, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000831, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000051, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000070, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000069, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000068, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000067, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000193, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008072, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008066, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008021, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008045, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008001, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000291, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001352, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001265, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000945, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000221, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000260, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000304, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008051, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008101, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009604, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009603, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009602, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009601, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000340, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000323, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000095, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000977, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009062, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009061, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009037, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009036, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009035, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009034, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009033, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008219, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008218, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008217, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008216, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008215, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008214, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008213, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008212, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008211, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008210, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008209, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008207, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008206, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008205, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008204, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008202, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008201, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008200, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008199, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008196, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008194, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005031, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000979, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000978, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009043, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006178, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006177, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006176, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006175, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006174, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006173, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006172, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006171, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006170, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006158, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006157, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006156, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006155, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006154, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006153, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006152, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006151, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006150, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000984, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000983, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000982, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000573, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009064, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009063, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009059, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009058, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009057, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009056, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009055, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009049, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009047, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009046, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009045, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009044, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000989, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000988, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000987, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009048, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001010, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001009, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001008, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001007, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001006, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001005, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001004, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001003, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001002, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001001, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000834, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000833, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001276, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001017, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001016, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001015, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001014, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001013, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001012, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001011, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006276, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006275, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006273, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006272, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006266, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006264, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006262, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006261, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006243, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006242, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006230, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006226, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006222, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006220, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006211, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006210, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006209, (eComponentType)1);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006208, (eComponentType)1);
				// The ids mapped explicitly to Unknown behave like unmapped ids: they go on to the
				// view-specific and namespace checks below. Listing them here only documents that
				// they were considered.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009008, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009016, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008106, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003411, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2002000, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001200, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000267, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000060, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001359, eComponentType.Unknown);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000986, (eComponentType)1);
				// From here on, the values are cast from plain integers. Each integer must match a
				// member of eComponentType, or the caller receives a value that has no name in the
				// enum.
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003200, (eComponentType)90);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000160, (eComponentType)89);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001370, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009606, (eComponentType)15);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009605, (eComponentType)15);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009600, (eComponentType)15);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001340, (eComponentType)85);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009027, (eComponentType)71);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009009, (eComponentType)38);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009003, (eComponentType)38);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009000, (eComponentType)38);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008183, (eComponentType)56);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008182, (eComponentType)56);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008181, (eComponentType)22);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008180, (eComponentType)22);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008179, (eComponentType)32);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008178, (eComponentType)32);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008177, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008176, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008175, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008173, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008172, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008171, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008170, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008169, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008168, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008167, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008161, (eComponentType)61);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008160, (eComponentType)79);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008152, (eComponentType)66);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008150, (eComponentType)70);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008149, (eComponentType)77);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008138, (eComponentType)77);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008137, (eComponentType)77);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008135, (eComponentType)70);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008134, (eComponentType)70);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008132, (eComponentType)77);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008130, (eComponentType)70);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008128, (eComponentType)77);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008126, (eComponentType)70);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008124, (eComponentType)123);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008123, (eComponentType)81);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008122, (eComponentType)63);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008112, (eComponentType)71);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008103, (eComponentType)62);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008099, (eComponentType)64);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008087, (eComponentType)68);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008085, (eComponentType)73);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008083, (eComponentType)74);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008081, (eComponentType)75);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008079, (eComponentType)76);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008077, (eComponentType)75);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008075, (eComponentType)75);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008074, (eComponentType)71);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008073, (eComponentType)134);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008068, (eComponentType)80);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008067, (eComponentType)81);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008065, (eComponentType)81);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008064, (eComponentType)79);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008063, (eComponentType)81);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008062, (eComponentType)79);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008055, (eComponentType)62);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008049, (eComponentType)62);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008043, (eComponentType)61);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008041, (eComponentType)66);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008039, (eComponentType)71);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008037, (eComponentType)66);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008016, (eComponentType)80);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008015, (eComponentType)79);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008013, (eComponentType)80);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008010, (eComponentType)80);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2007000, (eComponentType)84);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006060, (eComponentType)104);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006000, (eComponentType)105);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005207, (eComponentType)45);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005206, (eComponentType)44);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005205, (eComponentType)43);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005203, (eComponentType)45);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005202, (eComponentType)44);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2005201, (eComponentType)43);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003500, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003423, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003422, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003421, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003420, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003419, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003416, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003415, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003414, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003413, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003412, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003403, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003400, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000185, (eComponentType)117);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003302, (eComponentType)8);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003301, (eComponentType)8);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2003300, (eComponentType)15);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001393, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001392, (eComponentType)6);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001391, (eComponentType)23);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001390, (eComponentType)35);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001360, (eComponentType)55);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001354, (eComponentType)19);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001350, (eComponentType)82);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001336, (eComponentType)15);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001330, (eComponentType)24);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001328, (eComponentType)14);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001327, (eComponentType)16);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001326, (eComponentType)14);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001325, (eComponentType)14);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001324, (eComponentType)21);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001323, (eComponentType)17);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001322, (eComponentType)18);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001321, (eComponentType)16);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001320, (eComponentType)16);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001300, (eComponentType)10);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001263, (eComponentType)88);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001260, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001240, (eComponentType)65);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001220, (eComponentType)86);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001180, (eComponentType)87);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001160, (eComponentType)60);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001140, (eComponentType)78);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001121, (eComponentType)69);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001120, (eComponentType)69);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001100, (eComponentType)57);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001060, (eComponentType)67);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001040, (eComponentType)66);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2001000, (eComponentType)58);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000954, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000953, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000952, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000951, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000950, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000949, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000948, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000947, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000946, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000921, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000918, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000916, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000915, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000914, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000913, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000912, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000911, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000910, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000909, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000908, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000907, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000906, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000905, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000616, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000615, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000614, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000613, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000612, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000611, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000610, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000609, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000606, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000605, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000604, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000603, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000602, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000601, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000600, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000598, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000596, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000595, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000594, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000593, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000592, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000591, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000590, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000586, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000585, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000584, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000583, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000582, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000581, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000580, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000220, (eComponentType)3);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2010001, (eComponentType)4);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000181, (eComponentType)36);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000180, (eComponentType)8);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000176, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000171, (eComponentType)33);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000170, (eComponentType)34);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000151, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000140, (eComponentType)83);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000132, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000128, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000127, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000126, (eComponentType)54);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000124, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000122, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000121, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000120, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000520, (eComponentType)68);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000269, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000100, (eComponentType)24);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000080, (eComponentType)57);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000038, (eComponentType)11);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000035, (eComponentType)20);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000032, (eComponentType)5);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000023, (eComponentType)56);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000014, (eComponentType)32);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000011, (eComponentType)27);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009030, (eComponentType)84);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008044, (eComponentType)61);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009060, (eComponentType)119);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009042, (eComponentType)84);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009041, (eComponentType)120);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009039, (eComponentType)121);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2009038, (eComponentType)122);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008221, (eComponentType)63);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008220, (eComponentType)123);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008208, (eComponentType)61);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008203, (eComponentType)124);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008198, (eComponentType)81);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2008193, (eComponentType)79);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2000980, (eComponentType)53);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006138, (eComponentType)125);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006137, (eComponentType)126);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006136, (eComponentType)127);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006135, (eComponentType)128);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006134, (eComponentType)129);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006133, (eComponentType)130);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006132, (eComponentType)131);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006131, (eComponentType)132);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006130, (eComponentType)133);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006274, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006271, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006265, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006263, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006248, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006246, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006245, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006241, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006229, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006225, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006221, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006219, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006205, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006204, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006203, (eComponentType)2);
				RevitCategoryToTalrinixObjectSubClassMap.Add(-2006202, (eComponentType)2);
			}
			// Unknown is the result as long as nothing below assigns a more specific kind.
			eComponentType eType2 = eComponentType.Unknown;
			// TryGetValue always writes its out parameter. When iCat is not a key, eType2 is set
			// to the enum's default value, not to the Unknown assigned above. So what happens to
			// unmapped categories depends on how that default compares with Unknown.
			RevitCategoryToTalrinixObjectSubClassMap.TryGetValue(iCat, out eType2);
			// Only elements whose mapped kind is Unknown reach the fallbacks. A category that maps
			// to any other kind is returned as it is, even if the element is view-specific.
			if (eType2 == eComponentType.Unknown)
			{
				// View-specific elements are rejected before the namespace tests. This keeps an
				// annotation-like element from being classed as an MEP or architectural object
				// just because of its namespace.
				if (e.ViewSpecific)
					return eComponentType.Unsupported;
				// The namespace tests use prefix matches on the full type name, so every type
				// under these namespaces is included. Only the first matching prefix counts, and
				// the prefixes do not overlap.
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Electrical"))
					return eComponentType.ElectricalObject;
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Mechanical"))
					return eComponentType.MechanicalObject;
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Plumbing"))
					return eComponentType.PlumbingObject;
				if (eType.FullName.StartsWith("Autodesk.Revit.DB.Architectural"))
					return eComponentType.ArchitecturalObject;
			}
			// This is the mapped kind for the category, or whatever eType2 holds when no category
			// entry and no namespace matched.
			return eType2;
		}

	}
}
