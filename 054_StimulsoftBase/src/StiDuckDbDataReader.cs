using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Stimulsoft.Base;

/// <summary>
/// Wraps a DuckDB driver reader; values read as objects pass through StiDuckDbValueConverter, and
/// the field types report DateTime and TimeSpan for the driver's date-only and time-only types.
/// </summary>
internal sealed class StiDuckDbDataReader : DbDataReader
{
    #region Fields
    private readonly DbDataReader reader;
    #endregion

    #region Properties
    public override int Depth => reader.Depth;

    public override int FieldCount => reader.FieldCount;

    public override bool HasRows => reader.HasRows;

    public override bool IsClosed => reader.IsClosed;

    public override int RecordsAffected => reader.RecordsAffected;

    public override object this[int ordinal] => GetValue(ordinal);

    public override object this[string name] => GetValue(GetOrdinal(name));
    #endregion

    #region Methods
    public override bool GetBoolean(int ordinal) => reader.GetBoolean(ordinal);

    public override byte GetByte(int ordinal) => reader.GetByte(ordinal);

    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

    public override char GetChar(int ordinal) => reader.GetChar(ordinal);

    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

    public override string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);

    public override DateTime GetDateTime(int ordinal) => reader.IsDBNull(ordinal) ? reader.GetDateTime(ordinal) : (DateTime)Convert.ChangeType(GetValue(ordinal), typeof(DateTime));

    public override decimal GetDecimal(int ordinal) => reader.GetDecimal(ordinal);

    public override double GetDouble(int ordinal) => reader.GetDouble(ordinal);

    public override IEnumerator GetEnumerator() => new DbEnumerator(this);

    public override Type GetFieldType(int ordinal)
    {
        var type = reader.GetFieldType(ordinal);

        switch (type?.FullName)
        {
            case "DuckDB.NET.Native.DuckDBDateOnly":
                return typeof(DateTime);

            case "DuckDB.NET.Native.DuckDBTimeOnly":
                return typeof(TimeSpan);

            default:
                return type;
        }
    }

    public override float GetFloat(int ordinal) => reader.GetFloat(ordinal);

    public override Guid GetGuid(int ordinal) => reader.GetGuid(ordinal);

    public override short GetInt16(int ordinal) => reader.GetInt16(ordinal);

    public override int GetInt32(int ordinal) => reader.GetInt32(ordinal);

    public override long GetInt64(int ordinal) => reader.GetInt64(ordinal);

    public override string GetName(int ordinal) => reader.GetName(ordinal);

    public override int GetOrdinal(string name) => reader.GetOrdinal(name);

    public override DataTable GetSchemaTable() => reader.GetSchemaTable();

    public override string GetString(int ordinal) => reader.GetString(ordinal);

    public override object GetValue(int ordinal) => StiDuckDbValueConverter.Convert(reader.GetValue(ordinal));

    public override int GetValues(object[] values)
    {
        var count = reader.GetValues(values);
        for (var index = 0; index < count; index++)
        {
            values[index] = StiDuckDbValueConverter.Convert(values[index]);
        }

        return count;
    }

    public override bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);

    public override bool NextResult() => reader.NextResult();

    public override bool Read() => reader.Read();

    public override void Close() => reader.Close();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            reader.Dispose();

        base.Dispose(disposing);
    }
    #endregion

    #region Constructors
    internal StiDuckDbDataReader(DbDataReader reader)
    {
        this.reader = reader;
    }
    #endregion
}
