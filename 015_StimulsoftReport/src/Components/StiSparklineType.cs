namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// How a sparkline shows its values: a line, an area, columns, or win and loss marks.
    /// </summary>
    public enum StiSparklineType
    {
        Line,
        Area,
        Column,
        WinLoss
    }
}
