/*
 * Starts the add-in through TestSupport and checks the ribbon panel it builds and the Idling
 * handler that copies a viewer selection, read from selection.txt in the test folder, into Revit's
 * selection. The second test also shows the mirroring stops after Shutdown.
 */
using System.IO;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;

namespace Talrinix.Tests
{
    public class StartupTests
    {
        const string Model = @"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,10
wall name=W2 level=L1 box=0,5,0,10,6,10
";

        [Fact]
        public void StartupBuildsTheRibbon()
        {
            using (TestSupport t = new TestSupport())
            {
                RibbonPanel panel = Assert.Single(t.Host.ControlledApplication.Panels);
                Assert.Equal("Talrinix", panel.Name);
                // Seven push buttons, in alphabetical order of their text.
                Assert.Equal(new[] { "Export", "Import", "Issues Manager", "Uncut All", "Ungroup All", "Unjoin All", "Unpin All" },
                    panel.GetItems().OfType<PushButton>().Select(b => b.ItemText).ToArray());
                PushButton unpin = panel.GetItems().OfType<PushButton>().Single(b => b.ItemText == "Unpin All");
                // The button's command class and assembly are checked so a press resolves to the
                // Unpin command in Talrinix.dll.
                Assert.Equal("DalsaLia.UnpinAllCommand", unpin.ClassName);
                Assert.EndsWith("Talrinix.dll", unpin.AssemblyName);
            }
        }

        [Fact]
        public void ViewerSelectionBecomesTheRevitSelectionOnIdling()
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                ElementId w1 = t.Named("W1").Id, w2 = t.Named("W2").Id;
                Selection selection = t.Host.UIApplication.ActiveUIDocument.Selection;

                // Ids the document doesn't hold are left out; Revit gives the selection in id order.
                File.WriteAllText(Path.Combine(t.Folder, "selection.txt"), w2.IntegerValue + " " + w1.IntegerValue + " 999999");
                t.Host.Idle();
                Assert.Equal(new[] { w1, w2 }, selection.GetElementIds().ToArray());

                // An unchanged viewer selection leaves the user's own Revit selection alone.
                selection.SetElementIds(new[] { w1 });
                // The file still holds the same ids, so this pass leaves the hand-made selection
                // of W1 alone.
                t.Host.Idle();
                Assert.Equal(new[] { w1 }, selection.GetElementIds().ToArray());

                // Shutdown ends the mirroring.
                t.Host.Shutdown();
                // A changed file after Shutdown would select W2 if the handler were still
                // attached; W1 stays.
                File.WriteAllText(Path.Combine(t.Folder, "selection.txt"), w2.IntegerValue.ToString());
                t.Host.Idle();
                Assert.Equal(new[] { w1 }, selection.GetElementIds().ToArray());
            }
        }
    }
}
