/*
 * A modal form that edits the export settings and runs the export. Load reads the stored settings
 * into one settings object and shows it in the grid. Defaults resets that same object, and Export
 * writes it back and saves the sticky settings. Export then calls CRevitCommand.HelperExport with
 * the four stored references and closes the form with OK.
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
    /// This dialog shows the export settings in a property grid. On Export, it keeps the settings
    /// in the sticky settings and exports every component type; Cancel exports nothing.
    /// </summary>
    public class PririRiaExportDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// These four references are not used by the form itself; they are passed unchanged to
        /// HelperExport when Export is clicked.
        /// </summary>
        CRevitCommand mRevitCmd;

        Document mRevitDoc;

        Autodesk.Revit.ApplicationServices.Application mRevitApp;

        ExternalCommandData mRevitExternalCommandData;

        /// <summary>
        /// The grid edits this object in place, so Defaults and Export both act on the values the
        /// user sees.
        /// </summary>
        DalsaLia.ExportSettings mSettings = new DalsaLia.ExportSettings();

        System.ComponentModel.IContainer components = null;

        PropertyGrid mPropertyGrid;

        System.Windows.Forms.Button mDefaultsButton;

        System.Windows.Forms.Button mExportButton;

        System.Windows.Forms.Button mCancelButton;

        /// <summary>
        /// The command, document, application and command data are only stored here. The settings
        /// are read when the form loads.
        /// </summary>
        public PririRiaExportDialog(CRevitCommand Cmd, Document rvtDoc, Autodesk.Revit.ApplicationServices.Application appServices, ExternalCommandData externalCommandData)
        {
            mRevitCmd = Cmd;
            mRevitDoc = rvtDoc;
            mRevitApp = appServices;
            mRevitExternalCommandData = externalCommandData;

            InitializeComponent();
        }

        private void OnLoad(object sender, EventArgs ea)
        {
            mSettings.SetFromRegistry();
            // The object is attached after the registry read, so the grid opens on the stored
            // values and not on the constructor's.
            mPropertyGrid.SelectedObject = mSettings;
        }

        private void OnDefaultsButtonClick(object sender, EventArgs e)
        {
            mSettings.SetDefaults();
            // A PropertyGrid does not notice changes made to its object in code, so without
            // Refresh it would keep showing the old values.
            mPropertyGrid.Refresh();
        }

        private void OnExportButtonClick(object sender, EventArgs e)
        {
            // The settings are stored and saved before the export starts, so they are kept
            // whatever the export then does.
            mSettings.SetToRegistry();
            TalrinixLibInterface.VLIBStickySettingsSave();

            // A null set exports every component type.
            HashSet<TalrinixLibInterface.eComponentType> componentsToExport = null;
            // The set is passed by ref, so HelperExport may replace it; the form does not read it
            // afterwards.
            CRevitCommand.HelperExport(mRevitApp, mRevitCmd, mRevitDoc, mRevitExternalCommandData, ref componentsToExport, mSettings);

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
            mPropertyGrid = new PropertyGrid();
            mDefaultsButton = new System.Windows.Forms.Button();
            mExportButton = new System.Windows.Forms.Button();
            mCancelButton = new System.Windows.Forms.Button();

            SuspendLayout();

            // property grid
            mPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mPropertyGrid.Location = new System.Drawing.Point(12, 12);
            mPropertyGrid.Name = "mPropertyGrid";
            mPropertyGrid.Size = new System.Drawing.Size(400, 468);
            mPropertyGrid.TabIndex = 0;
            mPropertyGrid.ToolbarVisible = false;

            // defaults button
            mDefaultsButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            mDefaultsButton.Location = new System.Drawing.Point(12, 486);
            mDefaultsButton.Name = "mDefaultsButton";
            mDefaultsButton.Size = new System.Drawing.Size(75, 23);
            mDefaultsButton.TabIndex = 1;
            mDefaultsButton.Text = "Defaults";
            mDefaultsButton.UseVisualStyleBackColor = true;
            mDefaultsButton.Click += new EventHandler(OnDefaultsButtonClick);

            // export button
            mExportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mExportButton.Location = new System.Drawing.Point(256, 486);
            mExportButton.Name = "mExportButton";
            mExportButton.Size = new System.Drawing.Size(75, 23);
            mExportButton.TabIndex = 2;
            mExportButton.Text = "Export";
            mExportButton.UseVisualStyleBackColor = true;
            mExportButton.Click += new EventHandler(OnExportButtonClick);

            // cancel button
            mCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            mCancelButton.Location = new System.Drawing.Point(337, 486);
            mCancelButton.Name = "mCancelButton";
            mCancelButton.Size = new System.Drawing.Size(75, 23);
            mCancelButton.TabIndex = 3;
            mCancelButton.Text = "Cancel";
            mCancelButton.UseVisualStyleBackColor = true;
            mCancelButton.Click += new EventHandler(OnCancelButtonClick);

            // dialog
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(424, 521);
            Controls.Add(mCancelButton);
            Controls.Add(mExportButton);
            Controls.Add(mDefaultsButton);
            Controls.Add(mPropertyGrid);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(440, 400);
            Name = "PririRiaExportDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Talrinix Export";
            Load += new EventHandler(OnLoad);

            ResumeLayout(false);
        }
    }
}
