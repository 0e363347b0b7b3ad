/*
 * Shows the checking operations held by the Talrinix library and turns the ticked ones into issue
 * markers in the open Revit document. On load, the grid gets one row per imported operation and,
 * in the same order, a kReadOperation copy of that operation's issues and their object ids. Import
 * first finds or loads the issue family and its eight operation types, then builds five severity
 * materials, clears old markers whose unique id comes in again, and places new ones. Markers tied
 * to model elements sit above those elements. Markers with no elements are laid out in rows in a
 * dedicated issue view and hidden from the other views.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

using View = Autodesk.Revit.DB.View;

namespace PririRia
{
    /// <summary>
    /// This dialog lists the imported checking operations. On Import, it loads the issue family and
    /// places one coloured marker per issue of each ticked operation, replacing any marker
    /// previously imported for the same issue.
    /// </summary>
    public class PririRiaImportIssuesDialog : System.Windows.Forms.Form
    {
        CRevitCommand mRevitCmd;

        Document mRevitDoc;

        Autodesk.Revit.ApplicationServices.Application mRevitApp;

        ExternalCommandData mRevitExternalCommandData;

        /// <summary>
        /// The issue family, found by name or loaded on the first Import click, then kept on the
        /// form for later clicks.
        /// </summary>
        Family mIssueFamily = null;

        /// <summary>
        /// This field and the seven below each hold one family type, matched by its name on Import;
        /// all eight must be found before any marker is placed.
        /// </summary>
        FamilySymbol mIssueFamilySymbolBooleanDifference = null;

        FamilySymbol mIssueFamilySymbolClashTest = null;

        FamilySymbol mIssueFamilySymbolClearanceCheck = null;

        FamilySymbol mIssueFamilySymbolFilterBased = null;

        FamilySymbol mIssueFamilySymbolFindDuplicates = null;

        FamilySymbol mIssueFamilySymbolOther = null;

        FamilySymbol mIssueFamilySymbolUserDefined = null;

        FamilySymbol mIssueFamilySymbolVarianceCheck = null;

        System.ComponentModel.IContainer components = null;

        DataGridView mDataGridView;

        System.Windows.Forms.Button mImportButton;

        System.Windows.Forms.Button mCancelButton;

        DataGridViewCheckBoxColumn mCheckBoxColumn;

        DataGridViewTextBoxColumn mIssueCountColumn;

        DataGridViewTextBoxColumn mNameColumn;

        DataGridViewTextBoxColumn mCategoryColumn;

        DataGridViewTextBoxColumn mTypeColumn;

        DataGridViewTextBoxColumn mCommentsColumn;

        /// <summary>
        /// Parallel to the grid rows: entry i holds the issues for row i, so a row's Import tick
        /// selects mOperations[i].
        /// </summary>
        List<TalrinixUtils.kReadOperation> mOperations = new List<TalrinixUtils.kReadOperation>();

        /// <summary>
        /// Stores the Revit context and builds the controls; the grid is filled later, when the
        /// form's Load event runs Populate.
        /// </summary>
        public PririRiaImportIssuesDialog(CRevitCommand Cmd, Document rvtDoc, Autodesk.Revit.ApplicationServices.Application appServices, ExternalCommandData externalCommandData)
        {
            mRevitCmd = Cmd;
            mRevitDoc = rvtDoc;
            mRevitApp = appServices;
            mRevitExternalCommandData = externalCommandData;

            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs ea)
        {
            Populate();
        }

        /// <summary>
        /// Clears both the grid and mOperations before refilling them, so the two stay the same
        /// length and order even if this runs again.
        /// </summary>
        private void Populate()
        {
            mDataGridView.Rows.Clear();
            mOperations.Clear();

            // Operations are read from the library by index, 0 to count-1; a count of zero leaves
            // the grid empty and Import places nothing.
            int count = TalrinixLibInterface.VLIBGetImportedOperationCount();
            for (int oidx = 0; oidx < count; oidx++)
            {
                string name = TalrinixLibInterface.VLIBGetImportedOperationName(oidx);
                string typeName = TalrinixLibInterface.VLIBGetImportedOperationTypeName(oidx);
                string categoryName = TalrinixLibInterface.VLIBGetImportedOperationCategoryName(oidx);
                string comments = TalrinixLibInterface.VLIBGetImportedOperationComments(oidx);
                int issueCount = TalrinixLibInterface.VLIBGetImportedOperationIssueCount(oidx);

                // Cell indices 0 to 5 follow the column order set in InitializeComponent: Import
                // tick, Issues, Name, Category, Type, Comments. Every row starts ticked.
                int rowIdx = mDataGridView.Rows.Add();
                mDataGridView.Rows[rowIdx].Cells[0].Value = true;
                mDataGridView.Rows[rowIdx].Cells[1].Value = issueCount;
                mDataGridView.Rows[rowIdx].Cells[2].Value = name;
                mDataGridView.Rows[rowIdx].Cells[3].Value = categoryName;
                mDataGridView.Rows[rowIdx].Cells[4].Value = typeName;
                mDataGridView.Rows[rowIdx].Cells[5].Value = comments;

                TalrinixUtils.kReadOperation operation = new TalrinixUtils.kReadOperation();
                operation.Name = name;
                operation.Issues = new List<TalrinixUtils.kReadIssue>();

                // Each issue's fields are fetched by the pair (operation index, issue index); its
                // object ids need a third index that runs up to the issue's object count.
                for (int iidx = 0; iidx < issueCount; iidx++)
                {
                    TalrinixUtils.kReadIssue issue = new TalrinixUtils.kReadIssue();
                    issue.Name = TalrinixLibInterface.VLIBGetImportedOperationIssueName(oidx, iidx);
                    issue.Number = TalrinixLibInterface.VLIBGetImportedOperationIssueNumber(oidx, iidx);
                    issue.Reporter = TalrinixLibInterface.VLIBGetImportedOperationIssueReporter(oidx, iidx);
                    issue.Assignee = TalrinixLibInterface.VLIBGetImportedOperationIssueAssignee(oidx, iidx);
                    issue.Severity = TalrinixLibInterface.VLIBGetImportedOperationIssueSeverity(oidx, iidx);
                    issue.Status = TalrinixLibInterface.VLIBGetImportedOperationIssueStatus(oidx, iidx);
                    issue.Summary = TalrinixLibInterface.VLIBGetImportedOperationIssueSummary(oidx, iidx);
                    issue.CreationDate = TalrinixLibInterface.VLIBGetImportedOperationIssueCreationDate(oidx, iidx);
                    issue.UserComments = TalrinixLibInterface.VLIBGetImportedOperationIssueUserComments(oidx, iidx);
                    issue.DueDate = TalrinixLibInterface.VLIBGetImportedOperationIssueDueDate(oidx, iidx);
                    // Each issue records the name of the operation it belongs to, which is the
                    // same name later used to choose its marker type.
                    issue.Operation = name;
                    issue.UniqueId = TalrinixLibInterface.VLIBGetImportedOperationIssueUniqueId(oidx, iidx);
                    issue.ObjectIds = new List<TalrinixLibInterface.kUniqueId>();

                    int objectCount = TalrinixLibInterface.VLIBGetImportedOperationIssueObjectCount(oidx, iidx);
                    for (int oidx2 = 0; oidx2 < objectCount; oidx2++)
                    {
                        issue.ObjectIds.Add(TalrinixLibInterface.VLIBGetImportedOperationIssueObjectId(oidx, iidx, oidx2));
                    }

                    operation.Issues.Add(issue);
                }

                mOperations.Add(operation);
            }
        }

        private void OnImportButtonClick(object sender, EventArgs eventArgs)
        {
            // Only finding, loading and activating the family sit inside this try; a failure here
            // shows the exception text and returns with the dialog still open.
            try
            {
                string issueFamilyFilepath = TalrinixLibInterface.VLIBGetInstallFolder() + @"\PririRiaIssue.rfa";

                // Takes the first family in the document whose name is exactly "Talrinix Issue".
                foreach (Element e in new FilteredElementCollector(mRevitDoc).OfClass(typeof(Family)).ToElements())
                {
                    Family f = e as Family;
                    if (f.Name == "Talrinix Issue")
                    {
                        mIssueFamily = f;
                        break;
                    }
                }

                if (mIssueFamily == null)
                {
                    if (File.Exists(issueFamilyFilepath) == false)
                    {
                        MessageBox.Show(String.Format("Could not find Talrinix issue family."));
                        return;
                    }

                    // LoadFamily reports the loaded family through its out parameter. Renaming it
                    // to "Talrinix Issue" lets the name search above find it on a later import.
                    mRevitDoc.LoadFamily(issueFamilyFilepath, out mIssueFamily);
                    if (mIssueFamily != null)
                    {
                        mIssueFamily.Name = "Talrinix Issue";
                    }
                }

                if (mIssueFamily == null)
                {
                    MessageBox.Show(String.Format("Failed to load Talrinix issue family."));
                    return;
                }

                // Types are matched by exact name. A type with any other name is ignored, and a
                // later type with a name already seen replaces the earlier match.
                foreach (ElementId fsId in mIssueFamily.GetFamilySymbolIds())
                {
                    FamilySymbol fs = mRevitDoc.GetElement(fsId) as FamilySymbol;
                    if (fs != null)
                    {
                        if (fs.Name == "Boolean Difference")
                        {
                            mIssueFamilySymbolBooleanDifference = fs;
                        }
                        else
                        if (fs.Name == "Clash Test")
                        {
                            mIssueFamilySymbolClashTest = fs;
                        }
                        else
                        if (fs.Name == "Clearance Check")
                        {
                            mIssueFamilySymbolClearanceCheck = fs;
                        }
                        else
                        if (fs.Name == "Filter-Based")
                        {
                            mIssueFamilySymbolFilterBased = fs;
                        }
                        else
                        if (fs.Name == "Find Duplicates")
                        {
                            mIssueFamilySymbolFindDuplicates = fs;
                        }
                        else
                        if (fs.Name == "Other")
                        {
                            mIssueFamilySymbolOther = fs;
                        }
                        else
                        if (fs.Name == "User-Defined")
                        {
                            mIssueFamilySymbolUserDefined = fs;
                        }
                        else
                        if (fs.Name == "Variance Check")
                        {
                            mIssueFamilySymbolVarianceCheck = fs;
                        }
                    }
                }

                // If any one of the eight expected types is missing, nothing is imported and the
                // dialog stays open.
                if (mIssueFamilySymbolBooleanDifference == null ||
                    mIssueFamilySymbolClashTest == null ||
                    mIssueFamilySymbolClearanceCheck == null ||
                    mIssueFamilySymbolFilterBased == null ||
                    mIssueFamilySymbolFindDuplicates == null ||
                    mIssueFamilySymbolOther == null ||
                    mIssueFamilySymbolUserDefined == null ||
                    mIssueFamilySymbolVarianceCheck == null)
                {
                    MessageBox.Show(String.Format("Failed to find expected Talrinix issue family symbols."));
                    return;
                }

                // Revit requires a family type to be active before instances of it are placed, so
                // each of the eight is activated here if it is not already.
                if (mIssueFamilySymbolBooleanDifference.IsActive == false)
                {
                    mIssueFamilySymbolBooleanDifference.Activate();
                }

                if (mIssueFamilySymbolClashTest.IsActive == false)
                {
                    mIssueFamilySymbolClashTest.Activate();
                }

                if (mIssueFamilySymbolClearanceCheck.IsActive == false)
                {
                    mIssueFamilySymbolClearanceCheck.Activate();
                }

                if (mIssueFamilySymbolFilterBased.IsActive == false)
                {
                    mIssueFamilySymbolFilterBased.Activate();
                }

                if (mIssueFamilySymbolFindDuplicates.IsActive == false)
                {
                    mIssueFamilySymbolFindDuplicates.Activate();
                }

                if (mIssueFamilySymbolOther.IsActive == false)
                {
                    mIssueFamilySymbolOther.Activate();
                }

                if (mIssueFamilySymbolUserDefined.IsActive == false)
                {
                    mIssueFamilySymbolUserDefined.Activate();
                }

                if (mIssueFamilySymbolVarianceCheck.IsActive == false)
                {
                    mIssueFamilySymbolVarianceCheck.Activate();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(String.Format("Error while loading Talrinix issue family (") + exception.ToString() + ")");
                return;
            }

            // List order is the severity index: [(int)issue.Severity] picks entry 0 for No
            // Severity up to entry 4 for Critical, so a severity cast to an int outside 0 to 4 has
            // no material.
            List<Material> materials = new List<Material>();
            materials.Add(TalrinixUtils.GetOrCreateMaterial(mRevitDoc, "Talrinix No Severity", new Color(128, 128, 128)));
            materials.Add(TalrinixUtils.GetOrCreateMaterial(mRevitDoc, "Talrinix Low Severity", new Color(34, 177, 76)));
            materials.Add(TalrinixUtils.GetOrCreateMaterial(mRevitDoc, "Talrinix Medium Severity", new Color(255, 128, 0)));
            materials.Add(TalrinixUtils.GetOrCreateMaterial(mRevitDoc, "Talrinix High Severity", new Color(255, 0, 0)));
            materials.Add(TalrinixUtils.GetOrCreateMaterial(mRevitDoc, "Talrinix Critical Severity", new Color(255, 255, 0)));

            // get all views
            List<View> views = new List<View>();
            // All views in the document, read once. They are used later to hide each marker that
            // has no linked elements.
            foreach (Element e in new FilteredElementCollector(mRevitDoc).OfClass(typeof(View)))
            {
                views.Add(e as View);
            }

            // Shared state across all ticked operations: the issue view, fetched lazily, the ids
            // of element-attached markers, and the next grid slot for markers without elements.
            View3D talrinixIssueView = null;
            List<ElementId> attachedIssueIds = new List<ElementId>();
            double issueAnnotationHorOffset = 0;
            double issueAnnotationVerOffset = 0;
            const double issueAnnotationHorSpacing = 2;
            const double issueAnnotationVerSpacing = 2;

            // delete existing issues that are imported again
            Dictionary<string, ElementId> uniqueId2ElementId = new Dictionary<string, ElementId>();
            {
                // Builds a map from unique id to element id for the issue markers already in the
                // model, so a re-imported issue replaces its old marker instead of adding a second
                // one.
                List<Element> modelElements = TalrinixUtils.GetAllModelElements(mRevitDoc, "");
                for (int eidx = 0; eidx < modelElements.Count; eidx++)
                {
                    if (TalrinixUtils.IsIssueElement(modelElements[eidx]) == true)
                    {
                        TalrinixUtils.kReadIssue issue = new TalrinixUtils.kReadIssue();
                        TalrinixUtils.GetTalrinixIssueInstanceDetails(modelElements[eidx], ref issue);

                        // Dictionary.Add needs every existing marker's UniqueId to be distinct; a
                        // repeated id throws ArgumentException, and this part of the method is
                        // outside the try above.
                        uniqueId2ElementId.Add(issue.UniqueId, modelElements[eidx].Id);
                    }
                }

                // ridx indexes both mOperations and the grid rows; rows cannot be added or deleted
                // by the user, so the two stay aligned with Populate's order.
                for (int ridx = 0; ridx < mOperations.Count; ridx++)
                {
                    // An operation unticked in the Import column is not imported.
                    if (!(bool)mDataGridView.Rows[ridx].Cells[0].Value)
                    {
                        continue;
                    }
                    TalrinixUtils.kReadOperation operation = mOperations[ridx];

                    FamilySymbol issueFamilySymbol = null;
                    // Chooses the marker type from the operation name. Any name not listed below,
                    // including "Other" itself, falls through to the Other type.
                    if (operation.Name == "Boolean Difference")
                    {
                        issueFamilySymbol = mIssueFamilySymbolBooleanDifference;
                    }
                    else
                    if (operation.Name == "Clash Test")
                    {
                        issueFamilySymbol = mIssueFamilySymbolClashTest;
                    }
                    else
                    if (operation.Name == "Clearance Check")
                    {
                        issueFamilySymbol = mIssueFamilySymbolClearanceCheck;
                    }
                    else
                    if (operation.Name == "Filter-Based")
                    {
                        issueFamilySymbol = mIssueFamilySymbolFilterBased;
                    }
                    else
                    if (operation.Name == "Find Duplicates")
                    {
                        issueFamilySymbol = mIssueFamilySymbolFindDuplicates;
                    }
                    else
                    if (operation.Name == "User-Defined")
                    {
                        issueFamilySymbol = mIssueFamilySymbolUserDefined;
                    }
                    else
                    if (operation.Name == "Variance Check")
                    {
                        issueFamilySymbol = mIssueFamilySymbolVarianceCheck;
                    }
                    else
                    {
                        issueFamilySymbol = mIssueFamilySymbolOther;
                    }

                    for (int iidx = 0; iidx < operation.Issues.Count; iidx++)
                    {
                        TalrinixUtils.kReadIssue issue = operation.Issues[iidx];

                        ElementId issueElementId = ElementId.InvalidElementId;
                        // When the map holds this issue's unique id, the old marker is deleted
                        // before the new one is created.
                        if (uniqueId2ElementId.TryGetValue(issue.UniqueId, out issueElementId))
                        {
                            mRevitDoc.Delete(issueElementId);
                        }

                        // An issue with no linked objects has no place in the model, so its marker
                        // goes into a grid on the issue view.
                        if (issue.ObjectIds.Count == 0)
                        {
                            if (talrinixIssueView == null)
                            {
                                // Fetched only on the first issue without objects.
                                // Element-attached markers created before that point are hidden
                                // from the new view at once.
                                talrinixIssueView = Utils.GetTalrinixIssueView(mRevitDoc, mIssueFamily);
                                if (talrinixIssueView != null && attachedIssueIds.Count > 0)
                                {
                                    talrinixIssueView.HideElements(attachedIssueIds);
                                }
                            }

                            if (talrinixIssueView != null)
                            {
                                // Markers are laid out on the z = 0 plane at the current grid
                                // slot; the empty string passed here is the object id list, since
                                // there are no objects.
                                FamilyInstance issueInstance = TalrinixUtils.CreateTalrinixIssueInstance(mRevitDoc, issueFamilySymbol, new XYZ(issueAnnotationHorOffset, issueAnnotationVerOffset, 0), issue, "");
                                TalrinixUtils.SetIssueElementMaterial(issueInstance, materials[(int)issue.Severity]);

                                // The marker is hidden in every view that can hide it except the
                                // issue view, so it shows only there. The views list was taken
                                // before the issue view was looked up.
                                foreach (View v in views)
                                {
                                    if (v.Id != talrinixIssueView.Id && issueInstance.CanBeHidden(v))
                                    {
                                        List<ElementId> ids = new List<ElementId> { issueInstance.Id };
                                        v.HideElements(ids);
                                    }
                                }

                                // Each marker moves the slot 2 units right; past 100 the row
                                // wraps. Slots 0, 2, ..., 100 fill the first row, the step to 102
                                // resets x to 0 and y to 2, so each row holds 51 markers.
                                issueAnnotationHorOffset += issueAnnotationHorSpacing;
                                if (issueAnnotationHorOffset > 100) // arbitrary width
                                {
                                    issueAnnotationHorOffset = 0;
                                    issueAnnotationVerOffset += issueAnnotationVerSpacing;
                                }
                            }
                        }
                        else
                        {
                            // Averages the top-centre points of the linked elements that can be
                            // found. Boxes centred at (0,0) with top z 3 and at (10,0) with top z
                            // 5 give a marker at (5,0,4).
                            XYZ issuePos = new XYZ(0, 0, 0);

                            string objectIdsCommaSeparated = "";
                            int foundObjectCount = 0;

                            for (int oidx = 0; oidx < issue.ObjectIds.Count; oidx++)
                            {
                                TalrinixLibInterface.kUniqueId objId = issue.ObjectIds[oidx];

                                // Linked objects are looked up by their Revit unique id string. An
                                // id with no matching element is skipped, adds to neither the sum
                                // nor the count, and leaves no entry in the id list.
                                Element modelElement = mRevitDoc.GetElement(objId.AsRevitUniqueIdString());
                                if (modelElement != null)
                                {
                                    try
                                    {
                                        // The model box is read, whatever the active view shows.
                                        // If the element has none, reading Min throws
                                        // NullReferenceException. The catch below then skips that
                                        // element, so it adds nothing to the position or the id
                                        // list.
                                        BoundingBoxXYZ bbox = modelElement.get_BoundingBox(null);

                                        // The centre is taken in x and y only; z is replaced by
                                        // the box top so the marker sits on top of the element.
                                        XYZ bboxCentre = (bbox.Min + bbox.Max) / 2;
                                        XYZ bboxCentreAtElementTop = new XYZ(bboxCentre.X, bboxCentre.Y, bbox.Max.Z);

                                        issuePos += bboxCentreAtElementTop;
                                        foundObjectCount++;

                                        if (objectIdsCommaSeparated.Length > 0)
                                        {
                                            objectIdsCommaSeparated += ", ";
                                        }
                                        // Builds the element ids found as a list such as "123,
                                        // 456", which is passed to the new marker.
                                        objectIdsCommaSeparated += modelElement.Id;
                                    }
                                    catch
                                    {
                                        // cannot get bounding box; skip
                                    }
                                }
                            }
                            // When none of the linked elements was found or had a box, the count
                            // stays 0 and the marker stays at the origin instead of dividing by
                            // zero.
                            if (foundObjectCount > 0)
                            {
                                issuePos /= foundObjectCount;
                            }

                            // The marker gets the ids of the elements actually found, not all the
                            // ids the issue listed.
                            FamilyInstance issueInstance = TalrinixUtils.CreateTalrinixIssueInstance(mRevitDoc, issueFamilySymbol, issuePos, issue, objectIdsCommaSeparated);
                            TalrinixUtils.SetIssueElementMaterial(issueInstance, materials[(int)issue.Severity]);

                            // talrinixIssueView is only set once an issue without objects has been
                            // met. Element-attached markers placed before that point are hidden
                            // from it when it is fetched.
                            if (issueInstance != null)
                            {
                                // Recorded so that, if the issue view is fetched later in this
                                // import, these markers can be hidden from it in one call.
                                attachedIssueIds.Add(issueInstance.Id);
                                if (talrinixIssueView != null)
                                {
                                    List<ElementId> ids = new List<ElementId> { issueInstance.Id };
                                    talrinixIssueView.HideElements(ids);
                                }
                            }
                        }
                    }
                }

                // Reached only after every ticked operation has been processed; errors during
                // placement are not caught in this method.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Closes without changing the document; the import only takes place through the Import
            // button.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid, its six columns and the two buttons. The order of the columns given to
        /// AddRange sets the cell indices that Populate and the Import tick check use.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle issueCountCellStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PririRiaImportIssuesDialog));

            mDataGridView = new DataGridView();
            mCheckBoxColumn = new DataGridViewCheckBoxColumn();
            mIssueCountColumn = new DataGridViewTextBoxColumn();
            mNameColumn = new DataGridViewTextBoxColumn();
            mCategoryColumn = new DataGridViewTextBoxColumn();
            mTypeColumn = new DataGridViewTextBoxColumn();
            mCommentsColumn = new DataGridViewTextBoxColumn();
            mImportButton = new System.Windows.Forms.Button();
            mCancelButton = new System.Windows.Forms.Button();

            ((System.ComponentModel.ISupportInitialize)(mDataGridView)).BeginInit();
            SuspendLayout();

            // data grid
            mDataGridView.AllowUserToAddRows = false;
            mDataGridView.AllowUserToDeleteRows = false;
            mDataGridView.AllowUserToResizeRows = false;
            mDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            mDataGridView.Columns.AddRange(new DataGridViewColumn[]
            {
                mCheckBoxColumn,
                mIssueCountColumn,
                mNameColumn,
                mCategoryColumn,
                mTypeColumn,
                mCommentsColumn
            });
            mDataGridView.Location = new System.Drawing.Point(12, 12);
            mDataGridView.MultiSelect = false;
            mDataGridView.Name = "mDataGridView";
            mDataGridView.RowHeadersVisible = false;
            mDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mDataGridView.Size = new System.Drawing.Size(800, 408);
            mDataGridView.TabIndex = 0;

            // import check box column
            mCheckBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            mCheckBoxColumn.HeaderText = "Import";
            mCheckBoxColumn.Name = "mCheckBoxColumn";
            mCheckBoxColumn.Width = 42;

            // issue count column
            mIssueCountColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            issueCountCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mIssueCountColumn.DefaultCellStyle = issueCountCellStyle;
            mIssueCountColumn.HeaderText = "Issues";
            mIssueCountColumn.Name = "mIssueCountColumn";
            mIssueCountColumn.ReadOnly = true;
            mIssueCountColumn.Width = 62;

            // name column
            mNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            mNameColumn.HeaderText = "Name";
            mNameColumn.Name = "mNameColumn";
            mNameColumn.ReadOnly = true;

            // category column
            mCategoryColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            mCategoryColumn.HeaderText = "Category";
            mCategoryColumn.Name = "mCategoryColumn";
            mCategoryColumn.ReadOnly = true;
            mCategoryColumn.Width = 74;

            // type column
            mTypeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            mTypeColumn.HeaderText = "Type";
            mTypeColumn.Name = "mTypeColumn";
            mTypeColumn.ReadOnly = true;
            mTypeColumn.Width = 56;

            // comments column
            mCommentsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            mCommentsColumn.HeaderText = "Comments";
            mCommentsColumn.Name = "mCommentsColumn";
            mCommentsColumn.ReadOnly = true;
            mCommentsColumn.Width = 81;

            // import button
            mImportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mImportButton.Location = new System.Drawing.Point(415, 426);
            mImportButton.Name = "mImportButton";
            mImportButton.Size = new System.Drawing.Size(75, 23);
            mImportButton.TabIndex = 4;
            mImportButton.Text = "Import";
            mImportButton.UseVisualStyleBackColor = true;
            mImportButton.Click += new EventHandler(OnImportButtonClick);

            // cancel button
            mCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mCancelButton.Location = new System.Drawing.Point(334, 426);
            mCancelButton.Name = "mCancelButton";
            mCancelButton.Size = new System.Drawing.Size(75, 23);
            mCancelButton.TabIndex = 5;
            mCancelButton.Text = "Cancel";
            mCancelButton.UseVisualStyleBackColor = true;
            mCancelButton.Click += new EventHandler(OnCancelButtonClick);

            // dialog
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(824, 461);
            Controls.Add(mCancelButton);
            Controls.Add(mImportButton);
            Controls.Add(mDataGridView);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(840, 5000);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(840, 500);
            Name = "PririRiaImportIssuesDialog";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import Issues";
            Load += new EventHandler(OnLoad);

            ((System.ComponentModel.ISupportInitialize)(mDataGridView)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Pairs an element id with an issue's unique id string, the same pairing the import builds
        /// in its unique id map.
        /// </summary>
        public struct kPreviousIssue
        {
            public ElementId ElementId;
            public string UniqueId;
        }
    }
}
