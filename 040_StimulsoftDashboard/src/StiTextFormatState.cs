using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard
{
    // Defines the properties of number format in the text element.
    [JsonConverter(typeof(StringEnumConverter))]

    // Represents the properties of number formatting options for constructing number formats in the text element.
    [Flags]
    public enum StiTextFormatState
    {
        /// <summary>
        /// The values are powers of two so they can be combined. None (0) means no option is set.
        /// </summary>
        None = 0,

        DecimalDigits = 1,

        DecimalSeparator = 2,

        GroupSeparator = 4,

        GroupSize = 8,

        PositivePattern = 16,

        NegativePattern = 32,

        CurrencySymbol = 64,

        PercentageSymbol = 128
    }
}
