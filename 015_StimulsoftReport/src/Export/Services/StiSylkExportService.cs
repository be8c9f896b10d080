#region Using directives
using System.Globalization;
using System.IO;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to SYLK (the symbolic link format of spreadsheets):
    /// a cell record for each value, numbers as numbers and the other texts as strings.
    /// </summary>
    public class StiSylkExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Sylk;

        public override string DefaultExtension => "slk";

        public override string GroupCategory => "Data";

        public override int Position => 63;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeSylkFile");

        public override string GetFilter()
        {
            return GetFileFilter("SylkFiles", "*.slk");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportSylk(report, stream, settings as StiDataExportSettings ?? new StiSylkExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as SYLK: with ExportDataOnly
        /// the titles of the columns and the data bands, else all bands.
        /// </summary>
        public void ExportSylk(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var rows = StiDifExportService.GetRows(pages, settings.ExportDataOnly);

                var encoding = settings.UseDefaultSystemEncoding ? Encoding.Default : settings.Encoding ?? Encoding.UTF8;
                var writer = new StreamWriter(stream, encoding, 1024, true);
                writer.NewLine = "\r\n";

                writer.WriteLine("ID;PWXL;N;E");
                for (var y = 0; y < rows.Count; y++)
                {
                    for (var x = 0; x < rows[y].Length; x++)
                    {
                        var value = rows[y][x] ?? string.Empty;
                        if (value.Length == 0) continue;

                        string content;
                        if (double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out var number))
                            content = number.ToString(CultureInfo.InvariantCulture);
                        else
                            content = "\"" + value.Replace("\"", "\"\"").Replace(";", ";;").Replace("\r", "").Replace("\n", " ") + "\"";

                        writer.WriteLine($"C;Y{y + 1};X{x + 1};K{content}");
                    }
                }
                writer.WriteLine("E");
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
