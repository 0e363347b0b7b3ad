/*
 * Round-trips import and export settings through the stored sticky values: one object writes, a
 * fresh object reads the same values back, and SetDefaults resets them. The last test stores
 * integers beyond range directly through TalrinixLibInterface and checks that reading clamps them.
 */
using Xunit;

namespace Talrinix.Tests
{
    public class StickySettingsTests
    {
        [Fact]
        public void ImportSettingsAreWrittenReadAndReset()
        {
            using (TestSupport t = new TestSupport())
            {
                PririRia.ImportSettings written = new PririRia.ImportSettings();
                written.GetFromRegistry();
                // Before this test writes anything, IncludeGeometry reads back true.
                Assert.True(written.IncludeGeometry);
                written.IncludeGeometry = false;
                written.IncludeIssues = true;
                written.SetToRegistry();

                // A new object is used so the values must come from storage, not from the writer's
                // fields.
                PririRia.ImportSettings read = new PririRia.ImportSettings();
                read.GetFromRegistry();
                Assert.False(read.IncludeGeometry);
                Assert.True(read.IncludeIssues);

                read.SetDefaults();
                Assert.True(read.IncludeGeometry);
                Assert.False(read.IncludeIssues);
            }
        }

        [Fact]
        public void ExportSettingsAreWrittenReadAndReset()
        {
            using (TestSupport t = new TestSupport())
            {
                DalsaLia.ExportSettings written = new DalsaLia.ExportSettings();
                written.SetFromRegistry();
                written.TessellateCustom = true;
                written.TessellateDetail = 75;
                written.ExportViews = PririRia.AppSettings.eExportViews.specified;
                written.ExportViewName = "Level 1";
                written.PointCloudsPointAverageDistance = 0.5;
                written.ExportInstanceParameters = false;
                written.SetToRegistry();

                DalsaLia.ExportSettings read = new DalsaLia.ExportSettings();
                read.SetFromRegistry();
                Assert.True(read.TessellateCustom);
                // GetRevitTessellateDetail gives the stored percentage as a fraction: 75 becomes
                // 0.75.
                Assert.Equal(0.75, read.GetRevitTessellateDetail());
                Assert.Equal(PririRia.AppSettings.eExportViews.specified, read.ExportViews);
                Assert.Equal("Level 1", read.ExportViewName);
                Assert.Equal(0.5, read.PointCloudsPointAverageDistance);
                Assert.False(read.ExportInstanceParameters);

                read.SetDefaults();
                Assert.False(read.TessellateCustom);
                // With TessellateCustom off after defaults, the Revit detail is -1.0 rather than a
                // fraction.
                Assert.Equal(-1.0, read.GetRevitTessellateDetail());
                Assert.Equal(PririRia.AppSettings.eExportViews.none, read.ExportViews);
                Assert.True(read.ExportInstanceParameters);
            }
        }

        [Fact]
        public void StoredValuesOutOfRangeAreClampedOnRead()
        {
            using (TestSupport t = new TestSupport())
            {
                // Values go straight into storage under the registry variables, bypassing
                // ExportSettings.SetToRegistry.
                TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.TessellateDetail, 150);
                TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.PointCloudsMaximumPointCount, 5000000);

                DalsaLia.ExportSettings read = new DalsaLia.ExportSettings();
                read.SetFromRegistry();
                // Reading clamps 150 down to 100 and 5000000 down to 999999.
                Assert.Equal(100, read.TessellateDetail);
                Assert.Equal(999999, read.PointCloudsMaximumPointCount);
            }
        }
    }
}
