#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to SVG images.
    /// </summary>
    public class StiSvgExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageSvg;

        public override string DefaultExtension => "svg";

        public override int Position => 78;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeSvgFile");

        public override string GetFilter()
        {
            return GetFileFilter("SvgFiles", "*.svg");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiSvgExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Svg;
        }
        #endregion
    }
}
