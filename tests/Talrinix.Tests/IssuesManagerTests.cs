/*
 * Drives the Issues Manager through the host the way a user would: a ribbon press opens a modeless
 * form, grid and checkbox changes are made in code, and each Idle call is the pass in which the
 * dialog and Revit exchange selection, isolation and edits. WithManager opens the shared two-issue
 * model, hands the form and its grid to each test body, then closes every open form with one more
 * Idle so the closing pass runs. The last test calls PerformClearIssues on a command object
 * without opening the dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PririRia;
using Xunit;

namespace Talrinix.Tests
{
    /// <summary>
    /// The Issues Manager pressed on the ribbon: its modeless dialog driven in code and fed by
    /// Idling; and CRevitCommand.PerformClearIssues.
    /// </summary>
    public class IssuesManagerTests
    {
        // Ids: L1 1001, W1 1002, W2 1003, W3 1004, I1 1005, I2 1006. Issue 2 names W1 and W2,
        // issue 1 names W3.
        static readonly string Model = @"
level name=L1 elevation=0
wall name=W1 level=L1 box=0,0,0,10,1,10
wall name=W2 level=L1 box=0,5,0,10,6,10
wall name=W3 level=L1 box=0,10,0,10,11,10
loadfamily path=""" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PririRiaIssue.rfa") + @""" name=""Talrinix Issue""
issue name=I1 type=Other at=5,10,5 param:Number=int:1 param:""Issue Name""=text:""Check 1"" param:Severity=text:None param:Status=text:New param:Summary=text:""W3 alone"" param:Operation=text:""Run B"" param:""Unique Id""=text:U1 param:Objects=text:1004
issue name=I2 type=""Clash Test"" at=5,3,5 param:Number=int:2 param:""Issue Name""=text:""Clash 2"" param:Reporter=text:Ann param:Assignee=text:Bob param:Severity=text:Low param:Status=text:New param:Summary=text:""W1 hits W2"" param:""Creation Date""=text:2024-01-02 param:""Due Date""=text:2024-02-01 param:Operation=text:""Run A"" param:""Unique Id""=text:U2 param:Objects=text:""1002, 1003""
";

        /// <summary>
        /// SingleOrDefault gives null once the manager is closed and throws if two are open, so
        /// each call also checks that no second dialog exists.
        /// </summary>
        static PririRiaIssueManagerDialog Dialog() => Application.OpenForms.OfType<PririRiaIssueManagerDialog>().SingleOrDefault();

        /// <summary>
        /// Finds an issue marker by its Number parameter; Single throws if no marker or more than
        /// one carries that number.
        /// </summary>
        static Element Issue(Document doc, int number) => TalrinixUtils.GetAllIssues(doc).Single(e => e.LookupParameter("Number").AsInteger() == number);

        /// <summary>Opens the manager on the model, runs the body and closes whatever is left open.</summary>
        static void WithManager(Action<TestSupport, PririRiaIssueManagerDialog, DataGridView> body)
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                t.Host.Press("Issues Manager");
                try
                {
                    body(t, Dialog(), Dialogs.Find<DataGridView>(Dialog(), "mDataGridView"));
                }
                finally
                {
                    // ToList copies the open forms first because closing one removes it from
                    // Application.OpenForms, which would break the enumeration.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        f.Close();
                    // This idle pass lets a closing dialog finish its own clean-up, such as
                    // removing isolation, before the host is disposed.
                    t.Host.Idle();
                }
            }
        }

        [Fact]
        public void IssuesManagerListsSelectsIsolatesAndWritesEditsToTheMarkers()
        {
            WithManager((t, dialog, grid) =>
            {
                Assert.Equal("Talrinix Issues (2)", dialog.Text);
                // Cells run Number, Summary, Severity, Assignee, Status, Reporter, Creation Date,
                // Due Date, Operation; row 1 holds issue 2.
                Assert.Equal(new object[] { 2, "W1 hits W2", "Low", "Bob", "New", "Ann", "2024-01-02", "2024-02-01", "Run A" },
                    grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
                Assert.Equal(1, grid.Rows[0].Cells[0].Value);

                Dialogs.Find<CheckBox>(dialog, "mSelectCurrentIssueAssociatedObjectsCheckBox").Checked = true;
                Dialogs.Find<CheckBox>(dialog, "mIsolateInViewCheckBox").Checked = true;
                // ClearSelection first so row 1 is the only selected row when the next pass reads
                // the grid.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                t.Host.Idle();
                Element issue = Issue(t.Doc, 2);
                // With the select-objects box checked, Revit's selection becomes exactly the ids
                // in issue 2's Objects text, 1002 and 1003, without the marker itself.
                Assert.Equal(new[] { 1002, 1003 }, t.Host.UIApplication.ActiveUIDocument.Selection.GetElementIds().Select(i => i.IntegerValue));
                Autodesk.Revit.DB.View view = t.Doc.ActiveView;
                // Isolation keeps W1 and the marker visible and hides W3, which belongs only to
                // issue 1.
                Assert.True(view.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate));
                Assert.True(view.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, new ElementId(1002)));
                Assert.True(view.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, issue.Id));
                Assert.False(view.IsElementVisibleInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate, new ElementId(1004)));

                // Cells 4 and 2 are Status and Severity; the next pass writes both onto the
                // marker's parameters.
                grid.Rows[1].Cells[4].Value = "Resolved";
                grid.Rows[1].Cells[2].Value = "High";
                t.Host.Idle();
                Assert.Equal("Resolved", ImportTests.Text(issue, "Status"));
                Assert.Equal("High", ImportTests.Text(issue, "Severity"));
                // The fields the grid does not edit are kept.
                Assert.Equal(new[] { "Clash 2", "Run A", "U2", "1002, 1003" }, new[] { "Issue Name", "Operation", "Unique Id", "Objects" }.Select(n => ImportTests.Text(issue, n)));
                Assert.Equal("Talrinix High Severity", t.Doc.GetElement(issue.LookupParameter("Material").AsElementId()).Name);

                // Closing waits for the next idle pass, which first removes the isolation.
                dialog.Close();
                t.Host.Idle();
                Assert.Null(Dialog());
                Assert.False(view.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate));
            });
        }

        [Fact]
        public void PressingAgainWhileOpenBringsNoSecondDialog()
        {
            WithManager((t, dialog, grid) =>
            {
                // A second press while the form is open must leave the same instance in OpenForms.
                t.Host.Press("Issues Manager");
                Assert.Same(dialog, Dialog());
                // Idling still reaches the open dialog: a model selection of issue 2 selects its row.
                t.Host.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { Issue(t.Doc, 2).Id });
                t.Host.Idle();
                // Row index 1 is issue 2, picked from Revit's selection of its marker.
                Assert.Equal(new[] { 1 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
            });
        }

        [Fact]
        public void ASelectionRevitReordersSettlesAfterOnePass()
        {
            WithManager((t, dialog, grid) =>
            {
                // Revit gives the two issues back in id order, not in the order of the grid's
                // selected rows; the grid and Revit then agree, and no later pass isolates again.
                Dialogs.Find<CheckBox>(dialog, "mIsolateInViewCheckBox").Checked = true;
                // Rows are selected in the order 1 then 0, which is marker ids 1006 then 1005, the
                // reverse of id order.
                grid.Rows[1].Selected = true;
                grid.Rows[0].Selected = true;
                // The first pass sends the rows to Revit; the second reads back Revit's id-ordered
                // selection, which must count as the same set.
                t.Host.Idle();
                t.Host.Idle();
                Autodesk.Revit.DB.View view = t.Doc.ActiveView;
                // Dropping the isolation by hand means any later pass that isolated again would
                // show in the assertion below.
                view.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                t.Host.Idle();
                Assert.False(view.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate));
                Assert.Equal(2, grid.SelectedRows.Count);
            });
        }

        [Fact]
        public void PressingAfterCloseOpensANewDialog()
        {
            WithManager((t, dialog, grid) =>
            {
                dialog.Close();
                Assert.Null(Dialog());
                t.Host.Press("Issues Manager");
                Assert.NotNull(Dialog());
                Assert.NotSame(dialog, Dialog());
            });
        }

        [Fact]
        public void ClearIssuesDeletesEveryMarkerAndKeepsTheModel()
        {
            using (TestSupport t = new TestSupport())
            {
                t.OpenModel(Model);
                CRevitCommand cmd = new CRevitCommand();
                string message = "";
                // The command is set up with ExternalCommandData wrapping the host's
                // UIApplication, an empty message and an empty element set.
                cmd.Initialize(new ExternalCommandData { Application = t.Host.UIApplication }, ref message, new ElementSet());
                cmd.PerformClearIssues();
                Assert.Empty(TalrinixUtils.GetAllIssues(t.Doc));
                Assert.All(new[] { "W1", "W2", "W3" }, n => Assert.NotNull(t.Named(n)));
                // IsModifiable false shows no transaction was left open after the clear.
                Assert.False(t.Doc.IsModifiable);
            }
        }
    }
}
