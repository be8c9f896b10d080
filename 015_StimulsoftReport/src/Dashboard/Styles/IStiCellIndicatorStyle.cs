namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of the indicators of table cells.
    /// </summary>
    public interface IStiCellIndicatorStyle
    {
    }
}
