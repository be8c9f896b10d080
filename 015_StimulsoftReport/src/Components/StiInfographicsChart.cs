/*
 * Defines an infographics chart component. It is a chart that keeps its own collections of
 * dimensions, measures and weights, a chosen series kind, a title and four serializable
 * infographics coordinates. InitSeries turns the chosen kind into the chart's single series and
 * styles it, so SeriesIdent must be set before InitSeries is called for a change to show.
 * RetriveUsedDataSourceNames resolves dimension and measure columns through the report dictionary
 * to list the data sources the component reads. Docking and size limits are fixed off, and the
 * designer grid is built from a fixed list of infographics entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Design;
using System.Windows.Forms;

using Stimulsoft.Report.Chart;

using Stimulsoft.Base;
namespace Stimulsoft.Report.Components
{
    [StiWpfPainter("Stimulsoft.Report.Painters.StiInfographicsChartWpfPainter, Stimulsoft.Report.Wpf, Version=2017.1.7.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiToolbox(true)]
    public class StiInfographicsChart : StiChart, IStiInfographicsSize, Stimulsoft.Report.Data.IXUsedData
    {

        /// <summary>
        /// These collections are created in the constructor with this chart as their owner. The
        /// public Dimensions, Measures and Weights properties expose them and can replace them.
        /// </summary>
        private StiChartDimensionCollection dimensions;
        private StiChartMeasureCollection measures;
        private StiChartWeightCollection weights;

        #region Properties
        /// <summary>
        /// Builds a list of distinct data source names read by the chart, in first-seen order. Each
        /// dimension and then each measure with a non-empty Column is resolved through the report
        /// dictionary, and a null result is skipped. For example, if two dimensions and one measure
        /// all point into the same data source, the list holds that one name once. Report must be
        /// set, because its Dictionary is read for each column.
        /// </summary>
        public List<string> RetriveUsedDataSourceNames()
        {
            var usedDatasNames = new List<string>();

            foreach (StiChartDimension dim in dimensions)
            {
                if (!string.IsNullOrEmpty(dim.Column))
                {
                    StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, dim.Column);
                    // The Contains check keeps each data source name in the list only once, so
                    // later columns from an already listed source add nothing.
                    if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
                }
            }
            foreach (StiChartMeasure m in Measures)
            {
                if (!string.IsNullOrEmpty(m.Column))
                {
                    StiDataSource ds = StiDataColumn.GetDataSourceFromDataColumn(Report.Dictionary, m.Column);
                    if (ds != null && !usedDatasNames.Contains(ds.Name)) usedDatasNames.Add(ds.Name);
                }
            }

            return usedDatasNames;
        }

        [Browsable(false)]
        public override StiComponentId ComponentId
        {
            get
            {
                return StiComponentId.StiInfographicsChart;
            }
        }

        /// <summary>
        /// Builds the designer grid from two fixed groups whatever the level. The title goes under
        /// Main. The editors for dimensions, the dimension/measure switch, measures, weight and
        /// series kind go without a category.
        /// </summary>
        public override StiPropertyCollection GetProperties(IStiPropertyGrid propertyGrid, StiLevel level)
        {
            StiPropertyCollection propertys = new StiPropertyCollection();
            var p = propertyGrid.PropertiesHelper;

            StiPropertyObject[] props = new StiPropertyObject[] {
                p.InfographicsTitle(),
            };
            propertys.Add(StiPropertyCategories.Main, props);

            props = new StiPropertyObject[] {
                p.InfographicsChartDimensions(),
                p.InfographicsSwitchChartDimensionsMeassures(),
                p.InfographicsChartMeasures(),
                p.InfographicsChartWeight(),
                p.InfographicsSeriesIdent()
            };
            propertys.Add(StiPropertyCategories.WithoutCategory, props);

            return propertys;
        }

        /// <summary>
        /// Returns null instead of an event collection, so this component lists no events of its
        /// own.
        /// </summary>
        public override StiEventCollection GetEvents(IStiPropertyGrid propertyGrid)
        {
            return null;
        }
        /// <summary>
        /// Position and size of the element in infographics coordinates. They are serialized,
        /// hidden from both property grids and 0 by default.
        /// </summary>
        [Browsable(false), StiBrowsable(false), DefaultValue(0.0)]
        [StiSerializable]
        public double InfographicsLeft { get; set; }
        [StiSerializable]
        [Browsable(false), DefaultValue(0.0), StiBrowsable(false)]
        public double InfographicsTop { get; set; }
        [StiBrowsable(false), Browsable(false), DefaultValue(0.0), StiSerializable]
        public double InfographicsWidth { get; set; }
        [StiSerializable, Browsable(false), StiBrowsable(false), DefaultValue(0.0)]
        public double InfographicsHeight { get; set; }

        /// <summary>
        /// The setter discards the value, so the chart never docks, and StiNonSerialized keeps the
        /// forced value out of saved reports.
        /// </summary>
        [StiNonSerialized]
        public override StiDockStyle DockStyle
        {
            get
            {
                return StiDockStyle.None;
            }
            set
            {
            }
        }

        /// <summary>
        /// Both size limits read as SizeD.Empty and ignore assignments, so any limit set on this
        /// component is dropped.
        /// </summary>
        [StiNonSerialized]
        public override SizeD MinSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        [StiNonSerialized]
        public override SizeD MaxSize
        {
            get
            {
                return SizeD.Empty;
            }
            set
            {
            }
        }

        /// <summary>
        /// Passes straight through to the base rectangle; the override exists here only to carry
        /// StiNonSerialized.
        /// </summary>
        [StiNonSerialized]
        public override RectangleD ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
            set
            {
                base.ClientRectangle = value;
            }
        }


        /// <summary>
        /// Chooses which series class InitSeries creates. The field and DefaultValue both use
        /// ClusteredColumn, so an unchanged value matches the attribute. Setting this property does
        /// not change the Series collection by itself.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [DefaultValue(StiInfographicsSeries.ClusteredColumn)]
        public StiInfographicsSeries SeriesIdent
        {
            get
            {
                return this.seriesIdent;
            }
            set
            {
                this.seriesIdent = value;
            }
        }
                
        private StiInfographicsSeries seriesIdent = StiInfographicsSeries.ClusteredColumn;

        #region IStiToolbox override
        /// <summary>
        /// Position in the toolbox; the infographics map uses 502.
        /// </summary>
        public override int ToolboxPosition
        {
            get
            {
                return 501;
            }
        }

        public override StiToolboxCategory ToolboxCategory
        {
            get
            {
                return StiToolboxCategory.Components;
            }
        }

        public override string LocalizedCategory
        {
            get
            {
                return StiLocalization.Get("Report", "Components");
            }
        }
        #endregion

        /// <summary>
        /// A newly placed chart starts as a 100 by 100 rectangle at the origin.
        /// </summary>
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle
        {
            get
            {
                return new RectangleD(0, 0, 100, 100);
            }
        }
        #endregion
        #region Methods


        public override StiComponent CreateNew()
        {
            return new StiInfographicsChart();
        }
        #endregion

        /// <summary>
        /// Serialized as a list. The setter replaces the owned collection outright, so the assigned
        /// collection is what RetriveUsedDataSourceNames iterates.
        /// </summary>
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public StiChartDimensionCollection Dimensions
        {
            get { return this.dimensions; }
            set { this.dimensions = value; }
        }

        [StiSerializable(StiSerializationVisibility.List), Browsable(false)]
        public StiChartMeasureCollection Measures
        {
            get { return this.measures; }
            set { this.measures = value; }
        }

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public StiChartWeightCollection Weights
        {
            get { return this.weights; }
            set { this.weights = value; }
        }

        /// <summary>
        /// Title text, empty by default, edited through the InfographicsTitle entry that
        /// GetProperties puts under Main.
        /// </summary>
        [DefaultValue(""), StiSerializable]
        public string InfographicsTitle
        {
            get
            {
                return this.infographicsTitle;
            }
            set
            {
                this.infographicsTitle = value;
            }
        }

        /// <summary>
        /// Инициализация серии.
        /// </summary>
        public void InitSeries()
        {
            StiSeries series = null;

            // Maps each SeriesIdent value to a new series of the matching class; for example, Pie
            // creates a StiPieSeries and Bubble a StiBubbleSeries.
            switch (seriesIdent)
            {
                case StiInfographicsSeries.Line:
                    {
                        series = new StiLineSeries();
                        break;
                    }
                case StiInfographicsSeries.StackedLine:
                    {
                        series = new StiStackedLineSeries();
                        break;
                    }
                case StiInfographicsSeries.ClusteredColumn:
                    {
                        series = new StiClusteredColumnSeries();
                        break;
                    }
                case StiInfographicsSeries.StackedColumn:
                    {
                        series = new StiStackedColumnSeries();
                        break;
                    }
                case StiInfographicsSeries.ClusteredBar:
                    {
                        series = new StiClusteredBarSeries();
                        break;
                    }
                case StiInfographicsSeries.Gantt:
                    {
                        series = new StiGanttSeries();
                        break;
                    }
                case StiInfographicsSeries.RadarLine:
                    {
                        series = new StiRadarLineSeries();
                        break;
                    }
                case StiInfographicsSeries.Pie:
                    {
                        series = new StiPieSeries();
                        break;
                    }
                case StiInfographicsSeries.Scatter:
                    {
                        series = new StiScatterSeries();
                        break;
                    }
                case StiInfographicsSeries.ScatterLine:
                    {
                        series = new StiScatterLineSeries();
                        break;
                    }
                case StiInfographicsSeries.Bubble:
                    {
                        series = new StiBubbleSeries();
                        break;
                    }
            }
            // Clearing first leaves exactly one series in the chart, so calling InitSeries again
            // swaps the series instead of adding another.
            this.Series.Clear();
            this.Series.Add(series);
            // Styles the new series from the chart's Style, using the colour the style picks for
            // this series. This runs after the series has been added to the collection.
            series.Core.ApplyStyle(Style, Style.Core.GetColorBySeries(series));
        }
        private string infographicsTitle = string.Empty;

        public StiInfographicsChart()
            : this(RectangleD.Empty)
        {
        }

        /// <summary>
        /// Creates empty dimension, measure and weight collections owned by this chart, so they are
        /// not null after construction.
        /// </summary>
        public StiInfographicsChart(RectangleD rect)
            : base(rect)
        {
            this.dimensions = new StiChartDimensionCollection(this);
            this.measures = new StiChartMeasureCollection(this);
            this.weights = new StiChartWeightCollection(this);
        }
    }
}
