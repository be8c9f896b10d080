#region Using directives
using System.IO;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to CSV: a line for each band, the values separated
    /// by the separator of the settings and quoted where they hold it, a quote or a line break.
    /// </summary>
    public class StiCsvExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Csv;

        public override string DefaultExtension => "csv";

        public override string GroupCategory => "Data";

        public override int Position => 60;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeCsvFile");

        public override string GetFilter()
        {
            return GetFileFilter("CsvFiles", "*.csv");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportCsv(report, stream, settings as StiDataExportSettings ?? new StiCsvExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as CSV. In the Data mode the
        /// first line holds the titles of the columns unless SkipColumnHeaders is set.
        /// </summary>
        public void ExportCsv(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var table = StiExportDataTable.Create(pages, settings.DataExportMode);
                var separator = string.IsNullOrEmpty(settings.Separator) ? ";" : settings.Separator;

                var writer = new StreamWriter(stream, settings.Encoding ?? Encoding.UTF8, 1024, true);
                if (settings.DataExportMode == StiDataExportMode.Data && !settings.SkipColumnHeaders && table.Titles.Count > 0)
                    WriteLine(writer, table.Titles.ToArray(), separator);

                foreach (var row in table.Rows)
                    WriteLine(writer, row, separator);

                writer.Flush();
            }
            finally
            {
                FinishExport(report);
            }
        }

        private static void WriteLine(StreamWriter writer, string[] values, string separator)
        {
            for (var index = 0; index < values.Length; index++)
            {
                if (index > 0) writer.Write(separator);

                var value = values[index] ?? string.Empty;
                if (value.Contains(separator) || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
                    value = "\"" + value.Replace("\"", "\"\"") + "\"";

                writer.Write(value);
            }
            writer.Write("\r\n");
        }
        #endregion
    }
}
