/*
 * Keeps two boolean import options and copies them to and from the sticky-settings store that
 * TalrinixLibInterface exposes, one store variable per property. The properties carry DisplayName
 * and Category attributes, so a property grid shows both under "Include".
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace PririRia
{
    public class ImportSettings : AppSettings
    {
        public void SetToRegistry()
        {
            // Changing a property only changes this object; the store sees the new values once
            // this method runs.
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
            // The store's profile defaults are applied first and then read back, so the defaults
            // come from the store rather than from this class.
            GetFromRegistry();
        }

        [DisplayName("Geometry"), Description(""), Category("Include")]
        public bool IncludeGeometry
        {
            get { return includeGeometry; }
            set { includeGeometry = value;  }
        }

        /// <summary>
        /// A property grid treats a property whose ShouldSerialize method returns false as
        /// unchanged, so it shows the value in plain type.
        /// </summary>
        bool ShouldSerializeIncludeGeometry()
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
        /// Same as for IncludeGeometry.
        /// </summary>
        bool ShouldSerializeIncludeIssues()
        {
            return false;
        }
    }
}
