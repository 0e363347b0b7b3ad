/*
 * Runs as a Revit external command that creates a CRevitCommand, initializes it with the command
 * data and shows the issues manager. The static OnIdling handler passes idle events to the
 * instance from the latest Execute call.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PririRia;

namespace MeldaVo;

[Regeneration(RegenerationOption.Manual)]
[Transaction(TransactionMode.Manual)]
public class IssuesManagerCommand : IExternalCommand
{
    /// <summary>
    /// This is static so that OnIdling can reach it without an instance. It is null until Execute
    /// first runs, and each later call replaces it.
    /// </summary>
    private static CRevitCommand myRevitCmd;

    public Result Execute(ExternalCommandData application, ref string message, ElementSet elements)
    {
        myRevitCmd = new CRevitCommand();
        myRevitCmd.Initialize(application, ref message, elements);
        myRevitCmd.ShowIssuesManager();
        return Result.Succeeded;
    }

    ~IssuesManagerCommand()
    {
    }

    public static void OnIdling(object sender, IdlingEventArgs e)
    {
        if (myRevitCmd != null)
        {
            myRevitCmd.OnIdling(sender, e);
        }
    }
}
