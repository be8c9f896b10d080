namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to TIFF images.
    /// </summary>
    public class StiTiffExportSettings : StiImageExportSettings
    {
        public StiTiffExportSettings()
            : base(StiImageType.Tiff)
        {
        }
    }
}
