namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The kind of value that a control of the parameters panel asks the user for (a variable with
    /// Request from User): a single value or a range, of one type.
    /// </summary>
    public enum StiRequestFromUserType
    {
        ValueDateTime,
        ValueNullableDateTime,
        ValueDecimal,
        ValueNullableDecimal,
        ValueDouble,
        ValueNullableDouble,
        ValueFloat,
        ValueNullableFloat,
        ValueGuid,
        ValueNullableGuid,
        ValueTimeSpan,
        ValueNullableTimeSpan,
        RangeChar,
        RangeDateTime,
        RangeDecimal,
        RangeDouble,
        RangeFloat,
        Guid,
        GuidNullable,
        TimeSpanValue,
        NullableTimeSpanValue
    }
}
