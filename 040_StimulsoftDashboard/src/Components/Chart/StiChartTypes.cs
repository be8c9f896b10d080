/*
 * Sorts chart series types into families, with one static predicate per family; each predicate is
 * a plain chain of equality tests over StiChartSeriesType values, with no shared state and no
 * required call order. The families overlap rather than split the enum: a type can pass several
 * predicates and some types pass none, so callers that branch on them must decide which test comes
 * first. For example, Gantt passes IsAxisArea, IsBar and IsRange, while Pie passes only IsPie. An
 * enum member left out of these lists returns false from every predicate.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    public static class StiChartTypes
    {
        /// <summary>
        /// Matches the widest family here: the clustered, stacked, full-stacked, scatter, range,
        /// financial, stepped, Pareto, Ribbon, Waterfall, BoxAndWhisker and Heatmap types. Every
        /// type accepted by IsStacked, IsFullStacked, IsLine, IsScatter, IsBar, IsRange or
        /// IsFinancial also passes this test. The 3D types return false here because
        /// IsAxisAreaChart3D covers them. Pie, doughnut, radar, funnel, pictorial, treemap and
        /// sunburst types also return false.
        /// </summary>
        public static bool IsAxisArea(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.ClusteredBar ||
                type == StiChartSeriesType.ClusteredColumn ||
                type == StiChartSeriesType.Pareto ||
                type == StiChartSeriesType.Ribbon ||
                type == StiChartSeriesType.Histogram ||
                type == StiChartSeriesType.FullStackedArea ||
                type == StiChartSeriesType.FullStackedBar ||
                type == StiChartSeriesType.FullStackedColumn ||
                type == StiChartSeriesType.FullStackedLine ||
                type == StiChartSeriesType.FullStackedSpline ||
                type == StiChartSeriesType.FullStackedSplineArea ||
                type == StiChartSeriesType.StackedBar ||
                type == StiChartSeriesType.StackedColumn ||
                type == StiChartSeriesType.StackedLine ||
                type == StiChartSeriesType.StackedSpline ||
                type == StiChartSeriesType.StackedArea ||
                type == StiChartSeriesType.StackedSplineArea ||
                type == StiChartSeriesType.Scatter ||
                type == StiChartSeriesType.ScatterLine ||
                type == StiChartSeriesType.ScatterSpline ||
                type == StiChartSeriesType.Candlestick ||
                type == StiChartSeriesType.Stock ||
                type == StiChartSeriesType.Gantt ||
                type == StiChartSeriesType.Bubble ||
                type == StiChartSeriesType.Area ||
                type == StiChartSeriesType.Line ||
                type == StiChartSeriesType.Spline ||
                type == StiChartSeriesType.SplineArea ||
                type == StiChartSeriesType.SplineRange ||
                type == StiChartSeriesType.Range ||
                type == StiChartSeriesType.RangeBar ||
                type == StiChartSeriesType.SteppedArea ||
                type == StiChartSeriesType.SteppedLine ||
                type == StiChartSeriesType.SteppedRange ||
                type == StiChartSeriesType.Waterfall ||
                type == StiChartSeriesType.BoxAndWhisker ||
                type == StiChartSeriesType.Heatmap;
        }

        /// <summary>
        /// Matches only the six plain stacked types. The full-stacked variants return false and are
        /// tested by IsFullStacked, so code that wants both groups must call both.
        /// </summary>
        public static bool IsStacked(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.StackedBar ||
                type == StiChartSeriesType.StackedColumn ||
                type == StiChartSeriesType.StackedLine ||
                type == StiChartSeriesType.StackedSpline ||
                type == StiChartSeriesType.StackedArea ||
                type == StiChartSeriesType.StackedSplineArea;
        }

        /// <summary>
        /// Matches the line and area types, including their stacked, full-stacked, scatter, stepped
        /// and range variants, and every match also passes IsAxisArea. Bubble passes IsScatter but
        /// not this test, and RangeBar and Gantt pass IsRange but not this one, so neither of those
        /// families is a subset of this test.
        /// </summary>
        public static bool IsLine(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.FullStackedArea ||
                type == StiChartSeriesType.FullStackedLine ||
                type == StiChartSeriesType.FullStackedSpline ||
                type == StiChartSeriesType.FullStackedSplineArea ||
                type == StiChartSeriesType.StackedLine ||
                type == StiChartSeriesType.StackedSpline ||
                type == StiChartSeriesType.StackedArea ||
                type == StiChartSeriesType.StackedSplineArea ||
                type == StiChartSeriesType.Scatter ||
                type == StiChartSeriesType.ScatterLine ||
                type == StiChartSeriesType.ScatterSpline ||
                type == StiChartSeriesType.Area ||
                type == StiChartSeriesType.Line ||
                type == StiChartSeriesType.Spline ||
                type == StiChartSeriesType.SplineArea ||
                type == StiChartSeriesType.SplineRange ||
                type == StiChartSeriesType.Range ||
                type == StiChartSeriesType.SteppedArea ||
                type == StiChartSeriesType.SteppedLine ||
                type == StiChartSeriesType.SteppedRange;
        }

        /// <summary>
        /// Includes Bubble as well as the three scatter variants, so this test is wider than the
        /// scatter entries of IsLine.
        /// </summary>
        public static bool IsScatter(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Scatter ||
                type == StiChartSeriesType.ScatterLine ||
                type == StiChartSeriesType.ScatterSpline ||
                type == StiChartSeriesType.Bubble;
        }

        /// <summary>
        /// Matches the bar types and Gantt. Column counterparts such as ClusteredColumn and
        /// StackedColumn return false.
        /// </summary>
        public static bool IsBar(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.ClusteredBar ||
                type == StiChartSeriesType.FullStackedBar ||
                type == StiChartSeriesType.StackedBar ||
                type == StiChartSeriesType.Gantt;
        }

        /// <summary>
        /// Gantt is counted as a range here, so a Gantt series passes both this test and IsBar.
        /// </summary>
        public static bool IsRange(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Range ||
                type == StiChartSeriesType.RangeBar ||
                type == StiChartSeriesType.SteppedRange ||
                type == StiChartSeriesType.SplineRange ||
                type == StiChartSeriesType.Gantt;
        }

        /// <summary>
        /// Candlestick and Stock are the only financial types, and both also pass IsAxisArea.
        /// </summary>
        public static bool IsFinancial(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Candlestick ||
                type == StiChartSeriesType.Stock;
        }

        /// <summary>
        /// Only the flat Pie type matches; Pie3d and Doughnut have their own tests and return false
        /// here.
        /// </summary>
        public static bool IsPie(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Pie;
        }

        public static bool IsPie3d(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Pie3d;
        }

        /// <summary>
        /// Covers the three radar variants, none of which passes IsAxisArea.
        /// </summary>
        public static bool IsRadar(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.RadarPoint ||
                type == StiChartSeriesType.RadarLine ||
                type == StiChartSeriesType.RadarArea;
        }

        public static bool IsDoughnut(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Doughnut;
        }

        public static bool IsFunnel(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Funnel ||
                type == StiChartSeriesType.FunnelWeightedSlices;
        }

        /// <summary>
        /// PictorialStacked also passes IsPictorial, so this test alone tells it apart from plain
        /// Pictorial.
        /// </summary>
        public static bool IsPictorialStacked(StiChartSeriesType type)
        {
            return type == StiChartSeriesType.PictorialStacked;
        }

        /// <summary>
        /// Heatmap also passes IsAxisArea, so it belongs both to that family and to its own.
        /// </summary>
        public static bool IsHeatmap(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Heatmap;
        }

        public static bool IsTreemap(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Treemap;
        }

        /// <summary>
        /// Pareto, like Ribbon, Waterfall and BoxAndWhisker, has a single-type test and also passes
        /// IsAxisArea.
        /// </summary>
        public static bool IsPareto(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Pareto;
        }

        public static bool IsRibbon(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Ribbon;
        }

        public static bool IsSunburst(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Sunburst;
        }

        public static bool IsWaterfall(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Waterfall;
        }

        /// <summary>
        /// Matches the six full-stacked types and shares no member with IsStacked.
        /// FullStackedColumn3D is not included and is matched only by IsAxisAreaChart3D.
        /// </summary>
        public static bool IsFullStacked(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.FullStackedArea ||
                type == StiChartSeriesType.FullStackedBar ||
                type == StiChartSeriesType.FullStackedColumn ||
                type == StiChartSeriesType.FullStackedLine ||
                type == StiChartSeriesType.FullStackedSpline ||
                type == StiChartSeriesType.FullStackedSplineArea;
        }

        public static bool IsPictorial(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Pictorial ||
                type == StiChartSeriesType.PictorialStacked;
        }

        public static bool IsBoxAndWhisker(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.BoxAndWhisker;
        }

        public static bool IsClusteredBar(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.ClusteredBar;
        }

        /// <summary>
        /// ClusteredColumn3D has a separate test and returns false here.
        /// </summary>
        public static bool IsClusteredColumn(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.ClusteredColumn;
        }

        public static bool IsClusteredColumn3D(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.ClusteredColumn3D;
        }

        /// <summary>
        /// Line3D fails both IsLine and IsAxisArea; it is matched only here and by
        /// IsAxisAreaChart3D.
        /// </summary>
        public static bool IsLine3D(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Line3D;
        }

        /// <summary>
        /// Matches the five 3D axis types, none of which passes IsAxisArea. The two tests therefore
        /// never overlap, and code that handles every axis chart needs both. Pie3d is not in this
        /// set.
        /// </summary>
        public static bool IsAxisAreaChart3D(StiChartSeriesType type)
        {
            return
                type == StiChartSeriesType.Line3D ||
                type == StiChartSeriesType.ClusteredColumn3D ||
                type == StiChartSeriesType.StackedColumn3D ||
                type == StiChartSeriesType.FullStackedColumn3D ||
                type == StiChartSeriesType.Area3D;
        }
    }
}
