#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to PNG images.
    /// </summary>
    public class StiPngExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImagePng;

        public override string DefaultExtension => "png";

        public override int Position => 75;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypePngFile");

        public override string GetFilter()
        {
            return GetFileFilter("PngFiles", "*.png");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiPngExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Png;
        }
        #endregion
    }
}
