/*
 * Holds two boolean import options for a property grid and copies them to and from the library's
 * sticky settings store. SetDefaults resets the store's current profile, then reloads both values
 * from it.
 */
using System.ComponentModel;

namespace AlriRex
{
    public class ImportSettings : AppSettings
    {
        public void SetToRegistry()
        {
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
            // The store is reset first; without the reload below, the properties would keep their
            // old values.
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            GetFromRegistry();
        }

        //  Include group

        [DisplayName("Geometry"), Description(""), Category("Include")]
        public bool IncludeGeometry
        {
            get { return includeGeometry; }
            set { includeGeometry = value; }
        }

        /// <summary>
        /// Returning false makes component-model tools treat the value as unchanged, so a
        /// PropertyGrid doesn't show it bold and designers don't persist it.
        /// </summary>
        private bool ShouldSerializeIncludeGeometry()
        {
            return false;
        }

        [DisplayName("Issues"), Description(""), Category("Include")]
        public bool IncludeIssues
        {
            get { return includeIssues; }
            set { includeIssues = value; }
        }

        /// <summary>
        /// Same rule as for IncludeGeometry.
        /// </summary>
        private bool ShouldSerializeIncludeIssues()
        {
            return false;
        }
    }
}
