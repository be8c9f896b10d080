namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to JSON.
    /// </summary>
    public class StiJsonExportSettings : StiDataExportSettings
    {
        public StiJsonExportSettings()
            : base(StiDataType.Json)
        {
        }
    }
}
