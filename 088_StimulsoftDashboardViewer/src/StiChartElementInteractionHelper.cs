/*
 * Hit-tests a dashboard chart and tracks which of its series elements are selected, by rendering
 * the chart core into a tree of cell geometries and walking that tree. Every public method gets
 * the tree from GetChartGeom, which keeps one rendered tree in static fields and reuses it while
 * the same chart element and rectangle are asked for with no excluded type. Selection queries and
 * resets recurse through ChildGeoms. Hit-testing shifts viewer coordinates to the chart's own
 * origin before asking the root geometry. ResetChartGeomCache disposes the kept tree so the next
 * call renders afresh.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Report;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Painters;
using Stimulsoft.Dashboard.Components.Chart;

namespace Stimulsoft.Dashboard.Viewer
{
    public static class StiChartElementInteractionHelper
    {
        #region Fields
        /// <summary>
        /// These three fields form a single-entry cache shared by all callers, so only one chart's
        /// geometry is held at a time.
        /// </summary>
        private static StiChartElement cachedChart;
        private static RectangleD cachedChartRect = RectangleD.Empty;
        private static StiCellGeom cachedChartGeom;
        #endregion

        #region Methods
        public static List<StiSeriesElementGeom> GetSeriesElementGeomsIsSelected(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            return GetSeriesElementGeomsIsSelected(GetChartGeom(chart, chartElement, chartRect, zoom).ChildGeoms);
        }

        /// <summary>
        /// The search is depth-first, so a selected parent is listed before any selected
        /// descendants; a null child list ends that branch with an empty result.
        /// </summary>
        private static List<StiSeriesElementGeom> GetSeriesElementGeomsIsSelected(List<StiCellGeom> geoms)
        {
            var list = new List<StiSeriesElementGeom>();
            if (geoms == null)
                return list;

            foreach (var geom in geoms)
            {
                var geom1 = geom as StiSeriesElementGeom;

                if (geom1 != null && geom1.IsSelected)
                    list.Add(geom1);

                var res = GetSeriesElementGeomsIsSelected(geom.ChildGeoms);
                list.AddRange(res);
            }

            return list;
        }

        /// <summary>
        /// Reset IsSelected on all series elemets is selected
        /// </summary>
        public static void ResetSeriesElementGeomsSelection(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            ResetSeriesElementGeomsSelection(GetChartGeom(chart, chartElement, chartRect, zoom).ChildGeoms);
        }

        private static void ResetSeriesElementGeomsSelection(List<StiCellGeom> geoms)
        {
            if (geoms == null)
                return;

            foreach (var geom in geoms)
            {
                var geom1 = geom as StiSeriesElementGeom;
                if (geom1 != null)
                    geom1.IsSelected = false;

                ResetSeriesElementGeomsSelection(geom.ChildGeoms);
            }
        }

        private static StiCellGeom GetGeomAt(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom, typeNotUse);

            // The geometry is rendered at origin 0,0, so a click at (110, 60) on a chart placed at
            // (100, 50) is tested at (10, 10).
            x -= (float)chartRect.X;
            y -= (float)chartRect.Y;

            return chartGeom.GetGeomAt(chartGeom, x, y, typeNotUse);
        }

        private static StiCellGeom GetChartGeom(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float zoom, Type typeNotUse = null)
        {
            StiCellGeom result;

            // Reuse needs the same element reference, an equal rectangle and no excluded type; a
            // call that passes typeNotUse always renders anew and replaces the cached tree.
            if (cachedChart == chartElement && cachedChartGeom != null && cachedChartRect.Equals(chartRect) && typeNotUse == null)
            {
                result = cachedChartGeom;
            }
            else
            {
                // Renders with the global measuring graphics at the given zoom, using only the
                // rectangle's width and height.
                var context = new StiContext(new StiGdiContextPainter(StiReport.GlobalMeasureGraphics), true, false, false, zoom);
                result = chart.Core.Render(context, new RectangleF(0f, 0f, (float)chartRect.Width, (float)chartRect.Height), true);

                cachedChart = chartElement;
                cachedChartGeom = result;
                cachedChartRect = chartRect;
            }

            return result;
        }

        public static IStiGeomInteraction GetInteraction(StiChart chart, StiChartElement chartElement, RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, Type typeNotUse = null)
        {
            return GetGeomAt(chart, chartElement, chartRect, x, y, out chartGeom, zoom, typeNotUse);
        }

        public static void ResetChartGeomCache()
        {
            if (cachedChartGeom != null)
            {
                // The tree is disposed before it is dropped, and clearing cachedChart makes the
                // next GetChartGeom call render again even for the same element.
                cachedChartGeom.Dispose();
                cachedChartGeom = null;
            }
            cachedChart = null;
        }
        #endregion
    }
}
