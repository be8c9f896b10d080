/*
 * Numbered one to three, with the same names and values as StiChartRenderType.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHtmlChartType
    {
        Image = 1,
        Vector = 2,
        AnimatedVector = 3
    }
}
