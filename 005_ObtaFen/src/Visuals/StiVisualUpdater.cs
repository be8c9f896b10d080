using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Report.Components;

namespace ObtaFen.Visuals
{
    /// <summary>
    /// Brings the page view's visuals up to date with the report: a full rebuild of the page's
    /// component visuals, or the redraw of one component, of the selection or of the highlight.
    /// </summary>
    internal static class StiVisualUpdater
    {
        #region Fields
        private static readonly List<StiCloudComponentVisual> topMostVisuals = new List<StiCloudComponentVisual>();
        #endregion

        #region Methods
        /// <summary>
        /// One info a component of the page (containers before their children), its rectangle in
        /// hundredths of an inch from the page's content area.
        /// </summary>
        public static List<StiCloudInfo> GetInfos(StiPage page)
        {
            var infos = new List<StiCloudInfo>();
            var unit = page.Unit;

            foreach (StiComponent comp in page.GetComponents())
            {
                var rect = comp.GetDisplayRectangle();
                infos.Add(new StiCloudInfo(comp, new Stimulsoft.Base.Drawing.RectangleD(
                    unit.ConvertToHInches(rect.X), unit.ConvertToHInches(rect.Y),
                    unit.ConvertToHInches(rect.Width), unit.ConvertToHInches(rect.Height))));
            }

            return infos;
        }

        /// <summary>Rebuilds the page view: page size, margins, grid and every component visual.</summary>
        public static void Update(StiDesignerControl designer, bool allowAnimation = true, bool removeReportParts = true)
        {
            if (designer?.PageViewControl == null) return;
            _ = StiCloudAsyncUpdater.RebuildAsync(designer);
        }

        /// <summary>
        /// Redraws the component's visual at its new place and size; a component without a visual yet
        /// (new or moved to another container) rebuilds the page.
        /// </summary>
        public static void SimpleUpdate(StiDesignerControl designer, StiComponent component = null)
        {
            var visual = GetVisual(designer, component);
            if (visual == null)
            {
                Update(designer);
                return;
            }

            var page = component.Page;
            var rect = component.GetDisplayRectangle();
            visual.Width = page.Unit.ConvertToHInches(rect.Width);
            visual.Height = page.Unit.ConvertToHInches(rect.Height);
            visual.TranslateTransform.X = page.Unit.ConvertToHInches(rect.X);
            visual.TranslateTransform.Y = page.Unit.ConvertToHInches(rect.Y);
            visual.InvalidateVisual();

            SimpleUpdateOnlySelection(designer);
        }

        /// <summary>Redraws the selection marks of the page view.</summary>
        public static void SimpleUpdateOnlySelection(StiDesignerControl designer)
        {
            var pv = designer?.PageViewControl;
            if (pv == null) return;
            StiCloudPageContentVisualHelper.Update(pv);
        }

        /// <summary>Redraws the highlight of the component under the mouse.</summary>
        public static void SimpleHighlightUpdate(StiDesignerControl designer)
        {
            SimpleUpdateOnlySelection(designer);
        }

        public static void UpdatePageShowGrid(StiDesignerControl designer) => Update(designer);

        public static void UpdatePageWatermark(StiDesignerControl designer) => Update(designer);

        /// <summary>
        /// Redraws the selected components (raised above the others while they move when
        /// bringToTop is true) and the components that stay.
        /// </summary>
        public static void UpdateSelectedItemsAndMovesRemaining(StiDesignerControl designer, bool bringToTop)
        {
            if (designer?.PageViewControl == null) return;

            foreach (StiComponent comp in designer.SelectedComponentsOnPage)
            {
                var visual = GetVisual(designer, comp);
                if (visual == null) continue;

                if (bringToTop && !topMostVisuals.Contains(visual))
                {
                    Panel.SetZIndex(visual, 1);
                    topMostVisuals.Add(visual);
                }
            }

            Update(designer);
        }

        /// <summary>Puts the visuals that were raised during a move back in their places.</summary>
        public static void ResetComponentsTopMost()
        {
            foreach (var visual in topMostVisuals)
            {
                Panel.SetZIndex(visual, 0);
            }
            topMostVisuals.Clear();
        }

        /// <summary>Redraws every component visual of the page view in place.</summary>
        public static void SimpleInvalidateAllComponents(StiDesignerControl designer)
        {
            var visuals = designer?.PageViewControl?.pageContentVisual?.ComponentToVisual;
            if (visuals == null) return;

            foreach (var visual in visuals.Values)
            {
                (visual as StiCloudComponentVisual)?.InvalidateVisual();
            }
        }

        private static StiCloudComponentVisual GetVisual(StiDesignerControl designer, StiComponent component)
        {
            if (component == null) return null;
            return designer?.PageViewControl?.pageContentVisual?.ComponentToVisual?[component] as StiCloudComponentVisual;
        }
        #endregion
    }
}
