#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to PCX images.
    /// </summary>
    public class StiPcxExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImagePcx;

        public override string DefaultExtension => "pcx";

        public override int Position => 74;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypePcxFile");

        public override string GetFilter()
        {
            return GetFileFilter("PcxFiles", "*.pcx");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiPcxExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Pcx;
        }
        #endregion
    }
}
