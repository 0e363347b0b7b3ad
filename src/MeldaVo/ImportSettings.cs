/*
 * Holds two import options, geometry and issues, as booleans that can be saved to and loaded from
 * a sticky settings store. The store is reached through TalrinixLibInterface, and the options are
 * grouped under an "Include" category for display.
 */
using System.ComponentModel;

namespace MeldaVo
{
    /// <summary>
    /// CConcrete class that wraps import settings and provides overrides
    /// </summary>
    public class ImportSettings : AppSettings
    {
        /// <summary>
        /// Save import settings to registry
        /// </summary>
        public void SetToRegistry()
        {
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry, IncludeGeometry);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeIssues, IncludeIssues);
        }

        /// <summary>
        /// Read settings from registry
        /// </summary>
        public void GetFromRegistry()
        {
            // This overwrites the in-memory values with the stored ones, so any unsaved edits are
            // lost.
            IncludeGeometry = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry);
            IncludeIssues = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeIssues);
        }

        public void SetDefaults()
        {
            // The store is reset first and then read back, so the properties match the new
            // defaults; in the reverse order the old values would be loaded.
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            GetFromRegistry();
        }

        // Settings grouped by category. 
        [DisplayName("Geometry")]
        [Description("")]
        [Category("Include")]
        public bool IncludeGeometry { get => includeGeometry; set => includeGeometry = value; }
        /// <summary>
        /// Returning false tells component-model serializers and property grids that the value need
        /// not be persisted.
        /// </summary>
        private bool ShouldSerializeIncludeGeometry() => false;
        [DisplayName("Issues")]
        [Description("")]
        [Category("Include")]
        public bool IncludeIssues { get => includeIssues; set => includeIssues = value; }
        private bool ShouldSerializeIncludeIssues() => false;
    }
}
