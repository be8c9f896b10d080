namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a chart element shows the arguments without a value: as a gap (Empty) or joined over
    /// (Ignore).
    /// </summary>
    public enum StiEmptyCellsAs
    {
        Empty,

        Ignore
    }
}
