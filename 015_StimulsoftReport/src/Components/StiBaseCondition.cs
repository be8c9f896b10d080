namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The base class of the conditions of a component (highlight, data bar, color scale, icon set). A condition is
    /// a filter: its column, condition and values (or its expression) tell for which rows it is true; it is cloned
    /// and saved to JSON (the kind of the condition as "Ident") as a filter.
    /// </summary>
    public abstract class StiBaseCondition : StiFilter
    {
        /// <summary>The designer's data that rides along with the condition while it is edited (not saved).</summary>
        public object Tag { get; set; }
    }
}
