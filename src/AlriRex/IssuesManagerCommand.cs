/*
 * Revit command that builds and initializes a new CRevitCommand on each run, shows the issues
 * manager, and keeps that instance in a static field so the static idling handler can forward
 * events to it.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using PririRia;

namespace AlriRex
{
	[Transaction(TransactionMode.Manual)]
	[Regeneration(RegenerationOption.Manual)]
	public class IssuesManagerCommand : IExternalCommand
	{
		private static CRevitCommand myRevitCmd;

		public Result Execute(ExternalCommandData application,ref string message, ElementSet elements)
		{
			myRevitCmd = new CRevitCommand();
			myRevitCmd.Initialize(application,ref message,elements);
			myRevitCmd.ShowIssuesManager();
			return Result.Succeeded;
		}

		~IssuesManagerCommand(){}

		public static void OnIdling( object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e ) 
		{ 
			// Idling can fire before Execute has ever run, so forwarding is skipped until an
			// instance exists.
			if( myRevitCmd != null )
				myRevitCmd.OnIdling( sender, e );
		}
	}

}
