namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Represents the method that handles the GetDrillDownReport event.
    /// </summary>
    public delegate void StiGetDrillDownReportEventHandler(object sender, StiGetDrillDownReportEventArgs e);
}
