/*
 * Rebuilds the page view's visuals after yielding once. It compares the page's current size,
 * margins, grid settings and border with values stored on the page and content visuals, and
 * updates only what changed. It then always discards and recreates every component visual from
 * StiVisualUpdater.GetInfos and rebuilds the component-to-visual map. Finally it runs the content
 * helper update and records the page as LastPage.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Base.Drawing;
using ObtaFen.Tools;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Visuals
{
	internal static class StiVisualUpdaterAsync
	{
		public static async Task RebuildAsync(StiDesignerControl designer)
		{
			// The 1 ms delay lets the caller resume first; the rest runs as a continuation. When
			// awaited on the UI thread, it continues on that thread's context.
			await Task.Delay(1);

            var pv = designer.PageViewControl;
            if (pv == null)
                return;

            var pageVisual = pv.PageVisual;
            var pageContentVisual = pv.pageContentVisual;

            var page = pv.Page;
            var unit = page.Unit;

            var isSnapPageWidthToGrid = page.IsSnapPageWidthToGrid();

            // Every measurement is converted to hundredths of an inch, the unit the stored values
            // are compared in.
            var pageWidth = unit.ConvertToHInches(page.DisplayRectangle.Width);
            var pageHeight = unit.ConvertToHInches(page.DisplayRectangle.Height);

            var marginLeft = unit.ConvertToHInches(page.Margins.Left);
            var marginRight = unit.ConvertToHInches(page.Margins.Right);
            var marginTop = unit.ConvertToHInches(page.Margins.Top);
            var marginBottom = unit.ConvertToHInches(page.Margins.Bottom);

            var pageOrientation = page.Orientation;

            var showGrid = page.Report.Info.ShowGrid;

            var changePageSize =
                pageVisual.StoredPageWidth != pageWidth || pageVisual.StoredPageHeight != pageHeight;
            var changeMargins = pageVisual.MarginLeft != marginLeft ||
                                pageVisual.MarginRight != marginRight ||
                                pageVisual.MarginTop != marginTop ||
                                pageVisual.MarginBottom != marginBottom;

            var changeShowGrid = pageContentVisual.StoredShowGrid != showGrid;

            // A change in the grid mode, any of the grid sizes or the page border forces a repaint
            // of the content visual.
            var changeGridMode = pageContentVisual.StoredGridMode != page.Report.Info.GridMode ||
                                 pageContentVisual.StoredGridSizeCm != designer.Info.GridSizeCentimetres ||
                                 pageContentVisual.StoredGridSizeHi !=
                                 designer.Info.GridSizeHundredthsOfInch ||
                                 pageContentVisual.StoredGridSizeIn != designer.Info.GridSizeInch ||
                                 pageContentVisual.StoredGridSizeMm != designer.Info.GridSizeMillimeters ||
                                 pageContentVisual.StoredGridSizePx != designer.Info.GridSizePixels ||
                                 !pageContentVisual.StoredBorder.Equals(page.Border);

            var changeSnapToGrid =
                pageContentVisual.StoredSnapPageWidthToGrid != isSnapPageWidthToGrid;

            if (changePageSize)
            {
                pageVisual.StoredPageWidth = pageWidth;
                pageVisual.StoredPageHeight = pageHeight;

                pageVisual.AnimatePageSize();
            }

            if (changeShowGrid)
            {
                pageContentVisual.StoredShowGrid = showGrid;
                // Zero durations make the grid appear or vanish at once.
                pageContentVisual.AnimateGridOpacity(showGrid ? 1 : 0, TimeSpan.Zero, TimeSpan.Zero);
            }

            if (changeGridMode)
            {
                pageContentVisual.StoredGridMode = page.Report.Info.GridMode;
                pageContentVisual.StoredGridSizeCm = designer.Info.GridSizeCentimetres;
                pageContentVisual.StoredGridSizeHi = designer.Info.GridSizeHundredthsOfInch;
                pageContentVisual.StoredGridSizeIn = designer.Info.GridSizeInch;
                pageContentVisual.StoredGridSizeMm = designer.Info.GridSizeMillimeters;
                pageContentVisual.StoredGridSizePx = designer.Info.GridSizePixels;
                // A clone is stored so later edits to page.Border are compared against the old
                // value rather than against the same object.
                pageContentVisual.StoredBorder = page.Border.Clone() as StiBorder;

                pageContentVisual.InvalidateVisual();
            }

            if (changeMargins)
            {
                pageVisual.MarginLeft = marginLeft;
                pageVisual.MarginRight = marginRight;
                pageVisual.MarginTop = marginTop;
                pageVisual.MarginBottom = marginBottom;

                pageVisual.MarginLeft = marginLeft;
                pageVisual.MarginRight = marginRight;
                pageVisual.MarginTop = marginTop;
                pageVisual.MarginBottom = marginBottom;

                // Places the content visual at the top-left margin corner.
                pageContentVisual.TT.X = marginLeft;
                pageContentVisual.TT.Y = marginTop;

            }

            // Content size is the page minus the margins, floored at zero. A width of 850 with
            // margins of 100 and 75 gives 675; margins that add up to more than the width give 0.
            var gridWidth = pageVisual.StoredPageWidth - pageVisual.MarginLeft - pageVisual.MarginRight;
            var gridHeight = pageVisual.StoredPageHeight - pageVisual.MarginTop - pageVisual.MarginBottom;

            if (gridWidth < 0)
                gridWidth = 0;

            if (gridHeight < 0)
                gridHeight = 0;

            if (gridWidth != pageContentVisual.Width ||
                gridHeight != pageContentVisual.Height)
            {
                pageContentVisual.Width = gridWidth;
                pageContentVisual.Height = gridHeight;
            }

            // Component visuals are rebuilt from scratch on every pass, so any per-visual state
            // not held in StiVisualInfo is lost.
            pageContentVisual.ClearVisuals();
            pageContentVisual.ComponentToVisual.Clear();

            var infos = StiVisualUpdater.GetInfos(page);
            foreach (var info in infos)
            {
                var visual = info.GetVisual();
                pageContentVisual.AddVisual(visual);
                // Keyed by component: a later info for the same component replaces the earlier
                // visual in the map, while both stay as children.
                pageContentVisual.ComponentToVisual[visual.Info.Component] = visual;
            }

            StiCloudPageContentVisualHelper.Update(pv);

            // Set last, once the visuals match this page.
            pv.LastPage = page;
		}

	}
}
