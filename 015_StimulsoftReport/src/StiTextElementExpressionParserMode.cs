#region Using directives


#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// How the texts of dashboard text elements are sent to the report parser.
    /// </summary>
    public enum StiTextElementExpressionParserMode
    {
        /// <summary>
        /// Only texts that hold an expression, a time expression or a variable name.
        /// </summary>
        Detect,

        /// <summary>
        /// Every non-empty text.
        /// </summary>
        Auto
    }
}
