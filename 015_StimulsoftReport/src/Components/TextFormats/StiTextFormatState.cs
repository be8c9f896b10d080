using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// The settings of a number format that the format sets itself instead of taking them from the
    /// culture (StiNumberFormatService.State).
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [Flags]
    public enum StiTextFormatState
    {
        None = 0,

        DecimalDigits = 1,

        DecimalSeparator = 2,

        GroupSeparator = 4,

        GroupSize = 8,

        PositivePattern = 16,

        NegativePattern = 32,

        CurrencySymbol = 64,

        PercentageSymbol = 128,

        /// <summary>
        /// Negative values are shown in red.
        /// </summary>
        NegativeInRed = 256,

        /// <summary>
        /// Large values are shortened with a suffix (K, M...).
        /// </summary>
        UseAbbreviation = 512,

        Abbreviation = UseAbbreviation
    }
}
