// The example host: it does Revit's part for the add-in and no more. It reads the .addin manifest,
// loads the add-in and calls OnStartup, opens a model file (the Revit stand-in's text format) as
// the active document, presses ribbon buttons the way Revit does, keeps the WinForms loop and
// Idling going while a window is open, prints the document's elements and calls OnShutdown.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    public class Host
    {
        public UIControlledApplication ControlledApplication { get; private set; }
        public UIApplication UIApplication { get; private set; }
        IExternalApplication addin;

        /// <summary>
        /// Loads the add-in named by the manifest and calls its OnStartup.
        /// </summary>
        public Result Start(string manifestPath)
        {
            XElement addIn = XDocument.Load(manifestPath).Root.Element("AddIn");
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, addIn.Element("Assembly").Value));
            addin = (IExternalApplication)assembly.CreateInstance(addIn.Element("FullClassName").Value);

            Application application = new Application();
            ControlledApplication = new UIControlledApplication(application);
            UIApplication = new UIApplication(application);
            return addin.OnStartup(ControlledApplication);
        }

        public Document OpenModel(string modelPath)
        {
            Document doc = UIApplication.Application.OpenDocumentFile(modelPath);
            UIApplication.ActiveUIDocument = new UIDocument(doc);
            return doc;
        }

        /// <summary>
        /// Presses a ribbon button by its name or text: creates the button's class from its
        /// assembly and calls Execute, as Revit does.
        /// </summary>
        public Result Press(string buttonName)
        {
            PushButton button = ControlledApplication.Panels.SelectMany(p => p.GetItems()).OfType<PushButton>()
                .FirstOrDefault(b => b.Name == buttonName || b.ItemText == buttonName);
            if (button == null)
                throw new ArgumentException("No ribbon button named " + buttonName);

            IExternalCommand command = (IExternalCommand)Assembly.LoadFrom(button.AssemblyName).CreateInstance(button.ClassName);
            ExternalCommandData data = new ExternalCommandData { Application = UIApplication };
            string message = "";
            Result result = command.Execute(data, ref message, new ElementSet());
            Idle();
            return result;
        }

        public void Idle()
        {
            ControlledApplication.RaiseIdling(UIApplication);
        }

        /// <summary>
        /// Runs the WinForms loop and raises Idling while any window is open.
        /// </summary>
        public void RunWhileWindowsOpen()
        {
            while (System.Windows.Forms.Application.OpenForms.Count > 0)
            {
                System.Windows.Forms.Application.DoEvents();
                Idle();
                Thread.Sleep(20);
            }
        }

        public void PrintElements(TextWriter output)
        {
            Document doc = UIApplication.ActiveUIDocument?.Document;
            if (doc == null)
                return;

            foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType())
            {
                string line = e.Id.IntegerValue + " " + e.GetType().Name + " \"" + e.Name + "\"";
                if (e.Category != null)
                    line += " category=\"" + e.Category.Name + "\"";
                if (e.Pinned)
                    line += " pinned";
                if (e.GroupId != ElementId.InvalidElementId)
                    line += " group=" + e.GroupId.IntegerValue;
                foreach (Parameter p in e.Parameters)
                    line += " " + p.Definition.Name + "=\"" + (p.StorageType == StorageType.String ? p.AsString() : p.AsValueString()) + "\"";
                output.WriteLine(line);
            }
        }

        public void Shutdown()
        {
            addin.OnShutdown(ControlledApplication);
        }

        /// <summary>
        /// RevitHost model-file [button ...]
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: RevitHost <model file> [ribbon button ...]");
                return 2;
            }

            Host host = new Host();
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrinix.addin"));
            Console.WriteLine("Ribbon:");
            foreach (RibbonPanel panel in host.ControlledApplication.Panels)
                foreach (PushButton button in panel.GetItems().OfType<PushButton>())
                    Console.WriteLine("  " + panel.Name + " / " + button.ItemText);

            host.OpenModel(args[0]);
            foreach (string buttonName in args.Skip(1))
            {
                host.Press(buttonName);
                host.RunWhileWindowsOpen();
            }

            host.Idle();
            Console.WriteLine("Elements:");
            host.PrintElements(Console.Out);
            Console.WriteLine("Selection: " + string.Join(" ", host.UIApplication.ActiveUIDocument.Selection.GetElementIds().Select(id => id.IntegerValue)));
            host.Shutdown();
            return 0;
        }
    }
}
