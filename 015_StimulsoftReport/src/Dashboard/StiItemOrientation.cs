namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Direction in which a list element lays out its items.
    /// </summary>
    public enum StiItemOrientation
    {
        Vertical,

        Horizontal
    }
}
