namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The gauge element of a dashboard.
    /// </summary>
    public interface IStiGaugeElement : IStiElement, IStiDashboardElementStyle
    {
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
        /// The format of the element's value.
        /// </summary>
        Stimulsoft.Report.Components.TextFormats.StiFormatService ValueFormat { get; set; }

        /// <summary>
        /// The animations of the last drawn gauge, from which the next drawing animates.
        /// </summary>
        System.Collections.Generic.List<Stimulsoft.Base.Context.Animation.StiAnimation> PreviousAnimations { get; set; }
    }
}
