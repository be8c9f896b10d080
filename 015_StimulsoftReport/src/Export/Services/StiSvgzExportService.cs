#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to SVG compressed with gzip (SVGZ).
    /// </summary>
    public class StiSvgzExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageSvgz;

        public override string DefaultExtension => "svgz";

        public override int Position => 79;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeSvgzFile");

        public override string GetFilter()
        {
            return GetFileFilter("SvgzFiles", "*.svgz");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiSvgzExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Svgz;
        }
        #endregion
    }
}
