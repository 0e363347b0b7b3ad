/*
 * Holds option values as public fields, mostly flags and counts, with no defaults set and no
 * checks on their values. It also has a virtual hook for a tessellation detail value and an enum
 * of view choices.
 */
using System.ComponentModel;

namespace SolvaLio
{
  public class AppSettings
  {
    public bool includeHidden;
    public bool originalGeometry;

    public int      tessellateDetail;
    public bool     tessellateCustom;
    public int      exportCacheSize_Processing;
    public int      exportCacheSize_FileWrite;
    public int      revitThreadCount;
    public int      pointCloudsMaximumPointCount;
    public double   pointCloudsPointAverageDistance;
    public bool     pointCloudsExportAll;

    /// <summary>
    /// This field is not initialized, so it starts as none, the enum member with value 0.
    /// </summary>
    public AppSettings.eExportViews exportViews;

    public string   exportViewName;

    public bool     considerSurveyPointAndTrueNorth;
    public bool     exportInstanceParameters;
    public bool     exportFamilyParameters;
    public bool     detectCircleSections;
    public bool     exportViewSpecificElements;
    public bool     includeLinkedFiles;
    public bool     lowMemoryMode;
    public bool     autoCompact;
    public bool     includeParameters;
    public bool     includeIssues;
    public bool     includeGeometry;
    public bool     forceFineDetail;

    /// <summary>
    /// The base class returns 0.0 without reading tessellateDetail or tessellateCustom. A subclass
    /// can override this to derive a value.
    /// </summary>
    public virtual double GetRevitTessellateDetail()
    {
      return 0.0;
    }

    public enum eExportViews
    {
      /// <summary>
      /// The Description attributes supply display text for each member.
      /// </summary>
      [Description("None")] none,
      [Description("Current View")] current,
      [Description("All 3D Views")] all3D,
      [Description("All Views")] all,
      [Description("Specified View")] specified,
    }
  }
}
