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
        Currency,

        /// <summary>
        /// Specifies the number is a 32-bit integer.
        /// </summary>
        Int32,

        /// <summary>
        /// Specifies the number is a double.
        /// </summary>
        Double,

        /// <summary>
        /// Specifies the number is shown as typed, without a fixed format.
        /// </summary>
        Plain
    }
}
