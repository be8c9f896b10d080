/*
 * Wraps an StiChart so its common settings can be edited in a property grid. Every property reads
 * from and writes to the wrapped Chart, and its attributes supply the grid category, order,
 * default, editor and converter. DataSource, DataRelation and BusinessObject only have getters.
 * The ShouldSerialize methods decide whether Filters and Sort are persisted. Chart is set by the
 * constructor and must be non-null before any property is read or written.
 */
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Base.Design;
using Newtonsoft.Json;
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Keeps no chart state of its own, so grid edits are applied straight to the chart it wraps.
	/// </summary>
	public sealed class StiChartCommon
    {
        #region Properties

        /// <summary>
        /// The DefaultValue attributes in this region only affect how the grid shows and resets
        /// values; the actual values always come from the chart.
        /// </summary>
        [StiCategory("Chart")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiOrder(90)]
        [DefaultValue(true)]
        [Description("A value indicating whether the chart style is used.")]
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

        [StiCategory("Chart")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiOrder(160)]
        [DefaultValue(false)]
        [Description("A value indicating whether a chart is processed at the end of the report execution.")]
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

        /// <summary>
        /// Any int is passed through unchecked, negative values included.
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

        /// <summary>
        /// This is the vertical counterpart of HorSpacing and works the same way, with a default of
        /// 10.
        /// </summary>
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

        [StiCategory("Chart")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiOrder(170)]
        [DefaultValue(StiImageRotation.None)]
        [Description("A value indicating how to rotate a chart before output.")]
        [StiPropertyLevel(StiLevel.Standard)]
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

        /// <summary>
        /// There is no setter, so this wrapper never assigns the data source; the grid shows
        /// whatever the chart holds.
        /// </summary>
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiDataSourceConverter))]
        [StiWpfEditor(StiWpfEditorType.DataSourceEditor)]
        [StiOrder(100)]
        [DefaultValue(null)]
        [StiPropertyLevel(StiLevel.Basic)]
        [Description("Get data source that is used for getting data.")]
        public StiDataSource DataSource
        {
            get
            {
                return Chart.DataSource;
            }
        }

        /// <summary>
        /// This is read-only here too and returns the relation stored on the chart.
        /// </summary>
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiDataRelationEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiDataRelationConverter))]
        [StiOrder(120)]
        [DefaultValue(null)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Get link that is used for master-detail reports rendering.")]
        public StiDataRelation DataRelation
        {
            get
            {
                return Chart.DataRelation;
            }
        }


        /// <summary>
        /// RefreshProperties.All makes the grid re-read every property after this one changes.
        /// </summary>
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiBusinessObjectConverter))]
        [StiWpfEditor(StiWpfEditorType.DataSourceEditor)]
        [StiOrder(125)]
        [DefaultValue(null)]
        [StiPropertyLevel(StiLevel.Professional)]
        [RefreshProperties(RefreshProperties.All)]
        [StiEngine(StiEngineVersion.EngineV2)]
        [Description("Get Business Object that is used for getting data.")]
        public StiBusinessObject BusinessObject
        {
            get
            {
                return Chart.BusinessObject;
            }
        }

        /// <summary>
        /// Any component can be stored; this wrapper does not check the master link.
        /// </summary>
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiMasterComponentEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiMasterComponentConverter))]
        [StiWpfEditor(StiWpfEditorType.MasterComponentEditor)]
        [StiOrder(130)]
        [DefaultValue(null)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("The master-component.")]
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
        /// The chart's CountData is read and written as-is, starting from a default of 0.
        /// </summary>
        [StiCategory("Data")]
        [StiOrder(140)]
        [DefaultValue(0)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("The count of rows for virtual data.")]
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
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiOrder(160)]
        [DefaultValue(true)]
        [Description("A value indicating whether the filter is turned on.")]
        [StiPropertyLevel(StiLevel.Professional)]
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
        /// The grid calls this by naming convention because Filters has no DefaultValue. With 0
        /// filters it returns false, so nothing is written; with 2 filters it returns true.
        /// </summary>
        private bool ShouldSerializeFilters()
        {
            return Filters == null || Filters.Count > 0;
        }

        /// <summary>
        /// Getting and setting both go directly to the chart's collection. No copy is made here.
        /// </summary>
        [StiCategory("Data")]
        [Editor("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiFiltersCollectionConverter))]
        [StiOrder(170)]
        [Description("The collection of data filters.")]
        [StiPropertyLevel(StiLevel.Professional)]
        public StiFiltersCollection Filters
        {
            get
            {
                return Chart.Filters;
            }
            set
            {
                Chart.Filters = value;
            }
        }

        /// <summary>
        /// The converter casts the grid instance to StiChartCommon and reads Chart.DataSource. This
        /// property only displays correctly while it stays on this class.
        /// </summary>
        [StiCategory("Data")]
        [TypeConverter(typeof(StiChartCommonSortConverter))]
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design, Version=2026.4.2.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiOrder(210)]
        [Description("The array of strings that describes rules of sorting.")]
        [StiPropertyLevel(StiLevel.Professional)]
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
        /// An empty array is skipped during serialization. A null or non-empty array is written.
        /// </summary>
        private bool ShouldSerializeSort()
        {
            return Sort == null || Sort.Length != 0;
        }
        #endregion

        /// <summary>
        /// Hidden from the grid; every property above delegates through this reference.
        /// </summary>
        [Browsable(false)]
        public StiChart Chart
        {
            get; set;
        }

        /// <summary>
        /// The chart is stored without a null check, so a null chart shows up later as an exception
        /// in the first property accessed.
        /// </summary>
        public StiChartCommon(StiChart chart)
        {
            Chart = chart;
        }
	}
}
