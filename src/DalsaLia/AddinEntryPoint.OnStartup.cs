/*
 * Runs once when the host starts the add-in. It adds seven push buttons to a single panel, all
 * naming one assembly path, then starts the library's selection reflection and adds two handlers
 * to the application's Idling event.
 */
using Autodesk.Revit.UI;

namespace DalsaLia
{
  public partial class AddinEntryPoint
  {
    /// <summary>
    /// Builds the Talrinix ribbon panel with a button per command, starts the selection mirroring
    /// that OnShutdown ends, and hooks the idle handlers.
    /// </summary>
    public Result OnStartup(UIControlledApplication application)
    {
      RibbonPanel panel = application.CreateRibbonPanel(GetTalrinixTitle(false));
      // The host's Press loads each button's class from this path by its ClassName, so every
      // command type here must be in the assembly at this path.
      string path = GetTalrinixPath();

      // Name and text are the same for every button, so a host that matches either one, as Press
      // does, finds the button by its caption.
      panel.AddItem(new PushButtonData("Export", "Export", path, typeof(ExportCommand).FullName));
      panel.AddItem(new PushButtonData("Import", "Import", path, typeof(ImportCommand).FullName));
      panel.AddItem(new PushButtonData("Issues Manager", "Issues Manager", path, typeof(PririRia.IssuesManagerCommand).FullName));
      panel.AddItem(new PushButtonData("Uncut All", "Uncut All", path, typeof(UncutAllCommand).FullName));
      panel.AddItem(new PushButtonData("Ungroup All", "Ungroup All", path, typeof(UngroupAllCommand).FullName));
      panel.AddItem(new PushButtonData("Unjoin All", "Unjoin All", path, typeof(UnjoinAllCommand).FullName));
      panel.AddItem(new PushButtonData("Unpin All", "Unpin All", path, typeof(UnpinAllCommand).FullName));

      TalrinixLibInterface.VLIBBeginSelectionReflection();
      // Both handlers run each time Idling is raised; the host raises it after every Press and on
      // each pass of its window loop.
      application.Idling += OnIdling;
      application.Idling += PririRia.IssuesManagerCommand.OnIdling;

      return Result.Succeeded;
    }
  }
}
