#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to GIF images.
    /// </summary>
    public class StiGifExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageGif;

        public override string DefaultExtension => "gif";

        public override int Position => 72;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeGifFile");

        public override string GetFilter()
        {
            return GetFileFilter("GifFiles", "*.gif");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiGifExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Gif;
        }
        #endregion
    }
}
