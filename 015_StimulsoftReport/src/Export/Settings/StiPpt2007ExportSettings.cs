namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to PowerPoint 2007 and later.
    /// </summary>
    public class StiPpt2007ExportSettings : StiPowerPointExportSettings
    {
    }
}
