/*
 * Revit command that builds a shared CRevitCommand, shows its issues manager and forwards idling
 * events to it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using PririRia;

namespace NorriVel
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class IssuesManagerCommand : IExternalCommand
    {
        /// <summary>
        /// Static so that the static OnIdling handler can reach it; each Execute replaces the
        /// previous instance.
        /// </summary>
        private static CRevitCommand myRevitCmd = null;

        public Result Execute(ExternalCommandData application, ref string message,
        ElementSet elements)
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
            // Idling events that arrive before the first Execute are ignored.
            if (myRevitCmd != null)
                myRevitCmd.OnIdling(sender, e);
        }
    }
}
