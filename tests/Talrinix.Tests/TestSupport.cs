/*
 * Each instance makes a fresh temp folder, points the TALRINIX_STUB_DIR variable at it, redirects
 * Console output into a buffer and starts the host from the Talrinix.addin manifest. Dispose shuts
 * the host down, restores the console and deletes the folder. Tests reach the active document
 * through Doc and find elements by name through Named.
 */
using System;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Talrinix.Tests
{
    /// <summary>
    /// Starts the add-in the way the program does (RevitHost from the manifest) with the native
    /// stand-in's files in a folder of the test's own, and captures what the dialogs print.
    /// </summary>
    public class TestSupport : IDisposable
    {
        public readonly string Folder;
        public readonly RevitHost.Host Host = new RevitHost.Host();
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Captured at construction, before the constructor redirects Console, so Dispose can
        /// restore it.
        /// </summary>
        readonly TextWriter originalOutput = Console.Out;

        public TestSupport()
        {
            Folder = Path.Combine(Path.GetTempPath(), "talrinix-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Set before Start so the value is in place when the add-in loads.
            Environment.SetEnvironmentVariable("TALRINIX_STUB_DIR", Folder);
            Console.SetOut(output);
            Host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrinix.addin"));
        }

        public string Output => output.ToString();

        public Document Doc => Host.UIApplication.ActiveUIDocument.Document;

        /// <summary>
        /// Every call overwrites the same model.txt in the test folder.
        /// </summary>
        public Document OpenModel(string modelText)
        {
            string path = Path.Combine(Folder, "model.txt");
            File.WriteAllText(path, modelText);
            return Host.OpenModel(path);
        }

        public Element Named(string name) => Named(Doc, name);

        public static Element Named(Document doc, string name)
        {
            foreach (Element e in new FilteredElementCollector(doc).WhereElementIsNotElementType())
                if (e.Name == name)
                    return e;
            return null;
        }

        public void Dispose()
        {
            Host.Shutdown();
            Console.SetOut(originalOutput);
            // Only IOException is swallowed, so a folder still locked after shutdown is left
            // behind rather than failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
