/*
 * Holds export options as public fields, grouped into Revit, advanced, point cloud and view export
 * settings, and defines the choices for which views to export. The one method is virtual, so a
 * derived class can supply its own tessellation detail value.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriRex
{
    public class AppSettings
    {
        // Revit options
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
        };

        public bool includeHidden;
        public bool originalGeometry;

        public int tessellateDetail;
        public bool tessellateCustom;

        // advanced settings
        public int exportCacheSize_Processing;
        public int exportCacheSize_FileWrite;
        public int revitThreadCount;

        // point cloud export
        public int pointCloudsMaximumPointCount;
        public double pointCloudsPointAverageDistance;
        public bool pointCloudsExportAll;

        // view export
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
        /// This version ignores tessellateDetail and tessellateCustom and always returns 0.
        /// </summary>
        virtual public double GetRevitTessellateDetail()
        {
            return 0;
        }

    }

}
