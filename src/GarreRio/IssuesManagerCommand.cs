/*
 * Runs as a Revit external command that creates a new CRevitCommand on each run, initializes it
 * with the command data and then calls ShowIssuesManager. A static idling handler forwards Revit
 * idle events to the most recently created instance.
 */
using System.Windows;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;
using PririRia;

namespace GarreRio
{
  [Transaction(TransactionMode.Manual), Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
  public class IssuesManagerCommand : Autodesk.Revit.UI.IExternalCommand
  {
    /// <summary>
    /// Static, so it is shared between Execute and OnIdling and replaced on every run.
    /// </summary>
    private static CRevitCommand myRevitCmd;

    public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData application,
                                            ref string message,
                                            Autodesk.Revit.DB.ElementSet elements) {
      myRevitCmd = new CRevitCommand();
      myRevitCmd.Initialize(application, ref message, elements);
      myRevitCmd.ShowIssuesManager();

      return Autodesk.Revit.UI.Result.Succeeded; }

    ~IssuesManagerCommand() { }

    public static void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e) {
      // Idle events that arrive before the first Execute are ignored.
      if (myRevitCmd != null) myRevitCmd.OnIdling(sender, e); }
  }
}
