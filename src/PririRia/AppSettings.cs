/*
 * Holds export options as public, mutable fields, with an enum that chooses which views to export
 * and a virtual hook that returns a tessellation detail value of 0 unless a subclass overrides it.
 */
using System.ComponentModel;

namespace PririRia
{
    public class AppSettings
    {
        
        /// <summary>
        /// Each member carries a DescriptionAttribute whose text can be read through reflection as
        /// a display label; for example, all3D yields "All 3D Views".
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
            specified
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
        /// Unless assigned, this holds none, because none is the enum's first member and has the
        /// value 0.
        /// </summary>
        public AppSettings.eExportViews exportViews;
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
        /// This is virtual so a derived class can compute its own value. This base version ignores
        /// tessellateDetail and every other field, and it always returns 0.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }
    }

}
