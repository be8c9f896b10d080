namespace Stimulsoft.Dashboard
{

    /// <summary>
    /// Defines methods for calculating the font size.
    /// </summary>
    public enum StiFontSizeMode
    {
        /// <summary>
        /// Automatically selects optimal font size.
        /// </summary>
        Auto = 0,
        /// <summary>
        /// Selects font size from the pattern value.
        /// </summary>
        Value = 1,
        /// <summary>
        /// Selects font size from the pattern target.
        /// </summary>
        Target = 2
    }
}
