#region Using directives
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to XML as a data set writes a table: an element for
    /// each band, named after the data source, holding an element for each column.
    /// </summary>
    public class StiXmlExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Xml;

        public override string DefaultExtension => "xml";

        public override string GroupCategory => "Data";

        public override int Position => 64;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeXmlFile");

        public override string GetFilter()
        {
            return GetFileFilter("XmlFiles", "*.xml");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportXml(report, stream, settings as StiDataExportSettings ?? new StiXmlExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports all pages to the stream as XML with the default settings.
        /// </summary>
        public void ExportXml(StiReport report, Stream stream)
        {
            ExportXml(report, stream, new StiXmlExportSettings());
        }

        /// <summary>
        /// Exports the pages of the range of the settings to the stream as XML.
        /// </summary>
        public void ExportXml(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var table = StiExportDataTable.Create(pages, settings.DataExportMode);

                var dataTable = new DataTable(table.TableName);
                foreach (var name in table.Names)
                    dataTable.Columns.Add(name, typeof(string));
                foreach (var row in table.Rows)
                    dataTable.Rows.Add(row);

                var writer = new XmlTextWriter(stream, settings.Encoding ?? Encoding.UTF8) { Formatting = Formatting.Indented };
                writer.WriteStartDocument();
                dataTable.WriteXml(writer);
                writer.Flush();
            }
            finally
            {
                FinishExport(report);
            }
        }
        #endregion
    }
}
