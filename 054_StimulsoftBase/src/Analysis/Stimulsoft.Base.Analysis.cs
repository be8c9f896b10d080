/*
 * Declares enumerations for joins, date dimension functions, filter conditions and measure
 * aggregations; three of them serialize to JSON by name.
 */
namespace Stimulsoft.Base.Analysis
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Json.NET reads and writes these by member name, such as "Left", not as integers.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDataJoinType
    {
        Inner,

        Left,

        Right,

        Cross,

        Full
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiDimensionFunction
    {
        /// <summary>
        /// Numbering starts at 1, so Year is 2 and MonthName is 4, and zero matches no member.
        /// </summary>
        None = 1,

        Year,

        Month,

        MonthName
    }

    /// <summary>
    /// Without a converter attribute these serialize as integers, so member order fixes the stored
    /// values.
    /// </summary>
    public enum StiFilterIdent
    {
        Object,

        NumberBetween,

        NumberNotBetween,

        NumberEqualTo,

        NumberNotEqualTo,

        NumberGreaterThan,

        NumberGreaterThanOrEqualTo,

        NumberLessThan,

        NumberLessThanOrEqualTo,

        StringEqualTo,

        StringNotEqualTo,

        StringContaining,

        StringNotContaining,

        StringBeginningWith,

        StringEndingWith,

        StringIsNull,

        StringIsNotNull
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum StiMeasureFunction
    {
        Sum = 1,
        Count,
        Avg,
        Max,
        Min,
        DistinctCount,
        Array
    }
}
