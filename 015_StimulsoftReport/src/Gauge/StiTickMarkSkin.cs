namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// The shapes of the tick marks.
    /// </summary>
    public enum StiTickMarkSkin
    {
        Rectangle,
        Ellipse,
        Circle,
        Thin,
        Inclined,
        DownArrow,
        Diamond
    }
}
