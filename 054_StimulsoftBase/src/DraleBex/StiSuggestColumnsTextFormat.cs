/*
 * Text formats for suggested columns; StringEnumConverter makes Json.NET write each value as its
 * name rather than its number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Base.DraleBex;

[JsonConverter(typeof(StringEnumConverter))]
public enum StiSuggestColumnsTextFormat
{
    General,
    Number,
    Currency,
    Date,
    Time,
    Percentage
}
