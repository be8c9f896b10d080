namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to SYLK (symbolic link spreadsheet).
    /// </summary>
    public class StiSylkExportSettings : StiDataExportSettings
    {
        public StiSylkExportSettings()
            : base(StiDataType.Sylk)
        {
        }
    }
}
