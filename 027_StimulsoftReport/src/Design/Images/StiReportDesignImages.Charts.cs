/*
 * Maps each chart type to its icon by passing the bare chart name, the requested size and the
 * cache flag to the enclosing class's GetChartImage, then returning its result. Unlike the action
 * icons, these names carry no category prefix, and allowCache is passed by position as the third
 * argument rather than by name. Every method is a one-line static forwarder with ExtraMedium and
 * true as defaults. None of them takes an error-processing or theme argument. The literal, not the
 * method name, decides which image is requested, and nothing here holds state or needs calls in a
 * given order.
 */
#region Stimulsoft.Report.Design.Images.Charts

using Stimulsoft.Base;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Charts

        /// <summary>
        /// Charts.
        /// </summary>
        public static partial class Charts
        {
            /// <summary>
            /// Charts (Area).
            /// </summary>
            public static Image Area(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The literal "Area" goes to GetChartImage as is. Size and allowCache follow
                // positionally, so their order must match that method's parameter list.
                return GetChartImage("Area", size, allowCache);
            }
            /// <summary>
            /// Charts (Area3D).
            /// </summary>
            public static Image Area3D(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Area3D" differs from "Area", so the two are separate lookups.
                return GetChartImage("Area3D", size, allowCache);
            }
            /// <summary>
            /// Charts (BoxAndWhisker).
            /// </summary>
            public static Image BoxAndWhisker(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Size and allowCache go through unchanged; this class does no validation.
                return GetChartImage("BoxAndWhisker", size, allowCache);
            }
            /// <summary>
            /// Charts (Bubble).
            /// </summary>
            public static Image Bubble(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The result of GetChartImage for "Bubble" is returned without wrapping.
                return GetChartImage("Bubble", size, allowCache);
            }
            /// <summary>
            /// Charts (Candlestick).
            /// </summary>
            public static Image Candlestick(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends the "Candlestick" key with the same two arguments as every chart method
                // here.
                return GetChartImage("Candlestick", size, allowCache);
            }
            /// <summary>
            /// Charts (ClusteredBar).
            /// </summary>
            public static Image ClusteredBar(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // ClusteredBar and ClusteredColumn share the Clustered prefix but request separate
                // keys.
                return GetChartImage("ClusteredBar", size, allowCache);
            }
            /// <summary>
            /// Charts (ClusteredColumn).
            /// </summary>
            public static Image ClusteredColumn(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("ClusteredColumn", size, allowCache);
            }
            /// <summary>
            /// Charts (ClusteredColumn3D).
            /// </summary>
            public static Image ClusteredColumn3D(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This 3D column variant sends "ClusteredColumn3D", a different key from the flat
                // "ClusteredColumn".
                return GetChartImage("ClusteredColumn3D", size, allowCache);
            }
            /// <summary>
            /// Charts (Doughnut).
            /// </summary>
            public static Image Doughnut(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The defaults ExtraMedium and true are compiled into each caller, so changing
                // them takes effect in callers only after they are rebuilt.
                return GetChartImage("Doughnut", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedArea).
            /// </summary>
            public static Image FullStackedArea(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This starts the FullStacked group, where each key is FullStacked followed by its
                // base chart name.
                return GetChartImage("FullStackedArea", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedBar).
            /// </summary>
            public static Image FullStackedBar(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends "FullStackedBar", following the FullStacked-plus-base pattern.
                return GetChartImage("FullStackedBar", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedColumn).
            /// </summary>
            public static Image FullStackedColumn(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("FullStackedColumn", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedColumn3D).
            /// </summary>
            public static Image FullStackedColumn3D(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Appends 3D to the base key, mirroring ClusteredColumn3D.
                return GetChartImage("FullStackedColumn3D", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedLine).
            /// </summary>
            public static Image FullStackedLine(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("FullStackedLine", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedSpline).
            /// </summary>
            public static Image FullStackedSpline(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("FullStackedSpline", size, allowCache);
            }
            /// <summary>
            /// Charts (FullStackedSplineArea).
            /// </summary>
            public static Image FullStackedSplineArea(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "FullStackedSplineArea" joins spline and area in one literal and is separate
                // from "SplineArea" further down.
                return GetChartImage("FullStackedSplineArea", size, allowCache);
            }
            /// <summary>
            /// Charts (Funnel).
            /// </summary>
            public static Image Funnel(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Funnel" and "FunnelWeightedSlices" are different literals and so different
                // requests.
                return GetChartImage("Funnel", size, allowCache);
            }
            /// <summary>
            /// Returns the icon for the "Sankey" key through the same GetChartImage call as the
            /// surrounding chart types, with the same ExtraMedium and caching defaults.
            /// </summary>
            public static Image Sankey(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("Sankey", size, allowCache);
            }
            /// <summary>
            /// Charts (FunnelWeightedSlices).
            /// </summary>
            public static Image FunnelWeightedSlices(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This method is declared after Sankey, but declaration order has no effect on
                // which key is requested.
                return GetChartImage("FunnelWeightedSlices", size, allowCache);
            }
            /// <summary>
            /// Charts (Gantt).
            /// </summary>
            public static Image Gantt(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // allowCache is forwarded as given, so false reaches GetChartImage unchanged for
                // "Gantt".
                return GetChartImage("Gantt", size, allowCache);
            }
            /// <summary>
            /// Charts (Histogram).
            /// </summary>
            public static Image Histogram(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("Histogram", size, allowCache);
            }
            /// <summary>
            /// Charts (Line).
            /// </summary>
            public static Image Line(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // The Line3D and stacked line keys are separate strings, not built from "Line".
                return GetChartImage("Line", size, allowCache);
            }
            /// <summary>
            /// Charts (Line3D).
            /// </summary>
            public static Image Line3D(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Line3D" is written with a capital D, the same spelling as "Area3D".
                return GetChartImage("Line3D", size, allowCache);
            }
            /// <summary>
            /// Charts (Pareto).
            /// </summary>
            public static Image Pareto(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("Pareto", size, allowCache);
            }
            /// <summary>
            /// Charts (Pictorial).
            /// </summary>
            public static Image Pictorial(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Pictorial and PictorialStacked differ only by the Stacked suffix in their keys.
                return GetChartImage("Pictorial", size, allowCache);
            }
            /// <summary>
            /// Charts (PictorialStacked).
            /// </summary>
            public static Image PictorialStacked(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("PictorialStacked", size, allowCache);
            }
            /// <summary>
            /// Charts (Pie).
            /// </summary>
            public static Image Pie(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Pie" is the flat key; the 3D variant follows as a separate literal.
                return GetChartImage("Pie", size, allowCache);
            }
            /// <summary>
            /// Charts (Pie3d).
            /// </summary>
            public static Image Pie3d(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This key is written "Pie3d" with a lowercase d, unlike "Area3D" and "Line3D",
                // and the string is sent exactly as written.
                return GetChartImage("Pie3d", size, allowCache);
            }
            /// <summary>
            /// Charts (RadarArea).
            /// </summary>
            public static Image RadarArea(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // In the radar group, RadarArea, RadarLine and RadarPoint each send Radar followed
                // by the series shape.
                return GetChartImage("RadarArea", size, allowCache);
            }
            /// <summary>
            /// Charts (RadarLine).
            /// </summary>
            public static Image RadarLine(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "RadarLine" is requested independently of the other radar keys.
                return GetChartImage("RadarLine", size, allowCache);
            }
            /// <summary>
            /// Charts (RadarPoint).
            /// </summary>
            public static Image RadarPoint(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("RadarPoint", size, allowCache);
            }
            /// <summary>
            /// Charts (Polar).
            /// </summary>
            public static Image Polar(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Polar" is a separate request from "PolarStacked" below.
                return GetChartImage("Polar", size, allowCache);
            }
            /// <summary>
            /// Charts (PolarStacked).
            /// </summary>
            public static Image PolarStacked(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("PolarStacked", size, allowCache);
            }
            /// <summary>
            /// Charts (Range).
            /// </summary>
            public static Image Range(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Range" does not share a lookup with "RangeBar" or "SplineRange", which use
                // different literals.
                return GetChartImage("Range", size, allowCache);
            }
            /// <summary>
            /// Charts (RangeBar).
            /// </summary>
            public static Image RangeBar(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends "RangeBar" with the default size and cache flag unless the caller
                // overrides them.
                return GetChartImage("RangeBar", size, allowCache);
            }
            /// <summary>
            /// Charts (Ribbon).
            /// </summary>
            public static Image Ribbon(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("Ribbon", size, allowCache);
            }
            /// <summary>
            /// Charts (Scatter).
            /// </summary>
            public static Image Scatter(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Scatter, ScatterLine and ScatterSpline each pass their full name as the key.
                return GetChartImage("Scatter", size, allowCache);
            }
            /// <summary>
            /// Charts (ScatterLine).
            /// </summary>
            public static Image ScatterLine(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("ScatterLine", size, allowCache);
            }
            /// <summary>
            /// Charts (ScatterSpline).
            /// </summary>
            public static Image ScatterSpline(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Sends "ScatterSpline"; it has no link to the plain "Spline" key below.
                return GetChartImage("ScatterSpline", size, allowCache);
            }
            /// <summary>
            /// Charts (SeriesNew).
            /// </summary>
            public static Image SeriesNew(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "SeriesNew" sits among the chart types and goes through the same GetChartImage
                // call with no extra arguments.
                return GetChartImage("SeriesNew", size, allowCache);
            }
            /// <summary>
            /// Charts (Spline).
            /// </summary>
            public static Image Spline(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // "Spline" is a separate key from "SplineArea" and "SplineRange", which follow.
                return GetChartImage("Spline", size, allowCache);
            }
            /// <summary>
            /// Charts (SplineArea).
            /// </summary>
            public static Image SplineArea(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                return GetChartImage("SplineArea", size, allowCache);
            }
            /// <summary>
            /// Charts (SplineRange).
            /// </summary>
            public static Image SplineRange(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // Only the exact literal is passed, so as far as this code goes, "SplineRange" has
                // no link to "Range".
                return GetChartImage("SplineRange", size, allowCache);
            }
            /// <summary>
            /// Charts (StackedArea).
            /// </summary>
            public static Image StackedArea(StiImageSize size = StiImageSize.ExtraMedium, bool allowCache = true)
            {
                // This is the last chart forwarder. Like the others, it returns GetChartImage's
                // result with no fallback or post-processing in this class.
                return GetChartImage("StackedArea", size, allowCache);
            }
        }

        #endregion
    }
}
#endregion
