/*
 * A modal form that takes an import file name and import settings and runs the import. On Load,
 * the settings come from the registry into one object shown in the grid, and the text box gets the
 * stored import file name. Browse opens a file picker that starts at the current text. Import
 * stores the settings and the file name and saves the sticky settings. It then calls
 * CRevitCommand.HelperImport with a set of every component type and the text box's value, and
 * closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace PririRia
{
    /// <summary>
    /// This dialog asks for the file to import and shows the import settings in a property grid.
    /// On Import, it keeps the settings and the file name in the sticky settings and imports the
    /// file; Cancel imports nothing.
    /// </summary>
    public class PririRiaImportDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// These four references are only passed on to HelperImport when Import is clicked.
        /// </summary>
        CRevitCommand mRevitCmd;

        Document mRevitDoc;

        Autodesk.Revit.ApplicationServices.Application mRevitApp;

        ExternalCommandData mRevitExternalCommandData;

        /// <summary>
        /// The grid edits this object in place, so Defaults and Import act on exactly what is
        /// shown.
        /// </summary>
        ImportSettings mSettings = new ImportSettings();

        System.ComponentModel.IContainer components = null;

        System.Windows.Forms.Label mFileNameLabel;

        System.Windows.Forms.TextBox mFileNameTextBox;

        System.Windows.Forms.Button mBrowseButton;

        PropertyGrid mPropertyGrid;

        System.Windows.Forms.Button mDefaultsButton;

        System.Windows.Forms.Button mImportButton;

        System.Windows.Forms.Button mCancelButton;

        /// <summary>
        /// The command, document, application and command data are only stored here. The settings
        /// and the last file name are read when the form loads.
        /// </summary>
        public PririRiaImportDialog(CRevitCommand Cmd, Document rvtDoc, Autodesk.Revit.ApplicationServices.Application appServices, ExternalCommandData externalCommandData)
        {
            mRevitCmd = Cmd;
            mRevitDoc = rvtDoc;
            mRevitApp = appServices;
            mRevitExternalCommandData = externalCommandData;

            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs ea)
        {
            mSettings.GetFromRegistry();
            mPropertyGrid.SelectedObject = mSettings;
            // OnImportButtonClick stores this variable, so the box opens on the file name of the
            // last import, whether or not that file still exists.
            mFileNameTextBox.Text = TalrinixLibInterface.VLIBStickySettingsGetVariableValueText(TalrinixLibInterface.eRegistryVariable.ImportFileName);
        }

        private void OnBrowseButtonClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Import";
                dlg.Filter = "All files (*.*)|*.*";
                // Starting the picker from the box's text opens it on the typed or remembered
                // file.
                dlg.FileName = mFileNameTextBox.Text;
                // With the form as owner, the picker stays modal over the dialog. On Cancel the
                // text box keeps its current text.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    mFileNameTextBox.Text = dlg.FileName;
                }
            }
        }

        private void OnDefaultsButtonClick(object sender, EventArgs e)
        {
            mSettings.SetDefaults();
            // Refresh is needed because the grid does not see changes made to its object in code.
            mPropertyGrid.Refresh();
        }

        private void OnImportButtonClick(object sender, EventArgs e)
        {
            mSettings.SetToRegistry();
            // The file name is stored exactly as typed, with no check that it is set or that the
            // file exists, so the next Load shows it again.
            TalrinixLibInterface.VLIBStickySettingsSetVariableText(TalrinixLibInterface.eRegistryVariable.ImportFileName, mFileNameTextBox.Text);
            TalrinixLibInterface.VLIBStickySettingsSave();

            // HelperImport needs a set; every component type is imported.
            HashSet<TalrinixLibInterface.eComponentType> componentsToImport = new HashSet<TalrinixLibInterface.eComponentType>((TalrinixLibInterface.eComponentType[])Enum.GetValues(typeof(TalrinixLibInterface.eComponentType)));
            // HelperImport gets the raw text, not a checked path. The set is passed by ref and may
            // be changed by the callee; the form does not read it again.
            CRevitCommand.HelperImport(mRevitApp, mRevitCmd, mRevitDoc, mRevitExternalCommandData, ref componentsToImport, mSettings, mFileNameTextBox.Text);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mFileNameLabel = new System.Windows.Forms.Label();
            mFileNameTextBox = new System.Windows.Forms.TextBox();
            mBrowseButton = new System.Windows.Forms.Button();
            mPropertyGrid = new PropertyGrid();
            mDefaultsButton = new System.Windows.Forms.Button();
            mImportButton = new System.Windows.Forms.Button();
            mCancelButton = new System.Windows.Forms.Button();

            SuspendLayout();

            // file name label
            mFileNameLabel.AutoSize = true;
            mFileNameLabel.Location = new System.Drawing.Point(12, 16);
            mFileNameLabel.Name = "mFileNameLabel";
            mFileNameLabel.TabIndex = 0;
            mFileNameLabel.Text = "File:";

            // file name text box
            mFileNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            mFileNameTextBox.Location = new System.Drawing.Point(48, 13);
            mFileNameTextBox.Name = "mFileNameTextBox";
            mFileNameTextBox.Size = new System.Drawing.Size(283, 20);
            mFileNameTextBox.TabIndex = 1;

            // browse button
            mBrowseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            mBrowseButton.Location = new System.Drawing.Point(337, 11);
            mBrowseButton.Name = "mBrowseButton";
            mBrowseButton.Size = new System.Drawing.Size(75, 23);
            mBrowseButton.TabIndex = 2;
            mBrowseButton.Text = "Browse...";
            mBrowseButton.UseVisualStyleBackColor = true;
            mBrowseButton.Click += new EventHandler(OnBrowseButtonClick);

            // property grid
            mPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mPropertyGrid.Location = new System.Drawing.Point(12, 42);
            mPropertyGrid.Name = "mPropertyGrid";
            mPropertyGrid.Size = new System.Drawing.Size(400, 200);
            mPropertyGrid.TabIndex = 3;
            mPropertyGrid.ToolbarVisible = false;

            // defaults button
            mDefaultsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            mDefaultsButton.Location = new System.Drawing.Point(12, 248);
            mDefaultsButton.Name = "mDefaultsButton";
            mDefaultsButton.Size = new System.Drawing.Size(75, 23);
            mDefaultsButton.TabIndex = 4;
            mDefaultsButton.Text = "Defaults";
            mDefaultsButton.UseVisualStyleBackColor = true;
            mDefaultsButton.Click += new EventHandler(OnDefaultsButtonClick);

            // import button
            mImportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mImportButton.Location = new System.Drawing.Point(256, 248);
            mImportButton.Name = "mImportButton";
            mImportButton.Size = new System.Drawing.Size(75, 23);
            mImportButton.TabIndex = 5;
            mImportButton.Text = "Import";
            mImportButton.UseVisualStyleBackColor = true;
            mImportButton.Click += new EventHandler(OnImportButtonClick);

            // cancel button
            mCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mCancelButton.Location = new System.Drawing.Point(337, 248);
            mCancelButton.Name = "mCancelButton";
            mCancelButton.Size = new System.Drawing.Size(75, 23);
            mCancelButton.TabIndex = 6;
            mCancelButton.Text = "Cancel";
            mCancelButton.UseVisualStyleBackColor = true;
            mCancelButton.Click += new EventHandler(OnCancelButtonClick);

            // dialog
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(424, 283);
            Controls.Add(mCancelButton);
            Controls.Add(mImportButton);
            Controls.Add(mDefaultsButton);
            Controls.Add(mPropertyGrid);
            Controls.Add(mBrowseButton);
            Controls.Add(mFileNameTextBox);
            Controls.Add(mFileNameLabel);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(440, 260);
            Name = "PririRiaImportDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Talrinix Import";
            Load += new EventHandler(OnLoad);

            ResumeLayout(false);
        }
    }
}
