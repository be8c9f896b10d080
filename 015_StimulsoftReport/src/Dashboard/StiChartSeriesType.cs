namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Kind of the series of a dashboard chart element; the chart element builds a series of the engine's
    /// chart of the matching kind.
    /// </summary>
    public enum StiChartSeriesType
    {
        None,

        ClusteredColumn,
        StackedColumn,
        FullStackedColumn,
        ClusteredColumn3D,
        StackedColumn3D,
        FullStackedColumn3D,
        Pareto,
        Histogram,

        ClusteredBar,
        StackedBar,
        FullStackedBar,
        RangeBar,

        Line,
        StackedLine,
        FullStackedLine,
        Line3D,
        Spline,
        StackedSpline,
        FullStackedSpline,
        SteppedLine,
        LineStepLine,
        LineSpline,
        LineSplineStepLine,

        Area,
        StackedArea,
        FullStackedArea,
        Area3D,
        SplineArea,
        StackedSplineArea,
        FullStackedSplineArea,
        SteppedArea,
        AreaSpline,
        AreaStepArea,
        AreaSplineStepArea,

        Range,
        SplineRange,
        SteppedRange,
        StartValueRange,

        Pie,
        Pie3d,
        Doughnut,
        Funnel,
        FunnelWeightedSlices,
        Treemap,
        Sunburst,

        Scatter,
        ScatterLine,
        ScatterSpline,
        Bubble,

        Gantt,
        Waterfall,
        Ribbon,
        Pictorial,
        PictorialStacked,
        Heatmap,
        BoxAndWhisker,

        Candlestick,
        Stock,
        OpenHighLowClose,

        RadarPoint,
        RadarLine,
        RadarArea,

        SparklineLine,
        SparklineLineSpline,
        SparklineArea,
        SparklineAreaSpline,
        SparklineColumn,
        SparklineBar,
        SparklineWinLossLine,
        SparklineWinLossColumn
    }
}
