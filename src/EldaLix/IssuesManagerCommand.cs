/*
 * Revit external command that builds a new CRevitCommand on each run, initializes it with the
 * command data, calls ShowIssuesManager and reports success; a static Idling handler forwards
 * events to the latest instance.
 */
namespace EldaLix
{
    using System.Windows.Controls;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;
    using Autodesk.Revit.DB.Events;
    using Autodesk.Revit.UI.Events;
    using PririRia;

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class IssuesManagerCommand : IExternalCommand
    {
        /// <summary>
        /// Static so the static OnIdling handler can reach it; null until Execute first runs, and
        /// replaced on every later run.
        /// </summary>
        private static CRevitCommand myRevitCmd;

        public Result
        Execute(ExternalCommandData application, ref string message, ElementSet elements)
        {
            // Get the instance of the Application Manager.
            // Assign the parameter to get a reference to the UIApplication.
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
            // Idling can fire before any Execute, while the field is still null.
            if (null != myRevitCmd)
            {

                myRevitCmd.OnIdling(sender, e);
            }
        }
    }
}
