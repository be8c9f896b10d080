namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The categories of functions in which the dictionary lists the report's own functions; the
    /// editor of a function offers them in this order, Custom (a category named by the function) last.
    /// </summary>
    public enum StiFunctionCategory
    {
        Data,

        DateTimeFunctions,

        /// <summary>
        /// The name the dictionary control gives DateTimeFunctions.
        /// </summary>
        DateTime = DateTimeFunctions,

        Drawing,

        Math,

        Programming,

        Strings,

        Totals,

        Custom,

        /// <summary>
        /// The name the dictionary control gives Custom.
        /// </summary>
        User = Custom
    }
}
