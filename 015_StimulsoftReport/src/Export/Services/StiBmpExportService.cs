#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to BMP images.
    /// </summary>
    public class StiBmpExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageBmp;

        public override string DefaultExtension => "bmp";

        public override int Position => 71;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeBmpFile");

        public override string GetFilter()
        {
            return GetFileFilter("BmpFiles", "*.bmp");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiBmpExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Bmp;
        }
        #endregion
    }
}
