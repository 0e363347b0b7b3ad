/*
 * Revit external command that builds a CRevitCommand from the command data, calls
 * ShowIssuesManager on it and returns Succeeded, while a static idling handler forwards Revit idle
 * events to the instance the latest Execute stored.
 */
namespace SolvaLio
{
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI;
	using PririRia;

	#region IExternalCommand

	// For autodesk.revit.UI library functions
	[Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
	[Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
	public class IssuesManagerCommand : Autodesk.Revit.UI.IExternalCommand
	{

        #region Constructors
        ~IssuesManagerCommand()
        {
        }
        #endregion Constructor(s)

        #region Manual Functions
        /// <summary>
        /// Shared by Execute and OnIdling; each Execute replaces the previous instance.
        /// </summary>
        private static CRevitCommand myRevitCmd = null;

        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData application, ref string message, Autodesk.Revit.DB.ElementSet elements)
		{
			myRevitCmd = new CRevitCommand();
			myRevitCmd.Initialize(application, ref message, elements);
			myRevitCmd.ShowIssuesManager();
			return Autodesk.Revit.UI.Result.Succeeded;
		}

        public static void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
			// Until Execute has run the field is null, so idle events are ignored.
			if (myRevitCmd != null)
			{
				myRevitCmd.OnIdling(sender, e);
			}
			return;
		}
		#endregion End Manual Functions
	}
	#endregion Command
}
