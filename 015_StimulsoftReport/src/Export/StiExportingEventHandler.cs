namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Handles the progress of an export.
    /// </summary>
    public delegate void StiExportingEventHandler(object sender, StiExportingEventArgs e);
}
