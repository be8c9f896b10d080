#region Using directives
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to DIF (the data interchange format of spreadsheets):
    /// a tuple for each band, numbers as numeric values and the other texts as strings.
    /// </summary>
    public class StiDifExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Dif;

        public override string DefaultExtension => "dif";

        public override string GroupCategory => "Data";

        public override int Position => 62;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeDifFile");

        public override string GetFilter()
        {
            return GetFileFilter("DifFiles", "*.dif");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportDif(report, stream, settings as StiDataExportSettings ?? new StiDifExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as DIF: with ExportDataOnly
        /// the titles of the columns and the data bands, else all bands.
        /// </summary>
        public void ExportDif(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var rows = GetRows(pages, settings.ExportDataOnly);
                var columns = rows.Count > 0 ? rows[0].Length : 0;

                var encoding = settings.UseDefaultSystemEncoding ? Encoding.Default : settings.Encoding ?? Encoding.UTF8;
                var writer = new StreamWriter(stream, encoding, 1024, true);
                writer.NewLine = "\r\n";

                WriteItem(writer, "TABLE", 0, 1, "\"\"");
                WriteItem(writer, "VECTORS", 0, columns, "\"\"");
                WriteItem(writer, "TUPLES", 0, rows.Count, "\"\"");
                WriteItem(writer, "DATA", 0, 0, "\"\"");

                foreach (var row in rows)
                {
                    writer.WriteLine("-1,0");
                    writer.WriteLine("BOT");
                    foreach (var value in row)
                    {
                        if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var number))
                        {
                            writer.WriteLine("0," + number.ToString(CultureInfo.InvariantCulture));
                            writer.WriteLine("V");
                        }
                        else
                        {
                            writer.WriteLine("1,0");
                            writer.WriteLine("\"" + (value ?? string.Empty).Replace("\"", "\"\"").Replace("\r", "").Replace("\n", " ") + "\"");
                        }
                    }
                }
                writer.WriteLine("-1,0");
                writer.WriteLine("EOD");
                writer.Flush();
            }
            finally
            {
                FinishExport(report);
            }
        }

        private static void WriteItem(StreamWriter writer, string topic, int vector, int value, string text)
        {
            writer.WriteLine(topic);
            writer.WriteLine(vector + "," + value);
            writer.WriteLine(text);
        }

        /// <summary>
        /// Returns the rows of DIF and SYLK: with dataOnly the titles of the columns and the data
        /// bands, else all bands.
        /// </summary>
        internal static List<string[]> GetRows(List<Components.StiPage> pages, bool dataOnly)
        {
            var table = StiExportDataTable.Create(pages, dataOnly ? StiDataExportMode.Data : StiDataExportMode.AllBands);
            var rows = new List<string[]>();
            if (dataOnly && table.Titles.Count > 0) rows.Add(table.Titles.ToArray());
            rows.AddRange(table.Rows);
            return rows;
        }
        #endregion
    }
}
