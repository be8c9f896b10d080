namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// What a cell of the grid of a cross-tab holds.
    /// </summary>
    public enum StiCellType
    {
        Field,
        Header,
        SumHeader,
        ColHeader,
        ColTotal
    }
}
