/*
 * Exposes a chart's general settings as a flat set of designer properties, each one reading or
 * writing the matching member of the wrapped StiChart, so edits made in a property grid go
 * straight to that chart. The instance is built around one chart passed to the constructor and has
 * no state of its own besides that reference. The sort array is turned into a readable caption by
 * StiChartCommonSortConverter. To build that caption, the converter walks the chart's data source
 * and its parent relations, showing relation aliases in place of source names.
 */
using System;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// Describes an object that provides properties that allow you to set the common properties of a chart.
    /// </summary>
    public sealed class StiChartCommon
    {
        #region Properties.Appearance
        /// <summary>
        /// Passes straight through to the wrapped chart; like every accessor here, it throws
        /// NullReferenceException if Chart is null.
        /// </summary>
        [StiCategory("Chart")]
        [StiOrder(90)]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets value which indicates that chart style will be used.")]
        public bool AllowApplyStyle
        {
            get
            {
                return Chart.AllowApplyStyle;
            }
            set
            {
                Chart.AllowApplyStyle = value;
            }
        }

        /// <summary>
        /// The DefaultValue attributes in this class only tell the property grid and serializer
        /// which value counts as unchanged; they do not set the chart's value.
        /// </summary>
        [StiCategory("Chart")]
        [StiOrder(160)]
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets value indicates that a chart is processed at the end of the report execution.")]
        public bool ProcessAtEnd
		{
			get
			{
                return Chart.ProcessAtEnd;
			}
			set
			{
				Chart.ProcessAtEnd = value;
			}
		}		
		#endregion
		#region Properties.Layout
        /// <summary>
        /// Writes to Chart.HorSpacing without any range check, so negative or very large values
        /// reach the chart as given.
        /// </summary>
        [StiCategory("Chart")]
        [StiOrder(130)]
        [DefaultValue(10)]
		[Description("Gets os sets horizontal space between border of the chart and the chart.")]
        public int HorSpacing
        {
            get
            {
                return Chart.HorSpacing;
            }
            set
            {
                Chart.HorSpacing = value;
            }
        }

        [StiCategory("Chart")]
        [StiOrder(230)]
        [DefaultValue(10)]
        [Description("Gets os sets vertical space between border of the chart and the chart.")]
        public int VertSpacing
        {
            get
            {
                return Chart.VertSpacing;
            }
            set
            {
                Chart.VertSpacing = value;
            }
        }

        /// <summary>
        /// Rotation is applied to the chart's output image, and the enum editor lists the
        /// StiImageRotation values.
        /// </summary>
        [StiCategory("Chart")]
        [StiOrder(170)]
        [DefaultValue(StiImageRotation.None)]
        [Description("Gets or sets value which indicates how to rotate an chart before output.")]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        public StiImageRotation Rotation
        {
            get
            {
                return Chart.Rotation;
            }
            set
            {
                Chart.Rotation = value;
            }
        }
        #endregion

        #region Properties.Data
        /// <summary>
        /// Gets data source that is used for getting data.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiDataSourceConverter))]
        [DefaultValue(null)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Get data source that is used for getting data.")]
        [StiWpfEditor(StiWpfEditorType.StiStringPropertyGridEditor)]
        public StiDataSource DataSource
        {
            // Read-only here: the grid shows the current source, and changes go through the editor
            // named in the Editor attribute, not through a setter on this wrapper.
            get
            {
                return Chart.DataSource;
            }
        }

        /// <summary>
        /// Get link that is used for master-detail reports rendering.
        /// </summary>
        [Editor("Stimulsoft.Report.Components.Design.StiDataRelationEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Data")]
        [StiOrder(120)]
        [TypeConverter(typeof(StiDataRelationConverter))]
        [DefaultValue(null)]
        [Description("Get link that is used for master-detail reports rendering.")]
        [StiPropertyLevel(StiLevel.Professional)]
        public StiDataRelation DataRelation
        {
            // Read-only like DataSource, so relations cannot be assigned through this wrapper's
            // setter.
            get
            {
                return Chart.DataRelation;
            }
        }

        /// <summary>
        /// Get Business Object that is used for getting data.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(125)]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiEngine(StiEngineVersion.EngineV2)]
        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(StiBusinessObjectConverter))]
        [Description("Get Business Object that is used for getting data.")]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.StiStringPropertyGridEditor)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return Chart.BusinessObject;
            }
        }

        /// <summary>
        /// Assigning a component here sets Chart.MasterComponent directly; null clears the link.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(130)]
        [StiPropertyLevel(StiLevel.Professional)]
        [DefaultValue(null)]
        [TypeConverter(typeof(StiMasterComponentConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiMasterComponentEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the master-component.")]
        [StiWpfEditor(StiWpfEditorType.StiComponentPropertyGridEditor)]
        public StiComponent MasterComponent
        {
            get
            {
                return Chart.MasterComponent;
            }
            set
            {
                Chart.MasterComponent = value;
            }
        }

        /// <summary>
        /// Passes the row count for virtual data to Chart.CountData unchanged; zero matches the
        /// declared default.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(140)]
        [StiPropertyLevel(StiLevel.Professional)]
        [DefaultValue(0)]
        [Description("Gets or sets the count of rows for virtual data.")]
        public int CountData
        {
            get
            {
                return Chart.CountData;
            }
            set
            {
                Chart.CountData = value;
            } 
        }

        [StiCategory("Data")]
        [StiOrder(160)]
        [StiPropertyLevel(StiLevel.Professional)]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets value indicates, that filter is turn on.")]
        public bool FilterOn
        {
            get
            {
                return Chart.FilterOn;
            }
            set
            {
                Chart.FilterOn = value;
            } 
        }

        /// <summary>
        /// The collection object is shared with the chart, so edits to it made through this getter
        /// change the chart's filters as well.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(170)]
        [StiPropertyLevel(StiLevel.Professional)]
        [TypeConverter(typeof(StiFiltersCollectionConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the collection of data filters.")]
        public StiFiltersCollection Filters
        {
            get
            {
                return Chart.Filters ;
            }
            set
            {
                Chart.Filters = value;
            }
        }

        /// <summary>
        /// Follows the ShouldSerialize naming convention of System.ComponentModel, so Filters is
        /// persisted only when it is null or holds at least one filter; an empty collection is
        /// skipped.
        /// </summary>
        private bool ShouldSerializeFilters()
        {
            return Filters == null || Filters.Count > 0;
        }

		/// <summary>
		/// The converter named in the TypeConverter attribute shows the array as a localized "sort
		/// by" caption instead of a raw string list.
		/// </summary>
		[StiCategory("Data")]
        [StiOrder(210)]
        [StiPropertyLevel(StiLevel.Professional)]
        [TypeConverter(typeof(StiChartCommonSortConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design, Version=2026.3.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the array of strings that describes rules of sorting.")]
        public string[] Sort
		{
			get
			{
                return Chart.Sort;
			}
			set
			{
				Chart.Sort = value;
			}
        }

        /// <summary>
        /// Same rule as for Filters: an empty array is not serialized, while null or a non-empty
        /// array is.
        /// </summary>
        private bool ShouldSerializeSort()
        {
            return Sort == null || Sort.Length != 0;
        }
        #endregion

        #region Properties.Hidden
        /// <summary>
        /// Hidden from the grid so only the pass-through properties appear; every other member here
        /// depends on it being set.
        /// </summary>
        [Browsable(false)]
        public StiChart Chart { get; set; }
        #endregion

        /// <summary>
        /// Stores the given chart as is; the constructor does not check for null.
        /// </summary>
        public StiChartCommon(StiChart chart)
        {
            this.Chart = chart;
        }
    }

    #region Class StiChartCommonSortConverter
    /// <summary>
    /// Renders a chart sort array as text for the property grid, resolving relation names against
    /// the chart's data source.
    /// </summary>
    public class StiChartCommonSortConverter : TypeConverter
    {
        /// <summary>
        /// Returning false means the sort property cannot be expanded into sub-properties in the
        /// grid.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Each sort rule in the array is a direction token followed by one or more path segments,
        /// such as ["DESC","Rel","Field"]. With that array the result is the localized "sort by"
        /// text followed by "DESC Rel.Field", where Rel is replaced by the relation alias when one
        /// matches.
        /// </summary>
        public string SortToString(string[] sorts, StiDataSource dataSource)
        {
            // With no data source, or with a null or empty array, there is nothing to resolve
            // against, so a bracketed localized "no sort" text is returned.
            if (dataSource == null || sorts == null || sorts.Length == 0) return string.Format("[{0}]", Loc.Get("FormBand", "NoSort"));

            // Works on a copy because aliases are written back into the array below, which would
            // otherwise change the chart's stored Sort.
            sorts = (string[])sorts.Clone();
            string sortStr = Loc.Get("FormBand", "SortBy") + " ";

            int index = 0;

            while (index < sorts.Length)
            {
                // Each rule starts resolving from the chart's own data source, then moves one
                // parent source per relation segment.
                StiDataSource sortSource = dataSource;
                int firstIndex = index;

                // Only DESC is shown; an ASC token adds nothing to the caption, since ascending is
                // implied.
                if (sorts[index] == "DESC")
                {
                    sortStr += sorts[index] + " ";
                }

                // Skips the direction token; index now points at the first path segment of this
                // rule.
                index++;
                // Stops when the element after the current one is a direction token or the array
                // ends. That leaves the current element as the field name, which is appended after
                // the loop. For ["ASC","A","DESC","B"], the loop stops at once because the token
                // after "A" is "DESC".
                while (index < sorts.Length - 1 && (sorts[index + 1] != "ASC" && sorts[index + 1] != "DESC"))
                {
                    // Searches the current source's parent relations for the segment's source
                    // name. On a match, the alias is used for display and the search continues
                    // from that relation's parent source.
                    StiDataRelationsCollection dataRelations = sortSource.GetParentRelations();

                    foreach (StiDataRelation dataRelation in dataRelations)
                    {
                        if (dataRelation.NameInSource == sorts[index])
                        {
                            sorts[index] = dataRelation.Alias;
                            sortSource = dataRelation.ParentSource;
                            break;
                        }
                    }

                    sortStr += sorts[index++];

                    // Segments inside the loop are always relation steps, so a dot follows each
                    // one to join it with the next segment.
                    if (index - firstIndex > 0)
                    {
                        sortStr += ".";
                    }
                }

                // Appends the field name, which ends the rule, and moves index to the next rule's
                // direction token.
                sortStr += sorts[index++];

                // Adds a separator only when at least two more elements remain. For
                // ["ASC","A","DESC","B"], index is 2 after "A", so ", " is added and the caption
                // becomes "A, DESC B".
                if (index < sorts.Length - 1)
                {
                    sortStr += ", ";
                }
            }

            return sortStr;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Assumes the context is non-null and that its instance is a StiChartCommon. The
                // chart's current data source is passed so relation names resolve against the data
                // the chart actually uses.
                return this.SortToString((string[])value, ((StiChartCommon)context.Instance).Chart.DataSource);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
}
