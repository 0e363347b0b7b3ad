/*
 * Command that unjoins every joined pair among the active document's model elements and reports
 * the number of pairs unjoined.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using PririRia;

namespace DalsaLia
{
[Regeneration(RegenerationOption.Manual)]
[Transaction(TransactionMode.Manual)]
public class UnjoinAllCommand : IExternalCommand
{
  public Result Execute(ExternalCommandData application, ref string message, ElementSet elements)
  {
    List<Element> eModelElements = TalrinixUtils.GetAllModelElements(application.Application.ActiveUIDocument.Document, "");

    int nUnjoinedCount = 0;

    // The count comes back through the out parameter, and the boolean result picks which dialog is
    // shown.
    if (Utils.UnjoinAllElements(application.Application.ActiveUIDocument.Document, 
                                eModelElements, out nUnjoinedCount))
      {
      TaskDialog.Show("Unjoin", "Unjoined " + nUnjoinedCount + " element pairs.", TaskDialogCommonButtons.Ok);
      }
    else
      {
      TaskDialog.Show("Unjoin", "Failed to unjoin all elements.", TaskDialogCommonButtons.Ok);
      }

    // Succeeded is returned even when unjoining fails, so failure is reported only through the
    // dialog.
    return Result.Succeeded;
  }
}
}
