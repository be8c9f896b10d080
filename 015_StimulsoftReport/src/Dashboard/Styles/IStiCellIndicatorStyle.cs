namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of the indicators of table cells.
    /// </summary>
    public interface IStiCellIndicatorStyle
    {
        System.Drawing.Color CellIndicatorPositive { get; }

        System.Drawing.Color CellIndicatorNegative { get; }

        System.Drawing.Color CellIndicatorNeutral { get; }
    }
}
