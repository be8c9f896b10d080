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

        Drawing,

        Math,

        Programming,

        Strings,

        Totals,

        Custom
    }
}
