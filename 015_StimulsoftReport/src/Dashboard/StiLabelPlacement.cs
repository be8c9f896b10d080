namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Placement of the labels of an element.
    /// </summary>
    public enum StiLabelPlacement
    {
        Outside
    }
}
