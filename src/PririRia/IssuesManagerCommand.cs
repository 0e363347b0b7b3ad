/*
 * Revit external command that builds a CRevitCommand from the command data, shows its issues
 * manager, and keeps it in a static field so the static Idling handler can forward idle events to
 * it once Execute has run.
 */
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using PririRia;

namespace PririRia
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class IssuesManagerCommand : IExternalCommand
    {
        /// <summary>
        /// Static so OnIdling can reach it; each Execute replaces the previous instance.
        /// </summary>
        private static CRevitCommand myRevitCmd = null;
        
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData application, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            myRevitCmd = new CRevitCommand();
            myRevitCmd.Initialize(application, ref message, elements);
            myRevitCmd.ShowIssuesManager();

            return Result.Succeeded;
        }

        ~IssuesManagerCommand()
        {
        }

        public static void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            // Stays null until the first Execute, so earlier idle events are ignored.
            if (myRevitCmd != null)
            {
                myRevitCmd.OnIdling(sender, e);
            }
        }
    }
}
