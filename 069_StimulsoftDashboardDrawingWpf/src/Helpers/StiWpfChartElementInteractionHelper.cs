/*
 * Finds chart series elements in a tree of rendered chart geometry, clears their selection and
 * hit-tests a point against that tree. The selection lookup walks the geometry that the chart atom
 * last stored. Clearing selection and hit-testing render a new geometry tree on each call, using a
 * stub animation painter and a context built at the given zoom. Every walk is recursive over
 * ChildGeoms, so matches at any depth are found. A static cached geometry can be disposed and
 * cleared through ResetChartGeomCache.
 */
using System.Collections.Generic;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Context;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters.Animation;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    public static class StiWpfChartElementInteractionHelper
    {
        /// <summary>
        /// Disposed and set to null by ResetChartGeomCache.
        /// </summary>
        private static StiCellGeom cachedChartGeom;
        private static RectangleD cachedChartRect = RectangleD.Empty;

        #region SelectionAndOpacity

        public static List<IStiSeriesElement> GetSeriesElementGeomsIsSelected(StiChart chart, 
            StiWpfChartAtom atom, StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            // Only the atom's stored geometry is read, so the result reflects the last render of
            // that atom, and an atom with no geometry yields an empty list.
            var chartGeom = atom.LastChartGeom;
            return GetSeriesElementGeomsIsSelected(chartGeom?.ChildGeoms);
        }

        private static List<IStiSeriesElement> GetSeriesElementGeomsIsSelected(List<StiCellGeom> geoms)
        {
            var seriesElementGeoms = new List<IStiSeriesElement>();
            if (geoms == null)
                return seriesElementGeoms;

            // Walks the tree depth-first, adding each node before the matches in its subtree, so
            // parents come before their descendants in the result.
            foreach (var cellGeom in geoms)
            {
                if (cellGeom is IStiSeriesElement seriesElement && seriesElement.IsSelected)
                    seriesElementGeoms.Add(seriesElement);

                var elementGeom = GetSeriesElementGeomsIsSelected(cellGeom.ChildGeoms);
                seriesElementGeoms.AddRange(elementGeom);
            }

            return seriesElementGeoms;
        }

        internal static List<StiSeriesElementGeom> GetSeriesElementGeoms(List<StiCellGeom> geoms)
        {
            var seriesElementGeoms = new List<StiSeriesElementGeom>();
            if (geoms == null)
                return seriesElementGeoms;

            foreach (var cellGeom in geoms)
            {
                // A node's subtree is searched whether or not the node itself matches, so series
                // geoms nested under other series geoms are also collected.
                if (cellGeom is StiSeriesElementGeom)
                    seriesElementGeoms.Add(cellGeom as StiSeriesElementGeom);

                var elementGeom = GetSeriesElementGeoms(cellGeom.ChildGeoms);
                seriesElementGeoms.AddRange(elementGeom);
            }

            return seriesElementGeoms;
        }

        public static void ResetSeriesElementGeomsSelection(StiChart chart, 
            StiChartElement chartElement, RectangleD chartRect, float zoom)
        {
            var chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom);
            // This tree is rendered by GetChartGeom on this call, so the cleared flags belong to
            // the new tree.
            ResetSeriesElementGeomsSelection(chartGeom.ChildGeoms);
        }

        private static void ResetSeriesElementGeomsSelection(List<StiCellGeom> geoms)
        {
            if (geoms == null)
                return;

            foreach (var cellGeom in geoms)
            {
                if (cellGeom is IStiSeriesElement seriesElement)
                    seriesElement.IsSelected = false;

                ResetSeriesElementGeomsSelection(cellGeom.ChildGeoms);
            }
        }
        #endregion

        #region Tooltips

        private static StiCellGeom GetGeomAt(StiChart chart, StiChartElement chartElement, 
            RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, System.Type typeNotUse = null)
        {
            chartGeom = GetChartGeom(chart, chartElement, chartRect, zoom, typeNotUse);

            // The geometry is rendered at origin (0,0), so the point is shifted into chart-local
            // space; with chartRect at (100,50), the point (130,80) becomes (30,30).
            x -= (float)chartRect.X;
            y -= (float)chartRect.Y;

            // typeNotUse is passed unchanged to the geometry's own GetGeomAt.
            return chartGeom.GetGeomAt(chartGeom, x, y, typeNotUse);
        }

        internal static StiCellGeom GetChartGeom(StiChart chart, StiChartElement chartElement, 
            RectangleD chartRect, float zoom, System.Type typeNotUse = null)
        {
            var stubChartPainter = new StiWpfDashboardAnimationChartPainter(null, null, null, null);
            var context = new StiContext(stubChartPainter, true, false, false, zoom);

            // Rendering into a rectangle at (0,0) with the chart's width and height makes every
            // geom coordinate relative to the chart's top-left corner.
            var chartGeom = chart.Core.Render(context,
                new System.Drawing.RectangleF(0, 0, (float)chartRect.Width, (float)chartRect.Height), true);
            return chartGeom;
        }
        public static IStiGeomInteraction GetInteraction(StiChart chart, StiChartElement chartElement, 
            RectangleD chartRect, float x, float y, out StiCellGeom chartGeom, float zoom, System.Type typeNotUse = null)
        {
            // Returns null when the hit geom does not implement IStiGeomInteraction or when
            // nothing is hit.
            return GetGeomAt(chart, chartElement, chartRect, x, y, out chartGeom, zoom, typeNotUse) as IStiGeomInteraction;
        }

        public static void ResetChartGeomCache()
        {
            if (cachedChartGeom != null)
            {
                // The geometry is disposed before the field is cleared, and calling this again on
                // an empty cache does nothing.
                cachedChartGeom.Dispose();
                cachedChartGeom = null;
            }
        }
        #endregion
    }
}
