/*
 * Exposes a chosen set of an StiChart's settings to the WPF designer's property grid. Each
 * property forwards its get or set straight to the wrapped Chart and keeps no state of its own.
 * The attributes only add metadata: category, order, level, description and, for data settings, an
 * editor. So whatever checks or side effects happen when a value is set are StiChart's own, and
 * the wrapper adds none.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using System.ComponentModel;
using System.Drawing.Design;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    /// <summary>
    /// Holds only the chart reference given to the constructor, and every accessor reads through
    /// it, so two wrappers built on the same chart see and change the same values.
    /// </summary>
    public sealed class StiChartCommon
    {
        /// <summary>
        /// Every property dereferences this field, so a null chart makes each getter and setter
        /// throw NullReferenceException instead of returning a default.
        /// </summary>
        public StiChart Chart;

        public StiChartCommon(StiChart chart)
        {
            Chart = chart;
        }

        /// <summary>
        /// The getter and setter pass straight through, so setting false here is the same as
        /// setting it on the chart itself.
        /// </summary>
        [StiCategory("Chart", StiCategorySource.Value, -1)]
        [StiOrder(90)]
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

        /// <summary>
        /// A plain pass-through: the flag is stored on the chart and this class never reads it.
        /// </summary>
        [StiCategory("ChartAdditional", StiCategorySource.Value, -1)]
        [StiOrder(160)]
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
        /// No range check is done here, so negative or very large ints reach Chart.HorSpacing
        /// exactly as given.
        /// </summary>
        [StiCategory("ChartAdditional", StiCategorySource.Value, -1)]
        [StiOrder(130)]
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
        /// Paired with HorSpacing for the vertical direction, and likewise unchecked before it is
        /// forwarded.
        /// </summary>
        [StiCategory("ChartAdditional", StiCategorySource.Value, -1)]
        [StiOrder(230)]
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
        /// This is the only chart setting here at the Standard level; the others are at Basic or
        /// Professional.
        /// </summary>
        [StiCategory("ChartAdditional", StiCategorySource.Value, -1)]
        [StiOrder(170)]
        [StiPropertyLevel(StiLevel.Standard)]
        [Description("A value indicating how to rotate a chart before output.")]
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
        /// There is no setter, so code bound to this wrapper can read the chart's data source but
        /// cannot assign one through it.
        /// </summary>
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiOrder(100)]
        [StiPropertyLevel(StiLevel.Basic)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataSourceEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.DataSource)]
        [Description("Get data source that is used for getting data.")]
        public StiDataSource DataSource
        {
            get
            {
                return Chart.DataSource;
            }
        }

        /// <summary>
        /// Read-only like DataSource: it returns whatever relation the chart currently holds, which
        /// may be null.
        /// </summary>
        [Editor("Stimulsoft.Report.Components.Design.StiDataRelationEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiOrder(120)]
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
        /// Unlike DataSource and DataRelation, this one can be set, and the component is handed to
        /// the chart as is.
        /// </summary>
        [Description("The master-component.")]
        [StiOrder(130)]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [Editor("Stimulsoft.Report.Components.Design.StiMasterComponentEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.MasterComponent)]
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
        /// Forwarded without validation, so zero or negative counts go to the chart unchanged.
        /// </summary>
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiOrder(140)]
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

        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiOrder(160)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("A value indicating whether the filter is turned on.")]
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
        /// The setter is declared before the getter, but their order has no effect; setting the
        /// property replaces the chart's collection reference.
        /// </summary>
        [StiOrder(170)]
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Editor("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [Description("The collection of data filters.")]
        public StiFiltersCollection Filters
        {
            set
            {
                Chart.Filters = value;
            }
            get
            {
                return Chart.Filters;
            }
        }

        /// <summary>
        /// The array is assigned by reference, and a null array is passed through as well.
        /// </summary>
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd", typeof(UITypeEditor))]
        [StiCategory("Data", StiCategorySource.Value, -1)]
        [StiOrder(210)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("The array of strings that describes rules of sorting.")]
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
    }
}
