namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes how the body of a user function is given.
    /// </summary>
    public enum StiFunctionScriptMode
    {
        /// <summary>
        /// The body is an expression.
        /// </summary>
        Expression,

        /// <summary>
        /// The body is a script (code of the report's language).
        /// </summary>
        Script
    }
}
