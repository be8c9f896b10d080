namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to JPEG images.
    /// </summary>
    public class StiJpegExportSettings : StiImageExportSettings
    {
        public StiJpegExportSettings()
            : base(StiImageType.Jpeg)
        {
        }
    }
}
