/*
 * Copies two include flags between this object's properties and the library's sticky settings
 * store, while the attributes set how a property grid labels and groups them; GetFromRegistry
 * loads the flags and SetToRegistry writes them back.
 */
using System.ComponentModel;


namespace NorriVel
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
			// Resets the current profile first and then reloads it, so the properties show the
			// restored defaults rather than earlier values.
			TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
			GetFromRegistry();
		}

		/// <summary>
		/// Returning false makes the component model treat this property as not needing
		/// serialization; ShouldSerializeIncludeIssues does the same.
		/// </summary>
		private bool ShouldSerializeIncludeGeometry()
		{
			return false;
		}

		private bool ShouldSerializeIncludeIssues()
		{
			return false;
		}


		[DisplayName("Geometry")]
		[Description("")]
		[Category("Include")]
		public bool IncludeGeometry
		{
			get { return includeGeometry; }
			set { includeGeometry = value; }
		}

		[DisplayName("Issues")]
		[Description("")]
		[Category("Include")]
		public bool IncludeIssues
		{
			get { return includeIssues; }
			set { includeIssues = value; }
		}
	}
}
