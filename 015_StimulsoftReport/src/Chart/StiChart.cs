using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components.Design;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The chart component: its series (with their values and arguments, typed or read from the data of the
    /// dictionary when the report renders), the area they are drawn in with its axes, the legend, the title and
    /// the labels of the values, all in the colors of the chart style.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.Chart.Design.StiChartDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfChartDesigner, Stimulsoft.Report.WpfDesign")]
    [StiToolbox(true)]
    [StiGdiPainter(typeof(StiChartGdiPainter))]
    [StiWpfPainter("Stimulsoft.Report.Painters.StiChartWpfPainter, Stimulsoft.Report.Wpf")]
    [Engine.StiV2Builder(typeof(Engine.StiChartV2Builder))]
    public class StiChart :
        StiComponent,
        IStiChartComponent,
        IStiChart,
        IStiBorder,
        IStiBrush,
        IStiExportImageExtended,
        IStiDataSource,
        IStiBusinessObject,
        IStiDataRelation,
        IStiMasterComponent,
        IStiSort,
        IStiFilter,
        IStiProcessAtEnd
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var chart = (StiChart)base.Clone(cloneProperties);

            chart.Brush = this.Brush?.Clone() as StiBrush;
            chart.Border = this.Border?.Clone() as StiBorder;
            chart.Core = new StiChartCoreXF(chart);
            chart.Style = this.Style?.Clone() as IStiChartStyle;
            chart.Series = new StiSeriesCollection();
            foreach (StiSeries series in this.Series)
                chart.Series.Add((StiSeries)series.Clone());

            chart.Area = this.Area?.Clone() as IStiArea;
            chart.Legend = this.Legend?.Clone() as StiLegend;
            chart.Title = this.Title?.Clone() as IStiChartTitle;
            chart.SeriesLabels = this.SeriesLabels?.Clone() as IStiSeriesLabels;
            chart.Sort = this.Sort?.Clone() as string[];
            chart.ConstantLines = new StiConstantLinesCollection();
            foreach (StiConstantLines line in this.ConstantLines) chart.ConstantLines.Add((StiConstantLines)line.Clone());
            chart.Strips = new StiStripsCollection();
            foreach (StiStrips strip in this.Strips) chart.Strips.Add((StiStrips)strip.Clone());
            chart.Table = this.Table?.Clone() as StiChartTable;
            chart.filters = this.filters?.Clone() as StiFiltersCollection;

            return chart;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            foreach (var property in StiChartJsonHelper.Save(this, mode).Properties())
                if (property.Name != "Ident") jObject.Add(property);

            // The master component is kept by its name, as the data band keeps its own.
            jObject.AddPropertyStringNullOrEmpty("MasterComponent", MasterComponent?.Name);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            StiChartJsonHelper.Load(this, jObject);
            if (jObject.Property("MasterComponent") != null)
                jsonMasterComponentName = jObject["MasterComponent"].ToObject<string>();
        }

        /// <summary>
        /// The name of the master component read from JSON; the component is found by it when the master is asked
        /// for first, once the whole report is loaded.
        /// </summary>
        private string jsonMasterComponentName;
        #endregion

        #region IStiBorder, IStiBrush
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The appearance and behavior of the component border.")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("The brush, which is used to draw background.")]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        #endregion

        #region IStiChart
        private StiSeriesCollection series;
        /// <summary>
        /// Gets the series of the chart; each knows the chart it belongs to.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Chart")]
        public StiSeriesCollection Series
        {
            get
            {
                return series;
            }
            set
            {
                series = value ?? new StiSeriesCollection();
                series.Chart = this;
                foreach (StiSeries item in series)
                    item.Chart = this;
            }
        }

        IList IStiChart.Series => Series;

        private IStiArea area;
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public IStiArea Area
        {
            get
            {
                return area;
            }
            set
            {
                area = value;
                if (area != null) area.Chart = this;
            }
        }

        private IStiSeriesLabels seriesLabels;
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public IStiSeriesLabels SeriesLabels
        {
            get
            {
                return seriesLabels;
            }
            set
            {
                seriesLabels = value;
                if (seriesLabels != null) seriesLabels.Chart = this;
            }
        }

        /// <summary>
        /// Gets or sets the labels of the chart's series: the chart's SeriesLabels (the labels editor names them so).
        /// </summary>
        [Browsable(false)]
        public IStiSeriesLabels Labels
        {
            get
            {
                return SeriesLabels;
            }
            set
            {
                SeriesLabels = value;
            }
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public StiChartCoreXF Core { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public IStiChartStyle Style { get; set; } = new StiStyle01();

        private StiLegend legend;
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public StiLegend Legend
        {
            get
            {
                return legend;
            }
            set
            {
                legend = value;
                if (legend != null) legend.Chart = this;
            }
        }

        private StiChartTable table;
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public StiChartTable Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
                if (table != null) table.Chart = this;
            }
        }

        /// <summary>
        /// Gets the conditions of the series labels of the chart.
        /// </summary>
        [Browsable(false)]
        public StiChartConditionsCollection SeriesLabelsConditions => (SeriesLabels as StiSeriesLabels)?.Conditions ?? new StiChartConditionsCollection();

        private IStiChartTitle title;
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Chart")]
        public IStiChartTitle Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                if (title != null) title.Chart = this;
            }
        }

        /// <summary>
        /// Gets or sets the name of the data source whose rows give the values of the series.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string DataSourceName { get; set; } = string.Empty;

        [Browsable(false)]
        public StiDataSource DataSource => Report?.Dictionary?.DataSources?[DataSourceName];

        [Browsable(false)]
        public bool IsDataSourceEmpty => DataSource == null;

        /// <summary>
        /// Gets or sets the unique identifier of the business object of the chart (the data form offers it as the data
        /// band's). The chart takes its rows from its data source alone: the engine reads no rows of a business object.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string BusinessObjectGuid { get; set; } = string.Empty;

        /// <summary>
        /// Gets the business object of the chart from the dictionary of its report, or null.
        /// </summary>
        [Browsable(false)]
        public StiBusinessObject BusinessObject =>
            string.IsNullOrEmpty(BusinessObjectGuid) ? null : Report?.Dictionary?.BusinessObjects?.GetByGuid(BusinessObjectGuid);

        [Browsable(false)]
        public bool IsBusinessObjectEmpty => BusinessObject == null;

        /// <summary>
        /// Gets or sets the name of the relation which links the rows of the chart to the current row of its master component.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string DataRelationName { get; set; } = string.Empty;

        [Browsable(false)]
        public StiDataRelation DataRelation => string.IsNullOrEmpty(DataRelationName) ? null : Report?.Dictionary?.Relations[DataRelationName];

        /// <summary>
        /// Gets or sets the master component (the data band the chart stands on) whose current row selects the rows of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Reference, StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad)]
        [DefaultValue(null)]
        [StiCategory("Data")]
        public StiComponent MasterComponent
        {
            get
            {
                return StiMasterComponentHelper.GetMasterComponent(Report, ref jsonMasterComponentName, ref masterComponent);
            }
            set
            {
                masterComponent = value;
                jsonMasterComponentName = null;
            }
        }
        private StiComponent masterComponent;

        /// <summary>
        /// Gets or sets the number of rows which the chart takes when it has no data source (the expressions of its
        /// series are evaluated once a row).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Data")]
        public int CountData { get; set; }

        private StiFiltersCollection filters;
        /// <summary>
        /// Gets or sets the filters of the rows of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Data")]
        public StiFiltersCollection Filters
        {
            get
            {
                return filters ?? (filters = new StiFiltersCollection());
            }
            set
            {
                filters = value;
            }
        }

        [StiSerializable]
        [DefaultValue(StiFilterMode.And)]
        [StiCategory("Data")]
        public StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        /// <summary>
        /// Gets or sets a value which indicates that the filters are in force.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Data")]
        public bool FilterOn { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates that the chart takes its data at the end of the report.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Chart")]
        public bool ProcessAtEnd { get; set; }

        /// <summary>
        /// Gets or sets the sort of the data rows: column paths, each after "ASC" or "DESC".
        /// </summary>
        [StiSerializable]
        [StiCategory("Data")]
        public string[] Sort { get; set; } = new string[0];

        [StiSerializable]
        [DefaultValue(StiImageRotation.None)]
        [StiCategory("Chart")]
        public StiImageRotation Rotation { get; set; } = StiImageRotation.None;

        [StiSerializable]
        [DefaultValue(10)]
        [StiCategory("Chart")]
        public int HorSpacing { get; set; } = 10;

        [StiSerializable]
        [DefaultValue(10)]
        [StiCategory("Chart")]
        public int VertSpacing { get; set; } = 10;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Appearance")]
        public bool AllowApplyStyle { get; set; } = true;

        /// <summary>
        /// Gets or sets the name of a chart style of the report (StiChartStyle of the report's styles).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public string CustomStyleName { get; set; } = string.Empty;

        [Browsable(false)]
        public bool IsAnimation { get; set; }

        /// <summary>
        /// The animations of the chart's last drawing, from which the next drawing animates.
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation> PreviousAnimations { get; set; } =
            new System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation>();

        /// <summary>
        /// Gets or sets which editor the designer opens on the chart, the simple or the advanced one; null until
        /// the designer first opens one (it then follows the designer's option).
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public StiChartEditorType? EditorType { get; set; }

        /// <summary>
        /// Gives the chart's parts the colors of its style (as the chart does when it is drawn), unless AllowApplyStyle is off.
        /// </summary>
        public void ApplyStyle()
        {
            if (AllowApplyStyle) Core.ApplyStyle(Style);
        }

        /// <summary>
        /// Gets or sets the lines drawn across the area at values of its axes.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Chart")]
        public StiConstantLinesCollection ConstantLines
        {
            get
            {
                return constantLines;
            }
            set
            {
                constantLines = value ?? new StiConstantLinesCollection();
                constantLines.Chart = this;
            }
        }
        private StiConstantLinesCollection constantLines;

        /// <summary>
        /// Gets or sets the bands drawn across the area between values of its axes.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Chart")]
        public StiStripsCollection Strips { get; set; } = new StiStripsCollection();
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiChart;

        /// <summary>The painter hides the chart's border while the mouse is over it.</summary>
        public override bool InvalidateOnMouseOver => true;

        public override string LocalizedName => StiLocalization.Get("Components", "StiChart");

        public override string LocalizedCategory => StiLocalization.Get("Components", "StiChart");

        public override StiToolboxCategory ToolboxCategory => StiToolboxCategory.Components;

        public override int ToolboxPosition => 500;

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 240, 160);

        public override StiComponent CreateNew()
        {
            return new StiChart();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draws the chart with its brush into the rectangle (the designer's thumbnails), inside its spacing with
        /// useMargins, with its border when asked.
        /// </summary>
        public void DrawChart(Graphics g, RectangleF rect, bool border, bool useMargins)
        {
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi) as StiChartGdiPainter ?? new StiChartGdiPainter();
            StiDrawing.FillRectangle(g, Brush, rect);
            painter.DrawChart(this, g, rect, useMargins);
            if (border) painter.PaintBorder(this, g, rect, 1f, true, true);
        }
        #endregion

        #region IStiEnumerator
        private int position;
        private bool isBof;
        private bool isEof;

        /// <summary>
        /// Gets or sets the current row of the data of the chart: of its data source, else of its CountData rows.
        /// </summary>
        [Browsable(false)]
        public int Position
        {
            get
            {
                return DataSource?.Position ?? position;
            }
            set
            {
                if (DataSource != null) DataSource.Position = value;
                else position = value;
            }
        }

        [Browsable(false)]
        public int Count => DataSource?.Count ?? CountData;

        [Browsable(false)]
        public bool IsBof
        {
            get
            {
                return DataSource?.IsBof ?? isBof;
            }
            set
            {
                if (DataSource != null) DataSource.IsBof = value;
                else isBof = value;
            }
        }

        [Browsable(false)]
        public bool IsEof
        {
            get
            {
                return DataSource?.IsEof ?? isEof;
            }
            set
            {
                if (DataSource != null) DataSource.IsEof = value;
                else isEof = value;
            }
        }

        [Browsable(false)]
        public bool IsEmpty => Count == 0;

        public void First()
        {
            if (DataSource != null) DataSource.First();
            else
            {
                position = 0;
                isBof = true;
                isEof = CountData == 0;
            }
        }

        public void Prior()
        {
            if (DataSource != null) DataSource.Prior();
            else if (position <= 0) isBof = true;
            else position--;
        }

        public void Next()
        {
            if (DataSource != null) DataSource.Next();
            else if (position >= CountData - 1) isEof = true;
            else position++;
        }

        public void Last()
        {
            if (DataSource != null) DataSource.Last();
            else position = System.Math.Max(0, CountData - 1);
        }
        #endregion

        #region IStiExportImageExtended
        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, StiExportFormat.None);
        }

        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi);
            return painter.GetImage(this, ref zoom, format);
        }

        public override bool IsExportAsImage(StiExportFormat format)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Creates a chart with a clustered column area, a legend, a title and the labels in the middle of the columns.
        /// </summary>
        public StiChart() : this(RectangleD.Empty)
        {
        }

        public StiChart(RectangleD rect) : base(rect)
        {
            this.Core = new StiChartCoreXF(this);
            this.Series = new StiSeriesCollection();
            this.ConstantLines = new StiConstantLinesCollection();
            this.Area = new StiClusteredColumnArea();
            this.Legend = new StiLegend();
            this.Title = new StiChartTitle();
            this.SeriesLabels = new StiCenterAxisLabels();
            this.Table = new StiChartTable();
            PlaceOnToolbox = true;
        }
    }
}
