namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to PNG images.
    /// </summary>
    public class StiPngExportSettings : StiImageExportSettings
    {
        public StiPngExportSettings()
            : base(StiImageType.Png)
        {
        }
    }
}
