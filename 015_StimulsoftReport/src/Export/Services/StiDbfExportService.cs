#region Using directives
using System;
using System.IO;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the bands of the rendered pages to a dBASE (DBF) table: a record for each band, a
    /// character field for each column, the text in the code page of the settings.
    /// </summary>
    public class StiDbfExportService : StiExportService
    {
        #region Fields.Static
        /// <summary>
        /// The code pages that the setup forms offer, each name starting with the number of its
        /// code page (the first stands for no code page).
        /// </summary>
        public static string[] copePageNames =
        {
            "Default",
            "437 U.S. MS-DOS",
            "620 Mazovia (Polish) MS-DOS",
            "737 Greek MS-DOS (437G)",
            "850 International MS-DOS",
            "852 Eastern European MS-DOS",
            "861 Icelandic MS-DOS",
            "865 Nordic MS-DOS",
            "866 Russian MS-DOS",
            "895 Kamenicky (Czech) MS-DOS",
            "857 Turkish MS-DOS",
            "1250 Eastern European Windows",
            "1251 Russian Windows",
            "1252 Windows ANSI",
            "1253 Greek Windows",
            "1254 Turkish Windows",
            "10000 Standard Macintosh",
            "10006 Greek Macintosh",
            "10007 Russian Macintosh",
            "10029 Eastern European Macintosh"
        };

        /// <summary>
        /// The code pages and the marks of their language drivers in the header of the file.
        /// </summary>
        private static readonly int[,] codePageMarks =
        {
            { 437, 0x01 }, { 620, 0x69 }, { 737, 0x6A }, { 850, 0x02 }, { 852, 0x64 }, { 861, 0x67 },
            { 865, 0x66 }, { 866, 0x65 }, { 895, 0x68 }, { 857, 0x6B }, { 1250, 0xC8 }, { 1251, 0xC9 },
            { 1252, 0x03 }, { 1253, 0xCB }, { 1254, 0xCA }, { 10000, 0x04 }, { 10006, 0x98 },
            { 10007, 0x96 }, { 10029, 0x97 }
        };
        #endregion

        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Dbf;

        public override string DefaultExtension => "dbf";

        public override string GroupCategory => "Data";

        public override int Position => 61;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeDbfFile");

        public override string GetFilter()
        {
            return GetFileFilter("DbfFiles", "*.dbf");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportDbf(report, stream, settings as StiDataExportSettings ?? new StiDbfExportSettings());
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream as a DBF table.
        /// </summary>
        public void ExportDbf(StiReport report, Stream stream, StiDataExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                InvokeExporting(1, 1, 1, 1);
                var table = StiExportDataTable.Create(pages, settings.DataExportMode);
                var codePage = (int)settings.CodePage;
                var encoding = Encoding.GetEncoding(codePage == 0 ? 1252 : codePage);
                var mark = 0;
                for (var index = 0; index < codePageMarks.GetLength(0); index++)
                {
                    if (codePageMarks[index, 0] == codePage) mark = codePageMarks[index, 1];
                }

                var names = GetFieldNames(table);
                var records = table.Rows.Select(row => row.Select(v => encoding.GetBytes(v ?? string.Empty)).ToArray()).ToList();
                var lengths = names.Select((n, index) => Math.Min(254, Math.Max(1, records.Count == 0 ? 1 : records.Max(r => r[index].Length)))).ToArray();

                var writer = new BinaryWriter(stream);
                var now = DateTime.Now;

                // The header: version (dBASE III), date of the last update, the count of the
                // records, the lengths of the header and of a record, the code page mark.
                writer.Write((byte)0x03);
                writer.Write((byte)(now.Year - 1900));
                writer.Write((byte)now.Month);
                writer.Write((byte)now.Day);
                writer.Write(records.Count);
                writer.Write((short)(32 + 32 * names.Length + 1));
                writer.Write((short)(1 + lengths.Sum()));
                writer.Write(new byte[17]);
                writer.Write((byte)mark);
                writer.Write(new byte[2]);

                // A descriptor of 32 bytes for each field.
                for (var index = 0; index < names.Length; index++)
                {
                    var name = new byte[11];
                    Encoding.ASCII.GetBytes(names[index], 0, names[index].Length, name, 0);
                    writer.Write(name);
                    writer.Write((byte)'C');
                    writer.Write(new byte[4]);
                    writer.Write((byte)lengths[index]);
                    writer.Write((byte)0);
                    writer.Write(new byte[14]);
                }
                writer.Write((byte)0x0D);

                // The records: the mark of a record that is not deleted, the fields padded with spaces.
                foreach (var record in records)
                {
                    writer.Write((byte)' ');
                    for (var index = 0; index < names.Length; index++)
                    {
                        var value = record[index];
                        writer.Write(value, 0, Math.Min(value.Length, lengths[index]));
                        for (var pos = value.Length; pos < lengths[index]; pos++)
                            writer.Write((byte)' ');
                    }
                }
                writer.Write((byte)0x1A);
                writer.Flush();
            }
            finally
            {
                FinishExport(report);
            }
        }

        /// <summary>
        /// Returns the names of the columns as names of DBF fields: up to ten ASCII letters, digits
        /// and underscores in capitals, unique.
        /// </summary>
        private static string[] GetFieldNames(StiExportDataTable table)
        {
            var names = new string[table.Names.Count];
            for (var index = 0; index < names.Length; index++)
            {
                var sb = new StringBuilder();
                foreach (var ch in table.Names[index].ToUpperInvariant())
                {
                    if ((ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9') || ch == '_') sb.Append(ch);
                }
                var name = sb.Length == 0 || !char.IsLetter(sb[0]) ? "F" + sb : sb.ToString();
                if (name.Length > 10) name = name.Substring(0, 10);

                var unique = name;
                for (var number = 1; names.Take(index).Contains(unique); number++)
                {
                    var suffix = number.ToString();
                    unique = name.Substring(0, Math.Min(name.Length, 10 - suffix.Length)) + suffix;
                }
                names[index] = unique;
            }
            return names;
        }
        #endregion
    }
}
