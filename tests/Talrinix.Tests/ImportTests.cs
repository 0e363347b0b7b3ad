/*
 * Drives the import command through its dialogs and checks what it adds to the open Revit
 * document. Import hooks the import dialog to set the file name and two settings; when grid
 * operations are given, it also hooks the issues dialog that follows. Geometry tests write or
 * export scene text and check the DirectShapes, their groups, boxes, parameters and warnings. The
 * issues test checks the family instances created as markers, their parameters, their visibility,
 * and which markers a reimport replaces. Failure tests check the error text written to the host's
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Xunit;

namespace Talrinix.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Two walls and two 3D views, one of which is a template.
        /// </summary>
        const string Model = @"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,20,1,10
wall name=W2 level=L1 box=0,5,0,10,6,10
view3d name=""{3D}""
view3d name=Template template=1
";

        /// <summary>
        /// Presses Import on the ribbon. In the import dialog it enters the file and the two
        /// settings; 'operations', when given, is run on the issues dialog's grid before Import is
        /// pressed there too.
        /// </summary>
        static void Import(TestSupport t, string file, bool geometry, bool issues, Action<DataGridView> operations = null)
        {
            // The issues hook is registered inside this action, before the import dialog's Import
            // press, so it is already waiting when that press opens the issues dialog.
            Dialogs.WhenShown<PririRia.PririRiaImportDialog>(f =>
            {
                Dialogs.Find<TextBox>(f, "mFileNameTextBox").Text = file;
                // The grid edits this settings object directly, as on export.
                PririRia.ImportSettings s = (PririRia.ImportSettings)Dialogs.Find<PropertyGrid>(f, "mPropertyGrid").SelectedObject;
                s.IncludeGeometry = geometry;
                s.IncludeIssues = issues;
                if (operations != null)
                    Dialogs.WhenShown<PririRia.PririRiaImportIssuesDialog>(d =>
                    {
                        operations(Dialogs.Find<DataGridView>(d, "mDataGridView"));
                        Dialogs.Press(d, "mImportButton");
                    });
                Dialogs.Press(f, "mImportButton");
            });
            t.Host.Press("Import");
        }

        /// <summary>
        /// Revit's LookupParameter returns null for an unknown name, so a missing parameter fails
        /// the test with an exception.
        /// </summary>
        internal static string Text(Element e, string parameter) => e.LookupParameter(parameter).AsString();

        [Fact]
        public void AnExportedSceneImportsBackAsGroupedShapes()
        {
            using (TestSupport t = new TestSupport())
            {
                // This is the path Export writes to, reused here as the file to import.
                string scene = Path.Combine(t.Folder, "model.talrinix.txt");
                // The replaced box text occurs only on W1's line, so only W1 gets the Mark value.
                ExportTests.Export(t, Model.Replace("box=0,0,0,20,1,10", "box=0,0,0,20,1,10 param:ALL_MODEL_MARK=text:WM1"), null);
                // Opening a model with only a level means the imported shapes are the only
                // elements named W1 and W2.
                t.OpenModel("level name=L1 elevation=0\n");
                Import(t, scene, true, false);

                foreach (string name in new[] { "W1", "W2" })
                {
                    // Each component becomes a DirectShape in a group whose type has the
                    // component's name.
                    DirectShape shape = Assert.IsType<DirectShape>(t.Named(name));
                    Group group = (Group)t.Doc.GetElement(shape.GroupId);
                    Assert.Equal(name, group.GroupType.Name);
                }
                BoundingBoxXYZ box = t.Named("W1").get_BoundingBox(null);
                Assert.True(box.Min.IsAlmostEqualTo(new XYZ(0, 0, 0)) && box.Max.IsAlmostEqualTo(new XYZ(20, 1, 10)));
                Assert.Equal("WM1", Text(t.Named("W1"), "Mark"));

                StringWriter elements = new StringWriter();
                t.Host.PrintElements(elements);
                Assert.Contains("DirectShape \"W2\" category=\"Generic Models\"", elements.ToString());

                // The choices and the file are kept for the next import.
                PririRia.ImportSettings kept = new PririRia.ImportSettings();
                // Reading fresh settings shows that the dialog's choices were saved; the file name
                // is checked separately in the sticky settings.
                kept.GetFromRegistry();
                Assert.True(kept.IncludeGeometry && !kept.IncludeIssues);
                Assert.Equal(scene, TalrinixLibInterface.VLIBStickySettingsGetVariableValueText(TalrinixLibInterface.eRegistryVariable.ImportFileName));
            }
        }

        [Fact]
        public void GeometryImportBuildsExtrusionsAndPathsAndCountsWarnings()
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                string file = Path.Combine(t.Folder, "shapes.txt");
                // E1 is a 4 by 2 rectangle pushed 3 along z, giving the box 0,0,0..4,2,3. P1's
                // three points give two lines. BAD is marked invalid and EMPTY has no geometry.
                File.WriteAllText(file, @"
component name=""E1""
  extrusion thickness=3 direction=0,0,1
  loop
  p 0 0 0
  p 4 0 0
  p 4 2 0
  p 0 2 0
end
component name=""P1""
  path radius=0.1
  p 0 0 0
  p 10 0 0
  p 10 5 0
end
component name=""BAD"" valid=0
end
component name=""EMPTY""
end
");
                Import(t, file, true, false);

                BoundingBoxXYZ box = t.Named("E1").get_BoundingBox(null);
                Assert.True(box.Min.IsAlmostEqualTo(new XYZ(0, 0, 0)) && box.Max.IsAlmostEqualTo(new XYZ(4, 2, 3)));
                // The path lines are expected to use the <Sketch> graphics style.
                ElementId sketch = new FilteredElementCollector(t.Doc).OfClass(typeof(GraphicsStyle)).First(g => g.Name == "<Sketch>").Id;
                List<Line> lines = t.Named("P1").get_Geometry(new Options()).OfType<Line>().ToList();
                Assert.Equal(2, lines.Count);
                // lines[1] is the second segment, so it ends at P1's last point.
                Assert.True(lines.All(l => l.GraphicsStyleId == sketch) && lines[1].GetEndPoint(1).IsAlmostEqualTo(new XYZ(10, 5, 0)));
                Assert.Null(t.Named("BAD"));
                Assert.Null(t.Named("EMPTY"));
                // Neither BAD nor EMPTY becomes an element, and the dialog reports two warnings.
                Assert.Contains("[TaskDialog] Import Warnings: Encountered 2 warnings during geometry import.", t.Output);
            }
        }

        [Fact]
        public void IssuesOfTheTickedOperationsBecomeMarkersThatAReimportReplaces()
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                Element w1 = t.Named("W1"), w2 = t.Named("W2");
                string file = Path.Combine(t.Folder, "issues.txt");
                // An operation line is followed by its issues, and each issue by object lines that
                // give element UniqueIds. Clash 1 names W1 and W2, Clash 2 names W2, and Dup 1
                // names no object.
                File.WriteAllText(file, @"
operation name=""Clash Test"" type=""Clash Test"" category=""Coordination"" comments=""walls""
issue number=1 name=""Clash 1"" severity=3 status=1 uid=""ISSUE-1"" reporter=""ann"" assignee=""bob"" summary=""W1 hits W2"" created=""2024-01-02"" due=""2024-02-01"" comments=""look""
object uid=" + w1.UniqueId + @"
object uid=" + w2.UniqueId + @"
issue number=2 name=""Clash 2"" severity=1 status=0 uid=""ISSUE-2""
object uid=" + w2.UniqueId + @"
operation name=""Find Duplicates"" type=""Find Duplicates"" category=""Checks""
issue number=3 name=""Dup 1"" severity=0 status=0 uid=""ISSUE-3""
");
                string[] listed = null;
                // In the issues grid, cell 0 is the tick box, cell 1 the issue count and cell 2
                // the operation name.
                Import(t, file, false, true, grid => listed = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + "/" + r.Cells[1].Value).ToArray());
                Assert.Equal(new[] { "Clash Test/2", "Find Duplicates/1" }, listed);

                List<Element> markers = TalrinixUtils.GetAllIssues(t.Doc);
                Assert.Equal(new[] { "Clash 1", "Clash 2", "Dup 1" }, markers.Select(m => Text(m, "Issue Name")).OrderBy(n => n).ToArray());
                FamilyInstance clash = (FamilyInstance)markers.Single(m => Text(m, "Issue Name") == "Clash 1");
                Assert.Equal("Clash Test", clash.Symbol.Name);
                // Severity 3 is shown as High and status 1 as Assigned. Objects lists the element
                // ids joined by ", ".
                Assert.Equal(new[] { "ann", "bob", "High", "Assigned", "W1 hits W2", "2024-01-02", "2024-02-01", "look", "Clash Test", "ISSUE-1", w1.Id + ", " + w2.Id },
                    new[] { "Reporter", "Assignee", "Severity", "Status", "Summary", "Creation Date", "Due Date", "User Comments", "Operation", "Unique Id", "Objects" }.Select(p => Text(clash, p)));
                Assert.Equal(1, clash.LookupParameter("Number").AsInteger());
                Assert.True(((LocationPoint)clash.Location).Point.IsAlmostEqualTo(new XYZ(7.5, 3, 10)));
                Assert.Equal("Talrinix High Severity", t.Doc.GetElement(clash.LookupParameter("Material").AsElementId()).Name);
                Assert.NotNull(new FilteredElementCollector(t.Doc).OfClass(typeof(View3D)).FirstOrDefault(v => v.Name == "Talrinix Issues"));
                // The marker of an issue without objects is hidden from the model's views; a view
                // template, which hides no element, is passed over.
                Element dupMarker = markers.Single(m => Text(m, "Issue Name") == "Dup 1");
                // A collector on the active view returns only elements visible in it, so the
                // marker without objects is missing from it.
                Assert.DoesNotContain(dupMarker.Id, new FilteredElementCollector(t.Doc, t.Doc.ActiveView.Id).ToElementIds());

                // Importing again replaces the markers; an unticked operation is left as it was.
                ElementId dup = markers.Single(m => Text(m, "Issue Name") == "Dup 1").Id, clashId = clash.Id;
                // Row 1, Find Duplicates, is unticked. The Clash markers come back with new ids,
                // while Dup 1 keeps its id, so the count stays 3.
                Import(t, file, false, true, grid => grid.Rows[1].Cells[0].Value = false);
                List<Element> again = TalrinixUtils.GetAllIssues(t.Doc);
                Assert.Equal(3, again.Count);
                Assert.Equal(dup, again.Single(m => Text(m, "Issue Name") == "Dup 1").Id);
                Assert.DoesNotContain(clashId, again.Select(m => m.Id));

                // Reopening the model clears the markers. With Clash Test unticked, only Dup 1 is
                // created.
                t.OpenModel(Model);
                Import(t, file, false, true, grid => grid.Rows[0].Cells[0].Value = false);
                Assert.Equal("Dup 1", Text(TalrinixUtils.GetAllIssues(t.Doc).Single(), "Issue Name"));
            }
        }

        [Theory]
        [InlineData("", "The specified file to import is empty. Please enter an existing file that is supported by Talrinix and try again.")]
        [InlineData("missing.txt", "Failed to open the specified file. Please check the file exists and is supported by Talrinix.")]
        public void AFileThatCannotBeImportedIsReported(string file, string message)
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                // The empty name is passed as is, so the empty-file message is reached rather than
                // a path inside the folder.
                Import(t, file == "" ? "" : Path.Combine(t.Folder, file), true, false);
                Assert.Contains("[TaskDialog] Import Error: " + message, t.Output);
                // Neither failure creates any DirectShape.
                Assert.Empty(new FilteredElementCollector(t.Doc).OfClass(typeof(DirectShape)));
            }
        }
    }
}
