namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The indicator element of a dashboard.
    /// </summary>
    public interface IStiIndicatorElement : IStiElement, IStiDashboardElementStyle, IStiManuallyEnteredData, IStiElementInteraction
    {
        /// <summary>
        /// Returns the conditions of the indicator (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiIndicatorElementCondition> FetchIndicatorConditions();

        /// <summary>
        /// The series meter of the element (null when it has none).
        /// </summary>
        Stimulsoft.Base.Meters.IStiMeter GetSeries();

        /// <summary>
        /// The value meter of the element (null when it has none).
        /// </summary>
        Stimulsoft.Base.Meters.IStiMeter GetValue();

        /// <summary>
        /// The target meter of the element (null when it has none).
        /// </summary>
        Stimulsoft.Base.Meters.IStiMeter GetTarget();

        /// <summary>
        /// The format of the element's target.
        /// </summary>
        Stimulsoft.Report.Components.TextFormats.StiFormatService TargetFormat { get; set; }
    }
}
