namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A dashboard element that the user works with to set a value (list, combo, tree, date, number boxes).
    /// </summary>
    public interface IStiControlElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
