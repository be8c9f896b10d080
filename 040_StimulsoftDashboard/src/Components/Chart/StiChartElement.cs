using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Components.Design;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The chart element.
    /// </summary>
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiChartElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiChartElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiChartElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiChartElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiChartElement : StiElement, IStiChartElement, IStiTitleElement, IStiUserViewStates, Stimulsoft.Data.Engine.IStiDrillDownElement
    {
        #region IStiDrillDownElement
        /// <summary>
        /// The argument the chart shows: the user drills down from one argument to the next (the level), each level
        /// filtered by the point picked above it.
        /// </summary>
        [Browsable(false)]
        public int DrillDownCurrentLevel { get; set; }

        [Browsable(false)]
        public int DrillDownLevelCount => Arguments.Count;

        [Browsable(false)]
        public List<Stimulsoft.Data.Engine.StiDataFilterRule> DrillDownFilters { get; set; }

        [Browsable(false)]
        public List<List<Stimulsoft.Data.Engine.StiDataFilterRule>> DrillDownFiltersList { get; set; } = new List<List<Stimulsoft.Data.Engine.StiDataFilterRule>>();
        #endregion

        /// <summary>
        /// The first arguments the chart shows (by their values), the rest left out or gathered in "Others".
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Data.Engine.StiDataTopN TopN { get; set; } = new Stimulsoft.Data.Engine.StiDataTopN();

        /// <summary>
        /// The animations of the chart's last drawing in the viewer, from which the next drawing animates.
        /// </summary>
        [Browsable(false)]
        public List<Stimulsoft.Base.Context.Animation.StiAnimation> PreviousAnimations { get; set; } = new List<Stimulsoft.Base.Context.Animation.StiAnimation>();

        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        /// <summary>
        /// The style of the element: a built-in one, its dashboard's (Auto) or the report style that CustomStyleName
        /// names (Custom). A built-in style drops the custom name.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [Browsable(false)]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                if (value != StiElementStyleIdent.Custom)
                    this.CustomStyleName = string.Empty;
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = string.Empty;
        #endregion

        #region Methods.Json
        /// <summary>
        /// The meters and the user's filters and sorts as a view state keeps them (StiChartUserViewStatesHelper), with the
        /// title, style, formats, views and interaction of the chart.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.Merge(StiChartUserViewStatesHelper.SaveToJsonObject(this));

            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
            jObject.AddPropertyBool(nameof(ShowViewTitle), ShowViewTitle);
            jObject.AddPropertyStringNullOrEmpty(nameof(SelectedViewStateKey), SelectedViewStateKey);

            if (Title != null)
                jObject.AddPropertyJObject(nameof(Title), Title.SaveToJsonObject(mode));
            if (DashboardInteraction != null)
                jObject.AddPropertyJObject(nameof(DashboardInteraction), DashboardInteraction.SaveToJsonObject(mode));
            if (ArgumentFormat != null && !(ArgumentFormat is StiGeneralFormatService))
                jObject.AddPropertyJObject(nameof(ArgumentFormat), ArgumentFormat.SaveToJsonObject(mode));
            if (ValueFormat != null && !(ValueFormat is StiGeneralFormatService))
                jObject.AddPropertyJObject(nameof(ValueFormat), ValueFormat.SaveToJsonObject(mode));

            jObject.AddPropertyJObject(nameof(ConstantLines), StiJsonReportObjectHelper.Serialize.JObjectCollection(ConstantLines, mode, false));
            jObject.AddPropertyJObject(nameof(TrendLines), StiJsonReportObjectHelper.Serialize.JObjectCollection(TrendLines, mode, false));
            jObject.AddPropertyJObject(nameof(Strips), StiJsonReportObjectHelper.Serialize.JObjectCollection(Strips, mode, false));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            StiChartUserViewStatesHelper.LoadFromJsonObject(this, jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Style):
                        Style = property.DeserializeEnum<StiElementStyleIdent>();
                        break;

                    case nameof(CustomStyleName):
                        CustomStyleName = property.DeserializeString();
                        break;

                    case nameof(ShowViewTitle):
                        ShowViewTitle = property.DeserializeBool();
                        break;

                    case nameof(SelectedViewStateKey):
                        SelectedViewStateKey = property.DeserializeString();
                        break;

                    case nameof(Title):
                        Title = StiTitle.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(DashboardInteraction):
                        DashboardInteraction = Stimulsoft.Dashboard.Interactions.Design.StiDashboardInteractionLoader.LoadInteractionFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(ArgumentFormat):
                        ArgumentFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(ValueFormat):
                        ValueFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case nameof(ConstantLines):
                        ConstantLines = ((JObject)property.Value).Properties().Select(p => StiChartConstantLines.LoadFromJson((JObject)p.Value)).ToList();
                        break;

                    case nameof(TrendLines):
                        TrendLines = ((JObject)property.Value).Properties().Select(p => StiChartTrendLine.LoadFromJson((JObject)p.Value)).ToList();
                        break;

                    case nameof(Strips):
                        Strips = ((JObject)property.Value).Properties().Select(p => StiChartStrips.LoadFromJson((JObject)p.Value)).ToList();
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// The clone holds copies of the meters and the interaction (the painters trim the values of a clone).
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            var clone = (StiChartElement)base.Clone(cloneProperties);

            clone.Values = Values.Select(v => v.Clone() as StiValueChartMeter).ToList();
            clone.Arguments = Arguments.Select(a => a.Clone() as StiArgumentChartMeter).ToList();
            clone.Series = Series?.Clone() as StiSeriesChartMeter;
            clone.EndValues = EndValues.Select(v => v.Clone() as StiEndValueChartMeter).ToList();
            clone.CloseValues = CloseValues.Select(v => v.Clone() as StiCloseValueChartMeter).ToList();
            clone.LowValues = LowValues.Select(v => v.Clone() as StiLowValueChartMeter).ToList();
            clone.HighValues = HighValues.Select(v => v.Clone() as StiHighValueChartMeter).ToList();
            clone.Weights = Weights.Select(v => v.Clone() as StiWeightChartMeter).ToList();
            clone.XValues = XValues.Select(v => v.Clone() as StiXChartMeter).ToList();
            clone.YValues = YValues.Select(v => v.Clone() as StiYChartMeter).ToList();
            clone.SortBy = SortBy?.Clone() as StiSortByChartMeter;
            clone.IndicatorValue = IndicatorValue?.Clone() as StiIndicatorValueChartMeter;
            clone.Title = (Title as ICloneable)?.Clone() as IStiTitle;
            clone.DashboardInteraction = (DashboardInteraction as ICloneable)?.Clone() as IStiDashboardInteraction;
            clone.ConstantLines = ConstantLines.Select(l => l.Clone() as StiChartConstantLines).ToList();
            clone.TrendLines = TrendLines.Select(l => l.Clone() as StiChartTrendLine).ToList();
            clone.Strips = Strips.Select(l => l.Clone() as StiChartStrips).ToList();

            return clone;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The argument meters of the chart: the argument of the values at the same place (the only one serves all).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiArgumentChartMeter> Arguments { get; set; } = new List<StiArgumentChartMeter>();

        /// <summary>
        /// The meter whose values split the data into series (null where the chart has one series for each value).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiSeriesChartMeter Series { get; set; }

        [Browsable(false)]
        [TypeConverter(typeof(Stimulsoft.Dashboard.Interactions.Design.StiDashboardInteractionConverter))]
        [StiSerializable(StiSerializationVisibility.Class)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; } = new StiChartDashboardInteraction();

        /// <summary>
        /// The end values (ranges), the close, low and high values (financial charts, their open values in Values), the
        /// weights (bubbles) and the X and Y values (heatmaps) of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiEndValueChartMeter> EndValues { get; set; } = new List<StiEndValueChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiCloseValueChartMeter> CloseValues { get; set; } = new List<StiCloseValueChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiLowValueChartMeter> LowValues { get; set; } = new List<StiLowValueChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiHighValueChartMeter> HighValues { get; set; } = new List<StiHighValueChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiWeightChartMeter> Weights { get; set; } = new List<StiWeightChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiXChartMeter> XValues { get; set; } = new List<StiXChartMeter>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiYChartMeter> YValues { get; set; } = new List<StiYChartMeter>();

        /// <summary>
        /// The meter the series are sorted by, and the value that the chart's area indicator shows.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiSortByChartMeter SortBy { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiIndicatorValueChartMeter IndicatorValue { get; set; }

        /// <summary>
        /// The icon of the chart's pictorial series (none where not set).
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiFontIcons? Icon { get; set; }

        [StiSerializable]
        [DefaultValue(StiColumnShape3D.Box)]
        [Browsable(false)]
        public StiColumnShape3D ColumnShape { get; set; } = StiColumnShape3D.Box;

        [StiSerializable]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool RoundValues { get; set; } = true;

        /// <summary>
        /// The filters that the user set on the chart in the viewer.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<Stimulsoft.Data.Engine.StiDataFilterRule> UserFilters { get; set; } = new List<Stimulsoft.Data.Engine.StiDataFilterRule>();

        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();

        /// <summary>
        /// The views of the chart that the user saved (the series type and meters of each) and the one shown.
        /// </summary>
        [Browsable(false)]
        public List<StiUserViewState> UserViewStates { get; set; } = new List<StiUserViewState>();

        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public string SelectedViewStateKey { get; set; }

        /// <summary>
        /// Whether the title shows the name of the selected view instead of the chart's title.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool ShowViewTitle { get; set; }

        /// <summary>
        /// The value meters of the chart: a series for each.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiValueChartMeter> Values { get; set; } = new List<StiValueChartMeter>();

        /// <summary>
        /// The constant lines of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(Design.StiChartConstantLinesConverter))]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiChartConstantLinesEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public List<StiChartConstantLines> ConstantLines { get; set; } = new List<StiChartConstantLines>();

        /// <summary>
        /// The trend lines of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(Design.StiChartTrendLinesConverter))]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiChartTrendLinesEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public List<StiChartTrendLine> TrendLines { get; set; } = new List<StiChartTrendLine>();

        /// <summary>
        /// The strips of the chart.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(Design.StiChartStripsConverter))]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiChartStripsEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public List<StiChartStrips> Strips { get; set; } = new List<StiChartStrips>();

        /// <summary>
        /// The conditions of the chart (the shell keeps them while the report is open, not in its file).
        /// </summary>
        [Browsable(false)]
        public List<IStiChartElementCondition> ChartConditions { get; set; } = new List<IStiChartElementCondition>();

        /// <summary>
        /// The format of the chart's arguments.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiArgumentFormatEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFormatService ArgumentFormat { get; set; } = new StiGeneralFormatService();

        /// <summary>
        /// The format of the chart's values.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiValueFormatEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFormatService ValueFormat { get; set; } = new StiGeneralFormatService();

        /// <summary>
        /// The value meter whose settings (series type first) the manually entered data of the chart takes.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiValueChartMeter ManuallyEnteredChartMeter { get; set; } = new StiValueChartMeter();

        /// <summary>
        /// The sorts that the user set on the chart in the viewer.
        /// </summary>
        [Browsable(false)]
        public List<Stimulsoft.Data.Engine.StiDataSortRule> UserSorts { get; set; } = new List<Stimulsoft.Data.Engine.StiDataSortRule>();

        /// <summary>
        /// The series type of the chart: its first value's, else its manually entered meter's.
        /// </summary>
        private StiChartSeriesType SeriesType => Values.Count > 0 ? Values[0].SeriesType : ManuallyEnteredChartMeter.SeriesType;

        [Browsable(false)]
        public bool IsBubbleChart => SeriesType == StiChartSeriesType.Bubble;

        [Browsable(false)]
        public bool IsScatterChart => StiChartTypes.IsScatter(SeriesType);

        [Browsable(false)]
        public bool IsRange => StiChartTypes.IsRange(SeriesType);

        [Browsable(false)]
        public bool IsFinancial => StiChartTypes.IsFinancial(SeriesType);

        [Browsable(false)]
        public bool IsHeatmapChart => StiChartTypes.IsHeatmap(SeriesType);

        [Browsable(false)]
        public bool IsStackedChart => StiChartTypes.IsStacked(SeriesType);

        [Browsable(false)]
        public bool IsAxisAreaChart => StiChartTypes.IsAxisArea(SeriesType);

        [Browsable(false)]
        public bool IsAxisAreaChart3D => StiChartTypes.IsAxisAreaChart3D(SeriesType);

        [Browsable(false)]
        public bool IsLineChart3D => StiChartTypes.IsLine3D(SeriesType);

        [Browsable(false)]
        public bool IsPieChart => StiChartTypes.IsPie(SeriesType);

        [Browsable(false)]
        public bool IsPie3dChart => StiChartTypes.IsPie3d(SeriesType);

        [Browsable(false)]
        public bool IsDoughnutChart => StiChartTypes.IsDoughnut(SeriesType);

        [Browsable(false)]
        public bool IsSunburstChart => StiChartTypes.IsSunburst(SeriesType);

        [Browsable(false)]
        public bool IsFunnelChart => StiChartTypes.IsFunnel(SeriesType);

        [Browsable(false)]
        public bool IsPictorialStackedChart => StiChartTypes.IsPictorialStacked(SeriesType);

        [Browsable(false)]
        public bool IsTreemapChart => StiChartTypes.IsTreemap(SeriesType);

        [Browsable(false)]
        public bool IsRadarChart => StiChartTypes.IsRadar(SeriesType);

        [Browsable(false)]
        public bool IsWaterfallChart => StiChartTypes.IsWaterfall(SeriesType);
        #endregion

        #region Methods
        public override List<IStiMeter> FetchAllMeters()
        {
            return GetMeters();
        }

        /// <summary>
        /// The meters that make the chart's data: its arguments, its series meter and its values of each kind.
        /// </summary>
        public override List<IStiMeter> GetMeters()
        {
            var meters = new List<IStiMeter>();
            meters.AddRange(Arguments);

            if (Series != null)
                meters.Add(Series);

            meters.AddRange(Values);
            meters.AddRange(EndValues);
            meters.AddRange(CloseValues);
            meters.AddRange(LowValues);
            meters.AddRange(HighValues);
            meters.AddRange(Weights);
            meters.AddRange(XValues);
            meters.AddRange(YValues);
            return meters;
        }

        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(GetMeters());
        }

        public void SwitchSelectedViewState(string newKey)
        {
            StiChartUserViewStatesHelper.SwitchSelectedViewState(this, newKey);
        }

        public Newtonsoft.Json.Linq.JObject SaveToJsonForViewState()
        {
            return StiChartUserViewStatesHelper.SaveToJsonObject(this);
        }

        public void LoadFromJsonForViewState(Newtonsoft.Json.Linq.JObject jObject)
        {
            StiChartUserViewStatesHelper.LoadFromJsonObject(this, jObject);
        }

        public List<IStiChartElementCondition> FetchChartConditions()
        {
            return ChartConditions.ToList();
        }

        public List<IStiMeter> FetchAllValues()
        {
            return Values.Cast<IStiMeter>().ToList();
        }

        /// <summary>
        /// The chart holds value, argument and series meters: no X or Y values or sort-by meter.
        /// </summary>
        public List<IStiMeter> FetchAllArguments()
        {
            return Arguments.Cast<IStiMeter>().ToList();
        }

        /// <summary>
        /// The chart holds no X or Y value or sort-by meter.
        /// </summary>

        public List<IStiMeter> FetchAllXValues()
        {
            return new List<IStiMeter>();
        }

        public List<IStiMeter> FetchAllYValues()
        {
            return new List<IStiMeter>();
        }

        public IStiMeter GetSeries()
        {
            return Series;
        }

        public IStiMeter GetSortBy()
        {
            return null;
        }

        /// <summary>
        /// A new series of the engine's class for the series type of the first value (Sti{type}Series); a clustered
        /// column series where the chart has no value or the engine has no class of that type.
        /// </summary>
        public StiSeries GetChartSeries()
        {
            return StiChartSeriesCreator.New(Values.Count > 0 ? Values[0].SeriesType : StiChartSeriesType.ClusteredColumn);
        }
        #endregion
    }
}
