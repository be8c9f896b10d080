/*
 * Keeps the ribbon designer's buttons in step with the report being edited. Each Refresh method
 * asks the matching StiActions States helpers, always passing Designer, whether a command is
 * enabled, checked or visible, and copies the answers onto the ribbon items. RefreshPage and
 * RefreshReportPanel finish by having their ribbon panel lay out its bars again, and
 * RefreshAllRibbonBar recalculates every bar in the ribbon control. Designer is state shared by
 * all these methods, and Designer.Report may be null when no report is open.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Ribbon.Styles;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
    {
        #region Methods.Event

        private void GalleryStyles_Click(object sender, EventArgs e)
        {
            // A new popup is built on each click, bound to the current designer and to the gallery
            // item it is shown for.
            new StiRibbonStylesPopup(Designer, this.galleryStyles).Show();
        }

        #endregion Methods.Event

        #region Methods

        /// <summary>
        /// Only some items here also get a Checked state, and they get it only when a report is
        /// open.
        /// </summary>
        public virtual void RefreshLayout()
        {
            // Two collections are read: the size collection feeds the make-same captions, and the
            // selected collection feeds every Enabled flag below.
            var sizeComps = StiActions.Layout.States.GetSizeComponentsCollection(Designer);
            var selComps = StiActions.Layout.States.GetSelectedComponentsCollection(Designer);

            // The chained assignment gives the tooltip and the caption the same text, which is
            // computed from the components that would be resized.
            this.biMakeSameSize.Tooltip = this.biMakeSameSize.Text = StiActions.Layout.States.GetMakeSameSizeText(Designer, sizeComps);
            this.biMakeSameWidth.Tooltip = this.biMakeSameWidth.Text = StiActions.Layout.States.GetMakeSameWidthText(Designer, sizeComps);
            this.biMakeSameHeight.Tooltip = this.biMakeSameHeight.Text = StiActions.Layout.States.GetMakeSameHeightText(Designer, sizeComps);
            this.biSize.Enabled = StiActions.Layout.States.GetSizeEnabled(Designer, selComps);
            this.biMakeSameSize.Enabled = StiActions.Layout.States.GetMakeSameSizeEnabled(Designer, selComps);
            this.biMakeSameWidth.Enabled = StiActions.Layout.States.GetMakeSameWidthEnabled(Designer, selComps);
            this.biMakeSameHeight.Enabled = StiActions.Layout.States.GetMakeSameHeightEnabled(Designer, selComps);
            this.biBringToFront.Enabled = StiActions.Layout.States.GetBringToFrontEnabled(Designer, selComps);
            this.biSendToBack.Enabled = StiActions.Layout.States.GetBringToFrontEnabled(Designer, selComps);
            this.biMoveForward.Enabled = StiActions.Layout.States.GetBringToFrontEnabled(Designer, selComps);
            this.biMoveBackward.Enabled = StiActions.Layout.States.GetBringToFrontEnabled(Designer, selComps);
            this.biAlignToGrid.Enabled = StiActions.Layout.States.GetAlignToGridEnabled(Designer, selComps);
            this.biCenterHorizontally.Enabled = StiActions.Layout.States.GetCenterHorizontallyEnabled(Designer, selComps);
            this.biCenterVertically.Enabled = StiActions.Layout.States.GetCenterVerticallyEnabled(Designer, selComps);
            this.biAlign.Enabled = StiActions.Layout.States.GetAlignEnabled(Designer, selComps);
            this.biAlignLeft.Enabled = StiActions.Layout.States.GetAlignLeftEnabled(Designer, selComps);
            this.biAlignCenter.Enabled = StiActions.Layout.States.GetAlignCenterEnabled(Designer, selComps);
            this.biAlignRight.Enabled = StiActions.Layout.States.GetAlignRightEnabled(Designer, selComps);
            this.biAlignTop.Enabled = StiActions.Layout.States.GetAlignTopEnabled(Designer, selComps);
            this.biAlignMiddle.Enabled = StiActions.Layout.States.GetAlignMiddleEnabled(Designer, selComps);
            this.biAlignBottom.Enabled = StiActions.Layout.States.GetAlignBottomEnabled(Designer, selComps);
            this.biMakeHorizontalSpacingEqual.Enabled = StiActions.Layout.States.GetMakeHorizontalSpacingEqualEnabled(Designer, selComps);
            this.biMakeVerticalSpacingEqual.Enabled = StiActions.Layout.States.GetMakeVerticalSpacingEqualEnabled(Designer, selComps);
            this.biLink.Enabled = StiActions.Layout.States.GetLinkEnabled(Designer, selComps);
            this.biLock.Enabled = StiActions.Layout.States.GetLockEnabled(Designer, selComps);

            // With no report open, the Enabled flags above are still set, but the lock and link
            // Checked states keep their last values.
            if (Designer.Report == null) 
                return;

            this.biLock.Checked = StiActions.Layout.States.GetLockChecked(Designer);
            this.biLink.Checked = StiActions.Layout.States.GetLinkChecked(Designer);
        }

        /// <summary>
        /// Lays out the bars on the report panel again without changing any item state.
        /// </summary>
        public virtual void RefreshReportPanel()
        {
            ribbonPanelReport.LayoutRibbons();
        }

        /// <summary>
        /// Enabled, checked and visible states are set before the layout call at the end, so the
        /// layout sees the final visibility of each bar.
        /// </summary>
        public virtual void RefreshPage()
        {
            this.biMargins.Enabled = StiActions.Page.States.GetMarginsEnabled(Designer);
            this.biOrientation.Enabled = StiActions.Page.States.GetOrientationEnabled(Designer);
            this.biPageSize.Enabled = StiActions.Page.States.GetPageSizeEnabled(Designer);
            this.biColumns.Enabled = StiActions.Page.States.GetColumnsEnabled(Designer);
            this.biColumnsOne.Checked = StiActions.Page.States.GetColumnsOneChecked(Designer);
            this.biColumnsTwo.Checked = StiActions.Page.States.GetColumnsTwoChecked(Designer);
            this.biColumnsThree.Checked = StiActions.Page.States.GetColumnsThreeChecked(Designer);

            // The null-conditional call yields a null page when no report is open, and each
            // visibility test below treats that case as false.
            var page = Designer.Report?.GetCurrentPage();

            // For a dashboard page, margins and columns are hidden and the view bar is shown; for
            // an ordinary page the reverse holds; with no page all three are hidden.
            this.biMargins.Visible = page != null && !page.IsDashboard;
            this.biColumns.Visible = page != null && !page.IsDashboard;
            this.ribbonBarView.Visible = page != null && page.IsDashboard;

            this.biSurfaceViewDesktop.Checked = StiActions.Page.States.GetSurfaceViewDesktopChecked(Designer);
            this.biSurfaceViewMobile.Checked = StiActions.Page.States.GetSurfaceViewMobileChecked(Designer);
            // The remove-mobile-surface button is enabled only when a mobile surface is reported
            // as present.
            this.biSurfaceViewRemoveMobileSurface.Enabled = StiActions.Page.States.GetSurfaceViewMobilePresent(Designer);
            this.biSurfaceViewComponents.Checked = StiActions.Page.States.GetSurfaceViewComponentsVisible(Designer);
            this.biSurfaceViewComponents.Enabled = StiActions.Page.States.GetSurfaceViewComponentsEnabled(Designer);

            // The view bar is redrawn after its check states change.
            this.ribbonBarView.Refresh();

            // The dialog launcher is shown only when the page setup dialog is available.
            this.ribbonBarPageSetup.DialogLauncherVisible = StiActions.Page.States.GetPageSetupDialogEnabled(Designer);
            // The width is cleared and the bar invalidated before the LayoutRibbons call below
            // lays the page panel out again.
            this.ribbonBarPageSetup.Width = 0;
            this.ribbonBarPageSetup.Invalidate();

            // The three page bars are given fixed order positions 1, 2 and 3 on every refresh, so
            // the layout places page setup first, then view, then view options.
            this.ribbonBarPageSetup.OrderPosition = 1;
            this.ribbonBarView.OrderPosition = 2;
            this.ribbonBarViewOptions.OrderPosition = 3;


            ribbonPanelPage.LayoutRibbons();
        }

        /// <summary>
        /// Enables the watermark settings button according to the watermark editor state.
        /// </summary>
        public virtual void RefreshWatermarkText()
        {
            this.biWatermarkSettings.Enabled = StiActions.Watermark.States.GetEditorEnabled(Designer);
        }

        /// <summary>
        /// Enabled flags come first because they are set even when no report is open.
        /// </summary>
        public virtual void RefreshViewOptions()
        {
            this.biViewAlignToGrid.Enabled = StiActions.ViewOptions.States.GetAlignToGridEnabled(Designer);
            this.biViewShowGrid.Enabled = StiActions.ViewOptions.States.GetShowGridEnabled(Designer);
            this.biViewShowHeaders.Enabled = StiActions.ViewOptions.States.GetShowHeadersEnabled(Designer);
            this.biViewShowOrder.Enabled = StiActions.ViewOptions.States.GetShowOrderEnabled(Designer);
            this.biViewShowSmartGuides.Enabled = StiActions.ViewOptions.States.GetShowSmartGuidesEnabled(Designer);
            this.biViewShowRulers.Enabled = StiActions.ViewOptions.States.GetShowRulersEnabled(Designer);
            this.biGridMode.Enabled = StiActions.ViewOptions.States.GetGridModeEnabled(Designer);
            this.biQuickInfo.Enabled = StiActions.ViewOptions.States.GetQuickInfoEnabled(Designer);
            this.biQuickInfoShowContent.Enabled = StiActions.ViewOptions.States.GetQuickInfoShowContentEnabled(Designer);
            this.biQuickInfoShowFields.Enabled = StiActions.ViewOptions.States.GetQuickInfoShowFieldsEnabled(Designer);
            this.biQuickInfoShowFieldsOnly.Enabled = StiActions.ViewOptions.States.GetQuickInfoShowFieldsOnlyEnabled(Designer);

            // Without a report the check states are left as they were, just as in RefreshLayout.
            if (Designer.Report == null) 
                return;

            this.biViewAlignToGrid.Checked = StiActions.ViewOptions.States.GetAlignToGridChecked(Designer);
            this.biViewShowGrid.Checked = StiActions.ViewOptions.States.GetShowGridChecked(Designer);
            this.biViewShowSmartGuides.Checked = StiActions.ViewOptions.States.GetShowSmartGuides(Designer);
            this.biViewShowHeaders.Checked = StiActions.ViewOptions.States.GetShowHeadersChecked(Designer);
            this.biViewShowOrder.Checked = StiActions.ViewOptions.States.GetShowOrderChecked(Designer);
            this.biViewShowRulers.Checked = StiActions.ViewOptions.States.GetShowRulersChecked(Designer);
            // The dots and lines grid modes are read separately, so each button shows its own
            // state.
            this.biGridModeDotes.Checked = StiActions.ViewOptions.States.GetGridModeDotsChecked(Designer);
            this.biGridModeLines.Checked = StiActions.ViewOptions.States.GetGridModeLinesChecked(Designer);
        }

        /// <summary>
        /// Only RibbonPanel controls that sit directly in ribbonControl are visited, and within
        /// each one only its direct RibbonBar children.
        /// </summary>
        private void RefreshAllRibbonBar()
        {
            foreach (var panel in ribbonControl.Controls.Cast<Control>().Where(c => c is RibbonPanel))
            {
                foreach (var ribbonBar in ((RibbonPanel)panel).Controls.Cast<Control>().Where(c => c is RibbonBar))
                {
                    ((RibbonBar) ribbonBar).RecalcLayout();
                }
            }
        }
        #endregion Methods
    }
}
