/*
 * Declares contracts for chart series, axes, titles, labels, markers, filters and pointer
 * interaction; there is no executable code here, only property and method signatures that
 * implementing classes must supply. Series contracts are assembled by stacking small capability
 * interfaces (negative colors, null and zero handling, border thickness, font icons) onto
 * IStiSeries, so calling code can test for one capability without knowing the concrete series
 * type. Many settings interfaces share the base list ICloneable, IStiJsonReportObject and
 * IStiDefault. Several of them also pair their settings with a Core object typed as a ...CoreXF
 * class.
 */
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using System;
using System.Drawing;

namespace Stimulsoft.Report.Chart
{
	/// <summary>
	/// Area series contract: the members of a line series plus negative-value color and brush
	/// options and the show-nulls and show-zeros settings, each pulled in through its own
	/// capability interface.
	/// </summary>
	public interface IStiAreaSeries :
		IStiLineSeries,
		IStiAllowApplyColorNegative,
		IStiBaseLineSeries,
	    IStiShowNullsSeries,
	    IStiShowNullsSeriesAs,
	    IStiShowZerosSeries,
	    IStiShowZerosSeriesAs,
	    IStiSeries,
        IStiAllowApplyBrushNegative
	{
		bool TopmostLine { get; set; }

		StiBrush Brush { get; set; }
	}

	/// <summary>
	/// Labels, Title and Area are each typed by their own 3D interface, so these parts of a 3D axis
	/// are separate objects rather than flat properties.
	/// </summary>
	public interface IStiAxis3D :
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject
	{
		StiAxisCoreXF3D Core { get; set; }

        StiAxisInfoXF3D Info { get; set; }
        
        /// <summary>
        /// The same AllowApplyStyle flag recurs on the 2D and 3D axis titles, the chart title and
        /// interlacing, so code that handles styles can treat these objects alike.
        /// </summary>
        bool AllowApplyStyle { get; set; }

		System.Drawing.Color LineColor { get; set; }

		bool Visible { get; set; }
		
		IStiAxisLabels3D Labels { get; set; }

		IStiAxisTitle3D Title { get; set; }

		IStiAxisArea3D Area { get; set; }
	}

	/// <summary>
	/// Step and NumberOfValues are independent settings. Interpolation and Aggregation are separate
	/// switches, and the contract does not tie them to any particular Step value.
	/// </summary>
	public interface IStiAxisDateTimeStep :
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        StiTimeDateStep Step { get; set; }

        int NumberOfValues { get; set; }

        bool Interpolation { get; set; }

        StiDateTimeStepAggregation Aggregation { get; set; }
    }

    public interface IStiAxisInteraction :
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        bool ShowScrollBar { get; set; }

        bool RangeScrollEnabled { get; set; }
    }

    /// <summary>
    /// Minimum and Maximum are plain doubles with no declared ordering, so the contract does not
    /// promise Minimum &lt;= Maximum; consumers should not assume it.
    /// </summary>
    public interface IStiAxisRange :
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        double Minimum { get; set; }

        double Maximum { get; set; }

        bool Auto { get; set; }
    }

	/// <summary>
	/// Declares the same single member as IStiPieSeriesLabels, but the two are distinct types, so
	/// an object implementing one does not satisfy the other.
	/// </summary>
	public interface IStiAxisSeriesLabels :
		IStiSeriesLabels,
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject
    {
		bool ShowInPercent { get; set; }
	}

	public interface IStiAxisTitle :
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault
    {
		StiAxisTitleCoreXF Core { get; set; }

        bool AllowApplyStyle { get; set; }

		System.Drawing.Font Font { get; set; }

		string Text { get; set; }

		System.Drawing.Color Color { get; set; }

		bool Antialiasing { get; set; }

		System.Drawing.StringAlignment Alignment { get; set; }

		StiDirection Direction { get; set; }

		StiTitlePosition Position { get; set; }
	}

	/// <summary>
	/// Compared with IStiAxisTitle, this 3D variant has no Antialiasing, Alignment or Position.
	/// </summary>
	public interface IStiAxisTitle3D :
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault
    {
		StiAxisTitleCoreXF3D Core { get; set; }

        bool AllowApplyStyle { get; set; }

        System.Drawing.Font Font { get; set; }

        string Text { get; set; }

        System.Drawing.Color Color { get; set; }

        StiDirection Direction { get; set; }
	}

	/// <summary>
	/// Adds only LineColor on top of IStiSeries for 3D line-based series.
	/// </summary>
	public interface IStiBaseLineSeries3D :
		IStiSeries,
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject
    {
        System.Drawing.Color LineColor { get; set; }
	}

    public interface IStiBoxAndWhiskerSeries :
        IStiSeries,
        IStiAllowApplyBrush,
        IStiSeriesBorderThickness
    {

        StiBrush Brush { get; set; }

        bool ShowInnerPoints { get; set; }

        bool ShowMeanMarkers { get; set; }
    }

    /// <summary>
    /// Bubble series extends scatter. Weights is a separate array, and the contract states no
    /// length relation between it and the series values.
    /// </summary>
    public interface IStiBubbleSeries :
        IStiScatterSeries,
        IStiAllowApplyColorNegative,
        IStiBaseLineSeries,
        IStiShowNullsSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeries,
        IStiShowZerosSeriesAs,
        IStiSeries,
        IStiSeriesBorderThickness
    {
        double[] Weights { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }

        float BubbleScale { get; set; }
	}

	/// <summary>
	/// Border color and brush come in positive and negative pairs; the open, high, low and close
	/// data arrive through IStiFinancialSeries.
	/// </summary>
	public interface IStiCandlestickSeries :
		IStiSeries,
		IStiFinancialSeries
	{
		Color BorderColor { get; set; }
		Color BorderColorNegative { get; set; }

		float BorderWidth { get; set; }

		StiBrush Brush { get; set; }
		StiBrush BrushNegative { get; set; }
	}

    public interface IStiCenterPieLabels :
        IStiPieSeriesLabels
    {
        bool AutoRotate { get; set; }
    }

    /// <summary>
    /// A condition is a chart filter that also carries a Color.
    /// </summary>
    public interface IStiChartCondition :
		IStiChartFilter,
		System.ICloneable
    {
		System.Drawing.Color Color { get; set; }
	}

    /// <summary>
    /// Value is typed as a string whatever DataType says, so any conversion to DataType is left to
    /// the code that evaluates the filter.
    /// </summary>
    public interface IStiChartFilter :
		System.ICloneable
    {
		StiFilterCondition Condition { get; set; }

		StiFilterDataType DataType { get; set; }

		StiFilterItem Item { get; set; }

		string Value { get; set; }
	}

    /// <summary>
    /// The comparison method takes the concrete StiChartStyle class, not this interface.
    /// </summary>
    public interface IStiChartStyle:
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject
    {
        StiStyleCoreXF Core { get; set; }

        /// <summary>
        /// Whether the style is the same as the given one (the chart form's styles tab marks the chart's own).
        /// </summary>
        bool CompareChartStyle(StiChartStyle style);
    }

    public interface IStiChartTableDataCells:
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        /// <summary>
        /// Read-only, unlike the settable members below it.
        /// </summary>
        bool IsDefaultExceptTextColor { get; }

        System.Drawing.Font Font { get; set; }

        Color TextColor { get; set; }

        bool ShrinkFontToFit { get; set; }

        float ShrinkFontToFitMinimumSize { get; set; }

    }

    public interface IStiChartTableHeader:
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        string TextAfter { get; set; }

        StiBrush Brush { get; set; }

        Font Font { get; set; }

        Color TextColor { get; set; }

        bool WordWrap { get; set; }

        string Format { get; set; }
	}

    /// <summary>
    /// Besides the visual settings, the title holds a settable back-reference to its IStiChart.
    /// </summary>
    public interface IStiChartTitle :
        System.ICloneable,
        Stimulsoft.Base.IStiJsonReportObject,
        Stimulsoft.Base.Design.IStiDefault
    {
        StiChartTitleCoreXF Core { get; set; }

        bool AllowApplyStyle { get; set; }

        System.Drawing.Font Font { get; set; }

        string Text { get; set; }

        StiBrush Brush { get; set; }

        bool Antialiasing { get; set; }

        System.Drawing.StringAlignment Alignment { get; set; }

        StiChartTitleDock Dock { get; set; }

        int Spacing { get; set; }

        bool Visible { get; set; }

        IStiChart Chart { get; set; }
    }

    /// <summary>
    /// Adds a single SideBySide flag to the axis area and round-values contracts.
    /// </summary>
    public interface IStiClusteredColumnArea :
        IStiAxisArea,
        IStiRoundValuesArea
    {
        bool SideBySide { get; set; }
    }

    /// <summary>
    /// Combines series capabilities with IStiCornerRadius from the components namespace, so column
    /// series can be treated as components that have a corner radius.
    /// </summary>
    public interface IStiClusteredColumnSeries :
        IStiAllowApplyBrushNegative,
        IStiFontIconsSeries,
        IStiSeriesBorderThickness,
        IStiShowZerosSeries,
        IStiSeries,
        Stimulsoft.Report.Components.IStiCornerRadius
    {
        float Width { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }
	}

	/// <summary>
	/// The 3D column has both Length and Width, and takes its ColumnShape from IStiColumnShape3D.
	/// </summary>
	public interface IStiClusteredColumnSeries3D :
		IStiColumnShape3D,
		IStiSeries
    {
        float Length { get; set; }

		float Width { get; set; }

		Color BorderColor { get; set; }

		Color Color { get; set; }
	}

	/// <summary>
	/// Stands alone with no base interface, so any type can mix in the ColumnShape setting.
	/// </summary>
	public interface IStiColumnShape3D
	{
		StiColumnShape3D ColumnShape { get; set; }
	}

	public interface IStiDoughnutArea :
		IStiPieArea
	{
		IStiDoughnutAreaIndicator Indicator { get; set; }
	}

	/// <summary>
	/// The indicator and its Value and Title parts share the same four base interfaces, including
	/// IStiExpressionParentComponent. The value and title are nested objects rather than plain
	/// properties.
	/// </summary>
	public interface IStiDoughnutAreaIndicator :
		Stimulsoft.Report.Components.IStiExpressionParentComponent,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault,
		System.ICloneable
	{
		IStiDoughnutAreaIndicatorValue Value { get; set; }

		IStiDoughnutAreaIndicatorTitle Title { get; set; }

		bool Visible { get; set; }
	}

	public interface IStiDoughnutAreaIndicatorTitle :
		Stimulsoft.Report.Components.IStiExpressionParentComponent,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault,
		System.ICloneable
	{
		string Text { get; set; }

		Color Color { get; set; }
	}

	public interface IStiDoughnutAreaIndicatorValue :
		Stimulsoft.Report.Components.IStiExpressionParentComponent,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault,
		System.ICloneable
	{
		/// <summary>
		/// The displayed value is held as a string.
		/// </summary>
		string Value { get; set; }

		Color Color { get; set; }
	}

	/// <summary>
	/// The doughnut adds only Width to the pie series contract; brush and border-color permissions
	/// come from IStiAllowApplyBrush and IStiAllowApplyBorderColor.
	/// </summary>
	public interface IStiDoughnutSeries :
		IStiPieSeries,
		IStiFontIconsSeries,
		IStiSeriesBorderThickness,
		IStiAllowApplyBorderColor,
		IStiAllowApplyBrush,
		IStiShowZerosSeries,
		IStiSeries
    {
		float Width { get; set; }
	}

	/// <summary>
	/// Internal, so it is visible only inside this assembly; it holds four flags, one for each of
	/// the listed sides of a 3D shape.
	/// </summary>
	internal interface IStiDrawSidesGeom3D
    {
		bool DrawLeft { get; set; }

		bool DrawBack { get; set; }

        bool DrawTop { get; set; }

		bool DrawBottom { get; set; }
	}

	/// <summary>
	/// Four parallel nullable arrays with a matching source column name for each, so single points
	/// can be missing. The contract does not require the arrays to have equal length.
	/// </summary>
	public interface IStiFinancialSeries
	{
		double?[] ValuesOpen { get; set; }
		double?[] ValuesClose { get; set; }
		double?[] ValuesHigh { get; set; }
		double?[] ValuesLow { get; set; }

		string ValueDataColumnOpen { get; set; }
		string ValueDataColumnClose { get; set; }
		string ValueDataColumnHigh { get; set; }
		string ValueDataColumnLow { get; set; }
	}

	public interface IStiFontIconsSeries
	{
		/// <summary>
		/// Nullable, so an implementer can report that no icon is set.
		/// </summary>
		StiFontIcons? Icon { get; set; }
	}

    /// <summary>
    /// Declares AllowApplyBrush and AllowApplyBorderColor directly rather than through the
    /// IStiAllowApplyBrush and IStiAllowApplyBorderColor interfaces that the doughnut and 3D pie
    /// list.
    /// </summary>
    public interface IStiFunnelSeries :
		IStiSeriesBorderThickness,
		IStiFontIconsSeries,
		IStiShowZerosSeries,
		IStiSeries
    {
		bool AllowApplyBrush { get; set; }

		bool AllowApplyBorderColor { get; set; }

		Color BorderColor { get; set; }

		StiBrush Brush { get; set; }
	}

	/// <summary>
	/// Each handler returns void and takes a StiInteractionOptions instance, so any result can
	/// reach the caller only through that options object or through side effects.
	/// </summary>
	public interface IStiGeomInteraction
    {
		void InvokeClick(StiInteractionOptions options);

		void InvokeMouseEnter(StiInteractionOptions options);

		void InvokeMouseLeave(StiInteractionOptions options);

		void InvokeMouseDown(StiInteractionOptions options);

		void InvokeMouseUp(StiInteractionOptions options);

		void InvokeDrag(StiInteractionOptions options);
	}

	public interface IStiHeatmapSeries :
		IStiSeriesBorderThickness,
        IStiSeries
    {
		/// <summary>
		/// The X and Y axis values are untyped object arrays, so implementers decide how to order
		/// and compare them.
		/// </summary>
		object[] XValues { get; set; }
		object[] YValues { get; set; }

		Color BorderColor { get; set; }
	}

	public interface IStiInterlacing :
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault
	{
        StiInterlacingCoreXF Core { get; set; }

        bool AllowApplyStyle { get; set; }

        Stimulsoft.Base.Drawing.StiBrush InterlacedBrush { get; set; }

        bool Visible { get; set; }
        
        /// <summary>
        /// Holds a settable back-reference to the IStiArea that owns the interlacing.
        /// </summary>
        IStiArea Area { get; set; }
	}

	public interface IStiLegendMarker
	{
		/// <summary>
		/// Besides the target rectangle, the marker gets a color index and color count together
		/// with the item index, so a single method can choose colors and draw for any entry.
		/// </summary>
		void Draw(Stimulsoft.Base.Context.StiContext context, IStiSeries series, System.Drawing.RectangleF rect, int colorIndex, int colorCount, int index);
	}

    public interface IStiLineMarker : IStiMarker
    {
        /// <summary>
        /// Gets or sets a step of marker for series with lines.
        /// </summary>
        double Step { get; set; }
    }

    public interface IStiLineRangeSeries :
        IStiSeries,
        IStiBaseLineSeries,
        IStiLineSeries,
        IStiAllowApplyColorNegative,
        IStiShowNullsSeries,
        IStiShowZerosSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeriesAs,
        IStiRangeSeries,
        IStiAllowApplyBrushNegative
    {
        StiBrush Brush { get; set; }
	}

	/// <summary>
	/// Through IStiFontIconsSeries a marker also carries the nullable Icon, alongside its Type,
	/// Size and Angle.
	/// </summary>
	public interface IStiMarker :
		IStiFontIconsSeries,
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject,
		Stimulsoft.Base.Design.IStiDefault
    {
        StiMarkerCoreXF Core { get; set; }

        bool ShowInLegend { get; set; }

        bool Visible { get; set; }

        StiBrush Brush { get; set; }

        Color BorderColor { get; set; }

        float Size { get; set; }

        float Angle { get; set; }

        StiMarkerType Type { get; set; }
    }

    /// <summary>
    /// Adds the length and color of a connecting line to the axis label settings.
    /// </summary>
    public interface IStiOutsideAxisLabels :
        IStiAxisSeriesLabels
    {
        float LineLength { get; set; }

        Color LineColor { get; set; }
    }

    /// <summary>
    /// Adds ShowValue and connecting-line settings to the center pie label contract.
    /// </summary>
    public interface IStiOutsidePieLabels :
        IStiCenterPieLabels
    {
        bool ShowValue { get; set; }

        float LineLength { get; set; }

        Color LineColor { get; set; }
    }

    public interface IStiOutsideRightPictorialStackedLabels :
        IStiCenterPictorialStackedLabels
    {       
        Color LineColor { get; set; }
	}

	/// <summary>
	/// Adds an Actual flag to an area that also rounds values.
	/// </summary>
	public interface IStiPictorialArea :
		IStiRoundValuesArea,
		IStiArea
	{
		bool Actual { get; set; }
	}

	public interface IStiPictorialSeries :
		IStiFontIconsSeries,
		IStiSeries
    {
		StiBrush Brush { get; set; }
	}

	/// <summary>
	/// The 3D pie keeps its 3D-specific settings in one StiPie3dOptions object.
	/// </summary>
	public interface IStiPie3dSeries :
		IStiFontIconsSeries,
		IStiAllowApplyBorderColor,
		IStiAllowApplyBrush,
		IStiSeriesBorderThickness,
		IStiShowZerosSeries,
		IStiPieSeries,
		IStiSeries
    {
		StiPie3dOptions Options3D { get; set; }
	}

	public interface IStiPieSeriesLabels :
		IStiSeriesLabels,
		System.ICloneable,
		Stimulsoft.Base.IStiJsonReportObject
    {
		bool ShowInPercent { get; set; }
	}
	
	/// <summary>
	/// Builds on the clustered column contract with baseline, negative-color and null-handling
	/// capabilities, and adds its own AllowApplyLineColor flag.
	/// </summary>
	public interface IStiParetoSeries :
		IStiClusteredColumnSeries,
        IStiBaseLineSeries,
        IStiAllowApplyColorNegative,
        IStiShowNullsSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeriesAs
    {
		bool AllowApplyLineColor { get; set; }
	}
}
