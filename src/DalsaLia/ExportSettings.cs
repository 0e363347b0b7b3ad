/*
 * Holds the exporter's options as properties that a PropertyGrid can show, labelled by DisplayName
 * and grouped by Category, and moves them to and from the sticky settings kept by
 * TalrinixLibInterface. SetFromRegistry and SetDefaults both fill the properties through
 * HelperSet, which assigns each stored variable through its public setter. Because of that, the
 * range clamps on the detail level and the point-cloud values also apply to loaded values.
 * SetToRegistry writes every property back with the variable and value type that HelperSet reads
 * it with. GetRevitTessellateDetail turns the override flag and level into one fraction, and the
 * nested converter lets the Views enum appear by its Description text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.Security.Principal;

using DalsaLia;


namespace DalsaLia
{
    /// <summary>
    /// Extends PririRia.AppSettings, whose GetRevitTessellateDetail is overridden below; each
    /// public property here reads and writes a lowercase backing field of the same name.
    /// </summary>
    public class ExportSettings : PririRia.AppSettings
    {

        /// <summary>
        /// Reads each sticky variable with the getter that matches its value type and assigns it
        /// through the property, not the field, so the clamps in the TessellateDetail,
        /// PointCloudsMaximumPointCount and PointCloudsPointAverageDistance setters run on load.
        /// For example, a stored override level of 250 becomes 100. Properties are filled one after
        /// another, so if a call throws, the properties assigned before it keep their new values.
        /// </summary>
        private void HelperSet()
        {
            IncludeHidden = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeHidden);
            OriginalGeometry = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.OriginalGeometry);
            TessellateDetail = TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.TessellateDetail);
            TessellateCustom = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.TessellateCustom);
            ExportCacheSize_Processing = TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.ExportCacheSize_Processing);
            ExportCacheSize_FileWrite = TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.ExportCacheSize_FileWrite);
            RevitThreadCount = TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.RevitThreadCount);
            PointCloudsMaximumPointCount = TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.PointCloudsMaximumPointCount);
            PointCloudsPointAverageDistance = TalrinixLibInterface.VLIBStickySettingsGetVariableValueDouble(TalrinixLibInterface.eRegistryVariable.PointCloudsPointAverageDistance);
            PointCloudsExportAll = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.PointCloudsExportAll);
            // The library variable ForceFineDetailLevel feeds the ForceFineDetail property;
            // SetToRegistry uses the same pairing, so the two names must change together.
            ForceFineDetail = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.ForceFineDetailLevel);
            // The stored integer is cast straight to eExportViews, and a C# enum cast does not
            // check that the number names a member, so whatever number is read is kept.
            ExportViews = (eExportViews)TalrinixLibInterface.VLIBStickySettingsGetVariableValueInteger(TalrinixLibInterface.eRegistryVariable.ExportViews);
            ExportViewName = TalrinixLibInterface.VLIBStickySettingsGetVariableValueText(TalrinixLibInterface.eRegistryVariable.ExportViewName);
            ConsiderSurveyPointAndTrueNorth = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.ConsiderSurveyPointAndTrueNorth);
            ExportInstanceParameters = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.ExportInstanceParameters);
            ExportFamilyParameters = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.ExportFamilyParameters);
            DetectCircleSections = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.DetectCircleSections);
            ExportViewSpecificElements = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.ExportViewSpecificElements);
            ExportViewName = TalrinixLibInterface.VLIBStickySettingsGetVariableValueText(TalrinixLibInterface.eRegistryVariable.ExportViewName);
            IncludeLinkedFiles = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.IncludeLinkedFiles);
            LowMemoryMode = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.LowMemoryMode);
            AutoCompact = TalrinixLibInterface.VLIBStickySettingsGetVariableValueBoolean(TalrinixLibInterface.eRegistryVariable.AutoCompact);
        }
        
        /// <summary>
        /// Overwrites every property with the stored values, dropping any edits that were not saved
        /// with SetToRegistry first.
        /// </summary>
        public void SetFromRegistry()
        {
            HelperSet();
        }

        /// <summary>
        /// Writes every setting back to the sticky settings, the inverse of HelperSet.
        /// </summary>
        public void SetToRegistry()
        {
            // Each property is written with the setter for its value type and the same variable
            // HelperSet reads it from, so values saved here load back into the same properties.
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeHidden, IncludeHidden);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.OriginalGeometry, OriginalGeometry);
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.TessellateDetail, TessellateDetail);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.TessellateCustom, TessellateCustom);
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.ExportCacheSize_Processing, ExportCacheSize_Processing);
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.ExportCacheSize_FileWrite, ExportCacheSize_FileWrite);
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.RevitThreadCount, RevitThreadCount);
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.PointCloudsMaximumPointCount, PointCloudsMaximumPointCount);
            TalrinixLibInterface.VLIBStickySettingsSetVariableDouble(TalrinixLibInterface.eRegistryVariable.PointCloudsPointAverageDistance, PointCloudsPointAverageDistance);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.PointCloudsExportAll, PointCloudsExportAll);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.ForceFineDetailLevel, ForceFineDetail);
            // The enum is saved as its underlying integer, which HelperSet casts back to
            // eExportViews.
            TalrinixLibInterface.VLIBStickySettingsSetVariableInteger(TalrinixLibInterface.eRegistryVariable.ExportViews, (int)ExportViews);
            TalrinixLibInterface.VLIBStickySettingsSetVariableText(TalrinixLibInterface.eRegistryVariable.ExportViewName, ExportViewName);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.ConsiderSurveyPointAndTrueNorth, ConsiderSurveyPointAndTrueNorth);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.ExportInstanceParameters, ExportInstanceParameters);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.ExportFamilyParameters, ExportFamilyParameters);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.DetectCircleSections, DetectCircleSections);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.ExportViewSpecificElements, ExportViewSpecificElements);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.IncludeLinkedFiles, IncludeLinkedFiles);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.LowMemoryMode, LowMemoryMode);
            TalrinixLibInterface.VLIBStickySettingsSetVariableBoolean(TalrinixLibInterface.eRegistryVariable.AutoCompact, AutoCompact);
        }

        /// <summary>
        /// Resets the library's current profile first and only then reloads, so the properties
        /// receive the defaults; with the steps reversed they would reload the old values.
        /// </summary>
        public void SetDefaults()
        {
            TalrinixLibInterface.VLIBStickySettingsSetCurrentProfileDefaults();
            HelperSet();
        }

        /// <summary>
        /// Folds the override flag and level into one number: -1.0 when the override is off or the
        /// level is negative, otherwise the level as a fraction of 100. Example: override on with
        /// level 75 gives 0.75. The TessellateDetail setter keeps the level within 0..100, so a
        /// level set through it gives a result from 0.0 to 1.0. The backing fields are read
        /// directly rather than through the properties.
        /// </summary>
        public override double GetRevitTessellateDetail()
        {
            if (!tessellateCustom)
            {
                return -1.0;
            }
            else
            {
                if (tessellateDetail >= 0)
                {
                    // Dividing by 100.0 makes this double arithmetic; integer division by 100
                    // would give 0 for every level below 100.
                    return tessellateDetail / 100.0;                    
                }
                else
                {
                    return -1.0;
                }
            }
        }

        /// <summary>
        /// DisplayName, Description and Category control how PropertyGrid labels, explains and
        /// groups the property; an empty Description leaves the help pane blank.
        /// </summary>
        [DisplayName("Override")]
        [Description("")]
        [Category("Detail Level")]
        public bool TessellateCustom
        {
            get { return tessellateCustom; }
            set { tessellateCustom = value;  }
        }
        /// <summary>
        /// The component model finds ShouldSerialize methods by name through reflection. Returning
        /// false tells PropertyGrid the value counts as unchanged from its default, so it is never
        /// drawn in bold and designer serialization skips it. Every public property in this class
        /// has such a method, and each returns false.
        /// </summary>
        bool ShouldSerializeTessellateCustom()
        {
            return false;
        }

        [DisplayName("Override Level")]
        [Description("")]
        [Category("Detail Level")]
        public int TessellateDetail
        {
            get { return tessellateDetail; }
            // Out-of-range input is clamped instead of rejected: -5 is stored as 0 and 150 as 100,
            // so no exception reaches the grid.
            set { 
            
                if (value < 0)
                {
                    tessellateDetail = 0;
                }
                else
                {
                    if (value > 100)
                    {
                        tessellateDetail = 100;
                    }
                    else
                    {
                        tessellateDetail = value;
                    }
                }
            }
        }

        bool ShouldSerializeTessellateDetail()
        {
            return false;
        }

        [DisplayName("Detect Circular Sections")]
        [Description("Detect column/beam circular sections (affects geometry tessellation).")]
        [Category("General")]
        public bool DetectCircleSections
        {
            get { return detectCircleSections; }
            set { detectCircleSections = value; }
        }
        bool ShouldSerializeDetectCircleSections()
        {
            return false;
        }

        /// <summary>
        /// There is no range check: any integer, zero or negative included, is stored and later
        /// saved as given. The display name gives the unit as megabytes.
        /// </summary>
        [DisplayName("Export Cache Size (MB)")]
        [Description("")]
        [Category("General")]
        public int ExportCacheSize_Processing
        {
            get { return exportCacheSize_Processing; }
            set { exportCacheSize_Processing = value; }
        }
        bool ShouldSerializeExportCacheSize_Processing()
        {
            return false;
        }

        /// <summary>
        /// Like the two cache sizes, the thread count is stored and saved without any bounds
        /// applied.
        /// </summary>
        [DisplayName("Revit Thread Count")]
        [Description("")]
        [Category("General")]
        public int RevitThreadCount
        {
            get { return revitThreadCount; }
            set { revitThreadCount = value; }
        }
        bool ShouldSerializeRevitThreadCount()
        {
            return false;
        }

        /// <summary>
        /// Kept apart from ExportCacheSize_Processing; each has its own sticky variable, and the
        /// two are read and written independently.
        /// </summary>
        [DisplayName("Write Cache Size (MB)")]
        [Description("")]
        [Category("General")]
        public int ExportCacheSize_FileWrite
        {
            get { return exportCacheSize_FileWrite; }
            set { exportCacheSize_FileWrite = value; }
        }
        bool ShouldSerializeExportCacheSize_FileWrite()
        {
            return false;
        }


        [DisplayName("Low Memory Mode")]
        [Description("")]
        [Category("General")]
        public bool LowMemoryMode
        {
            get { return lowMemoryMode; }
            set { lowMemoryMode = value; }
        }
        bool ShouldSerializeLowMemoryMode()
        {
            return false;
        }


        [DisplayName("Compact Resources At Load")]
        [Description("")]
        [Category("General")]
        public bool AutoCompact
        {
            get { return autoCompact; }
            set { autoCompact = value; }
        }
        bool ShouldSerializeAutoCompact()
        {
            return false;
        }

        [DisplayName("Family Parameters")]
        [Description("")]
        [Category("Include")]
        public bool ExportFamilyParameters
        {
            get { return exportFamilyParameters; }
            set { exportFamilyParameters = value; }
        }
        bool ShouldSerializeExportFamilyParameters()
        {
            return false;
        }



        [DisplayName("Hidden Objects")]
        [Description("Select to export hidden objects.")]
        [Category("Include")]
        public bool IncludeHidden
        {
            get { return includeHidden; }
            set { includeHidden = value; }
        }
        bool ShouldSerializeIncludeHidden()
        {
            return false;
        }

        [DisplayName("Instance Parameters")]
        [Description("")]
        [Category("Include")]
        public bool ExportInstanceParameters
        {
            get { return exportInstanceParameters; }
            set { exportInstanceParameters = value; }
        }
        bool ShouldSerializeExportInstanceParameters()
        {
            return false;
        }

        [DisplayName("Original Geometry")]
        [Description("Export original geometry without being affected by boolean and other operations.")]
        [Category("Include")]
        public bool OriginalGeometry
        {
            get { return originalGeometry; }
            set { originalGeometry = value; }
        }
        bool ShouldSerializeOriginalGeometry()
        {
            return false;
        }

        [DisplayName("Linked Files")]
        [Description("")]
        [Category("Include")]
        public bool IncludeLinkedFiles
        {
            get { return includeLinkedFiles; }
            set { includeLinkedFiles = value; }
        }
        bool ShouldSerializeIncludeLinkedFiles()
        {
            return false;
        }

        [DisplayName("Always Use Fine Detail")]
        [Description("")]
        [Category("Include")]
        public bool ForceFineDetail
        {
            get { return forceFineDetail; }
            set { forceFineDetail = value; }
        }
        bool ShouldSerializeForceFineDetail()
        {
            return false;
        }

        /// <summary>
        /// Shows eExportViews values in the grid by their Description attribute text and turns that
        /// text back into a value; a member without a Description falls back to its name.
        /// TypeDescriptor builds the converter through the Type constructor, passing the property's
        /// enum type, which is kept in _enumType for the reflection lookups below.
        /// </summary>
        private class ExportViewsConverter : EnumConverter
        {

            private Type _enumType;
            public ExportViewsConverter(Type type) : base(type)
            {
                _enumType = type;
            }

            /// <summary>
            /// Only string is accepted as a target here and as a source below; other types are
            /// refused rather than handed to the base EnumConverter.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
            {
                return destType == typeof(string);
            }


            public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
            {
                return srcType == typeof(string);
            }

            /// <summary>
            /// Gets the member name with Enum.GetName, fetches that field through reflection and
            /// returns its Description text, or value.ToString() when the member carries no
            /// Description.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
            {
                System.ComponentModel.DescriptionAttribute descAttrib = (System.ComponentModel.DescriptionAttribute)
                   System.Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)),
                       typeof(System.ComponentModel.DescriptionAttribute));
                if (descAttrib == null)
                {
                    return value.ToString();
                }
                return descAttrib.Description;
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // Walks the enum's public fields and returns the first whose Description equals
                // the text exactly, case included. The enum's instance field that holds the
                // underlying number has no Description and is passed over.
                foreach (FieldInfo field in _enumType.GetFields())
                {
                    DescriptionAttribute descAttrib = (DescriptionAttribute)
                       System.Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));

                    if (descAttrib != null)
                    {
                        if ((string)value == descAttrib.Description)
                        {
                            return Enum.Parse(_enumType, field.Name);
                        }
                    }
                }
                // When no description matches, Enum.Parse reads the text as a member name or a
                // number and throws ArgumentException when it is neither, so grid text that
                // matches nothing is rejected.
                return Enum.Parse(_enumType, (string)value);
            }

        }

        /// <summary>
        /// TypeConverter routes display and parsing through ExportViewsConverter; the property
        /// itself still stores and returns the plain enum value.
        /// </summary>
        [DisplayName("Views")]
        [Description("")]
        [Category("Include")]
        [TypeConverter(typeof(ExportViewsConverter))]
        public eExportViews ExportViews
        {
            get { return exportViews; }
            set { exportViews = value; }
        }

        bool ShouldSerializeExportViews()
        {
            return false;
        }

        /// <summary>
        /// Accepts any string, null included, with no check against the views that exist;
        /// SetToRegistry saves it as text.
        /// </summary>
        [DisplayName("Specified View Name")]
        [Description("")]
        [Category("Include")]
        public string ExportViewName
        {
            get { return exportViewName; }
            set { exportViewName = value; }
        }
        bool ShouldSerializeExportViewName()
        {
            return false;
        }

        /// <summary>
        /// Like the other Include flags, this is a plain switch stored as given and saved as a
        /// Boolean.
        /// </summary>
        [DisplayName("View-Specific Elements")]
        [Description("")]
        [Category("Include")]
        public bool ExportViewSpecificElements
        {
            get { return exportViewSpecificElements; }
            set { exportViewSpecificElements = value; }
        }
        bool ShouldSerializeExportViewSpecificElements()
        {
            return false;
        }

        /// <summary>
        /// A plain flag stored as given; it is loaded and saved under the
        /// ConsiderSurveyPointAndTrueNorth variable.
        /// </summary>
        [DisplayName("Survey Point / True North")]
        [Description("")]
        [Category("Include")]
        public bool ConsiderSurveyPointAndTrueNorth
        {
            get { return considerSurveyPointAndTrueNorth; }
            set { considerSurveyPointAndTrueNorth = value; }
        }
        bool ShouldSerializeConsiderSurveyPointAndTrueNorth()
        {
            return false;
        }

        /// <summary>
        /// A plain flag under the Point Clouds group; it is loaded and saved under the
        /// PointCloudsExportAll variable.
        /// </summary>
        [DisplayName("Extract Complete Data")]
        [Description("")]
        [Category("Point Clouds")]
        public bool PointCloudsExportAll
        {
            get { return pointCloudsExportAll; }
            set { pointCloudsExportAll = value; }
        }
        bool ShouldSerializePointCloudsExportAll()
        {
            return false;
        }

        [DisplayName("Maximum Point Count")]
        [Description("")]
        [Category("Point Clouds")]
        public int PointCloudsMaximumPointCount
        {
            get { return pointCloudsMaximumPointCount; }
            // Clamps to 0..999999 instead of rejecting: -1 is stored as 0 and 1500000 as 999999.
            set { 
                
                if (value < 0)
                {
                    pointCloudsMaximumPointCount = 0;
                } 
                else {
                    
                    if (value > 999999)
                    {
                        pointCloudsMaximumPointCount = 999999;
                    }
                    else
                    {
                        pointCloudsMaximumPointCount = value; 
                    }

                }
            }
        }
        bool ShouldSerializePointCloudsMaximumPointCount()
        {
            return false;
        }

        [DisplayName("Point Average Distance")]
        [Description("")]
        [Category("Point Clouds")]
        public double PointCloudsPointAverageDistance
        {
            get { return pointCloudsPointAverageDistance; }
            // Clamps to 0.001..1000, so zero or a negative distance becomes 0.001 and 5000 becomes
            // 1000. NaN fails both comparisons and is stored as given.
            set { 

                

                if (value < 0.001)
                {
                    pointCloudsPointAverageDistance = 0.001;
                }
                else
                {
                    if (value > 1000)
                    {
                        pointCloudsPointAverageDistance = 1000;
                    }
                    else
                    {
                        pointCloudsPointAverageDistance = value;
                    }
                }

            }
        }
        /// <summary>
        /// Like the other ShouldSerialize methods, this returns false, so the grid never shows this
        /// value in bold even after it is clamped or edited.
        /// </summary>
        bool ShouldSerializePointCloudsPointAverageDistance()
        {
            return false;
        }
    }
}
