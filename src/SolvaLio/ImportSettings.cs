/*
 * Holds the two import options and copies them to and from the sticky settings store in
 * TalrinixLibInterface, with one boolean variable for each property. SetDefaults resets the
 * store's current profile and then reads it back, so the properties reflect the reset values. The
 * properties are grouped under "Include" for a property grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace SolvaLio
{
    public class ImportSettings : AppSettings
    {
        /// <summary>
        /// Pushes both property values into the store; the store is only read again by
        /// GetFromRegistry.
        /// </summary>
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
            // The reset must come before the read below, or the properties would keep their old
            // values.
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            GetFromRegistry();
        }

        [DisplayName("Geometry"), Description(""),
        Category("Include")]
        public Boolean IncludeGeometry
        {
            get { return includeGeometry; }
            set { includeGeometry = value; }
        }

        /// <summary>
        /// Returning false makes designer serialization skip this property and the property grid
        /// show it as unchanged from its default.
        /// </summary>
        private bool ShouldSerializeIncludeGeometry()
        {
            return false;
        }

        [DisplayName("Issues"), Description(""),
        Category("Include")]
        public Boolean IncludeIssues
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
