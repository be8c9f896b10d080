namespace Stimulsoft.Dashboard.Components.Table
{
    // Defines the type of chart in SparklinesColumn component.
    public enum StiSparklinesType
    {
        // Specifies the line chart type.
        Line,

        // Specifies the area chart type.
        Area,

        // Specifies the chart type with the same chart-panels.
        Column,

        // Specifies the chart type with lines that cross the center of the chart.
        WinLoss
    }
}
