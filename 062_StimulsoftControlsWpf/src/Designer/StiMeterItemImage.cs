/*
 * Lists the pictures for designer items: meter kinds first, then chart series kinds, then Default
 * and Column. The region markers only group the source text and do not affect numbering. Members
 * are numbered from 0 in order, so their values depend on their position.
 */
namespace Stimulsoft.Controls.Wpf.Designer;

#region Enums
public enum StiMeterItemImage
{
    #region Meters
    /// <summary>
    /// Dimension is 0, so it is the value an unset field takes, not Default.
    /// </summary>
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

    #endregion

    #region ChartSeries
    /// <summary>
    /// SparklinesWinLoss is 9, so the series members start here at 10. The 43 series members run to
    /// SeriesBubble at 52, which makes Default 53 and Column 54.
    /// </summary>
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
    #endregion

    /// <summary>The item's picture when its caller names none.</summary>
    Default,

    /// <summary>A data column's item (the sparkline's value column).</summary>
    Column

}
#endregion
