namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The date picker element of a dashboard.
    /// </summary>
    public interface IStiDatePickerElement : IStiControlElement
    {
        void AddValueMeter(Stimulsoft.Base.IStiAppDataCell cell);

        Stimulsoft.Base.Meters.IStiMeter GetValueMeter();

        /// <summary>
        /// How the date picker shows itself (a button, a calendar or a slider).
        /// </summary>
        StiDateViewMode ViewMode { get; set; }
    }
}
