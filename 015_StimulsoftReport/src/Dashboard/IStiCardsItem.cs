namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An item (a column) of a cards element.
    /// </summary>
    public interface IStiCardsItem
    {
    }
}
