/*
 * Runs database queries for the SQL-based adapters and turns their answers into string tables.
 * Each provider subclass overrides CreateConnection, and both Test and Execute open whatever
 * connection it returns. Test only opens and closes it. Execute runs Connection.QueryString and
 * collects column names, a coarse type per column ("number", "array" or "string") and every row as
 * strings, with byte arrays encoded as Base64. Any exception becomes a failed result whose notice
 * is the full exception text, instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

namespace Stimulsoft.Report.NetCore.DataAdapters
{
    public class StiSQLDataAdapter : StiDataAdapter
    {
        /// <summary>
        /// Factory hook for the provider connection; Test and Execute call Open on whatever it
        /// returns, inside their try blocks.
        /// </summary>
        protected virtual DbConnection CreateConnection()
        {
            return null;
        }

        public override StiDataResult Test()
        {
            // On success the result is returned just as CreateResult made it; only the catch
            // changes Success and Notice.
            var result = CreateResult();

            try
            {
                var connection = CreateConnection();
                connection.Open();
                connection.Close();
            }
            catch (Exception exception)
            {
                result.Success = false;
                // The whole exception text, stack trace included, is sent back as the notice.
                result.Notice = exception.ToString();

                return result;
            }

            return result;
        }

        public override StiDataResult Execute()
        {
            var result = CreateResult();

            var types = new List<string>();
            var names = new List<string>();
            var rows = new List<string[]>();
            DbConnection connection = null;
            DbCommand cmd = null;
            DbDataReader reader = null;
            
            try
            {
                connection = CreateConnection();
                connection.Open();

                cmd = connection.CreateCommand();
                cmd.CommandText = Connection.QueryString;

                reader = cmd.ExecuteReader();

                // Names and types are read from the reader's schema before any row, so a query
                // that returns no rows still reports its columns.
                for (var columnIndex = 0; columnIndex < reader.FieldCount; columnIndex++)
                {
                    var columnName = reader.GetName(columnIndex);
                    var columnType = GetType(reader.GetFieldType(columnIndex));

                    names.Add(columnName);
                    types.Add(columnType);
                }

                while (reader.Read())
                {
                    var row = new string[reader.FieldCount];

                    for (var columnIndex = 0; columnIndex < reader.FieldCount; columnIndex++)
                    {
                        var columnName = reader.GetName(columnIndex);
                        var columnType = GetType(reader.GetFieldType(columnIndex));

                        // Columns are matched by name. With two columns both named "id", IndexOf
                        // returns 0 for both, so the second one's type overwrites the first slot.
                        var nameIndex = names.IndexOf(columnName);
                        // Once a column is "array" it keeps that type, even if a later row reports
                        // another one.
                        if (types[nameIndex] != "array")
                            types[nameIndex] = columnType;

                        object value = null;

                        if (!reader.IsDBNull(columnIndex))
                        {
                            // Binary columns are streamed out through GetBytes and become Base64
                            // text; everything else is taken with GetValue.
                            if (columnType == "array")
                                value = GetBytes(columnIndex, reader);
                            else
                                value = reader.GetValue(columnIndex);
                        }

                        // Database NULLs become empty strings, so every cell in a row is a
                        // non-null string.
                        if (value == null)
                            value = "";

                        // ToString uses the current culture, so the text of numbers and dates
                        // depends on the server's culture settings.
                        row[columnIndex] = value.ToString();
                    }

                    rows.Add(row);
                }

                // When an exception skips this Close, the finally block still disposes the
                // connection.
                connection.Close();
            }
            catch (Exception exception)
            {
                result.Success = false;
                result.Notice = exception.ToString();

                return result;
            }
            finally
            {
                // Disposal runs in reverse order of creation. The null checks cover a failure
                // before a later object was created.
                reader?.Dispose();
                cmd?.Dispose();
                connection?.Dispose();
            }

            // These arrays are filled only on success; a failed query returns from the catch with
            // none of them set.
            result.Types = types.ToArray();
            result.Columns = names.ToArray();
            result.Rows = rows.ToArray();

            return result;
        }

        /// <summary>
        /// Maps a CLR column type to the payload's type name. TypeCode values from SByte to Decimal
        /// are the eleven integer and floating-point codes, so Int32 or Double give "number". Only
        /// byte[] gives "array". Everything else, including Boolean, DateTime, Char and String,
        /// gives "string".
        /// </summary>
        private string GetType(Type columnType)
        {
            var typeCode = global::System.Type.GetTypeCode(columnType);

            if (typeCode >= TypeCode.SByte && typeCode <= TypeCode.Decimal)
                return "number";

            else if (typeCode == TypeCode.Object && columnType == typeof(byte[]))
                return "array";

            return "string";
        }

        private string GetBytes(int index, DbDataReader reader)
        {
            // Calling GetBytes with a null buffer returns the field's total length instead of
            // copying data.
            var length = reader.GetBytes(index, 0, null, 0, 0);
            var stream = new MemoryStream();
            var buffer = new byte[8040];
            long dataIndex = 0;
            long bytesRead;

            // Copies the field in 8040-byte chunks. For a 20000-byte value the reads return 8040,
            // 8040 and 3920; dataIndex then equals length and the loop stops without another read.
            while ((bytesRead = reader.GetBytes(index, dataIndex, buffer, 0, buffer.Length)) > 0)
            {
                dataIndex += bytesRead;
                stream.Write(buffer, 0, (int)bytesRead);

                if (length == dataIndex)
                    break;
            }

            return Convert.ToBase64String(stream.ToArray());
        }

        public StiSQLDataAdapter(StiConnectionParams connection)
            : base(connection)
        {

        }
    }
}
