#region Using directives
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to JSON: an object whose property, named after the
    /// data source, is the array of the bands, each an object of the values of the columns.
    /// </summary>
    public class StiJsonExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Json;

        public override string DefaultExtension => "json";

        public override string GroupCategory => "Data";

        public override int Position => 65;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeJsonFile");

        public override string GetFilter()
        {
            return GetFileFilter("JsonFiles", "*.json");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportJson(report, stream, settings as StiDataExportSettings ?? new StiJsonExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as JSON.
        /// </summary>
        public void ExportJson(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var table = StiExportDataTable.Create(pages, settings.DataExportMode);

                var streamWriter = new StreamWriter(stream, settings.Encoding ?? Encoding.UTF8, 1024, true);
                var writer = new JsonTextWriter(streamWriter) { Formatting = Formatting.Indented };
                writer.WriteStartObject();
                writer.WritePropertyName(table.TableName);
                writer.WriteStartArray();
                foreach (var row in table.Rows)
                {
                    writer.WriteStartObject();
                    for (var index = 0; index < row.Length; index++)
                    {
                        writer.WritePropertyName(table.Names[index]);
                        writer.WriteValue(row[index]);
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndArray();
                writer.WriteEndObject();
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
