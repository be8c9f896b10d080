namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Whether the bounds of a number box element come from the data or are set by hand.
    /// </summary>
    public enum StiNumberMinMaxMode
    {
        Auto,

        Manual
    }
}
