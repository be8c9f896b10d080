namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The chart element of a dashboard.
    /// </summary>
    public interface IStiChartElement : IStiElement, IStiDashboardElementStyle, IStiElementInteraction, Stimulsoft.Data.Engine.IStiUserFilters
    {
        /// <summary>
        /// Returns the conditions of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiChartElementCondition> FetchChartConditions();

        /// <summary>
        /// The value meters of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter> FetchAllValues();

        /// <summary>
        /// The argument meters of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter> FetchAllArguments();

        /// <summary>
        /// The X value meters of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter> FetchAllXValues();

        /// <summary>
        /// The Y value meters of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Meters.IStiMeter> FetchAllYValues();

        /// <summary>
        /// The series meter of the chart (null when it has none).
        /// </summary>
        Stimulsoft.Base.Meters.IStiMeter GetSeries();

        /// <summary>
        /// The meter the chart's series are sorted by (null when it has none).
        /// </summary>
        Stimulsoft.Base.Meters.IStiMeter GetSortBy();

        /// <summary>
        /// A new series of the engine's chart of the kind the chart element shows (that of its first value).
        /// </summary>
        Stimulsoft.Report.Chart.StiSeries GetChartSeries();

        /// <summary>
        /// The format of the chart's arguments.
        /// </summary>
        Stimulsoft.Report.Components.TextFormats.StiFormatService ArgumentFormat { get; set; }

        /// <summary>
        /// The format of the chart's values.
        /// </summary>
        Stimulsoft.Report.Components.TextFormats.StiFormatService ValueFormat { get; set; }

        /// <summary>
        /// The animations of the chart's last drawing in the viewer, from which the next drawing animates.
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation> PreviousAnimations { get; set; }
    }
}
