#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to a TIFF file of a page each.
    /// </summary>
    public class StiTiffExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageTiff;

        public override string DefaultExtension => "tif";

        public override int Position => 76;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeTiffFile");

        public override string GetFilter()
        {
            return GetFileFilter("TiffFiles", "*.tif;*.tiff");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiTiffExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Tiff;
        }
        #endregion
    }
}
