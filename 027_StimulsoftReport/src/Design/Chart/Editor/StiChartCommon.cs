/*
 * Exposes a chart's common and data settings to a property grid through a thin wrapper, and
 * renders the chart's sort rules as one readable line. StiChartCommon forwards every property get
 * and set straight to the wrapped chart, so edits land on the chart at once and nothing is cached
 * here. The attributes on each property give the grid its category, order, level, description and
 * editor. The Sort property is shown through StiChartCommonSortConverter, which reaches the
 * chart's data source through the grid's context instance, so that converter only works when the
 * edited object is a StiChartCommon.
 */
using System;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Design.Chart.Editor
{
    #region StiChartCommon
    /// <summary>
    /// Sealed wrapper that the grid edits in place of the chart; it holds no state beyond the chart
    /// reference.
    /// </summary>
    public sealed class StiChartCommon
    {
        #region Fields
        /// <summary>
        /// Public so the sort converter can read Chart.DataSource from the context instance; it
        /// must be non-null before any property is read, since every accessor dereferences it.
        /// </summary>
        public StiChart Chart;
        #endregion

        /// <summary>
        /// Keeps a reference to the given chart, so the wrapper and the chart share every value.
        /// </summary>
        public StiChartCommon(StiChart chart)
        {
            this.Chart = chart;
        }

        #region Properties

        [StiCategory("Chart")]
        [StiOrder(90)]
        [Description("Gets or sets value which indicates that chart style will be used.")]
        public bool AllowApplyStyle
        {
            get
            {
                return this.Chart.AllowApplyStyle;
            }
            set
            {
                this.Chart.AllowApplyStyle = value;
            }
        }

        [StiCategory("Chart")]
        [StiOrder(160)]
        [Description("Gets or sets value indicates that a chart is processed at the end of the report execution.")]
        public bool ProcessAtEnd
        {
            get
            {
                return this.Chart.ProcessAtEnd;
            }
            set
            {
                this.Chart.ProcessAtEnd = value;
            }
        }


        [StiCategory("Chart")]
        [StiOrder(130)]
        [Description("Gets os sets horizontal space between border of the chart and the chart.")]
        public int HorSpacing
        {
            get
            {
                return this.Chart.HorSpacing;
            }
            set
            {
                this.Chart.HorSpacing = value;
            }
        }

        [StiCategory("Chart")]
        [StiOrder(230)]
        [Description("Gets os sets vertical space between border of the chart and the chart.")]
        public int VertSpacing
        {
            get
            {
                return this.Chart.VertSpacing;
            }
            set
            {
                this.Chart.VertSpacing = value;
            }
        }

        [StiCategory("Chart")]
        [StiOrder(170)]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("Gets or sets value which indicates how to rotate an chart before output.")]
        public StiImageRotation Rotation
        {
            get
            {
                return this.Chart.Rotation;
            }
            set
            {
                this.Chart.Rotation = value;
            }
        }

        /// <summary>
        /// Has no setter, so this wrapper never assigns a data source to the chart; the value is
        /// only read.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2020.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Get data source that is used for getting data.")]
        public StiDataSource DataSource
        {
            get
            {
                return this.Chart.DataSource;
            }
        }

        /// <summary>
        /// Read-only like DataSource; the chart's relation is passed through as it is.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataRelationEditor, Stimulsoft.Report.Design, Version=2020.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Get link that is used for master-detail reports rendering.")]
        public StiDataRelation DataRelation
        {
            get
            {
                return this.Chart.DataRelation;
            }
        }

        [StiCategory("Data")]
        [StiOrder(130)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Gets or sets the master-component.")]
        [Editor("Stimulsoft.Report.Components.Design.StiMasterComponentEditor, Stimulsoft.Report.Design, Version=2020.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiComponent MasterComponent
        {
            get
            {
                return this.Chart.MasterComponent;
            }
            set
            {
                this.Chart.MasterComponent = value;
            }
        }

        [StiCategory("Data")]
        [StiOrder(140)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Gets or sets the count of rows for virtual data.")]
        public int CountData
        {
            get
            {
                return this.Chart.CountData;
            }
            set
            {
                this.Chart.CountData = value;
            }
        }

        [StiCategory("Data")]
        [StiOrder(160)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Gets or sets value indicates, that filter is turn on.")]
        public bool FilterOn
        {
            get
            {
                return this.Chart.FilterOn;
            }
            set
            {
                this.Chart.FilterOn = value;
            }
        }

        [StiCategory("Data")]
        [StiOrder(170)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Editor("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor, Stimulsoft.Report.Design, Version=2020.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the collection of data filters.")]
        public StiFiltersCollection Filters
        {
            get
            {
                return this.Chart.Filters;
            }
            set
            {
                this.Chart.Filters = value;
            }
        }

        /// <summary>
        /// The array holds direction markers, each followed by the path of a column; the converter
        /// below turns it into the text shown in the grid cell.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(210)]
        [StiPropertyLevel(StiLevel.Professional)]
        [TypeConverter(typeof(StiChartCommonSortConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design, Version=2020.2.3.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the array of strings that describes rules of sorting.")]
        public string[] Sort
        {
            get
            {
                return this.Chart.Sort;
            }
            set
            {
                this.Chart.Sort = value;
            }
        }
        #endregion
    }
    #endregion

    #region Converter
    /// <summary>
    /// Makes the grid show the sort array as one summary string instead of the raw array.
    /// </summary>
    public class StiChartCommonSortConverter : TypeConverter
    {
        #region Methods.override
        /// <summary>
        /// Returning false keeps the grid from expanding the array into sub-items.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Walks the array in groups, each a direction marker followed by a column path, and joins
        /// the groups with commas. Example: {"DESC","Categories","CategoryName","ASC","Price"}
        /// gives the SortBy text, then "DESC Categories.CategoryName, Price", with "Categories"
        /// replaced by the alias of a matching parent relation. "ASC" itself is never written, so
        /// ascending is the unmarked case.
        /// </summary>
        public string SortToString(string[] sorts, StiDataSource dataSource)
        {
            // With no data source, or with a null or empty array, the result is the bracketed
            // NoSort text.
            if (dataSource == null || sorts == null || sorts.Length == 0)
                return "[" + StiLocalization.Get("FormBand", "NoSort") + "]";

            // Relation names are overwritten with aliases below; cloning keeps those writes off
            // the chart's own Sort array.
            sorts = (string[])sorts.Clone();

            string str = StiLocalization.Get("FormBand", "SortBy") + " ";
            int i = 0;

            while (i < sorts.Length)
            {
                // Each group resolves its path again from the chart's own source, since a relation
                // chain belongs to one column path only.
                StiDataSource source = dataSource;
                int iBegin = i;

                // Only the descending marker is printed; i steps past the marker in either case.
                if (sorts[i] == "DESC")
                    str += sorts[i] + " ";

                i++;
                // Stops one element early. The loop covers the path parts in the middle, and the
                // element followed by the next marker or by the array end is the column, which is
                // appended after the loop.
                while (i < sorts.Length - 1 &&
                    sorts[i + 1] != "ASC" &&
                    sorts[i + 1] != "DESC")
                {
                    // Looks up the current path part among the parent relations of the source
                    // reached so far. On a match, the part becomes the relation alias and the walk
                    // moves to the parent source, where the next part is looked up. An unmatched
                    // part is printed unchanged and the source stays the same.
                    foreach (StiDataRelation rel in source.GetParentRelations())
                    {
                        if (rel.NameInSource == sorts[i])
                        {
                            sorts[i] = rel.Alias;
                            source = rel.ParentSource;
                            break;
                        }
                    }

                    str += sorts[i++];
                    if (i - iBegin > 0) str += ".";
                }
                // Appends the column name and steps past it, leaving i on the next group's marker.
                str += sorts[i++];

                // After the last group i equals the array length, so no trailing comma is written.
                if (i < sorts.Length - 1) str += ", ";
            }

            return str;
        }

        /// <summary>
        /// Only conversion to string is added; all other targets go to the base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Takes the value as the sort array and casts the context instance to StiChartCommon
            // to reach the chart's data source.
            if (destinationType == typeof(string))
                return SortToString((string[])value, ((StiChartCommon)context.Instance).Chart.DataSource);

            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
    }
    #endregion
}
