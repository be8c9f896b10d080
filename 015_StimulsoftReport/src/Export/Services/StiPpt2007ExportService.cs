namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The export to PowerPoint 2007 and later (pptx) under the name that the older callers give it.
    /// </summary>
    public class StiPpt2007ExportService : StiPowerPointExportService
    {
    }
}
