namespace Stimulsoft.Report.Dashboard.Visuals
{
    /// <summary>
    /// Writes the indicator element of a dashboard as SVG (the helper sits in the dashboards assembly).
    /// </summary>
    public interface IStiIndicatorVisualSvgHelper
    {
    }
}
