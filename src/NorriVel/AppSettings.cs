/*
 * Holds export options as public fields that callers set directly, with no validation or coupling
 * between them. The nested enum picks which views to export, and its Description labels give each
 * choice a readable name. One virtual method is meant to turn the detail setting into a number but
 * returns zero here.
 */
using System.ComponentModel;

namespace NorriVel
{
    public class AppSettings
    {
        /// <summary>
        /// The constructor sets nothing, so each field starts at its default: false, 0 or null, and
        /// exportViews starts at none, the enum member with value 0.
        /// </summary>
        public AppSettings()
        {
        }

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

        /// <summary>
        /// The Description attributes can be read through System.ComponentModel to show labels such
        /// as "All 3D Views" in place of all3D.
        /// </summary>
        public enum eExportViews
        {
            [Description("None")]
            none,
            [Description("Current View")]
            current,
            [Description("All 3D Views")]
            all3D,
            [Description("All Views")]
            all,
            [Description("Specified View")]
            specified,
        }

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

        /// <summary>
        /// This base version ignores tessellateDetail and always returns 0. Because it is virtual,
        /// a subclass can override it to work out a real value.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }
    }
}
