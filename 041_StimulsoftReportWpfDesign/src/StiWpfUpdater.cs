using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Redraws the current page view of the designer after a change: Update lays the page out again (its size and
    /// margins) and repaints the page, its components, watermark, table lines and the selection; SimpleUpdate repaints
    /// the components and the selection only (a component moved, resized or changed in place).
    /// </summary>
    public static class StiWpfUpdater
    {
        #region Methods
        public static void Update(StiWpfDesignerControl designer, bool allowAnimation = true)
        {
            var view = designer?.PageView?.GetCurrentPageView();
            if (view == null) return;

            view.SetPageVisualLocation(true);
            view.PageVisual.InvalidateVisual();
            view.watermarkVisual.InvalidateVisual();
            view.tableLines.InvalidateVisual();
            SimpleUpdate(designer);

            designer.UpdateAllComponents = false;
        }

        public static void SimpleUpdate(StiWpfDesignerControl designer, StiComponent component = null)
        {
            var view = designer?.PageView?.GetCurrentPageView();
            if (view == null) return;

            view.pageContentVisual.InvalidateVisual();
            view.selectionComponents.InvalidateVisual();
            view.quickButtons.InvalidateVisual();
            designer.ComponentsToUpdate.Clear();
        }

        public static void UpdatePageWatermark(StiWpfDesignerControl designer)
        {
            var view = designer?.PageView?.GetCurrentPageView();
            view?.watermarkVisual.InvalidateVisual();
        }
        #endregion
    }
}
