/*
 * Mirrors the geometry and issues include options between bool properties and the library's sticky
 * settings store: SetToRegistry writes them, GetFromRegistry reads them back, and SetDefaults
 * resets the current profile and then reloads.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;
using System.Windows;

namespace GarreRio
{
    public class ImportSettings : AppSettings
    {
        public void SetToRegistry()
        {
            // Each option is stored under its own registry variable, so the two values persist
            // independently.
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry, IncludeGeometry);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeIssues, IncludeIssues);
        }
        public void GetFromRegistry()
        {
            IncludeGeometry = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry);
            IncludeIssues = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeIssues);
        }

        public void SetDefaults()
        {
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            // The reset changes only the store, so this reload is what copies the defaults into
            // the properties, which would otherwise keep their old values.
            GetFromRegistry();
        }

        [DisplayName("Geometry"), Description(""), Category("Include")]
        public bool IncludeGeometry { get { return includeGeometry; } set { includeGeometry = value; } }
        /// <summary>
        /// Returning false tells the component model that the value never needs persisting, so a
        /// property grid never shows it as changed.
        /// </summary>
        private bool ShouldSerializeIncludeGeometry() { return false; }
        [DisplayName("Issues"), Description(""), Category("Include")]
        public bool IncludeIssues { get { return includeIssues; } set { includeIssues = value; } }
        private bool ShouldSerializeIncludeIssues() { return false; }

    }
}
