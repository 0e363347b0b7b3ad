/*
 * Revit command that opens the export dialog through a command object set up from Revit's command
 * data.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace DalsaLia
{
  [Regeneration(RegenerationOption.Manual)]
  [Transaction(TransactionMode.Manual)]
  public class ExportCommand : IExternalCommand
  {
    public Result Execute(ExternalCommandData application, ref string message, ElementSet elements)
    {
      PririRia.CRevitCommand rc = new PririRia.CRevitCommand();

      // Initialize must run before the dialog is shown so the command object has the command data.
      rc.Initialize(application, ref message, elements);
      rc.ShowExportDialog();

     return Result.Succeeded;
    }
  }
}
