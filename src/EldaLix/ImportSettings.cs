/*
 * Holds two boolean import options for a property grid and copies them to and from the
 * TalrinixLibInterface sticky settings store. SetToRegistry writes both values and GetFromRegistry
 * reads them back. SetDefaults resets the current profile in the store first, then reloads, so the
 * properties end up holding the defaults.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace EldaLix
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
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            // Reloading after the reset makes the properties match the stored defaults; without it
            // they would keep their old values.
            GetFromRegistry();
        }
        [DisplayName("Geometry"), Description(""), Category("Include")]
        public bool IncludeGeometry
        {
            get { return includeGeometry; }
            set { includeGeometry = value; }
        }
        /// <summary>
        /// Returning false tells designer serialization and the property grid not to treat this
        /// value as one to persist.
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
        private bool ShouldSerializeIncludeIssues()
        {
            return false;
        }
    }
}
