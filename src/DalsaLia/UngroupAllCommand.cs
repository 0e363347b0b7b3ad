/*
 * Revit command that hands the active document's model elements to Utils.UngroupAllElements and
 * shows in a dialog either the returned element count or a failure message.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PririRia;

namespace DalsaLia {
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Manual)]
	public class UngroupAllCommand: IExternalCommand {
		public Result Execute(ExternalCommandData application,
			ref string message, ElementSet elements) {
			var allElements = TalrinixUtils.GetAllModelElements(application.Application.ActiveUIDocument.Document, "");
			// Filled by the out parameter; only shown when the call returns true.
			int numElements = 0;
			if(Utils.UngroupAllElements(application.Application.ActiveUIDocument.Document, allElements, out numElements)) {
				TaskDialog.Show("Ungroup", "Ungrouped " + numElements + " elements.", TaskDialogCommonButtons.Ok);
			} else {
				TaskDialog.Show("Ungroup", "Failed to ungroup all elements.", TaskDialogCommonButtons.Ok);
			}
			return Result.Succeeded;
		}
	}
}
