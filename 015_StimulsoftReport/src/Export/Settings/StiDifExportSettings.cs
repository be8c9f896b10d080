namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to DIF (data interchange format).
    /// </summary>
    public class StiDifExportSettings : StiDataExportSettings
    {
        public StiDifExportSettings()
            : base(StiDataType.Dif)
        {
        }
    }
}
