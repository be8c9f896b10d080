namespace Stimulsoft.Form;

/// <summary>
/// Decimal helpers of the form library.
/// </summary>
internal static class StiDecimalExt
{
    /// <summary>
    /// The value kept within min and max.
    /// </summary>
    internal static decimal Clamp(this decimal value, decimal min, decimal max)
    {
        return value < min ? min : value > max ? max : value;
    }
}
