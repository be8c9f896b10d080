/*
 * Ways to scale a dashboard; PaperSize is 0, so it is the default.
 */
namespace Stimulsoft.Report.Dashboard;

public enum StiDashboardScaleMode
{
    PaperSize,
    ViewSize,
    DesignSize,
    Standard,
    Viewport,
    ScaleToFill,
    ByTheSmallestRatio
}
