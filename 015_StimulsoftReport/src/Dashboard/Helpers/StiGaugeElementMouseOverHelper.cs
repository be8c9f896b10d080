namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// Where the mouse is over a gauge element in the viewer, and the item under it (its value, series and target: the
    /// constants of the tooltip and hyperlink).
    /// </summary>
    public abstract class StiGaugeElementMouseOverHelper : StiElementMouseOverHelper<StiGaugeElementMouseOverData>
    {
    }
}
