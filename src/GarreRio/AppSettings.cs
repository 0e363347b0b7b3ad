/*
 * Holds export options as public fields plus an enum of export-view choices; since the base
 * GetRevitTessellateDetail returns 0, any other detail value comes only from an override.
 */
using System.ComponentModel;

namespace GarreRio
{
    public class AppSettings
    {
        /// <summary>
        /// Each member has a Description label; values count up from none = 0, so specified is 4.
        /// </summary>
        public enum eExportViews
        {
            [Description("None")] none = 0,
            [Description("Current View")] current,
            [Description("All 3D Views")] all3D,
            [Description("All Views")] all,
            [Description("Specified View")] specified,
        }

        /// <summary>
        /// The base ignores tessellateDetail and tessellateCustom and returns 0.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }

        /// <summary>
        /// No field has an initializer, so a new instance starts with false, 0, a null
        /// exportViewName and exportViews none.
        /// </summary>
        public bool includeHidden;
        public bool originalGeometry;
        public int tessellateDetail;
        public bool tessellateCustom;
        public int exportCacheSize_Processing;
        public int exportCacheSize_FileWrite;
        public int revitThreadCount;
        public int pointCloudsMaximumPointCount;
        public double pointCloudsPointAverageDistance;
        public bool pointCloudsExportAll;
        public eExportViews exportViews;
        public string exportViewName;
        public bool considerSurveyPointAndTrueNorth;
        public bool exportInstanceParameters;
        public bool exportFamilyParameters;
        public bool detectCircleSections;
        public bool exportViewSpecificElements;
        public bool includeLinkedFiles;
        public bool lowMemoryMode;
        public bool autoCompact;
        public bool includeParameters;
        public bool includeIssues;
        public bool includeGeometry;
        public bool forceFineDetail;
    }
}
