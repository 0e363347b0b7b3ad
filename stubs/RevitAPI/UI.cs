// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.UI,
// .UI.Events and .UI.Selection. Hooks for a host, not in Revit: public constructors
// (UIControlledApplication(Application), UIApplication(Application), ExternalCommandData()),
// UIApplication.ActiveUIDocument / MainWindowExtents setters, ExternalCommandData.Application
// setter, UIControlledApplication.Panels / RaiseIdling(UIApplication sender). TaskDialog prints
// to Console.Out and answers with the first of its common buttons (Ok, else Yes, else No).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Revit's Result also has Cancelled and Failed; this stub has only Succeeded, so a command
    /// cannot report cancellation or failure through it.
    /// </summary>
    public enum Result { Succeeded = 0 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
        /// <summary>
        /// A fixed 1600 by 900 rectangle until a host sets it, where Revit reports the real extents
        /// of its main window.
        /// </summary>
        public Rectangle MainWindowExtents { get; set; } = new Rectangle(0, 0, 1600, 900);
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = new Selection.Selection(document); }
        public Document Document { get; }
        public Selection.Selection Selection { get; }
        public View ActiveView
        {
            get => Document.ActiveView;
            set
            {
                if (value == null || value.Document != Document || value.IsTemplate) throw new Exceptions.ArgumentException("The view cannot be made active.");
                Document.activeViewId = value.id;
            }
        }
        public void ShowElements(ICollection<ElementId> elementIds) { }   // stand-in: no window to zoom
    }

    [Flags]
    public enum TaskDialogCommonButtons { Ok = 1, Yes = 2, No = 4 }
    public enum TaskDialogResult { Ok = 1, Yes = 6, No = 7, Close = 8 }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public TaskDialogResult Show() => Show(Title, MainContent, CommonButtons);
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Console.Out.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            Console.Out.Flush();
            if (buttons.HasFlag(TaskDialogCommonButtons.Ok)) return TaskDialogResult.Ok;
            if (buttons.HasFlag(TaskDialogCommonButtons.Yes)) return TaskDialogResult.Yes;
            if (buttons.HasFlag(TaskDialogCommonButtons.No)) return TaskDialogResult.No;
            return TaskDialogResult.Close;   // no buttons: Revit shows Close
        }
    }

    public class UIControlledApplication
    {
        readonly List<RibbonPanel> panels = new List<RibbonPanel>();
        /// <summary>
        /// The application argument is dropped, so nothing here ties ribbon panels or Idling to it.
        /// </summary>
        public UIControlledApplication(ApplicationServices.Application application) { }
        public event EventHandler<IdlingEventArgs> Idling;
        // A panel on the Add-Ins tab.
        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (panels.Any(p => p.Name == panelName)) throw new Exceptions.ArgumentException("A panel named \"" + panelName + "\" already exists.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        // Host hooks (not in Revit).
        public IList<RibbonPanel> Panels => panels.AsReadOnly();
        public void RaiseIdling(UIApplication sender) => Idling?.Invoke(sender, new IdlingEventArgs());
    }

    public class RibbonPanel
    {
        readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (items.Any(i => i.Name == itemData.Name)) throw new Exceptions.ArgumentException("An item named \"" + itemData.Name + "\" already exists in the panel.");
            // Only PushButtonData is accepted: other item data fails this cast with an
            // InvalidCastException, where Revit also adds pulldown, split and other item kinds.
            var item = new PushButton((PushButtonData)itemData);
            items.Add(item);
            return item;
        }
        public IList<RibbonItem> GetItems() => items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
    }
    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name) { Text = text; AssemblyName = assemblyName; ClassName = className; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData d) { Name = d.Name; ItemText = d.Text; }
        public string Name { get; }
        public string ItemText { get; set; }
    }
    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData d) : base(d) { AssemblyName = d.AssemblyName; ClassName = d.ClassName; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.UI.Selection
{
    // The selection is kept on the document. Revit keeps it as a set: ids come back in id order,
    // not in the order they were set.
    public class Selection
    {
        readonly Document doc;
        internal Selection(Document d) { doc = d; }
        public ICollection<ElementId> GetElementIds() => doc.selection.Where(i => doc.elements.ContainsKey(i)).OrderBy(i => i).Select(i => new ElementId(i)).ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) => doc.selection = elementIds.Select(i => i.IntegerValue).Distinct().ToList();
    }
}
