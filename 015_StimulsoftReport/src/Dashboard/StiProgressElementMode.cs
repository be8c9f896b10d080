namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a progress element of a dashboard shows its value.
    /// </summary>
    public enum StiProgressElementMode
    {
        Circle,
        Pie,
        Linear,
        Value,
        /// <summary>The mode a new progress element takes: the circle.</summary>
        Default = Circle,
        /// <summary>The name other versions give to Linear (the bars).</summary>
        DataBars = Linear
    }
}
