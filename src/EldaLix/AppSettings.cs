/*
 * Holds the export options as public fields with fixed defaults, and one method that turns the
 * tessellation detail index into a numeric scale. The `Description` attributes on `eExportViews`
 * carry the display text for each view choice.
 */
using System.ComponentModel;
using PririRia;

namespace EldaLix
{
    public class AppSettings
    {
        public bool includeHidden = false;
        public bool originalGeometry = true;
        public int tessellateDetail = 0;
        public bool tessellateCustom = false;
        public int exportCacheSize_Processing = 10000;
        public int exportCacheSize_FileWrite = 10000;
        public int revitThreadCount = 2;
        public int pointCloudsMaximumPointCount = 5000000;
        public double pointCloudsPointAverageDistance = 0.2;
        public bool pointCloudsExportAll = true;
        public enum eExportViews { 
            [Description("None")] none,
            [Description("Current View")] current, 
            [Description("All 3D Views")] all3D,
            [Description("All Views")] all,
            [Description("Specified View")] specified 
        }
        public eExportViews exportViews = eExportViews.none;
        public string exportViewName = "";
        public bool considerSurveyPointAndTrueNorth = true;
        public bool exportInstanceParameters = true;
        public bool exportFamilyParameters = true;

        public bool detectCircleSections = false;

        public virtual double GetRevitTessellateDetail()
        {
            // Starting from the automatic value means any index outside 0–5, such as -1 or 6, gets
            // the same result as index 0.
            int detail = Utils.autoTessellateDetail;
            switch (tessellateDetail)
            {
                case 0: detail = Utils.autoTessellateDetail; break;
                // Indices 1–5 climb from 50 to 800, so the returned scale grows with the index.
                case 1: detail = 50; break;
                case 2: detail = 100; break;
                case 3: detail = 400; break;
                case 4: detail = 600; break;
                case 5: detail = 800; break;
            }

            // Dividing by `100d` keeps the fraction. Index 1 gives 50 / 100 = 0.5, where integer
            // division would give 0. Index 3 gives 4.0.
            return detail / 100d;
        }

        public bool exportViewSpecificElements = false;
        public bool includeLinkedFiles = false;
        public bool lowMemoryMode = false;
        public bool autoCompact = false;

        public bool includeParameters = true;
        public bool includeIssues = false;

        public bool includeGeometry = true;
        public bool forceFineDetail = false;
    }
}
