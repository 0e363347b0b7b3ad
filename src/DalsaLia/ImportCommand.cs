/*
 * Revit command that opens the import dialog through a command object set up from Revit's command
 * data.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace DalsaLia
{
[Regeneration(RegenerationOption.Manual)]
[Transaction(TransactionMode.Manual)]
public class ImportCommand : IExternalCommand
{
  public Result Execute(ExternalCommandData application, ref string message, ElementSet elements)
  {
    PririRia.CRevitCommand rc = new PririRia.CRevitCommand();

    rc.Initialize(application, ref message, elements);

    // Succeeded is returned whatever the dialog's outcome.
    rc.ShowImportDialog();

    return Result.Succeeded;
  }
}
}
