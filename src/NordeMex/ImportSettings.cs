/*
 * Holds two include flags edited through property-grid attributes and keeps them in step with the
 * library's sticky settings store: SetToRegistry writes them, GetFromRegistry reads them back, and
 * SetDefaults resets the store's current profile before reloading.
 */
using System.ComponentModel;

namespace NordeMex
{
  public class ImportSettings: AppSettings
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
      // Reloading after the reset is what makes these properties show the defaults; without it
      // they keep their old values.
      GetFromRegistry();
    }

    [DisplayName("Geometry"), Description("")]
    [Category("Include")]
    public bool IncludeGeometry
    {
      get => includeGeometry;
      set => includeGeometry = value;
    }

    /// <summary>
    /// Returning false makes the component model treat the value as never needing serialization.
    /// </summary>
    private bool ShouldSerializeIncludeGeometry() => false;

    [DisplayName("Issues"), Description("")]
    [Category("Include")]
    public bool IncludeIssues
    {
      get => includeIssues;
      set => includeIssues = value;
    }

    private bool ShouldSerializeIncludeIssues() => false;
  }
}
