using System;

namespace Stimulsoft.Report.Chart
{
	#region ChartKey
	/// <summary>
	/// Contains keys for the chart objects
	/// </summary>
	public enum ChartKey
	{
		/// <summary>
		/// Area properties
		/// </summary>
		Area,

		/// <summary>
		/// Area axis properties
		/// </summary>
		AreaAxis,

		/// <summary>
		/// AreaPie properties
		/// </summary>
		AreaPie,

		/// <summary>
		/// X axis properties
		/// </summary>
		AxisX,

		/// <summary>
		/// Y axis properties
		/// </summary>
		AxisY,

		/// <summary>
		/// ConstantLine properties
		/// </summary>
		ConstantLines,

		/// <summary>
		/// GridLinesHor properties
		/// </summary>
		GridLinesHor,

		/// <summary>
		/// GridLinesVert properties
		/// </summary>
		GridLinesVert,

		/// <summary>
		/// InterlacingHor properties
		/// </summary>
		InterlacingHor,

		/// <summary>
		/// InterlacingVert properties
		/// </summary>
		InterlacingVert,

		/// <summary>
		/// LabelsSeries properties
		/// </summary>
		LabelsSeries,

		/// <summary>
		/// LabelsAxisCenter properties
		/// </summary>
		LabelsAxisCenter,

		/// <summary>
		/// LabelsPieCenter properties
		/// </summary>
		LabelsPieCenter,

		/// <summary>
		/// LabelsAxisOutside properties
		/// </summary>
		LabelsAxisOutside,

		/// <summary>
		/// LabelsPieOutside properties
		/// </summary>
		LabelsPieOutside,

		/// <summary>
		/// LabelsTwoColumnsPie properties
		/// </summary>
		LabelsTwoColumnsPie,

		/// <summary>
		/// Legend properties
		/// </summary>
		Legend,

		/// <summary>
		/// Marker properties
		/// </summary>
		Marker,

		/// <summary>
		/// Series properties
		/// </summary>
		Series,

		/// <summary>
		/// SeriesArea properties
		/// </summary>
		SeriesArea,

		/// <summary>
		/// SeriesBaseLine properties
		/// </summary>
		SeriesBaseLine,

		/// <summary>
		/// SeriesClusteredBar properties
		/// </summary>
		SeriesClusteredBar,

		/// <summary>
		/// SeriesClusteredColumn properties
		/// </summary>
		SeriesClusteredColumn,

		/// <summary>
		/// SeriesDoughnut properties
		/// </summary>
		SeriesDoughnut,

		/// <summary>
		/// SeriesGantt properties
		/// </summary>
		SeriesGantt,

		/// <summary>
		/// SeriesLine properties
		/// </summary>
		SeriesLine,

		/// <summary>
		/// SeriesPie properties
		/// </summary>
		SeriesPie,

		/// <summary>
		/// SeriesScatter properties
		/// </summary>
		SeriesScatter,

		/// <summary>
		/// SeriesScatterLine properties
		/// </summary>
		SeriesScatterLine,

		/// <summary>
		/// SeriesScatterSpline properties
		/// </summary>
		SeriesScatterSpline,

		/// <summary>
		/// SeriesSpline properties
		/// </summary>
		SeriesSpline,

		/// <summary>
		/// SeriesSplineArea properties
		/// </summary>
		SeriesSplineArea,

		/// <summary>
		/// SeriesStackedArea properties
		/// </summary>
		SeriesStackedArea,

		/// <summary>
		/// SeriesStackedBar properties
		/// </summary>
		SeriesStackedBar,

		/// <summary>
		/// SeriesStackedBaseLine properties
		/// </summary>
		SeriesStackedBaseLine,

		/// <summary>
		/// SeriesStackedColumn properties
		/// </summary>
		SeriesStackedColumn,

		/// <summary>
		/// SeriesStackedLine properties
		/// </summary>
		SeriesStackedLine,

		/// <summary>
		/// SeriesStackedSpline properties
		/// </summary>
		SeriesStackedSpline,

		/// <summary>
		/// SeriesStackedSplineArea properties
		/// </summary>
		SeriesStackedSplineArea,

		/// <summary>
		/// SeriesSteppedArea properties
		/// </summary>
		SeriesSteppedArea,

		/// <summary>
		/// SeriesSteppedLine properties
		/// </summary>
		SeriesSteppedLine,

		/// <summary>
		/// Strips properties
		/// </summary>
		Strips,

		/// <summary>
		/// Style properties
		/// </summary>
		Style,

		/// <summary>
		/// Title properties
		/// </summary>
		Title,

		/// <summary>
		/// Object has no key
		/// </summary>
		Undefined
	}
	#endregion
}
