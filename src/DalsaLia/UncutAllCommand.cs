/*
 * Revit command that hands the active document's model elements to Utils.UncutAllElements and
 * shows in a dialog either the returned pair count or a failure message.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PririRia;

namespace DalsaLia {
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Manual)]
	public class UncutAllCommand: IExternalCommand {
		public Result Execute(ExternalCommandData application,
			ref string message, ElementSet elements) {
			var allElements = TalrinixUtils.GetAllModelElements(application.Application.ActiveUIDocument.Document, "");
			int numElements = 0;
			if(Utils.UncutAllElements(application.Application.ActiveUIDocument.Document, allElements, out numElements)) {
				TaskDialog.Show("Uncut", "Uncut " + numElements + " element pairs.", TaskDialogCommonButtons.Ok);
			} else {
				TaskDialog.Show("Uncut","Failed to uncut all elements.", TaskDialogCommonButtons.Ok);
			}
			// Succeeded is returned on failure too; the dialog alone reports the outcome.
			return Result.Succeeded;
		}
	}
}
