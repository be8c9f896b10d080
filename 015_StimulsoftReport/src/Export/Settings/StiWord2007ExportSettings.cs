namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to Word 2007 and later.
    /// </summary>
    public class StiWord2007ExportSettings : StiWordExportSettings
    {
    }
}
