/*
 * Static helpers that let designer code refresh whichever page is shown now. Most of them ask the
 * designer's PageView for the current page view control and hand the work to its pageVisual, its
 * selection set or its content panel, so the actual redrawing happens there. UpdateTextAliases
 * also changes designer state, emptying the alias table when aliases are off. UpdateLabelDemo
 * works through the designer's tab pages instead of the current page alone. IsMouseLeftButtonDown
 * is one static flag that every caller shares.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign
{
    [DesignTimeVisible(false)]
    public sealed class StiSLUpdater
    {
        #region StiPublicMethods
        /// <summary>
        /// Refreshes the selection markers first, then has the page visual bring the selected
        /// component to the front; returns without doing anything when there is no current page
        /// view.
        /// </summary>
        public static void UpdateSelection(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            if (pageViewControl == null) return;

            pageViewControl.selectionComponents.Update();
            pageViewControl.pageVisual.BringToFrontSelectedComponent();
        }

        public static void UpdateComponentForResizeDataBand(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            // Passes the request to the page visual of the current page, which works out how
            // components change when a data band is resized.
            pageViewControl.pageVisual.UpdateComponentForResizeDataBand();
        }

        public static void UpdateFullPage(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();

            // Hands the layout to SetPageVisualLocation with the flag set to true, unlike
            // UpdateOnlyPage, which calls the page visual directly.
            pageViewControl.SetPageVisualLocation(true);
        }

        public static void UpdateOnlyPage(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();

            pageViewControl.pageVisual.UpdateOnlyPage();
        }

        public static void RenderPageContent(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();

            pageViewControl.pageVisual.RenderPageContent();
        }

        public static void ChangePositionAfterMoving(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.ChangePositionAfterMoving();
        }

        /// <summary>
        /// Overload for callers that already hold a page view control, so it skips the lookup
        /// through the designer.
        /// </summary>
        public static void RenderPageContent(StiSLPageViewControl pageViewControl)
        {
            pageViewControl.pageVisual.RenderPageContent();
        }

        /// <summary>
        /// The alias table is cleared whenever UseAliases is false, before the PageView check, so
        /// the clearing happens even when no page view exists yet.
        /// </summary>
        public static void UpdateTextAliases(StiSLDesignerControl designer)
        {
            if (!designer.UseAliases)
                designer.TextAliasesHash.Clear();

            if (designer.PageView == null) return;
            
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            // The text redraw happens only when there is a current page view; otherwise clearing
            // the table is the only effect.
            if (pageViewControl != null)
                pageViewControl.pageVisual.UpdateTextAliases();
        }
        #endregion

        public static void UpdatePageContent(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();

            pageViewControl.pageVisual.UpdateVisualComponents();
        }

        public static void UpdatePositionVisualComponents(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.UpdatePositionVisualComponents();
        }

        public static void UpdateClientRectangleVisualComponents(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.UpdateClientRectangleVisualComponents();
        }

        public static void UpdateClientRectangleVisualSelectedComponents(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.UpdateClientRectangleVisualSelectedComponents();
        }

        internal static void UpdateSpecialDockOnDataBand(StiSLDesignerControl designer, Components.StiBand band)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.UpdateSpecialDockOnDataBand(band);
        }

        internal static void UpdateOneTextComponent(StiSLDesignerControl designer, Components.StiText text)
        {
            StiSLPageViewControl pageViewControl = designer.PageView.GetCurrentPageView();
            pageViewControl.pageVisual.UpdateOneTextComponent(text);
        }

        internal static void UpdateHighlightState(StiSLPageViewControl pageViewControl, List<Components.StiComponent> componentsToUpdate)
        {
            // Goes straight to the given page view and passes only the listed components, so the
            // page visual can limit the highlight refresh to them.
            pageViewControl.pageVisual.UpdateHighlightState(componentsToUpdate);
        }

        /// <summary>
        /// Scans every child of the current page's content panel and calls UpdateContent(true) on
        /// children that implement IStiVisualComponent and whose component is selected; other
        /// children are skipped.
        /// </summary>
        public static void UpdateVisualSelectedComponent(StiSLDesignerControl designer)
        {
            StiSLPageViewControl pageView = designer.PageView.GetCurrentPageView();
            StiSLPageContentVisual geomPanel = pageView.pageContentVisual;
            for (int index = 0; index < geomPanel.Children.Count; index++)
            {
                SL.VisualComponents.Designer.IStiVisualComponent visual = geomPanel.Children[index] as SL.VisualComponents.Designer.IStiVisualComponent;
                if ((visual != null) && visual.Component.IsSelected)
                {
                    visual.UpdateContent(true);
                }
            }
        }

        /// <summary>
        /// Static, so a single value is shared by every designer instance in the application
        /// domain.
        /// </summary>
        internal static bool IsMouseLeftButtonDown = false;

        #region TRIAL
        /// <summary>
        /// Goes through tabs from index 0 up to but not including PageCodeIndex and draws the
        /// watermark on each one; for example, with PageCodeIndex 3, tabs 0, 1 and 2 are drawn. The
        /// casts require each of those tabs to hold a page view control as its Content.
        /// </summary>
        public static void UpdateLabelDemo(StiSLDesignerControl designer)
        {
            for (int index = 0; index < designer.PageCodeIndex; index++)
            {
                TabItem page = (TabItem)designer.tabControlDesigner.Items[index];
                StiSLPageViewControl pageViewControl = (StiSLPageViewControl)page.Content;
                pageViewControl.pageVisual.DrawWatermarkDemo();
            }
        }
        #endregion
    }
}
