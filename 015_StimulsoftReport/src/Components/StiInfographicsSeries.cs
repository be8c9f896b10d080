/*
 * Lists the chart series kinds for infographics, with explicit values 0 through 10 in declared
 * order.
 */
namespace Stimulsoft.Report.Components
{
    public enum StiInfographicsSeries
    {
        Line = 0,
        StackedLine = 1,
        ClusteredColumn = 2,
        StackedColumn = 3,
        ClusteredBar = 4,
        Gantt = 5,
        RadarLine = 6,
        Pie = 7,
        Scatter = 8,
        ScatterLine = 9,
        Bubble = 10
    }
}
