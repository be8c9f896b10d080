namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Placement of a part (labels, values) relative to its element.
    /// </summary>
    public enum StiPlacement
    {
        Inside,

        Outside,

        Overlay
    }
}
