// Stand-in for Revit's API, written for this project (not Autodesk code): Autodesk.Revit.UI,
// .UI.Events and .UI.Selection. Hooks for a host, not in Revit: public constructors
// (UIControlledApplication(Application), UIApplication(Application), ExternalCommandData()),
// UIApplication.ActiveUIDocument / MainWindowExtents setters, ExternalCommandData.Application
// setter, UIControlledApplication.Tabs / Panels / RaiseIdling(UIApplication sender),
// UIDocument.LastShownElementIds. TaskDialog prints to Console.Out and
// answers with the first of its common buttons (Ok, else Yes, else the lowest set flag).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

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
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
        public View View => Application?.ActiveUIDocument?.ActiveView;
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }
        public AddInId ActiveAddInId => Application.ActiveAddInId;
        public Rectangle MainWindowExtents { get; set; } = new Rectangle(0, 0, 1600, 900);
        // Opens a stand-in model file (see ModelFile) and makes it the active document.
        public UIDocument OpenAndActivateDocument(string fileName) => ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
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
        // Records the ids last shown (stand-in: nothing to zoom).
        public ICollection<ElementId> LastShownElementIds { get; private set; } = new List<ElementId>();
        public void ShowElements(ICollection<ElementId> elementIds) => LastShownElementIds = elementIds.ToList();
        public void ShowElements(ElementId elementId) => ShowElements(new List<ElementId> { elementId });
        public void RefreshActiveView() { }
    }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }
    public enum TaskDialogIcon { TaskDialogIconNone = 0, TaskDialogIconWarning = 1, TaskDialogIconError = 2, TaskDialogIconInformation = 3, TaskDialogIconShield = 4 }

    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public string ExpandedContent { get; set; }
        public string FooterText { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogResult DefaultButton { get; set; }
        public bool AllowCancellation { get; set; } = true;

        public TaskDialogResult Show()
        {
            string text = string.Join("\n", new[] { MainInstruction, MainContent, ExpandedContent }.Where(s => !string.IsNullOrEmpty(s)));
            return Answer(Title, text, CommonButtons);
        }
        public static TaskDialogResult Show(string title, string mainInstruction) => Answer(title, mainInstruction, TaskDialogCommonButtons.None);
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) => Answer(title, mainInstruction, buttons);
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons, TaskDialogResult defaultButton) => Answer(title, mainInstruction, buttons);

        static TaskDialogResult Answer(string title, string text, TaskDialogCommonButtons buttons)
        {
            Console.Out.WriteLine("[TaskDialog] " + title + ": " + text);
            Console.Out.Flush();
            if (buttons.HasFlag(TaskDialogCommonButtons.Ok)) return TaskDialogResult.Ok;
            if (buttons.HasFlag(TaskDialogCommonButtons.Yes)) return TaskDialogResult.Yes;
            if (buttons.HasFlag(TaskDialogCommonButtons.No)) return TaskDialogResult.No;
            if (buttons.HasFlag(TaskDialogCommonButtons.Cancel)) return TaskDialogResult.Cancel;
            if (buttons.HasFlag(TaskDialogCommonButtons.Retry)) return TaskDialogResult.Retry;
            return TaskDialogResult.Close;   // no buttons: Revit shows Close
        }
    }

    public class UIControlledApplication
    {
        readonly List<string> tabs = new List<string>();
        readonly List<RibbonPanel> panels = new List<RibbonPanel>();
        public UIControlledApplication(ApplicationServices.Application application) { this.application = application; }
        readonly ApplicationServices.Application application;
        public ApplicationServices.ControlledApplication ControlledApplication { get; } = new ApplicationServices.ControlledApplication();
        public AddInId ActiveAddInId => application.ActiveAddInId;
        public event EventHandler<IdlingEventArgs> Idling;
        public void CreateRibbonTab(string tabName)
        {
            if (tabs.Contains(tabName)) throw new Exceptions.ArgumentException("A tab named \"" + tabName + "\" already exists.");
            tabs.Add(tabName);
        }
        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel("Add-Ins", panelName);
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (tabName != "Add-Ins" && !tabs.Contains(tabName)) throw new Exceptions.ArgumentException("No tab named \"" + tabName + "\".");
            if (panels.Any(p => p.Tab == tabName && p.Name == panelName)) throw new Exceptions.ArgumentException("A panel named \"" + panelName + "\" already exists.");
            var panel = new RibbonPanel(tabName, panelName);
            panels.Add(panel);
            return panel;
        }
        public List<RibbonPanel> GetRibbonPanels() => panels.Where(p => p.Tab == "Add-Ins").ToList();
        public List<RibbonPanel> GetRibbonPanels(string tabName) => panels.Where(p => p.Tab == tabName).ToList();

        // Host hooks (not in Revit).
        public IList<string> Tabs => tabs.AsReadOnly();
        public IList<RibbonPanel> Panels => panels.AsReadOnly();
        public void RaiseIdling(UIApplication sender) => Idling?.Invoke(sender, new IdlingEventArgs());
    }

    public class RibbonPanel
    {
        readonly List<RibbonItem> items = new List<RibbonItem>();
        internal RibbonPanel(string tab, string name) { Tab = tab; Name = name; Title = name; }
        public string Tab { get; }
        public string Name { get; }
        public string Title { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (items.Any(i => i.Name == itemData.Name)) throw new Exceptions.ArgumentException("An item named \"" + itemData.Name + "\" already exists in the panel.");
            RibbonItem item = itemData is PushButtonData pb ? new PushButton(pb) : new RibbonItem(itemData);
            items.Add(item);
            return item;
        }
        public void AddSeparator() { }
        public IList<RibbonItem> GetItems() => items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
    }
    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        object image, largeImage;
        public System.Windows.Media.ImageSource Image { get => (System.Windows.Media.ImageSource)image; set => image = value; }
        public System.Windows.Media.ImageSource LargeImage { get => (System.Windows.Media.ImageSource)largeImage; set => largeImage = value; }
    }
    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text) { AssemblyName = assemblyName; ClassName = className; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData d) { Name = d.Name; ItemText = d.Text; ToolTip = d.ToolTip; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }
    public class RibbonButton : RibbonItem
    {
        internal RibbonButton(ButtonData d) : base(d) { }
    }
    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData d) : base(d) { AssemblyName = d.AssemblyName; ClassName = d.ClassName; }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs
    {
        public void SetRaiseWithoutDelay() { }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    // The selection is kept on the document, in the order it was set.
    public class Selection
    {
        readonly Document doc;
        internal Selection(Document d) { doc = d; }
        public ICollection<ElementId> GetElementIds() => doc.selection.Where(i => doc.elements.ContainsKey(i)).Select(i => new ElementId(i)).ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) => doc.selection = elementIds.Select(i => i.IntegerValue).Distinct().ToList();
    }
}
