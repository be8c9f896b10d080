/*
 * Declares the property contracts for chart series kinds, plus the trend line and the waterfall
 * connector and total settings. Each series contract is built by inheriting shared series
 * interfaces and adding the settings that kind needs. Spline and stepped forms build on a base
 * line contract, and stacked forms on IStiStackedBaseLineSeries. Range forms add IStiRangeSeries
 * for end values. No logic lives here; implementing classes supply all behavior.
 */
using System;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Ribbon series exposes width, border color and fill brush, and gets border thickness and
    /// corner radius from the inherited contracts.
    /// </summary>
    public interface IStiRibbonSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiSeriesBorderThickness,
        IStiCornerRadius
    {
        float Width { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Sankey series carries targets alongside the usual series data, given as a data column name,
    /// an object array, a target expression or a list expression.
    /// </summary>
    public interface IStiSankeySeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject
    {
        string TargetDataColumn { get; set; }

        object[] Targets { get; set; }

        StiTargetExpression Target { get; set; }

        StiListOfTargetsExpression ListOfTargets { get; set; }

        StiBrush Brush { get; set; }

        Color BorderColor { get; set; }

        int LinkOpacity { get; set; }

        bool AllowApplyBrush { get; set; }

        bool AllowApplyBorderColor { get; set; }
    }

    /// <summary>
    /// Only Tension is new here; the rest comes from the scatter line contract and the null and
    /// zero display contracts, whose ShowNullsAs and ShowZerosAs take StiShowEmptyCellsAs values.
    /// </summary>
    public interface IStiScatterSplineSeries :
        IStiScatterLineSeries,
        IStiScatterSeries,
        IStiBaseLineSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiAllowApplyColorNegative,
        IStiShowNullsSeries,
        IStiShowZerosSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeriesAs
    {
        float Tension { get; set; }
    }

    /// <summary>
    /// Same contract set as scatter spline but built on the plain base line contract; the spline
    /// area and spline range contracts below extend it.
    /// </summary>
    public interface IStiSplineSeries :
        IStiBaseLineSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiAllowApplyColorNegative,
        IStiShowNullsSeries,
        IStiShowZerosSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeriesAs
    {
        float Tension { get; set; }
    }

    public interface IStiSplineAreaSeries :
        IStiSplineSeries,
        IStiAllowApplyBrushNegative
    {
        bool TopmostLine { get; set; }

        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Adding IStiRangeSeries gives each point an end value through ValuesEnd, ValueDataColumnEnd
    /// or ListOfValuesEnd.
    /// </summary>
    public interface IStiSplineRangeSeries :
        IStiSplineSeries,
        IStiRangeSeries
    {
        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Line settings shared by the stacked line family; among the null and zero options it takes
    /// only ShowNulls, with no ShowNullsAs or zero handling.
    /// </summary>
    public interface IStiStackedBaseLineSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiShowNullsSeries
    {
        IStiMarker Marker { get; set; }

        IStiLineMarker LineMarker { get; set; }

        bool Lighting { get; set; }

        Color LineColor { get; set; }

        float LineWidth { get; set; }

        StiPenStyle LineStyle { get; set; }
    }

    /// <summary>
    /// Inherits both the stacked line contract and the stacked base line contract, and adds a fill
    /// brush and the negative-brush option.
    /// </summary>
    public interface IStiStackedAreaSeries :
        IStiStackedLineSeries,
        IStiStackedBaseLineSeries,
        IStiAllowApplyBrushNegative
    {
        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Stacked bar and stacked column declare the same members and inherit the same interfaces,
    /// only listed in a different order, which makes no difference in C#.
    /// </summary>
    public interface IStiStackedBarSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiSeriesBorderThickness,
        IStiFontIconsSeries,
        IStiAllowApplyBrushNegative,
        IStiShowZerosSeries,
        IStiCornerRadius
    {
        float Width { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }
    }

    public interface IStiStackedColumnSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiFontIconsSeries,
        IStiSeriesBorderThickness,
        IStiAllowApplyBrushNegative,
        IStiShowZerosSeries,
        IStiCornerRadius
    {
        float Width { get; set; }

        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }
    }

    public interface IStiStackedSplineSeries :
        IStiStackedBaseLineSeries,
        IStiAllowApplyColorNegative
    {
        float Tension { get; set; }
    }

    public interface IStiStackedSplineAreaSeries :
        IStiStackedSplineSeries,
        IStiAllowApplyBrushNegative
    {
        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Stepped line shares the spline contract set but has PointAtCenter in place of Tension;
    /// stepped area and stepped range extend it.
    /// </summary>
    public interface IStiSteppedLineSeries :
        IStiBaseLineSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiAllowApplyColorNegative,
        IStiShowNullsSeries,
        IStiShowZerosSeries,
        IStiShowNullsSeriesAs,
        IStiShowZerosSeriesAs
    {
        bool PointAtCenter { get; set; }
    }

    public interface IStiSteppedAreaSeries :
        IStiSteppedLineSeries,
        IStiAllowApplyBrushNegative
    {
        bool TopmostLine { get; set; }

        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Unlike spline range, stepped range also takes the negative-brush option.
    /// </summary>
    public interface IStiSteppedRangeSeries :
        IStiSteppedLineSeries,
        IStiRangeSeries,
        IStiAllowApplyBrushNegative
    {
        StiBrush Brush { get; set; }
    }

    public interface IStiStockSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiFinancialSeries,
        IStiAllowApplyColorNegative
    {
        Color LineColor { get; set; }

        StiPenStyle LineStyle { get; set; }

        float LineWidth { get; set; }
    }

    public interface IStiTreemapSeries :
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiSeriesBorderThickness,
        IStiFontIconsSeries,
        IStiCornerRadius
    {
        Color BorderColor { get; set; }

        StiBrush Brush { get; set; }
    }

    /// <summary>
    /// Represents the interface of the trend line of the series.
    /// </summary>
    public interface IStiTrendLine :
        ICloneable,
        IStiDefault,
        IStiJsonReportObject
    {
        bool AllowApplyStyle { get; set; }

        StiTrendLineCoreXF Core { get; set; }

        float LineWidth { get; set; }

        StiPenStyle LineStyle { get; set; }

        Color LineColor { get; set; }

        Font Font { get; set; }

        bool ShowShadow { get; set; }

        bool TitleVisible { get; set; }

        string Text { get; set; }

        StiTrendLine.StiTextPosition Position { get; set; }
    }

    public interface IStiWaterfallConnectorLine :
        ICloneable,
        IStiJsonReportObject
    {
        Color LineColor { get; set; }

        StiPenStyle LineStyle { get; set; }

        float LineWidth { get; set; }

        bool Visible { get; set; }
    }

    /// <summary>
    /// Declared internal, so only code in this assembly can use it, while its ConnectorLine and
    /// Total types are public.
    /// </summary>
    internal interface IStiWaterfallSeries :
        IStiClusteredColumnSeries,
        IStiSeries,
        ICloneable,
        IStiJsonReportObject,
        IStiAllowApplyBrushNegative,
        IStiFontIconsSeries,
        IStiSeriesBorderThickness,
        IStiShowZerosSeries,
        IStiCornerRadius
    {
        IStiWaterfallConnectorLine ConnectorLine { get; set; }

        IStiWaterfallTotal Total { get; set; }
    }

    public interface IStiWaterfallTotal :
        ICloneable,
        IStiJsonReportObject
    {
        string Text { get; set; }

        bool Visible { get; set; }
    }
}
