namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Gives the colors and fonts of dashboard elements from their styles.
    /// </summary>
    public static class StiDashboardStyleHelper
    {
    }
}
