using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The chart element.
    /// </summary>
    public class StiChartElement : StiElement, IStiChartElement
    {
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

        #region Properties
        /// <summary>
        /// The saved views of the chart (the viewer's view states menu) and the key of the one shown.
        /// </summary>
        [Browsable(false)]
        public List<StiUserViewState> UserViewStates { get; set; } = new List<StiUserViewState>();

        [Browsable(false)]
        public string SelectedViewStateKey { get; set; }

        /// <summary>
        /// What the chart does in the viewer when its values are clicked or hovered.
        /// </summary>
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; } = new Stimulsoft.Dashboard.Interactions.StiChartDashboardInteraction();

        /// <summary>
        /// The title shows the name of the selected view instead of the element's title.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [Browsable(false)]
        public bool ShowViewTitle { get; set; }

        /// <summary>
        /// The value meters of the chart: a series for each.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiValueChartMeter> Values { get; set; } = new List<StiValueChartMeter>();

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
        #endregion

        #region Methods
        public List<IStiChartElementCondition> FetchChartConditions()
        {
            return ChartConditions.ToList();
        }

        public List<IStiMeter> FetchAllValues()
        {
            return Values.Cast<IStiMeter>().ToList();
        }

        /// <summary>
        /// The chart holds value meters alone: no arguments, X or Y values, series or sort-by meter.
        /// </summary>
        public List<IStiMeter> FetchAllArguments()
        {
            return new List<IStiMeter>();
        }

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
            return null;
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
