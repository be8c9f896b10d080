namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The labels stand outside the slices, in a column at each side of the pie.
    /// </summary>
    public class StiTwoColumnsPieLabels : StiOutsidePieLabels
    {
    }
}
