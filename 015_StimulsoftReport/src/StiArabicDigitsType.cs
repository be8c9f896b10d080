/*
 * Digit shapes: Standard (0, the default) or Eastern (1).
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiArabicDigitsType
    {
        Standard,

        Eastern
    }
}
