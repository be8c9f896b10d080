namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The progress element of a dashboard.
    /// </summary>
    public interface IStiProgressElement : IStiElement, IStiDashboardElementStyle, IStiManuallyEnteredData
    {
        /// <summary>
        /// Returns the conditions of the progress (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiProgressElementCondition> FetchProgressConditions();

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
    }
}
