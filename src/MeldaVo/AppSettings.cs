namespace MeldaVo
{
    /// <summary>
    /// Plain holder of export options: every field is public and mutable, and all start at the .NET
    /// defaults (false, 0, null, first enum member) until the caller sets them.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// The Description text on each member is the label meant for display; member names stay
        /// the values used in code.
        /// </summary>
        public enum eExportViews
        {
            /// <summary>
            /// A new or defaulted AppSettings exports no views, since none is the first member.
            /// </summary>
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

        //-------------------------------------------------------------------
        //  User Settings
        //-------------------------------------------------------------------

        //-- Export settings

        // Model

        public bool includeHidden; //-- Include hidden objects

        public bool originalGeometry; //-- Use original geometry
        public int tessellateDetail; //-- Tessealte detail level
        public bool tessellateCustom; //-- Use custom tessellation flag

        // Performance 

        // limits for Talrinix's processing and write queues (memory usage)
        // larger is faster and uses more memory
        public int exportCacheSize_Processing;
        public int exportCacheSize_FileWrite;

        public int revitThreadCount;

        // Views

        //Point cloud settings
        public int pointCloudsMaximumPointCount;
        public double pointCloudsPointAverageDistance;
        public bool pointCloudsExportAll;

        //View settings
        public eExportViews exportViews; //-- Export scene views
        /// <summary>
        /// Only has meaning when exportViews is specified; otherwise it is left unused.
        /// </summary>
        public string exportViewName;
        public bool considerSurveyPointAndTrueNorth; //-- Include survey points in view exports, ignore true north diff

        // Parameters

        public bool exportInstanceParameters; //-- Export instance parameters association
        public bool exportFamilyParameters;  //-- Export family parameters association

        //-- Legacy export options 

        public bool detectCircleSections;
        public bool exportViewSpecificElements;

        /// <summary>
        /// Base version always returns 0 whatever tessellateDetail holds; a derived class must
        /// override it to supply a real detail value.
        /// </summary>
        public virtual double GetRevitTessellateDetail()
        {
            return 0;
        }

        // Buttons and checkboxes

        public bool includeLinkedFiles;
        public bool lowMemoryMode;
        public bool autoCompact;
        public bool includeParameters;
        public bool includeIssues;

        public bool includeGeometry;

        public bool forceFineDetail;
    }
}
