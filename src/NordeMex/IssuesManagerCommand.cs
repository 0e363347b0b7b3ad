/*
 * Revit external command that builds and initializes a CRevitCommand, shows its issues manager,
 * and keeps it in a static field so the static idling handler can forward idling events to it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PririRia;

namespace NordeMex
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class IssuesManagerCommand : IExternalCommand
    {
        /// <summary>
        /// Static so OnIdling can reach it without an instance; each Execute replaces the previous
        /// object.
        /// </summary>
        private static CRevitCommand myRevitCmd = null;
        public Result Execute(ExternalCommandData application, ref string message, ElementSet elements)
        {
            myRevitCmd = new CRevitCommand();
            myRevitCmd.Initialize(application, ref message, elements);
            myRevitCmd.ShowIssuesManager();

            return Result.Succeeded;
        }

        ~IssuesManagerCommand() { }

        /**********************************
		 ** OnIdling() method
	 	**********************************/
        public static void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            // Before the first Execute the field is still null, so idling events are ignored.
            if (myRevitCmd != null)
            {
                myRevitCmd.OnIdling(sender, e);
            }
        }
    }
}
