/*
 * Shows every issue element from the Revit document in an editable grid with a comments box, and
 * keeps the grid selection, the Revit selection and an optional view isolation in step with each
 * other. The WinForms handlers never touch the model themselves: they record what happened in
 * flags, one pending edit and a delete queue. OnIdling, which is public and must be called from
 * outside, applies those in Revit transactions and then reads the Revit selection back into the
 * grid. OnLoad fills and sorts the grid and centres the form on the Revit main window; closing
 * waits one idle call when an isolation must be removed first.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace PririRia
{
    /// <summary>
    /// Lists every Talrinix issue element in an editable grid and keeps the grid in step with the
    /// Revit model and the Revit selection.
    /// </summary>
    public class PririRiaIssueManagerDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Ids of issue elements whose grid rows the user deleted; filled by OnUserDeletedRow,
        /// deleted in one transaction and emptied by the next OnIdling.
        /// </summary>
        List<ElementId> mElementsToDelete = new List<ElementId>();
        /// <summary>
        /// The selection both sides last agreed on; OnIdling compares the Revit selection against
        /// it to see whether the user changed the selection in Revit.
        /// </summary>
        List<ElementId> mLastSelectedElements = new List<ElementId>();
        private CRevitCommand mCommand;
        private Document mDocument;
        private Autodesk.Revit.ApplicationServices.Application mAppServices;
        private ExternalCommandData mExternalCommandData;
        /// <summary>
        /// Set by grid selection events and by both checkboxes; tells OnIdling to push the grid
        /// selection, and any isolation, to Revit.
        /// </summary>
        private bool GridSelectionChanged = false;
        /// <summary>
        /// Only one pending edit is held: a second edit before the next idle call replaces
        /// ModifiedIssueElement and ModifiedIssue, and only the last one is written.
        /// </summary>
        private bool IssueModified = false;
        private Element ModifiedIssueElement;
        private TalrinixUtils.kReadIssue ModifiedIssue;
        private bool TextBoxTextChanged = false;
        /// <summary>
        /// Indexed by the integer value of an issue's severity, in the same order as the Severity
        /// column's items, so one value picks both the material and the cell colour.
        /// </summary>
        private List<Material> mMaterialsBySeverity;
        /// <summary>
        /// Entry 0 is an empty colour, so a severity with value 0 leaves the cell's back colour
        /// unset and the grid's default style shows through.
        /// </summary>
        private List<System.Drawing.Color> mColorsBySeverity;
        private bool mIsolateSelectedIssueInCurrentView = false;
        private bool mSelectedCurrentIssueAssociatedObjects = false;
        /// <summary>
        /// Set when the isolate checkbox changes, so that turning isolation off still ends the
        /// view's temporary hide/isolate mode once on the next idle call.
        /// </summary>
        private bool mIsolateModeChanged = false;
        /// <summary>
        /// Set by OnFormClosing when a close was cancelled so OnIdling can end the isolation first
        /// and then close the form again.
        /// </summary>
        private bool mIsClosingDisableIsolateMode = false;


        /// <summary>
        /// Only stores the Revit handles and builds the controls; the document is first read in
        /// OnLoad, after the form's handlers are wired by InitializeComponent.
        /// </summary>
        public PririRiaIssueManagerDialog(CRevitCommand Cmd, Document rvtDoc, Autodesk.Revit.ApplicationServices.Application appServices,
            ExternalCommandData externalCommandData)
        {
            mCommand = Cmd;
            mDocument = rvtDoc;
            mAppServices = appServices;
            mExternalCommandData = externalCommandData;
            InitializeComponent();
        }

        /// <summary>
        /// Materials are fetched or created before the grid is filled because edits later assign
        /// them to issue elements by severity.
        /// </summary>
        void OnLoad(System.Object sender, System.EventArgs ea)
        {
            mMaterialsBySeverity = new List<Material>();
            mMaterialsBySeverity.Add(TalrinixUtils.GetOrCreateMaterial(mDocument, "Talrinix No Severity", new Color(128, 128, 128)));
            mMaterialsBySeverity.Add(TalrinixUtils.GetOrCreateMaterial(mDocument, "Talrinix Low Severity", new Color(34, 177, 76)));
            mMaterialsBySeverity.Add(TalrinixUtils.GetOrCreateMaterial(mDocument, "Talrinix Medium Severity", new Color(255, 128, 0)));
            mMaterialsBySeverity.Add(TalrinixUtils.GetOrCreateMaterial(mDocument, "Talrinix High Severity", new Color(255, 0, 0)));
            mMaterialsBySeverity.Add(TalrinixUtils.GetOrCreateMaterial(mDocument, "Talrinix Critical Severity", new Color(255, 255, 0)));

            mColorsBySeverity = new List<System.Drawing.Color>();
            mColorsBySeverity.Add(new System.Drawing.Color());
            mColorsBySeverity.Add(System.Drawing.Color.ForestGreen);
            mColorsBySeverity.Add(System.Drawing.Color.Orange);
            mColorsBySeverity.Add(System.Drawing.Color.Red);
            mColorsBySeverity.Add(System.Drawing.Color.Yellow);

            // Each issue's details are read once into a grid row; the row keeps the element so
            // later edits and selections can find it again.
            List<Element> issueElements = TalrinixUtils.GetAllIssues(mDocument);
            for (int i = 0; i < issueElements.Count; i++)
            {
                Element issueElement = issueElements[i];
                TalrinixUtils.kReadIssue issue = new TalrinixUtils.kReadIssue();
                TalrinixUtils.GetTalrinixIssueInstanceDetails(issueElement, ref issue);
                // IssueIndex records the position in the list returned by GetAllIssues, taken
                // before the sort below reorders the rows.
                mDataGridView.Rows.Insert(i, new MyDataGridViewRow());
                MyDataGridViewRow row = mDataGridView.Rows[i] as MyDataGridViewRow;
                row.Cells[mIssueNumberColumn.Index].Value = issue.Number;
                row.Cells[mIssueSummaryColumn.Index].Value = issue.Summary;
                row.Cells[mIssueSeverityColumn.Index].Value = TalrinixUtils.GetSeverityName(issue.Severity);
                row.Cells[mIssueAssigneeColumn.Index].Value = issue.Assignee;
                row.Cells[mIssueStatusColumn.Index].Value = TalrinixUtils.GetIssueStatusName(issue.Status);
                row.Cells[mIssueReporterColumn.Index].Value = issue.Reporter;
                row.Cells[mIssueCreatedColumn.Index].Value = issue.CreationDate;
                row.Cells[mIssueDueColumn.Index].Value = issue.DueDate;
                row.Cells[mIssueOperationColumn.Index].Value = issue.Operation;
                row.Cells[mIssueSeverityColumn.Index].Style.BackColor = mColorsBySeverity[(int)issue.Severity];
                row.Element = issueElement;
                row.IssueIndex = i;
            }
            // The title shows the row count, for example "Talrinix Issues (3)"; OnUserDeletedRow
            // repeats this after each deletion.
            if (mDataGridView.RowCount > 0)
            {
                this.Text = "Talrinix Issues (" + mDataGridView.RowCount + ")";
            }
            else
            {
                this.Text = "Talrinix Issues (None)";
            }
            // Issue numbers are stored as integers, so the sort is numeric: 2 comes before 10.
            mDataGridView.Sort(mIssueNumberColumn, ListSortDirection.Ascending);
            if (issueElements.Count > 0)
            {
                // Making the first sorted row current selects it, which raises SelectionChanged
                // and so selects that issue in Revit on the first idle call.
                mDataGridView.CurrentCell = mDataGridView.Rows[0].Cells[0];
            }
            // Centres the form on the Revit main window, for example extents 0..1920 by 0..1080
            // and a 800 by 600 form give a centre of 960,540 and a location of 560,240.
            Rectangle MainWindowExtents = mCommand.mExternalCommandData.Application.MainWindowExtents;
            int WindowCenterX = (MainWindowExtents.Left + MainWindowExtents.Right) / 2;
            int WindowCenterY = (MainWindowExtents.Top + MainWindowExtents.Bottom) / 2;
            int DialogX = WindowCenterX - this.Width / 2;
            int DialogY = WindowCenterY - this.Height / 2;

            this.Location = new System.Drawing.Point(DialogX, DialogY);
        }

        /// <summary>
        /// Shows the comments of the issue only when exactly one row is selected; with none or
        /// several the box is cleared. Setting the text raises TextChanged when it differs, which
        /// also sets TextBoxTextChanged.
        /// </summary>
        public void UpdatePropertyGridAndUserComments()
        {
            String UserComments = "";
            if (mDataGridView.SelectedRows.Count == 1)
            {
                MyDataGridViewRow row = mDataGridView.SelectedRows[0] as MyDataGridViewRow;
                if (row.Element != null)
                {
                    TalrinixUtils.kReadIssue issue = new TalrinixUtils.kReadIssue();
                    TalrinixUtils.GetTalrinixIssueInstanceDetails(row.Element, ref issue);
                    UserComments = issue.UserComments;
                }
            }
            mTextBox.Text = UserComments;
        }

        /// <summary>
        /// Handles work in a fixed order: a pending close, then pushing the grid selection to
        /// Revit, then a pending edit, then queued deletions, and last reading the Revit selection
        /// back so the grid follows changes made in Revit.
        /// </summary>
        public void OnIdling()
        {
            // Second half of OnFormClosing: once the isolation has ended, Close runs again and
            // OnFormClosing no longer finds the view in temporary hide/isolate mode, so the form
            // closes.
            if (mIsClosingDisableIsolateMode)
            {
                Transaction transaction = new Transaction(mDocument, "Talrinix Issue Isolate");
                transaction.Start();
                mDocument.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                transaction.Commit();
                mIsClosingDisableIsolateMode = false;
                Close();
            }
            else if (GridSelectionChanged)
            {
                GridSelectionChanged = false;
                // mLastSelectedElements is rebuilt from the grid here, so the read-back at the end
                // of this call sees no change unless Revit's selection differs from these ids.
                mLastSelectedElements.Clear();
                foreach (MyDataGridViewRow row in mDataGridView.SelectedRows)
                {
                    mLastSelectedElements.Add(row.Element.Id);
                }
                List<ElementId> associatedObjectElementIds = new List<ElementId>();
                // Associated objects are gathered when either checkbox is on, since both selecting
                // them and isolating them need the ids.
                if (mSelectedCurrentIssueAssociatedObjects || mIsolateSelectedIssueInCurrentView)
                {
                    foreach (ElementId elementId in mLastSelectedElements)
                    {
                        Element element = mDocument.GetElement(elementId);
                        if (element != null)
                        {
                            TalrinixUtils.GetIssueElementAssociatedObjectElementIds(element, ref associatedObjectElementIds);
                        }
                    }
                }
                // With the associated-objects checkbox on, Revit selects those objects instead of
                // the issues; the read-back below then finds a different selection and stores
                // those ids, and leaves the grid as it is when none of them is an issue instance.
                mExternalCommandData.Application.ActiveUIDocument.Selection.SetElementIds(
                    mSelectedCurrentIssueAssociatedObjects ? associatedObjectElementIds : mLastSelectedElements);

                if (mIsolateSelectedIssueInCurrentView)
                {
                    Transaction transaction = new Transaction(mDocument, "Talrinix Issue Isolate");
                    transaction.Start();
                    // Any earlier hide/isolate is ended first so isolations do not build on each
                    // other; when the issues have no associated objects the view is left without
                    // isolation.
                    mDocument.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                    if (associatedObjectElementIds.Count > 0)
                    {
                        // The issues themselves are added so they stay visible in the isolated
                        // view together with their associated objects, and the view is then moved
                        // to show them all.
                        associatedObjectElementIds.AddRange(mLastSelectedElements);
                        mDocument.ActiveView.IsolateElementsTemporary(associatedObjectElementIds);
                        mCommand.mExternalCommandData.Application.ActiveUIDocument.ShowElements(associatedObjectElementIds);
                    }
                    transaction.Commit();
                }
                else if (mIsolateModeChanged)
                {
                    Transaction transaction = new Transaction(mDocument, "Talrinix Issue Isolate");
                    transaction.Start();
                    mDocument.ActiveView.DisableTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate);
                    transaction.Commit();
                    mIsolateModeChanged = false;
                }
            }
            if (IssueModified)
            {
                IssueModified = false;
                Transaction transaction = new Transaction(mDocument, "Talrinix Issue Modify");
                transaction.Start();
                TalrinixUtils.SetTalrinixIssueInstanceDetails(ModifiedIssueElement, ModifiedIssue);
                transaction.Commit();
                ModifiedIssueElement = null;
            }
            if (mElementsToDelete.Count > 0)
            {
                foreach (ElementId elementId in mElementsToDelete)
                {
                    Parameter numberParam = mDocument.GetElement(elementId).LookupParameter("Number");
                    if (numberParam != null)
                    {
                        int IssueNumber = numberParam.AsInteger();
                    }
                }
                // All queued elements are removed in one transaction, so the undo history gets a
                // single delete step for several rows.
                Transaction transaction = new Transaction(mDocument, "Talrinix Issue Delete");
                transaction.Start();
                mDocument.Delete(mElementsToDelete);
                transaction.Commit();
                mElementsToDelete.Clear();
            }
            {
                bool selectionChanged = false;
                ICollection<ElementId> selectedIdSet = mCommand.mExternalCommandData.Application.ActiveUIDocument.Selection.GetElementIds();
                // The Revit selection counts as changed when it became empty while the last one
                // was not, when its size differs, or when it holds an id the last one lacks.
                if (selectedIdSet.Count == 0)
                {
                    if (mLastSelectedElements != null && 0 < mLastSelectedElements.Count)
                    {
                        selectionChanged = true;
                    }
                }
                else if (mLastSelectedElements == null)
                {
                    selectionChanged = true;
                }
                else if (mLastSelectedElements.Count != selectedIdSet.Count)
                {
                    selectionChanged = true;
                }
                else
                {
                    // The comparison ignores order: Revit may return the same elements in
                    // another order than the grid's selected rows gave them.
                    foreach (ElementId elementId in selectedIdSet)
                    {
                        if (!mLastSelectedElements.Contains(elementId))
                        {
                            selectionChanged = true;
                            break;
                        }
                    }
                }

                if (selectionChanged)
                {
                    // Only family instances of the "Talrinix Issue" family are matched to rows;
                    // other selected elements are kept in mLastSelectedElements but do not change
                    // the grid.
                    List<FamilyInstance> issueInstances = new List<FamilyInstance>();
                    mLastSelectedElements.Clear();
                    foreach (ElementId elementId in selectedIdSet)
                    {
                        mLastSelectedElements.Add(elementId);
                        Element element = mDocument.GetElement(elementId);
                        if (element != null)
                        {
                            FamilyInstance instance = element as FamilyInstance;
                            if (instance != null)
                            {
                                if (instance.Symbol != null && instance.Symbol.FamilyName == "Talrinix Issue")
                                {
                                    issueInstances.Add(instance);
                                }
                            }
                        }
                    }
                    // ClearSelection and each row.Selected raise SelectionChanged, so the next
                    // idle call pushes this grid selection back to Revit; with issue ids {A,B}
                    // selected in Revit, the rows holding A and B end up selected.
                    if (issueInstances.Count > 0)
                    {
                        mDataGridView.ClearSelection();
                        for (int index = 0; index < mDataGridView.RowCount; index++)
                        {
                            MyDataGridViewRow row = mDataGridView.Rows[index] as MyDataGridViewRow;
                            for (int instIndex = 0; instIndex < issueInstances.Count; instIndex++)
                            {
                                if (row.Element.Id == issueInstances[instIndex].Id)
                                {
                                    row.Selected = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only flags the change for OnIdling, since the model and the Revit selection are changed
        /// there; the comments box is updated at once because it is pure UI.
        /// </summary>
        private void OnGridSelectionChanged(System.Object sender, EventArgs e)
        {
            GridSelectionChanged = true;
            UpdatePropertyGridAndUserComments();
        }

        /// <summary>
        /// The row is already gone from the grid; its element is only queued here and deleted on
        /// the next idle call.
        /// </summary>
        private void OnUserDeletedRow(System.Object sender, DataGridViewRowEventArgs e)
        {
            MyDataGridViewRow row = e.Row as MyDataGridViewRow;
            if (row.Element != null)
            {
                mElementsToDelete.Add(row.Element.Id);
            }
            if (mDataGridView.RowCount > 0)
            {
                this.Text = "Talrinix Issues (" + mDataGridView.RowCount + ")";
            }
            else
            {
                this.Text = "Talrinix Issues (None)";
            }
        }

        /// <summary>
        /// Closing while the isolate checkbox is on and the view is still isolated is cancelled
        /// once, so OnIdling can end the isolation inside a transaction and then close the form.
        /// </summary>
        private void OnFormClosing(System.Object sender, FormClosingEventArgs e)
        {
            if (mIsolateSelectedIssueInCurrentView && mDocument.ActiveView.IsInTemporaryViewMode(TemporaryViewMode.TemporaryHideIsolate))
            {
                e.Cancel = true;
                mIsClosingDisableIsolateMode = true;
            }
        }

        private void OnFormClosed(System.Object sender, FormClosedEventArgs e)
        {
            mCommand.OnIssuesManagerFormClosed();
        }

        /// <summary>
        /// Rebuilds the whole issue from the selected row's cells and the comments box, so edits to
        /// any column or to the comments write every field, not just the changed one. The new
        /// severity recolours the cell and picks the element's material through the same index.
        /// </summary>
        private void OnPropertyValueChanged(System.Object s, PropertyValueChangedEventArgs e)
        {
            if (mDataGridView.SelectedRows.Count == 1)
            {
                MyDataGridViewRow row = mDataGridView.SelectedRows[0] as MyDataGridViewRow;
                if (row.Element != null)
                {
                    IssueModified = true;
                    ModifiedIssueElement = row.Element;
                    TalrinixUtils.GetTalrinixIssueInstanceDetails(row.Element, ref ModifiedIssue);
                    ModifiedIssue.Assignee = row.Cells[mIssueAssigneeColumn.Index].Value.ToString();
                    ModifiedIssue.CreationDate = row.Cells[mIssueCreatedColumn.Index].Value.ToString();
                    ModifiedIssue.DueDate = row.Cells[mIssueDueColumn.Index].Value.ToString();
                    // The number column is read-only, so this value is the one OnLoad wrote, read
                    // back as an integer.
                    ModifiedIssue.Number = Convert.ToInt32(row.Cells[mIssueNumberColumn.Index].Value.ToString());
                    ModifiedIssue.Reporter = row.Cells[mIssueReporterColumn.Index].Value.ToString();
                    ModifiedIssue.Severity = TalrinixUtils.GetSeverity(row.Cells[mIssueSeverityColumn.Index].Value.ToString());
                    ModifiedIssue.Status = TalrinixUtils.GetIssueStatus(row.Cells[mIssueStatusColumn.Index].Value.ToString());
                    ModifiedIssue.Summary = row.Cells[mIssueSummaryColumn.Index].Value.ToString();
                    ModifiedIssue.UserComments = mTextBox.Text;
                    row.Cells[mIssueSeverityColumn.Index].Style.BackColor = mColorsBySeverity[(int)ModifiedIssue.Severity];
                    TalrinixUtils.SetIssueElementMaterial(ModifiedIssueElement, mMaterialsBySeverity[(int)ModifiedIssue.Severity]);
                }
            }
        }

        /// <summary>
        /// Every cell edit goes through the same full rebuild of the selected row's issue.
        /// </summary>
        private void OnCellValueChanged(System.Object sender, DataGridViewCellEventArgs e)
        {
            OnPropertyValueChanged(null, null);
        }

        private void OnTextChanged(System.Object sender, System.EventArgs e)
        {
            TextBoxTextChanged = true;
        }

        /// <summary>
        /// Comments are saved only when the box loses focus after a text change, so typing does not
        /// rebuild the issue on each key.
        /// </summary>
        private void OnTextBoxFocusLeave(System.Object sender, System.EventArgs e)
        {
            if (TextBoxTextChanged)
            {
                TextBoxTextChanged = false;
                OnPropertyValueChanged(null, null);
            }
        }

        /// <summary>
        /// Reapplies the selection at once so the view is isolated, or the isolation removed, on
        /// the next idle call.
        /// </summary>
        private void OnIsolateInViewCheckBoxChanged(System.Object sender, System.EventArgs e)
        {
            mIsolateSelectedIssueInCurrentView = mIsolateInViewCheckBox.Checked;
            mIsolateModeChanged = true;
            OnGridSelectionChanged(null, null);
        }

        /// <summary>
        /// Reapplies the selection so Revit switches between selecting the issues and selecting
        /// their associated objects on the next idle call.
        /// </summary>
        private void OnSelectCurrentIssueAssociatedObjectsCheckBoxChanged(System.Object sender, System.EventArgs e)
        {
            mSelectedCurrentIssueAssociatedObjects = mSelectCurrentIssueAssociatedObjectsCheckBox.Checked;
            OnGridSelectionChanged(null, null);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the Revit document and command
            // references are not owned by the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PririRiaIssueManagerDialog));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mDataGridView = new System.Windows.Forms.DataGridView();
            this.mIssueNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueSummaryColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueSeverityColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mIssueAssigneeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueStatusColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.mIssueReporterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueCreatedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueDueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mIssueOperationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mTextBox = new System.Windows.Forms.TextBox();
            this.mIsolateInViewCheckBox = new System.Windows.Forms.CheckBox();
            this.mSelectCurrentIssueAssociatedObjectsCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mDataGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.mTextBox);
            this.splitContainer1.Size = new System.Drawing.Size(784, 526);
            this.splitContainer1.SplitterDistance = 368;
            this.splitContainer1.TabIndex = 0;
            // 
            // mDataGridView
            // 
            this.mDataGridView.AllowUserToAddRows = false;
            this.mDataGridView.AllowUserToResizeRows = false;
            this.mDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.mIssueNumberColumn,
            this.mIssueSummaryColumn,
            this.mIssueSeverityColumn,
            this.mIssueAssigneeColumn,
            this.mIssueStatusColumn,
            this.mIssueReporterColumn,
            this.mIssueCreatedColumn,
            this.mIssueDueColumn,
            this.mIssueOperationColumn});
            this.mDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mDataGridView.Location = new System.Drawing.Point(0, 0);
            this.mDataGridView.Name = "mDataGridView";
            this.mDataGridView.RowHeadersVisible = false;
            this.mDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.mDataGridView.Size = new System.Drawing.Size(784, 368);
            this.mDataGridView.TabIndex = 0;
            this.mDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(OnCellValueChanged);
            this.mDataGridView.SelectionChanged += new System.EventHandler(OnGridSelectionChanged);
            this.mDataGridView.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(OnUserDeletedRow);
            // 
            // mIssueNumberColumn
            // 
            this.mIssueNumberColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.mIssueNumberColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.mIssueNumberColumn.HeaderText = "#";
            this.mIssueNumberColumn.Name = "mIssueNumberColumn";
            this.mIssueNumberColumn.ReadOnly = true;
            this.mIssueNumberColumn.Width = 39;
            // 
            // mIssueSummaryColumn
            // 
            this.mIssueSummaryColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.mIssueSummaryColumn.HeaderText = "Summary";
            this.mIssueSummaryColumn.Name = "mIssueSummaryColumn";
            // 
            // mIssueSeverityColumn
            // 
            this.mIssueSeverityColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueSeverityColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mIssueSeverityColumn.HeaderText = "Severity";
            this.mIssueSeverityColumn.Items.AddRange(new object[] {
            "None",
            "Low",
            "Medium",
            "High",
            "Critical"});
            this.mIssueSeverityColumn.Name = "mIssueSeverityColumn";
            this.mIssueSeverityColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.mIssueSeverityColumn.Width = 74;
            // 
            // mIssueAssigneeColumn
            // 
            this.mIssueAssigneeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueAssigneeColumn.HeaderText = "Assignee";
            this.mIssueAssigneeColumn.Name = "mIssueAssigneeColumn";
            this.mIssueAssigneeColumn.Width = 82;
            // 
            // mIssueStatusColumn
            // 
            this.mIssueStatusColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueStatusColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.mIssueStatusColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mIssueStatusColumn.HeaderText = "Status";
            this.mIssueStatusColumn.Items.AddRange(new object[] {
            "New",
            "Assigned",
            "Invalid",
            "Resolved",
            "Verified"});
            this.mIssueStatusColumn.Name = "mIssueStatusColumn";
            this.mIssueStatusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.mIssueStatusColumn.Width = 66;
            // 
            // mIssueReporterColumn
            // 
            this.mIssueReporterColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueReporterColumn.HeaderText = "Reporter";
            this.mIssueReporterColumn.Name = "mIssueReporterColumn";
            this.mIssueReporterColumn.Width = 80;
            // 
            // mIssueCreatedColumn
            // 
            this.mIssueCreatedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueCreatedColumn.HeaderText = "Created";
            this.mIssueCreatedColumn.Name = "mIssueCreatedColumn";
            this.mIssueCreatedColumn.Width = 75;
            // 
            // mIssueDueColumn
            // 
            this.mIssueDueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueDueColumn.HeaderText = "Due";
            this.mIssueDueColumn.Name = "mIssueDueColumn";
            this.mIssueDueColumn.Width = 55;
            // 
            // mIssueOperationColumn
            // 
            this.mIssueOperationColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.mIssueOperationColumn.HeaderText = "Operation";
            this.mIssueOperationColumn.Name = "mIssueOperationColumn";
            this.mIssueOperationColumn.Width = 86;
            // 
            // mTextBox
            // 
            this.mTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTextBox.Location = new System.Drawing.Point(0, 0);
            this.mTextBox.Multiline = true;
            this.mTextBox.Name = "mTextBox";
            this.mTextBox.Size = new System.Drawing.Size(784, 154);
            this.mTextBox.TabIndex = 0;
            this.mTextBox.TextChanged += new System.EventHandler(OnTextChanged);
            this.mTextBox.Leave += new System.EventHandler(OnTextBoxFocusLeave);
            // 
            // mIsolateInViewCheckBox
            // 
            this.mIsolateInViewCheckBox.AutoSize = true;
            this.mIsolateInViewCheckBox.Location = new System.Drawing.Point(12, 12);
            this.mIsolateInViewCheckBox.Name = "mIsolateInViewCheckBox";
            this.mIsolateInViewCheckBox.Size = new System.Drawing.Size(204, 17);
            this.mIsolateInViewCheckBox.TabIndex = 1;
            this.mIsolateInViewCheckBox.Text = "Isolate selected issues in current view";
            this.mIsolateInViewCheckBox.UseVisualStyleBackColor = true;
            this.mIsolateInViewCheckBox.CheckedChanged += new System.EventHandler(OnIsolateInViewCheckBoxChanged);
            // 
            // mSelectCurrentIssueAssociatedObjectsCheckBox
            // 
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.AutoSize = true;
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.Location = new System.Drawing.Point(625, 12);
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.Name = "mSelectCurrentIssueAssociatedObjectsCheckBox";
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.Size = new System.Drawing.Size(147, 17);
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.TabIndex = 2;
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.Text = "Select associated objects";
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.UseVisualStyleBackColor = true;
            this.mSelectCurrentIssueAssociatedObjectsCheckBox.CheckedChanged += new System.EventHandler(OnSelectCurrentIssueAssociatedObjectsCheckBoxChanged);
            // 
            // PririRiaIssueManagerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.mSelectCurrentIssueAssociatedObjectsCheckBox);
            this.Controls.Add(this.mIsolateInViewCheckBox);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PririRiaIssuesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Talrinix Issues";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnFormClosed);
            this.Load += new System.EventHandler(OnLoad);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Controls created by InitializeComponent; the column fields' Index values are used to
        /// address cells in each row.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView mDataGridView;
        private System.Windows.Forms.TextBox mTextBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueSummaryColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn mIssueSeverityColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueAssigneeColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn mIssueStatusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueReporterColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueCreatedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueDueColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mIssueOperationColumn;
        private System.Windows.Forms.CheckBox mIsolateInViewCheckBox;
        private System.Windows.Forms.CheckBox mSelectCurrentIssueAssociatedObjectsCheckBox;

        /// <summary>
        /// Grid row that also carries the issue element it shows, so selection, edits and deletion
        /// can be mapped back to the model; set in OnLoad after the row is inserted.
        /// </summary>
        class MyDataGridViewRow : DataGridViewRow
        {
            public Element Element;
            public int IssueIndex;
        };
    }
}
