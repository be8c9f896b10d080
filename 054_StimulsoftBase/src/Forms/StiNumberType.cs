using System;

namespace Stimulsoft.Base.Forms
{
    /// <summary>
    /// Describes the type of number.
    /// </summary>
    public enum StiNumberType
    {
        /// <summary>
        /// Specifies the number is integer.
        /// </summary>
        Integer,

        /// <summary>
        /// Specifies the number is decimal.
        /// </summary>
        Decimal, 

        /// <summary>
        /// Specifies the number is currency.
        /// </summary>
        Currency
    }
}
