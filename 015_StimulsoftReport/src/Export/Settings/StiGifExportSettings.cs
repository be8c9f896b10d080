namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to GIF images.
    /// </summary>
    public class StiGifExportSettings : StiImageExportSettings
    {
        public StiGifExportSettings()
            : base(StiImageType.Gif)
        {
        }
    }
}
