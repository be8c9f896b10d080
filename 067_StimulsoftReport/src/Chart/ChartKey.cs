/*
 * Names the parts of a chart as enum keys: plot areas, axes, grid lines, interlacing, labels, each
 * kind of series, and the legend, strips, style and title.
 */
namespace Stimulsoft.Report.Chart
{
	#region enum ChartKey
	public enum ChartKey
	{
		Area,
		AreaAxis,
		AreaPie,
		AxisX,
		AxisY,
		ConstantLines,
		GridLinesHor,
		GridLinesVert,
		InterlacingHor,
		InterlacingVert,
		LabelsSeries,
		LabelsAxisCenter,
		LabelsPieCenter,
		LabelsAxisOutside,
		LabelsPieOutside,
		LabelsTwoColumnsPie,
		Legend,
		Marker,
		Series,
		SeriesArea,
		SeriesBaseLine,
		SeriesClusteredBar,
		SeriesClusteredColumn,
		SeriesDoughnut,
		SeriesGantt,
		SeriesLine,
		SeriesPie,
		SeriesScatter,
		SeriesScatterLine,
		SeriesScatterSpline,
		SeriesSpline,
		SeriesSplineArea,
		SeriesStackedArea,
		SeriesStackedBar,
		SeriesStackedBaseLine,
		SeriesStackedColumn,
		SeriesStackedLine,
		SeriesStackedSpline,
		SeriesStackedSplineArea,
		SeriesSteppedArea,
		SeriesSteppedLine,
		Strips,
		Style,
		Title,
		/// <summary>
		/// Undefined is the last member, so it takes the value 44. The default ChartKey value is
		/// therefore Area (0), not Undefined.
		/// </summary>
		Undefined
	}
	#endregion
}
