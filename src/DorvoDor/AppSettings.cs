/*
 * Groups export options as public fields with no validation, so unassigned fields keep the
 * language's zero values. Alongside them sit a virtual hook for a tessellation detail value and an
 * enum of view-selection modes whose Description attributes hold display text.
 */
using System.ComponentModel;

namespace DorvoDor
{
    public class AppSettings
    {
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
        /// Unless assigned, this holds none, the enum's first member and zero value.
        /// </summary>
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
        /// Returns 0.0 here whatever tessellateDetail holds. A derived class can override it to
        /// work out a value.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0.0;
        }

        /// <summary>
        /// Each member's Description string can be read through System.ComponentModel to get its
        /// display text.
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
            specified
        }
    }
}
