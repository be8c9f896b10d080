namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to SVGZ images.
    /// </summary>
    public class StiSvgzExportSettings : StiImageExportSettings
    {
        public StiSvgzExportSettings()
            : base(StiImageType.Svgz)
        {
        }
    }
}
