namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the cards elements of a dashboard.
    /// </summary>
    public class StiCardsElementStyle
    {
    }
}
