using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the series of a chart. A series has its values and arguments: typed in its lists, or, when the report
    /// renders, read row by row from the data (its value and argument columns or expressions); a key column makes
    /// one series for each of its values (series from data). Its core draws it in the area of the chart.
    /// </summary>
    public abstract class StiSeries :
        IStiSeries,
        IStiSeriesParent
    {
        #region ICloneable
        public virtual object Clone()
        {
            var series = (StiSeries)MemberwiseClone();
            series.Values = (double?[])this.values?.Clone();
            series.Arguments = (object[])this.arguments?.Clone();
            series.Value = this.Value?.Clone() as StiValueExpression;
            series.ListOfValues = this.ListOfValues?.Clone() as StiListOfValuesExpression;
            series.Argument = this.Argument?.Clone() as StiArgumentExpression;
            series.ListOfArguments = this.ListOfArguments?.Clone() as StiListOfArgumentsExpression;
            series.TopN = this.TopN?.Clone() as IStiSeriesTopN;
            series.Interaction = this.Interaction?.Clone() as IStiSeriesInteraction;
            series.SeriesLabels = this.SeriesLabels?.Clone() as IStiSeriesLabels;
            series.Filters = new StiChartFiltersCollection();
            foreach (StiChartFilter filter in this.Filters) series.Filters.Add((StiChartFilter)filter.Clone());
            series.TrendLines = new StiTrendLinesCollection();
            foreach (StiTrendLine trendLine in this.TrendLines) series.TrendLines.Add((StiTrendLine)trendLine.Clone());
            series.Conditions = new StiChartConditionsCollection();
            foreach (StiChartCondition condition in this.Conditions) series.Conditions.Add((StiChartCondition)condition.Clone());
            series.Core = this.Core == null ? null : (StiSeriesCoreXF)Activator.CreateInstance(this.Core.GetType(), series);
            return series;
        }
        #endregion

        #region IStiJsonReportObject
        public virtual JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            return StiChartJsonHelper.Save(this, mode);
        }

        public virtual void LoadFromJsonObject(JObject jObject)
        {
            StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region Properties.Data
        /// <summary>
        /// Gets or sets the values of the series (null for a missing value).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public double?[] Values
        {
            get
            {
                // In the designer a series of the report's template shows its typed list (without expressions), else
                // its values, else sample values, as the targets of a sankey series do.
                if (!IsDesigned) return values;
                if (!string.IsNullOrEmpty(ListOfValues?.Value) && !ListOfValues.Value.Contains("{")) return GetValuesFromString(ListOfValues.Value);
                return values == null || values.Length == 0 ? new double?[] { 1, 3, 2, 4, 3, 5 } : values;
            }
            set
            {
                values = value;
            }
        }
        private double?[] values = new double?[0];

        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public object[] Arguments
        {
            get
            {
                if (IsDesigned && !string.IsNullOrEmpty(ListOfArguments?.Value) && !ListOfArguments.Value.Contains("{"))
                    return GetArgumentsFromString(ListOfArguments.Value);
                return arguments;
            }
            set
            {
                arguments = value;
            }
        }
        private object[] arguments = new object[0];

        /// <summary>
        /// Whether the series is shown in the designer: of a chart of the template (not a rendered copy), not of a
        /// dashboard.
        /// </summary>
        private bool IsDesigned => Chart != null && Chart.IsDesigning && !IsDashboard && Chart.Report.Pages.Contains(Chart.Page);

        /// <summary>
        /// The arguments before they were formatted for showing (null where they were not); the filters of a dashboard
        /// chart's points take them.
        /// </summary>
        [Browsable(false)]
        public object[] OriginalArguments { get; set; }

        [Browsable(false)]
        public object OriginalTopNValues { get; set; }

        /// <summary>
        /// Gets or sets the data column (Source.Column) whose value in each row is a value of the series.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Value")]
        public virtual string ValueDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [StiCategory("Value")]
        public virtual StiValueExpression Value { get; set; } = new StiValueExpression();

        /// <summary>
        /// Gets or sets the values typed as a list: "1;2;3".
        /// </summary>
        [StiSerializable]
        [StiCategory("Value")]
        public virtual StiListOfValuesExpression ListOfValues { get; set; } = new StiListOfValuesExpression();

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Argument")]
        public virtual string ArgumentDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [StiCategory("Argument")]
        public virtual StiArgumentExpression Argument { get; set; } = new StiArgumentExpression();

        [StiSerializable]
        [StiCategory("Argument")]
        public virtual StiListOfArgumentsExpression ListOfArguments { get; set; } = new StiListOfArgumentsExpression();

        /// <summary>
        /// Gets or sets the data column whose values split the rows into series of their own (one a key).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string AutoSeriesKeyDataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the data column that gives the title of each series made from the key column.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string AutoSeriesTitleDataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the data column that gives the color of each series made from the key column.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string AutoSeriesColorDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiSeriesSortType.None)]
        [StiCategory("Data")]
        public StiSeriesSortType SortBy { get; set; } = StiSeriesSortType.None;

        [StiSerializable]
        [DefaultValue(StiSeriesSortDirection.Ascending)]
        [StiCategory("Data")]
        public StiSeriesSortDirection SortDirection { get; set; } = StiSeriesSortDirection.Ascending;

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Data")]
        public virtual IStiSeriesTopN TopN { get; set; } = new StiSeriesTopN();

        [Browsable(false)]
        public virtual bool TopNAllowed => true;

        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiChartFiltersCollection Filters { get; set; } = new StiChartFiltersCollection();

        /// <summary>
        /// Gets or sets whether a value is kept when it passes all filters (And) or one of them (Or).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterMode.And)]
        [StiCategory("Data")]
        public StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        /// <summary>
        /// Gets or sets the trend lines drawn through the values of the series (in the areas with axes).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Appearance")]
        public StiTrendLinesCollection TrendLines { get; set; } = new StiTrendLinesCollection();

        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Appearance")]
        public StiChartConditionsCollection Conditions { get; set; } = new StiChartConditionsCollection();
        #endregion

        #region Properties
        [Browsable(false)]
        public StiChart Chart { get; set; }

        IStiChart IStiSeries.Chart
        {
            get
            {
                return Chart;
            }
            set
            {
                Chart = value as StiChart;
            }
        }

        StiComponent IStiSeriesParent.Parent => Chart;

        [Browsable(false)]
        public StiSeriesCoreXF Core { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Common")]
        public string Title { get; set; } = string.Empty;

        private string coreTitle;
        /// <summary>
        /// Gets or sets the title the series is shown with: its title unless the render gave it another.
        /// </summary>
        [Browsable(false)]
        public string CoreTitle
        {
            get
            {
                return coreTitle ?? Title;
            }
            set
            {
                coreTitle = value;
            }
        }

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Appearance")]
        public virtual bool ShowInLegend { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Appearance")]
        public bool ShowShadow { get; set; } = true;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Appearance")]
        public bool AllowApplyStyle { get; set; } = true;

        /// <summary>
        /// Gets or sets the format of the values in the labels and the tooltips.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Common")]
        public string Format { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiShowSeriesLabels.FromChart)]
        [StiCategory("Common")]
        public StiShowSeriesLabels ShowSeriesLabels { get; set; } = StiShowSeriesLabels.FromChart;

        /// <summary>
        /// Gets or sets the labels of the series; used when ShowSeriesLabels is FromSeries.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Common")]
        public IStiSeriesLabels SeriesLabels { get; set; } = new StiCenterAxisLabels();

        [StiSerializable]
        [DefaultValue(StiSeriesYAxis.LeftYAxis)]
        [StiCategory("Common")]
        public StiSeriesYAxis YAxis { get; set; } = StiSeriesYAxis.LeftYAxis;

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public IStiSeriesInteraction Interaction
        {
            get
            {
                // The interaction knows the series it belongs to (its editors find the report through it).
                if (interaction is StiSeriesInteraction seriesInteraction)
                    seriesInteraction.ParentSeries = this;

                return interaction;
            }
            set
            {
                interaction = value;
            }
        }
        private IStiSeriesInteraction interaction = new StiSeriesInteraction();

        /// <summary>
        /// The name of the series kind.
        /// </summary>
        [Browsable(false)]
        public string ServiceName => Core?.LocalizedName;

        /// <summary>
        /// Set on the series that the dashboards' chart builder makes.
        /// </summary>
        [Browsable(false)]
        public bool IsDashboard { get; set; }

        /// <summary>
        /// The tooltips of the series' points, by index (the dashboards' chart builder fills them).
        /// </summary>
        [Browsable(false)]
        public string[] ToolTips { get; set; }

        /// <summary>
        /// Whether a click on the series opens a drill-down (that of its interaction).
        /// </summary>
        [Browsable(false)]
        public bool DrillDownEnabled
        {
            get
            {
                return Interaction?.DrillDownEnabled ?? false;
            }
            set
            {
                if (Interaction != null)
                    Interaction.DrillDownEnabled = value;
            }
        }

        /// <summary>
        /// The X and Y values of the points of a series that has them (the heatmap's cells).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public object[] XValues { get; set; } = new object[0];

        [StiSerializable(StiSerializationVisibility.List, StiSerializeTypes.SerializeToDocument)]
        public object[] YValues { get; set; } = new object[0];
        #endregion

        #region Methods
        /// <summary>
        /// Returns the type of the area that draws this series.
        /// </summary>
        public abstract Type GetDefaultAreaType();

        /// <summary>
        /// Makes the core of the series kind; a series that makes its core in its own constructor returns null.
        /// </summary>
        protected virtual StiSeriesCoreXF CreateCore(StiSeries series)
        {
            return null;
        }

        /// <summary>
        /// Returns a new series of the same kind.
        /// </summary>
        public virtual StiSeries CreateNew()
        {
            return (StiSeries)Activator.CreateInstance(GetType());
        }

        /// <summary>
        /// Splits a typed list ("1;2;3", or one value a line) into its parts.
        /// </summary>
        public static object[] GetArgumentsFromString(string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return new object[0];
            return str.Split(new[] { ';', '\n' }).Select(s => s.Trim('\r', ' ')).Where(s => s.Length > 0).Cast<object>().ToArray();
        }

        public static double?[] GetValuesFromString(string str)
        {
            return GetArgumentsFromString(str).Select(s => ToValue(s)).ToArray();
        }

        /// <summary>
        /// Turns a data value into a value of the series: null (or a text that is no number) gives null.
        /// </summary>
        public static double? ToValue(object value)
        {
            if (value == null || value is DBNull) return null;
            if (value is DateTime date) return date.ToOADate();
            if (value is string text)
            {
                double result;
                return double.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result)
                    || double.TryParse(text, out result) ? result : null;
            }
            try
            {
                return Convert.ToDouble(value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the brush of the value at index: the color of the first condition the value meets, else the given brush.
        /// </summary>
        public virtual StiBrush ProcessSeriesBrushes(int index, StiBrush brush)
        {
            foreach (StiChartCondition condition in Conditions)
            {
                if (IsTrue(condition, index)) return new StiSolidBrush(condition.Color);
            }
            return brush;
        }

        /// <summary>
        /// Whether the value at index passes the filters (all of them, or one with FilterMode Or).
        /// </summary>
        public bool IsFiltered(int index)
        {
            if (Filters.Count == 0) return true;

            var and = FilterMode == StiFilterMode.And;
            foreach (StiChartFilter filter in Filters)
            {
                if (IsTrue(filter, index) != and) return !and;
            }
            return and;
        }

        /// <summary>
        /// Whether the item of the value at index meets the filter (compared as the engine compares the columns of data).
        /// </summary>
        internal bool IsTrue(IStiChartFilter filter, int index)
        {
            object item;
            switch (filter.Item)
            {
                case StiFilterItem.Argument:
                    item = index < Arguments.Length ? Arguments[index] : null;
                    break;

                case StiFilterItem.ValueEnd:
                    var ends = (this as IStiRangeSeries)?.ValuesEnd;
                    item = ends != null && index < ends.Length ? ends[index] : null;
                    break;

                default:
                    item = index < Values.Length ? Values[index] : null;
                    break;
            }

            const string itemName = "Series.Item";
            var dataFilter = new StiFilter(StiFilterItem.Value, itemName, filter.Condition, filter.Value, filter.Value, filter.DataType, null);
            return Engine.StiDataFilterHelper.IsTrue(dataFilter, null, e => e == itemName ? item
                : Chart == null ? null : Engine.StiParser.ParseTextValue("{" + e + "}", Chart));
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(CoreTitle) ? ServiceName : CoreTitle;
        }
        #endregion

        public StiSeries()
        {
            this.Core = CreateCore(this);
            this.Interaction = new StiSeriesInteraction();
        }
    }
}
