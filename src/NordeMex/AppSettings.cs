/*
 * Holds export options as public mutable fields, so any holder of an instance can read or change
 * them directly. The constructor sets nothing, so field initializers are the only defaults.
 * Descriptive labels on the export view choices come from the System.ComponentModel Description
 * attribute.
 */
using System.ComponentModel;

namespace NordeMex
{
    public class AppSettings
    {
        #region Constructors
        public AppSettings()
        {
        }
        #endregion
        #region Fields
        public bool includeHidden = false;
        public bool originalGeometry = false;
        public int tessellateDetail = 0;
        public bool tessellateCustom = false;
        /// <summary>
        /// Fields without an initializer keep the C# defaults: 0 for numbers, false for bools and
        /// null for strings.
        /// </summary>
        public int exportCacheSize_Processing;
        public int exportCacheSize_FileWrite;
        public int revitThreadCount;
        public int pointCloudsMaximumPointCount;
        public double pointCloudsPointAverageDistance;
        public bool pointCloudsExportAll = false;
        /// <summary>
        /// none and current are fixed at 0 and 1, so all3D, all and specified take 2, 3 and 4 in
        /// order.
        /// </summary>
        public enum eExportViews
        {
            [Description("None")]
            none = 0,
            [Description("Current View")]
            current = 1,
            [Description("All 3D Views")]
            all3D,
            [Description("All Views")]
            all,
            [Description("Specified View")]
            specified
        }
        public eExportViews exportViews;
        public string exportViewName;

        public bool considerSurveyPointAndTrueNorth = false;
        public bool exportInstanceParameters = false;
        public bool exportFamilyParameters = false;
        public bool detectCircleSections = false;
        public bool exportViewSpecificElements;
        public bool includeLinkedFiles;
        public bool lowMemoryMode = false;
        public bool autoCompact = false;
        public bool includeParameters = false;
        public bool includeIssues = false;
        public bool includeGeometry;

        //Option to force fine tessellation detail when exporting geometry.
        public bool forceFineDetail = false;
        /// <summary>
        /// The base class returns 0 and ignores tessellateDetail; being virtual, a subclass can
        /// supply another value.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }

        #endregion
    }
}
