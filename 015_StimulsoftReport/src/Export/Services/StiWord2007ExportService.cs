namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The export to Word 2007 and later (docx) under the name that the older callers give it.
    /// </summary>
    public class StiWord2007ExportService : StiWordExportService
    {
    }
}
