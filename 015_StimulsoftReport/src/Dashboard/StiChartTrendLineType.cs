/*
 * Kinds of chart trend line; None is 0, so it is the default value.
 */
using Newtonsoft.Json;

namespace Stimulsoft.Report.Dashboard;

public enum StiChartTrendLineType
{
    None,
    Exponential,
    Linear,
    Logarithmic
}
