namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to SVG images.
    /// </summary>
    public class StiSvgExportSettings : StiImageExportSettings
    {
        public StiSvgExportSettings()
            : base(StiImageType.Svg)
        {
        }
    }
}
