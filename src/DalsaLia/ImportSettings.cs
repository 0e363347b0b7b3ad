/*
 * Import options that are saved to and loaded from the library's sticky registry settings and
 * shown in a property grid.
 */
using System;
using System.ComponentModel;

namespace DalsaLia
{
  public class ImportSettings : AppSettings
  {
    // Writes this object into the registry settings
    public void SetToRegistry()
    {
      TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry, IncludeGeometry);
    }

    // Updates the current instance of the object from the registry settings values
    public void GetFromRegistry()
    {
      IncludeGeometry = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeGeometry);
    }

    public void SetDefaults()
    {
      // The current profile is reset to its defaults first, then read back, so this object holds
      // the default values afterward.
      TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();

      GetFromRegistry();
    }

    [DisplayName("Geometry")]
    [Description("")]
    [Category("Include")]
    public Boolean IncludeGeometry {
      get { return includeGeometry; }
      set { includeGeometry = value; }
    }
    
    /// <summary>
    /// Under the ShouldSerialize naming convention, returning false means the property grid never
    /// shows the value as changed and XML serialization leaves it out.
    /// </summary>
    private Boolean ShouldSerializeIncludeGeometry()
    {
      return false;
    }
  }
}
