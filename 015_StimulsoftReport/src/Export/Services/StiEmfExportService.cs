#region Using directives
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to an enhanced metafile (EMF).
    /// </summary>
    public class StiEmfExportService : StiImageExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.ImageEmf;

        public override string DefaultExtension => "emf";

        public override int Position => 77;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeMetafile");

        public override string GetFilter()
        {
            return GetFileFilter("EmfFiles", "*.emf");
        }
        #endregion

        #region StiImageExportService
        protected override StiImageExportSettings CreateSettings()
        {
            return new StiEmfExportSettings();
        }

        protected override StiImageType GetImageType(StiImageExportSettings settings)
        {
            return StiImageType.Emf;
        }
        #endregion
    }
}
