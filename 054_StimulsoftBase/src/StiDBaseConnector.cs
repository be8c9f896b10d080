using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads dBase (.dbf) files into tables: a table a file, a column a field. Character fields are strings, numeric
    /// fields decimals, dates and date-times DateTime, logical fields bool (null where unknown), integer, currency
    /// and double fields their values; memo and other fields give the text they hold. Deleted records are skipped.
    /// </summary>
    public class StiDBaseConnector : StiFileDataConnector
    {
        #region Properties
        public override StiConnectionIdent ConnectionIdent => StiConnectionIdent.DBaseDataSource;

        public override string Name => "dBase";

        public override StiFileType FileType => StiFileType.Dbf;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the content of a dBase file (one table, DBase-Table), or the files that the path names.
        /// </summary>
        public override DataSet GetDataSet(StiFileDataOptions options)
        {
            var dbase = (StiDBaseOptions)options;
            if (dbase.Content == null) return GetDataSet(dbase);

            var dataSet = new DataSet();
            dataSet.Tables.Add(ReadTable(StiFileItemTable.DefaultDBaseTableName, dbase.Content, dbase));
            return dataSet;
        }

        public static StiDBaseConnector Get()
        {
            return new StiDBaseConnector();
        }

        /// <summary>
        /// Returns the tables of the .dbf file, or of each .dbf file of the folder, that the options name.
        /// </summary>
        public DataSet GetDataSet(StiDBaseOptions options)
        {
            var path = options.PathData;
            var dataSet = new DataSet();

            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*.dbf").OrderBy(f => f))
                    dataSet.Tables.Add(ReadTable(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file), options));
            }
            else
            {
                var name = string.IsNullOrEmpty(path) ? StiFileItemTable.DefaultDBaseTableName : Path.GetFileNameWithoutExtension(path);
                dataSet.Tables.Add(ReadTable(name, File.ReadAllBytes(path), options));
            }
            return dataSet;
        }

        /// <summary>
        /// Reads the table of the content of a .dbf file.
        /// </summary>
        public DataTable ReadTable(string tableName, byte[] content, StiDBaseOptions options)
        {
            var table = new DataTable(tableName);
            if (content == null || content.Length < 32) return table;

            var recordCount = BitConverter.ToInt32(content, 4);
            var headerLength = BitConverter.ToInt16(content, 8);
            var recordLength = BitConverter.ToInt16(content, 10);

            var codePage = options?.CodePage > 0 ? options.CodePage : StiDBaseHelper.GetCodePage(content[29]);
            var encoding = codePage > 0 ? Encoding.GetEncoding(codePage) : Encoding.Default;

            var fields = new System.Collections.Generic.List<(char Type, int Offset, int Length, int Decimals)>();
            var offset = 1;
            for (var pos = 32; pos + 32 <= content.Length && content[pos] != 0x0D; pos += 32)
            {
                var nameLength = Array.IndexOf(content, (byte)0, pos, 11) - pos;
                if (nameLength < 0) nameLength = 11;
                var name = Encoding.ASCII.GetString(content, pos, nameLength).Trim();

                var type = (char)content[pos + 11];
                var length = content[pos + 16];
                var decimals = content[pos + 17];

                var columnName = name;
                while (table.Columns.Contains(columnName)) columnName += "_";
                table.Columns.Add(columnName, GetColumnType(type, length, decimals));

                fields.Add((type, offset, length, decimals));
                offset += length;
            }

            var maxRows = options?.MaxDataRows > 0 ? options.MaxDataRows : int.MaxValue;

            table.BeginLoadData();
            for (var index = 0; index < recordCount && table.Rows.Count < maxRows; index++)
            {
                var start = headerLength + index * recordLength;
                if (start + recordLength > content.Length) break;
                if (content[start] == (byte)'*') continue;

                var values = new object[fields.Count];
                for (var field = 0; field < fields.Count; field++)
                    values[field] = ReadValue(content, start + fields[field].Offset, fields[field].Type, fields[field].Length, encoding) ?? DBNull.Value;

                table.Rows.Add(values);
            }
            table.EndLoadData();

            return table;
        }

        private static Type GetColumnType(char type, int length, int decimals)
        {
            switch (char.ToUpperInvariant(type))
            {
                case 'N':
                case 'F':
                    return typeof(decimal);
                case 'D':
                case 'T':
                    return typeof(DateTime);
                case 'L':
                    return typeof(bool);
                case 'I':
                    return typeof(int);
                case 'Y':
                    return typeof(decimal);
                case 'B':
                    return length == 8 ? typeof(double) : typeof(string);
                default:
                    return typeof(string);
            }
        }

        private static object ReadValue(byte[] content, int start, char type, int length, Encoding encoding)
        {
            switch (char.ToUpperInvariant(type))
            {
                case 'N':
                case 'F':
                {
                    var text = Encoding.ASCII.GetString(content, start, length).Trim();
                    decimal value;
                    return decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : null;
                }

                case 'D':
                {
                    var text = Encoding.ASCII.GetString(content, start, length).Trim();
                    DateTime value;
                    return DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : null;
                }

                case 'T':
                {
                    // Julian day number and milliseconds of the day.
                    var day = BitConverter.ToInt32(content, start);
                    var milliseconds = BitConverter.ToInt32(content, start + 4);
                    if (day == 0) return null;
                    return new DateTime(1, 1, 1).AddDays(day - 1721426).AddMilliseconds(milliseconds);
                }

                case 'L':
                {
                    var flag = char.ToUpperInvariant((char)content[start]);
                    if (flag == 'T' || flag == 'Y') return true;
                    if (flag == 'F' || flag == 'N') return false;
                    return null;
                }

                case 'I':
                    return BitConverter.ToInt32(content, start);

                case 'Y':
                    return BitConverter.ToInt64(content, start) / 10000m;

                case 'B':
                    if (length == 8) return BitConverter.ToDouble(content, start);
                    goto default;

                default:
                    return encoding.GetString(content, start, length).TrimEnd(' ', '\0');
            }
        }
        #endregion
    }
}
