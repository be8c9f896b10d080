/*
 * Finds the parts of a rendered dashboard chart under a point, finds selected series elements, and
 * places tooltips. Every entry point first obtains a chart geometry tree through GetChartGeom,
 * which renders the chart into a rectangle at the origin sized like the chart area. It keeps the
 * last tree in static fields shared by all callers, keyed by chart element and rectangle. Point
 * lookups move screen coordinates into that local space. The selection and tooltip routines walk
 * the tree recursively through ChildGeoms. ResetChartGeomCache disposes the kept tree.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    public static class StiChartElementInteractionHelper
    {
        #region Selection

        /// <summary>
        /// Flattens the whole geometry tree and returns every node implementing IStiSeriesElement
        /// whose IsSelected is true.
        /// </summary>
        public static List<IStiSeriesElement> GetSeriesElementGeomsIsSelected(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            var chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom);
            return GetSeriesElementGeomsIsSelected(chartGeom.ChildGeoms);
        }

        /// <summary>
        /// Recurses into each node's children even when the node itself matched, so nested series
        /// elements are found as well; a null list yields an empty result.
        /// </summary>
        static List<IStiSeriesElement> GetSeriesElementGeomsIsSelected(List<StiCellGeom> geoms)
        {
            var result = new List<IStiSeriesElement>();
            if (geoms == null) return result;

            foreach (var geom in geoms)
            {
                var seriesGeom = geom as IStiSeriesElement;
                if (seriesGeom != null && seriesGeom.IsSelected) 
                    result.Add(seriesGeom);

                var childList = GetSeriesElementGeomsIsSelected(geom.ChildGeoms);
                result.AddRange(childList);
            }
            return result;
        }
        
        /// <summary>
        /// Unlike the selection search, this matches the concrete StiSeriesElementGeom type and
        /// ignores IsSelected.
        /// </summary>
        internal static List<StiSeriesElementGeom> GetSeriesElementGeoms(List<StiCellGeom> geoms)
        {
            var result = new List<StiSeriesElementGeom>();
            if (geoms == null) return result;

            foreach (var geom in geoms)
            {
                var seriesGeom = geom as StiSeriesElementGeom;
                if (seriesGeom != null) 
                    result.Add(seriesGeom);

                var childList = GetSeriesElementGeoms(geom.ChildGeoms);
                result.AddRange(childList);
            }
            return result;
        }

        /// <summary>
        /// Clears IsSelected on the cached or freshly rendered tree, so a later
        /// GetSeriesElementGeomsIsSelected on the same cached tree sees no selection.
        /// </summary>
        public static void ResetSeriesElementGeomsSelection(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            var chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom);
            ResetSeriesElementGeomsSelection(chartGeom.ChildGeoms);
        }

        static void ResetSeriesElementGeomsSelection(List<StiCellGeom> geoms)
        {
            if (geoms == null) return;

            foreach (var geom in geoms)
            {
                var seriesGeom = geom as StiSeriesElementGeom;
                if (seriesGeom != null) 
                    seriesGeom.IsSelected = false;
                ResetSeriesElementGeomsSelection(geom.ChildGeoms);
            }
        }

        #endregion

        #region Interaction

        /// <summary>
        /// The cache holds a single chart. Asking for another element or another rectangle renders
        /// again and replaces all three fields.
        /// </summary>
        static StiChartElement cachedChart;
        static StiCellGeom cachedChartGeom;
        static RectangleD cachedChartRect = RectangleD.Empty;

        static StiCellGeom GetGeomAt(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom, typeNotUse);
            // The geometry was rendered with its top-left corner at zero, so the point is shifted
            // by the chart origin: with chartRect.X = 100, x = 130 becomes 30.
            x -= (float)chartRect.X;
            y -= (float)chartRect.Y;

            return chartGeom.GetGeomAt(chartGeom, x, y, typeNotUse);
        }

        static List<IStiGeomInteraction> GetGeomsAt(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom, typeNotUse);
            x -= (float)chartRect.X;
            y -= (float)chartRect.Y;

            return chartGeom.GetGeomsAt(chartGeom, x, y, typeNotUse);
        }

        /// <summary>
        /// Returns the cached tree only when the element is the same object, the rectangle is equal
        /// and no type is excluded. Otherwise it renders anew, and that result replaces the cache
        /// even when a type was excluded.
        /// </summary>
        internal static StiCellGeom GetChartGeom(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom, Type typeNotUse = null)
        {
            StiCellGeom chartGeom;

            if (cachedChart == chartElement && cachedChartGeom != null && cachedChartRect.Equals(chartRect) && typeNotUse == null)
            {
                chartGeom = cachedChartGeom;
            }
            else
            {
                // Measurement goes through the report's global measure graphics, and the zoom is
                // passed to the context so the geometry matches the zoomed drawing.
                var painter = new StiGdiContextPainter(StiReport.GlobalMeasureGraphics);
                var context = new StiContext(painter, true, false, false, zoom);
                chartGeom = chart.Core.Render(context, new RectangleF(0, 0, (float)chartRect.Width, (float)chartRect.Height), true);

                cachedChart = chartElement;
                cachedChartGeom = chartGeom;
                cachedChartRect = chartRect;
            }

            return chartGeom;
        }

        public static IStiGeomInteraction GetInteraction(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            return GetGeomAt(chart, chartElement, chartRect, x, y, out chartGeom, zoom, typeNotUse) as IStiGeomInteraction;
        }

        public static List<IStiGeomInteraction> GetInteractions(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            return GetGeomsAt(chart, chartElement, chartRect, x, y, out chartGeom, zoom, typeNotUse);
        }

        public static StiInteractionToolTipPointOptions GetInteractionTooltipAbsolutePoint(StiCellGeom cellGeom, StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            // Tooltip positions are accumulated from the chart's own client origin downward.
            var chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom);            
            var basePoint = new PointF(chartGeom.ClientRectangle.X, chartGeom.ClientRectangle.Y);

            return GetAbsolutePoint(basePoint, cellGeom, chartGeom);
        }

        /// <summary>
        /// Depth-first search for cellGeom. basePoint carries the summed client offsets of all
        /// ancestors, so the returned tooltip points are absolute. If the target has no tooltip
        /// point, the search keeps descending. The result is null when nothing is found.
        /// </summary>
        static StiInteractionToolTipPointOptions GetAbsolutePoint(PointF basePoint, StiCellGeom cellGeom, StiCellGeom parentGeom)
        {
            foreach (var childGeom in parentGeom.ChildGeoms)
            {
                if (childGeom == cellGeom)
                {
                    var iseg = childGeom as IStiSeriesElement;
                    if (iseg != null)
                    {
                        var points = iseg.GetToolTipPoint();
                        if (points != null && points.ToolTipPoint != null)
                        {
                            points.Offset(basePoint.X, basePoint.Y);
                            return points; 
                        }
                    }                    
                }
                if (childGeom.ChildGeoms != null)
                {
                    // A child at (10, 20) under a base of (5, 5) gives its children a base of (15,
                    // 25).
                    var point = new PointF(basePoint.X + childGeom.ClientRectangle.X, basePoint.Y + childGeom.ClientRectangle.Y);
                    var res = GetAbsolutePoint(point, cellGeom, childGeom);
                    if (res != null) return res;
                }
            }
            return null;
        }

        /// <summary>
        /// Resets chart geom cache. Call it when you're finished working with Chart.
        /// </summary>
        public static void ResetChartGeomCache()
        {
            // Clearing the geometry is enough to force the next GetChartGeom to render again,
            // because the cache check needs a non-null geometry.
            if (cachedChartGeom != null)
            {
                cachedChartGeom.Dispose();
                cachedChartGeom = null;
            }
            cachedChart = null;
        }
        #endregion
    }
}
