namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to BMP images.
    /// </summary>
    public class StiBmpExportSettings : StiImageExportSettings
    {
        public StiBmpExportSettings()
            : base(StiImageType.Bmp)
        {
        }
    }
}
