namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to DBF (dBASE table).
    /// </summary>
    public class StiDbfExportSettings : StiDataExportSettings
    {
        public StiDbfExportSettings()
            : base(StiDataType.Dbf)
        {
        }
    }
}
