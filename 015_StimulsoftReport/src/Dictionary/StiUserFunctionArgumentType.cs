namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes the type of an argument or of the result of a user function.
    /// </summary>
    public enum StiUserFunctionArgumentType
    {
        Object,
        String,
        Char,
        Bool,
        Byte,
        Sbyte,
        Short,
        Ushort,
        Int,
        Uint,
        Long,
        Ulong,
        Float,
        Double,
        Decimal,
        DateTime,
        DateTimeOffset,
        TimeSpan,
        ByteArray,
        ObjectArray
    }
}
