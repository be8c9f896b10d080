/*
 * Numbered one to three, with the same names and values as StiHtmlChartType.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiChartRenderType
    {
        Image = 1,
        Vector = 2,
        AnimatedVector = 3
    }
}
