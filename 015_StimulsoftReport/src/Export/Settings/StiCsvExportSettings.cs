namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to CSV (values separated by Separator).
    /// </summary>
    public class StiCsvExportSettings : StiDataExportSettings
    {
        public StiCsvExportSettings()
            : base(StiDataType.Csv)
        {
        }
    }
}
