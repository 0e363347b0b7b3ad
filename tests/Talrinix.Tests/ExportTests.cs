/*
 * Drives the export command through its real dialog and checks the scene text it writes. Dialogs
 * hooks the idle loop before a ribbon press so a test can edit and close a modal dialog while
 * ShowDialog blocks. Export opens a model written in the test host's one-line-per-element format,
 * lets the caller change the ExportSettings bound to the dialog's property grid, presses a button
 * and reads back model.talrinix.txt. Block and Names cut single components or views, or the list
 * of their names, out of that text by regex. The tests then assert on element types, levels,
 * materials, boxes, views, units, triangle counts, frames and design options.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// Presses a dialog's buttons in code while its ShowDialog runs: the action runs on the first
    /// idle pass that finds the dialog shown.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// A static constructor runs before the first WhenShown call, so the mode is set before any
        /// dialog a test drives is opened.
        /// </summary>
        static Dialogs()
        {
            // An exception in a pressed button fails the test instead of opening an error dialog.
            System.Windows.Forms.Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        /// <summary>
        /// Must be called before the call that shows the dialog, because ShowDialog blocks the test
        /// until the dialog closes. Until a visible T exists, every idle pass returns without doing
        /// anything and the handler stays registered.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            // Declared as null first so that the lambda can refer to its own delegate when it
            // unsubscribes.
            EventHandler handler = null;
            handler = (s, e) =>
            {
                // The Visible filter keeps a form that exists but is not yet shown from being used
                // too early.
                T form = System.Windows.Forms.Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                // The handler is removed before the action runs, because the action may open
                // another dialog whose message loop raises Idle again; otherwise the action could
                // run a second time.
                System.Windows.Forms.Application.Idle -= handler;
                action(form);
            };
            System.Windows.Forms.Application.Idle += handler;
        }

        /// <summary>
        /// Controls.Find with true searches nested containers as well. Single throws when no
        /// control, or more than one, has the name, and the cast throws on the wrong type, so a
        /// renamed control fails the test.
        /// </summary>
        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// PerformClick raises Click as a user's press would, so the dialog's own handler decides
        /// what happens next.
        /// </summary>
        public static void Press(Form form, string button) => Find<Button>(form, button).PerformClick();
    }

    public class ExportTests
    {
        /// <summary>
        /// Each box is min x,y,z then max x,y,z. G1's box is relative to at=5,5,0. W3 is hidden in
        /// the {3D} view. Oak names no class.
        /// </summary>
        const string Model = @"
units length=Millimeters mass=Kilograms
project name=Tower number=P1
level name=L1 elevation=0
level name=L2 elevation=10
material name=Concrete color=192,192,192 class=Concrete
material name=Steel color=100,100,120 class=Metal
material name=Oak color=150,100,50
wall name=W1 type=""Generic 200"" level=L1 top=L2 material=Concrete box=0,0,0,20,1,10 param:ALL_MODEL_MARK=text:WM1
wall name=W2 type=""Generic 200"" level=L1 top=L2 material=Concrete box=0,19,0,20,20,10
wall name=W3 type=""Generic 200"" level=L1 top=L2 material=Concrete box=0,1,0,1,19,10
floor name=F1 type=""Slab 300"" level=L1 material=Concrete box=0,0,-1,20,20,0
column name=C1 family=""Concrete Column"" type=300x300 level=L1 top=L2 material=Concrete box=9,9,0,10,10,10
beam name=B1 family=""Steel Beam"" type=IPE300 level=L2 material=Steel box=1,9,9,19,10,10
instance name=G1 family=Table type=Small level=L1 material=Oak at=5,5,0 box=-1,-1,0,1,1,3
view3d name=""{3D}"" style=Shading detail=Fine hide=W3
viewplan name=""Level 1"" level=L1 style=HLR detail=Coarse
";

        /// <summary>
        /// Opens the model, presses Export on the ribbon and, in the dialog, lets 'set' change the
        /// settings the grid shows before pressing the button. Returns the scene file, or null.
        /// </summary>
        internal static string Export(TestSupport t, string model, Action<DalsaLia.ExportSettings> set, string button = "mExportButton")
        {
            // The dialog hook is registered after the model opens and before Host.Press, which
            // shows the dialog.
            t.OpenModel(model);
            Dialogs.WhenShown<PririRia.PririRiaExportDialog>(f =>
            {
                // The grid edits this same settings object, so changes made here are the ones the
                // export uses. A null set leaves the dialog's values unchanged.
                set?.Invoke((DalsaLia.ExportSettings)Dialogs.Find<PropertyGrid>(f, "mPropertyGrid").SelectedObject);
                Dialogs.Press(f, button);
            });
            // The file is read only after Press returns.
            t.Host.Press("Export");
            // A missing file gives null, which the cancel test and the missing-view test expect.
            string path = Path.Combine(t.Folder, "model.talrinix.txt");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>The block of the component or view named name, up to its "end".</summary>
        internal static string Block(string scene, string name)
        {
            // A block starts at a line beginning with component or view, followed by a two-space
            // name line with the exact quoted name. Singleline lets the lazy .*? span lines and
            // stop at the first end line. The closing quote keeps "W1" from matching "W10". No
            // match gives null.
            Match m = Regex.Match(scene, @"\n(component|view) [^\n]*\n  name """ + Regex.Escape(name) + @""".*?\nend\n", RegexOptions.Singleline);
            return m.Success ? m.Value : null;
        }

        /// <summary>
        /// Returns the quoted name of every block of the given kind, in the scene's order, which
        /// the Assert.Equal checks depend on. kind is inserted into the pattern unescaped.
        /// </summary>
        static string[] Names(string scene, string kind) =>
            Regex.Matches(scene, @"\n" + kind + @" [^\n]*\n  name ""([^""]*)""").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void ExportButtonExportsEveryElementOfTheModel()
        {
            using (TestSupport t = new TestSupport())
            {
                // Exporting all views with instance parameters exports all seven model elements.
                string scene = Export(t, Model, s => { s.ExportViews = PririRia.AppSettings.eExportViews.all; s.ExportInstanceParameters = true; });

                Assert.Equal(new[] { "W1", "W2", "W3", "F1", "C1", "B1", "G1" }, Names(scene, "component"));
                string[] expected =
                {
                    "W1|Wall|L1|L2|Concrete|0,0,0|20,1,10",
                    "W2|Wall|L1|L2|Concrete|0,19,0|20,20,10",
                    "W3|Wall|L1|L2|Concrete|0,1,0|1,19,10",
                    "F1|Floor|L1|L1|Concrete|0,0,-1|20,20,0",
                    "C1|StructuralColumn|L1|L2|Concrete|9,9,0|10,10,10",
                    "B1|StructuralBeam|L2|L2|Steel|1,9,9|19,10,10",
                    "G1|GeneralObject|L1|L1|Oak|4,4,0|6,6,3",
                };
                // Fields are name, type, bottom level, top level, material, min and max. G1 is
                // 5,5,0 plus -1,-1,0..1,1,3, giving 4,4,0..6,6,3. F1 has no top, so both of its
                // levels are L1.
                foreach (string[] e in expected.Select(x => x.Split('|')))
                {
                    string block = Block(scene, e[0]);
                    Assert.Contains(" type=" + e[1] + "\n", block);
                    Assert.Contains("levels bottom=\"" + e[2] + "\" top=\"" + e[3] + "\"", block);
                    Assert.Contains("core_material \"" + e[4] + "\"", block);
                    // The spaces around the numbers keep a value such as 0,0,0 from matching the
                    // start of a longer number.
                    Assert.Contains(" min=" + e[5] + " max=" + e[6] + " ", block);
                }
                // The model's ALL_MODEL_MARK parameter appears under the name Mark with kind Text.
                Assert.Contains("param \"Mark\" = \"WM1\" Text", Block(scene, "W1"));
                Assert.Contains("material id=4 name=\"Oak\" type=Wood", scene);

                // Both views, the hidden-line plan too; the choices stay in the sticky settings.
                Assert.Equal(new[] { "3D View: {3D}", "Floor Plan: Level 1" }, Names(scene, "view"));
                // A fresh settings object loaded from the registry shows that the dialog's choice
                // was saved.
                DalsaLia.ExportSettings kept = new DalsaLia.ExportSettings();
                kept.SetFromRegistry();
                Assert.Equal(PririRia.AppSettings.eExportViews.all, kept.ExportViews);
            }
        }

        [Fact]
        public void CancelExportsNothingAndInstanceParametersOffExportsNone()
        {
            using (TestSupport t = new TestSupport())
            {
                // Cancel writes no file, so Export returns null. The second export below then runs
                // in the same test folder.
                Assert.Null(Export(t, Model, null, "mCancelButton"));

                string scene = Export(t, Model, s => s.ExportInstanceParameters = false);
                Assert.Equal(7, Names(scene, "component").Length);
                // The two-space indent matches only parameter lines inside the component.
                Assert.DoesNotContain("\n  param ", Block(scene, "W1"));
            }
        }

        /// <summary>
        /// Rows give the view mode, view name, the expected views joined by '|', and the component
        /// count. With current or all3D only {3D} is exported, and it hides W3, so 6 of 7 remain.
        /// "level 1" still finds "Level 1". Roof names no view, so the export fails.
        /// </summary>
        [Theory]
        [InlineData(PririRia.AppSettings.eExportViews.none, "", "", 7)]
        [InlineData(PririRia.AppSettings.eExportViews.current, "", "3D View: {3D}", 6)]
        [InlineData(PririRia.AppSettings.eExportViews.all3D, "", "3D View: {3D}", 6)]
        [InlineData(PririRia.AppSettings.eExportViews.specified, "level 1", "Floor Plan: Level 1", 7)]
        [InlineData(PririRia.AppSettings.eExportViews.specified, "Roof", null, 0)]
        public void ExportViewsChoosesTheViewsAndTheirElements(PririRia.AppSettings.eExportViews views, string viewName, string expectedViews, int componentCount)
        {
            using (TestSupport t = new TestSupport())
            {
                string scene = Export(t, Model, s => { s.ExportViews = views; s.ExportViewName = viewName; });
                if (expectedViews == null)
                {
                    Assert.Null(scene);
                    Assert.Contains("[TaskDialog] Talrinix Revit Addin: Failed to find specified view to export", t.Output);
                    return;
                }
                // RemoveEmptyEntries turns "" into an empty array for the rows that expect no
                // views.
                Assert.Equal(expectedViews.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries), Names(scene, "view"));
                // W3 is hidden in the 3D view: it goes only where a view shows it, or with no views.
                Assert.Equal(componentCount, Names(scene, "component").Length);
            }
        }

        /// <summary>
        /// Without the override, G1's box gives 12 triangles, two for each of its six faces. With
        /// the override at 50 it gives 6 * 2 * 9.
        /// </summary>
        [Theory]
        [InlineData(false, 100, 12)]
        [InlineData(true, 50, 6 * 2 * 9)]
        public void DetailLevelOverrideReachesTheTriangulation(bool custom, int level, int triangles)
        {
            using (TestSupport t = new TestSupport())
            {
                string scene = Export(t, Model, s => { s.TessellateCustom = custom; s.TessellateDetail = level; });
                // Bounding the count with " triangles=" and " min=" stops 12 from matching inside
                // a longer number.
                Assert.Contains(" triangles=" + triangles + " min=", Block(scene, "G1"));
            }
        }

        [Fact]
        public void ProjectUnitsAreMappedToTheExportUnits()
        {
            using (TestSupport t = new TestSupport())
            {
                // Replace changes only the model's exact first units line. The line given instead
                // adds pressure and stress units.
                string scene = Export(t, Model.Replace("units length=Millimeters mass=Kilograms", "units length=FractionalInches mass=Kilonewtons pressure=Kilopascals stress=Megapascals"), null);
                Assert.Contains("units distance=Inches ", scene);
                Assert.Contains(" mass=Kilogram ", scene);
                // The structural pressure takes the stress units, not the HVAC pressure units.
                Assert.Contains(" pressure=MegaPascals", scene);
            }
        }

        [Fact]
        public void NestedInstancesAndTheCameraAreMovedIntoTheSurveyFrame()
        {
            using (TestSupport t = new TestSupport())
            {
                // Survey point 100,200,0 is subtracted. The desk at 10,0,0 spans 10,0,2..14,2,2.2,
                // giving -90,-200,2..-86,-198,2.2. Its legs at offsets 0 and 3 span 9.9..10.1 and
                // 12.9..13.1 in x, giving -90.1..-89.9 and -87.1..-86.9. The camera at 10,0,0
                // becomes -90,-200,0.
                string scene = Export(t, @"
project survey=100,200,0
level name=L1 elevation=0
instance name=LEG family=Leg type=L level=L1 at=50,50,0 box=-0.1,-0.1,0,0.1,0.1,2
instance name=G2 family=Desk type=A level=L1 at=10,0,0 box=0,0,2,4,2,2.2 nested=Leg:0,0,0;Leg:3,0,0
view3d name=""{3D}"" origin=10,0,0
", s => { s.ExportViews = PririRia.AppSettings.eExportViews.all; s.ConsiderSurveyPointAndTrueNorth = true; });
                string desk = Block(scene, "G2");
                Assert.Contains(" min=-90,-200,2 max=-86,-198,2.2 ", desk);
                Assert.Contains(" min=-90.1,-200.1,0 max=-89.9,-199.9,2 ", desk);
                Assert.Contains(" min=-87.1,-200.1,0 max=-86.9,-199.9,2 ", desk);
                Assert.Contains("camera origin=-90,-200,0 ", Block(scene, "3D View: {3D}"));
            }
        }

        [Fact]
        public void ElementsAreClassifiedByKindStructureAndCategory()
        {
            using (TestSupport t = new TestSupport())
            {
                // Passing null keeps the default settings. The structural and foundation flags and
                // the grid line each pick a different export type.
                string scene = Export(t, @"
level name=L1 elevation=0
material name=Paint color=10,20,30
wall name=W1 level=L1 material=Paint box=0,0,0,20,1,10 structural=1
floor name=F1 level=L1 box=0,0,-1,20,20,0 foundation=1
grid name=A line=0,0,0,0,50,0
", null);
                Assert.Contains(" type=StructuralWall\n", Block(scene, "W1"));
                Assert.Contains(" type=FoundationFloor\n", Block(scene, "F1"));
                Assert.Contains(" type=GridLine\n", Block(scene, "A"));
                // A material that names no kind is of unknown kind.
                Assert.Contains("name=\"Paint\" type=Unknown", scene);
            }
        }

        [Fact]
        public void AnElementOfLinesOnlyIsALineDrawingNamedByItsFamily()
        {
            using (TestSupport t = new TestSupport())
            {
                // Only lines and no box: the block is found under family: type, "Sign: A", not
                // under S1. Three points give two segments.
                string sign = Block(Export(t, @"
level name=L1 elevation=0
instance name=S1 family=Sign type=A level=L1 lines=0,0,0;2,0,0;2,0,1
", null), "Sign: A");
                Assert.Contains("kind=GeneralLineDrawing", sign);
                Assert.Contains("  segment p0=0,0,0 p1=2,0,0 ", sign);
                Assert.Contains("  segment p0=2,0,0 p1=2,0,1 ", sign);
            }
        }

        [Fact]
        public void WithADesignOptionActiveTheMainModelAndThatOptionAreExported()
        {
            using (TestSupport t = new TestSupport())
            {
                // With IncludeHidden off, WB, which belongs to the inactive option B, is left out,
                // while WA in the active option A is kept.
                string scene = Export(t, @"
level name=L1 elevation=0
designoption name=A active=1
designoption name=B
wall name=MAIN level=L1 box=0,0,0,10,1,10
wall name=WA level=L1 box=0,5,0,10,6,10 option=A
wall name=WB level=L1 box=0,5,0,10,6,10 option=B
", s => s.IncludeHidden = false);
                Assert.Equal(new[] { "MAIN", "WA" }, Names(scene, "component"));
            }
        }
    }
}
