/*
 * Declares the option enumerations that chart settings choose from, such as condition fields,
 * styles, docking, alignment, labels, sorting, empty-cell display and top N modes. Most members
 * have implicit values that follow declaration order, so inserting one shifts the numbers of every
 * member after it. StiChartTitleDock and StiSeriesLabelsType set their values explicitly instead.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Report.Chart
{
    #region Enums
    /// <summary>
    /// Field that a chart condition is checked against.
    /// </summary>
    public enum StiChartConditionalField
    {
        Value,
        Argument,
        Series,
        EndValue,
        Weight,
        Target,
        /// <summary>The points of the dashboards' chart element (its default condition field).</summary>
        Points
    }

    public enum StiChartEditorType
    {
        Simple,
        Advanced
    }

    public enum StiChartSeriesOrientation
    {
        Horizontal,
        Vertical
    }

    public enum StiChartStyleId
    {
        StiStyle01,
        StiStyle02,
        StiStyle03,
        StiStyle04,
        StiStyle05,
        StiStyle06,
        StiStyle07,
        StiStyle08,
        StiStyle09,
        StiStyle10,
        StiStyle11,
        StiStyle12,
        StiStyle13,
        StiStyle14,
        StiStyle15,
        StiStyle16,
        StiStyle17,
        StiStyle18,
        StiStyle19,
        StiStyle20,
        StiStyle21,
        StiStyle22,
        StiStyle23,
        StiStyle24,
        StiStyle25,
        StiStyle26,
        StiStyle27,
        StiStyle28,
        StiStyle29,
        StiStyle30,
        StiStyle31,
        StiStyle32,
        StiStyle33,
        StiStyle34,
        StiStyle35,
        StiStyle36,
        StiStyle37
    }

    /// <summary>
    /// Explicit values 0, 90, 180 and 270 step through Top, Right, Bottom and Left, so they stay
    /// fixed whatever the member order.
    /// </summary>
    public enum StiChartTitleDock
    {
        Top = 0,
        Right = 90,
        Bottom = 180,
        Left = 270
    }

    public enum StiColumnShape3D
    {
        Box,
        Pyramid,
        PartialPyramid
    }

    public enum StiDateTimeStepAggregation
    {
        Average,
        Sum,
        Min,
        Max,
        Count
    }

    public enum StiDirection
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }

    /// <summary>
    /// FromStyle is declared first, so it is the zero value and the default of this enum.
    /// </summary>
    public enum StiExtendedStyleBool
    {
        FromStyle,
        True,
        False
    }

    public enum StiLabelsPlacement
    {
        None,
        OneLine,
        TwoLines,
        AutoRotation
    }

    public enum StiLegendDirection
    {
        LeftToRight,
        RightToLeft,
        TopToBottom,
        BottomToTop
    }

    public enum StiLegendHorAlignment
    {
        LeftOutside,
        Left,
        Center,
        Right,
        RightOutside
    }

    public enum StiLegendVertAlignment
    {
        TopOutside,
        Top,
        Center,
        Bottom,
        BottomOutside
    }

    public enum StiMarkerAlignment
    {
        Left,
        Center,
        Right
    }

    public enum StiMarkerType
    {
        Rectangle,
        Triangle,
        Circle,
        HalfCircle,
        Star5,
        Star6,
        Star7,
        Star8,
        Hexagon
    }

    public enum StiPie3dLightingStyle
    {
        No,
        Solid,
        Gradient
    }

    public enum StiSeriesAnimationType
    {
        None,
        Column,
        Line,
        Bar,
        Range
    }

    /// <summary>
    /// All is 15, the same as Axis, Pie, Doughnut and Radar combined (1 | 2 | 4 | 8).
    /// </summary>
    [Flags]
    public enum StiSeriesLabelsType
    {
        Axis = 1,
        Pie = 2,
        Doughnut = 4,
        Radar = 8,
        Funnel = 10,
        Heatmap = 11,
        Treemap = 12,
        Pie3d = 13,
        PictorialStacked = 14,
        All = 15
    }

    [Flags]
    public enum StiSeriesLabelsValueType
    {
        Value,
        SeriesTitle,
        Argument,
        Tag,
        Weight,
        ValueArgument,
        ArgumentValue,
        SeriesTitleValue,
        SeriesTitleArgument,
        Total
    }

    public enum StiSeriesSortDirection
    {
        Ascending,
        Descending
    }

    public enum StiSeriesSortType
    {
        Value,
        Argument,
        None
    }

    public enum StiSeriesXAxis
    {
        BottomXAxis,
        TopXAxis
    }

    public enum StiSeriesYAxis
    {
        LeftYAxis,
        RightYAxis
    }

    /// <summary>
    /// Used as ShowNullsAs and ShowZerosAs on series that implement IStiShowNullsSeriesAs or
    /// IStiShowZerosSeriesAs.
    /// </summary>
    public enum StiShowEmptyCellsAs
    {
        Gap,
        Zero,
        ConnectPointsWithLine
    }

    /// <summary>
    /// None is kept but marked obsolete, so code that uses it gets a build warning, and it is
    /// hidden from editor completion. As the first member it is still the zero value of the enum.
    /// </summary>
    public enum StiShowSeriesLabels
    {
        [Obsolete("Please use StiShowSeriesLabels.FromChart")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        None,
        FromChart,
        FromSeries
    }

    /// <summary>
    /// Chosen through IStiXAxis.ShowXAxis; StiShowYAxis below is the matching option for
    /// IStiYAxis.ShowYAxis.
    /// </summary>
    public enum StiShowXAxis
    {
        Bottom,
        Center,
        Both
    }

    public enum StiShowYAxis
    {
        Left,
        Center,
        Both
    }

    public enum StiTimeDateStep
    {
        None,
        Second,
        Minute,
        Hour,
        Day,
        Month,
        Year
    }

    public enum StiTitlePosition
    {
        Inside,
        Outside
    }

    public enum StiToolTipAlignment
    {
        Left,
        Right,
        Top,
        Bottom,
        Center,
        TopCenter,
        LeftCenter,
        RightCenter,
        BottomCenter
    }

    /// <summary>
    /// Mode of IStiSeriesTopN; None is the zero value.
    /// </summary>
    public enum StiTopNMode
    {
        None,
        Top,
        Bottom
    }

    public enum StiXAxisDock
    {
        Top,
        Bottom
    }

    public enum StiYAxisDock
    {
        Left,
        Right
    }
    #endregion
}
