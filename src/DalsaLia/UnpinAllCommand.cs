/*
 * Revit command that clears the pinned flag on every non-null model element of the active document
 * inside one transaction, counting elements unpinned and those whose change threw, then shows a
 * dialog chosen by those two counts.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DalsaLia {
	[Regeneration(RegenerationOption.Manual)]
	[Transaction(TransactionMode.Manual)]
	public class UnpinAllCommand: IExternalCommand {
		public Result Execute(ExternalCommandData application,
			ref string message, ElementSet elements) {
			var allElements = TalrinixUtils.GetAllModelElements(application.Application.ActiveUIDocument.Document, "");
			int numUnpinned = 0;
			int numNotUnpinned = 0;
			Transaction transaction = new Transaction(application.Application.ActiveUIDocument.Document, "Unpinning all elements");
			transaction.Start();
			try {
				foreach(var e in allElements) {
					if(e == null) continue;
					// A throw on one element is counted and skipped, so the rest still get
					// unpinned.
					try {
						if(e.Pinned) {
							e.Pinned = false;
							numUnpinned++;
						}
					} catch {
						numNotUnpinned++;
					}
				}
				transaction.Commit();
			} catch {
				transaction.RollBack();
				numUnpinned = -1;
			}
			if(numUnpinned < 0) {
				TaskDialog.Show("Unpin", "Failed to unpin all elements.", TaskDialogCommonButtons.Ok);
			} else if(numUnpinned > 0) {
				if(numNotUnpinned > 0) {
					TaskDialog.Show("Unpin", "Unpinned " + numUnpinned + " element(s), but failed to unpin " + numNotUnpinned + " Element(s).", TaskDialogCommonButtons.Ok);
				} else {
					TaskDialog.Show("Unpin", "Unpinned " + numUnpinned + " elements.", TaskDialogCommonButtons.Ok);
				}
			} else {
				if(numNotUnpinned > 0) {
					TaskDialog.Show("Unpin", "Failed to unpin " + numNotUnpinned + " element(s).", TaskDialogCommonButtons.Ok);
				} else {
					TaskDialog.Show("Unpin", "No elements to unpin.", TaskDialogCommonButtons.Ok);
				}
				return Result.Succeeded;
			}
			return Result.Succeeded;
		}
	}
}
