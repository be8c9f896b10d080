namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// The picture of an item of the chart editor's data column lists: the meter kinds first, then the
    /// chart series. A name that starts with "Series" is read from the chart pictures of the meters
    /// (the list boxes cut the prefix off), the others from the meters' pictures.
    /// </summary>
    public enum StiMeterItemImage
    {
        Dimension,
        Measure,
        DataBars,
        ColorScale,
        Indicator,
        Bubble,
        SparklinesLine,
        SparklinesArea,
        SparklinesColumn,
        SparklinesWinLoss,

        SeriesClusteredColumn,
        SeriesStackedColumn,
        SeriesFullStackedColumn,
        SeriesLine,
        SeriesStackedLine,
        SeriesFullStackedLine,
        SeriesSpline,
        SeriesStackedSpline,
        SeriesFullStackedSpline,
        SeriesSteppedLine,
        SeriesArea,
        SeriesStackedArea,
        SeriesFullStackedArea,
        SeriesSplineArea,
        SeriesStackedSplineArea,
        SeriesFullStackedSplineArea,
        SeriesSteppedArea,
        SeriesRange,
        SeriesSplineRange,
        SeriesSteppedRange,
        SeriesRangeBar,
        SeriesClusteredBar,
        SeriesStackedBar,
        SeriesFullStackedBar,
        SeriesScatter,
        SeriesScatterLine,
        SeriesScatterSpline,
        SeriesPie,
        SeriesPictorial,
        SeriesRadarPoint,
        SeriesRadarLine,
        SeriesRadarArea,
        SeriesPolar,
        SeriesPolarStacked,
        SeriesFunnel,
        SeriesFunnelWeightedSlices,
        SeriesSankey,
        SeriesCandlestick,
        SeriesStock,
        SeriesTreemap,
        SeriesGantt,
        SeriesDoughnut,
        SeriesBubble,

        /// <summary>The picture of the values of a chart that is not a bubble chart (their X and Y).</summary>
        Scatter
    }
}
