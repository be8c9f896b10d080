/*
 * Brings the designer's page visuals in line with the current page model after first yielding to
 * the caller. Page size, margins, grid visibility and grid settings are compared with copies
 * stored on the page visual and the content visual, and only the parts that differ are updated, so
 * those stored copies act as a cache kept between calls. The content area is then resized, and
 * every component visual is rebuilt from scratch. The rebuilt visuals go to a helper, and the page
 * is recorded as the last one shown.
 */
#region Using directives

using Stimulsoft.Base;

using ObtaFen.Controls;
using ObtaFen.Helpers;

using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf;

using System;
using System.ComponentModel;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Security.Cryptography.X509Certificates;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Base.Serializing;

#endregion

namespace ObtaFen.Visuals
{
    internal static class StiCloudAsyncUpdater
    {
        public static async Task RebuildAsync(StiDesignerControl designer)
        {
            // Awaiting a short delay returns control to the caller first, so everything below runs
            // later as a continuation.
            await Task.Delay(1);

            var pageControl = designer.PageViewControl;
            // Without a page view control there is nothing to draw into, so the task simply
            // completes.
            if (pageControl == null) return;

            var pageVisual = pageControl.PageVisual;
            var pageContentVisual = pageControl.pageContentVisual;
            var page = pageControl.Page;

            var unit = page.Unit;
            //Update page and grid properties
            var newPageWidth = unit.ConvertToHInches(page.DisplayRectangle.Width);
            var newPageHeight = unit.ConvertToHInches(page.DisplayRectangle.Height);

            var newMarginLeft = unit.ConvertToHInches(page.Margins.Left);
            var newMarginRight = unit.ConvertToHInches(page.Margins.Right);
            var newMarginTop = unit.ConvertToHInches(page.Margins.Top);
            var newMarginBottom = unit.ConvertToHInches(page.Margins.Bottom);

            var newPageOrientation = page.Orientation;

            var newShowGrid = page.Report.Info.ShowGrid;

            // Exact floating-point comparison means any difference at all, however small, counts
            // as a change.
            var pageSizeChanged =
                 pageVisual.StoredPageWidth != newPageWidth ||
                 pageVisual.StoredPageHeight != newPageHeight;

            var marginsChanged =
                 pageVisual.MarginLeft != newMarginLeft ||
                 pageVisual.MarginRight != newMarginRight ||
                 pageVisual.MarginTop != newMarginTop ||
                 pageVisual.MarginBottom != newMarginBottom;

            var gridEnabledChanged =
                pageContentVisual.StoredShowGrid != newShowGrid;

            // Any one of the grid mode, the five per-unit grid sizes or the page border marks the
            // grid as stale.
            var stateGridChanged =
                pageContentVisual.StoredGridMode != page.Report.Info.GridMode ||
                pageContentVisual.StoredGridSizeCm != designer.Info.GridSizeCentimetres ||
                pageContentVisual.StoredGridSizeHi != designer.Info.GridSizeHundredthsOfInch ||
                pageContentVisual.StoredGridSizeIn != designer.Info.GridSizeInch ||
                pageContentVisual.StoredGridSizeMm != designer.Info.GridSizeMillimeters ||
                pageContentVisual.StoredGridSizePx != designer.Info.GridSizePixels ||
                !pageContentVisual.StoredBorder.Equals(page.Border);

            if (pageSizeChanged)
            {
                // The stored size is written before animating, so the next call sees no difference
                // and does not start the animation again.
                pageVisual.StoredPageWidth = newPageWidth;
                pageVisual.StoredPageHeight = newPageHeight;

                pageVisual.AnimatePageSize();
            }

            if (gridEnabledChanged)
            {
                pageContentVisual.StoredShowGrid = newShowGrid;
                // With zero delay and zero duration, the grid appears or disappears at once rather
                // than fading.
                pageContentVisual.AnimateGridOpacity(newShowGrid ? 1 : 0, TimeSpan.Zero, TimeSpan.Zero);
            }

            if (stateGridChanged)
            {
                pageContentVisual.StoredGridMode = page.Report.Info.GridMode;
                pageContentVisual.StoredGridSizeCm = designer.Info.GridSizeCentimetres;
                pageContentVisual.StoredGridSizeHi = designer.Info.GridSizeHundredthsOfInch;
                pageContentVisual.StoredGridSizeIn = designer.Info.GridSizeInch;
                pageContentVisual.StoredGridSizeMm = designer.Info.GridSizeMillimeters;
                pageContentVisual.StoredGridSizePx = designer.Info.GridSizePixels;
                // A clone is stored so that later edits to the page's border do not change the
                // cached copy, which lets the Equals check above detect them.
                pageContentVisual.StoredBorder = page.Border.Clone() as StiBorder;
                pageContentVisual.InvalidateVisual();
            }

            if (marginsChanged)
            {
                pageVisual.MarginLeft = newMarginLeft;
                pageVisual.MarginRight = newMarginRight;
                pageVisual.MarginTop = newMarginTop;
                pageVisual.MarginBottom = newMarginBottom;

                pageVisual.MarginLeft = newMarginLeft;
                pageVisual.MarginRight = newMarginRight;
                pageVisual.MarginTop = newMarginTop;
                pageVisual.MarginBottom = newMarginBottom;

                // The content visual is shifted by the left and top margins so it starts inside
                // them.
                pageContentVisual.TT.X = newMarginLeft;
                pageContentVisual.TT.Y = newMarginTop;
            }

            // For example, a width of 827 with left and right margins of 39 each gives a content
            // width of 749.
            var contentWidth = pageVisual.StoredPageWidth - pageVisual.MarginLeft - pageVisual.MarginRight;
            var contentHeight = pageVisual.StoredPageHeight - pageVisual.MarginTop - pageVisual.MarginBottom;

            // If the margins exceed the page size, the result is clamped to zero because WPF
            // rejects a negative Width or Height.
            if (contentWidth < 0) contentWidth = 0;
            if (contentHeight < 0) contentHeight = 0;

            if (contentWidth != pageContentVisual.Width || contentHeight != pageContentVisual.Height)
            {
                pageContentVisual.Width = contentWidth;
                pageContentVisual.Height = contentHeight;
            }

            //Update components
            pageContentVisual.ClearVisuals();

            pageContentVisual.ComponentToVisual.Clear();

            var infos = StiVisualUpdater.GetInfos(page);

            foreach (var info in infos)
            {
                var visual = info.GetVisual();

                pageContentVisual.AddVisual(visual);
                // Assigning through the indexer means a component that appears twice keeps only
                // its last visual.
                pageContentVisual.ComponentToVisual[visual.Info.Component] = visual;
            }

            // This runs only after all visuals are added and mapped.
            StiCloudPageContentVisualHelper.Update(pageControl);

            pageControl.LastPage = page;
        }
    }
}
