#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to JPEG images.
    /// </summary>
    public class StiJpegExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageJpeg;

        public override string DefaultExtension => "jpg";

        public override int Position => 73;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeJpegFile");

        public override string GetFilter()
        {
            return GetFileFilter("JpegFiles", "*.jpg;*.jpeg");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiJpegExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Jpeg;
        }
        #endregion
    }
}
