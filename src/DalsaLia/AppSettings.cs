/*
 * Holds export options as public mutable fields with no validation or set-up of its own, plus one
 * virtual tessellation-detail hook that subclasses may override.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace DalsaLia
{
    public class AppSettings
    {
        /// <summary>
        /// Each member's Description attribute holds a readable label that reflection can fetch,
        /// separate from the lowercase member name.
        /// </summary>
        public enum eExportViews
        {
            [System.ComponentModel.Description("None")]
            none,
            [System.ComponentModel.Description("Current View")]
            current,
            [System.ComponentModel.Description("All 3D Views")]
            all3D,
            [System.ComponentModel.Description("All Views")]
            all,
            [System.ComponentModel.Description("Specified View")]
            specified,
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
        /// Without an explicit assignment this starts as none, because none is the first member and
        /// so has the value 0.
        /// </summary>
        public eExportViews exportViews;
        /// <summary>
        /// Unlike the value-type fields, this string starts as null rather than empty until
        /// something assigns it.
        /// </summary>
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
        /// The base version ignores every field and returns 0, so callers get 0 unless a derived
        /// class overrides it.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }
    }
}
