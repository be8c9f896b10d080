#region Using directives
using System.IO;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The data export of the menus: writes the bands of the rendered pages in the format that the
    /// DataType of the settings names (CSV, DBF, DIF, SYLK, XML or JSON) through the service of
    /// that format.
    /// </summary>
    public class StiDataExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Data;

        public override string DefaultExtension => "csv";

        public override string GroupCategory => "Data";

        public override int Position => 59;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeDataFile");

        public override string GetFilter()
        {
            return GetFileFilter("CsvFiles", "*.csv");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportData(report, stream, settings as StiDataExportSettings ?? new StiDataExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream in the format of the
        /// settings.
        /// </summary>
        public void ExportData(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            StiExportService service;
            switch (settings.DataType)
            {
                case StiDataType.Dbf: service = new StiDbfExportService(); break;
                case StiDataType.Dif: service = new StiDifExportService(); break;
                case StiDataType.Sylk: service = new StiSylkExportService(); break;
                case StiDataType.Xml: service = new StiXmlExportService(); break;
                case StiDataType.Json: service = new StiJsonExportService(); break;
                default: service = new StiCsvExportService(); break;
            }

            service.Exporting += (sender, e) =>
            {
                InvokeExporting(e.Value, e.Maximum, e.CurrentPass, e.MaximumPass);
                service.IsStopped = IsStopped;
            };
            service.ExportTo(report, stream, settings);
        }
        #endregion
    }
}
