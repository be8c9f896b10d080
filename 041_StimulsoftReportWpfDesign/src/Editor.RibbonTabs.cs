/*
 * Keeps the designer's ribbon buttons in step with the report's current page and the current
 * selection by setting their enabled, checked, caption, color and image states. Each Refresh
 * method asks a StiActions state helper for each value and writes the answer onto a ribbon item.
 * Most of these methods set enabled states first and return before setting checked states when no
 * report is loaded. ribbonTabControl_SelectionChanged refreshes only the newly selected tab, and
 * only when that tab's update flag is set. Two private helpers build lists from designer options
 * and report styles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.CrossTab;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl
    {
        #region Methods.RefreshRibbonBorders
        /// <summary>
        /// The previous value of lockRefreshColors is saved and restored in finally rather than
        /// reset to false. A caller that already held the lock still holds it after this method
        /// returns, even if a step throws.
        /// </summary>
        public virtual void RefreshRibbonBorders()
        {
            var lockValue = this.lockRefreshColors;
            this.lockRefreshColors = true;
            try
            {
                // Border and brush come from the current page cast to StiContainer. With no report
                // both stay null and are still passed to the state helpers, which then decide
                // whether the border commands are enabled.
                var border = Report != null ? ((StiContainer)Report.GetCurrentPage()).GetBorder() : null;
                var brush = Report != null ? ((StiContainer)Report.GetCurrentPage()).GetBrush() as StiBrush : null;

                // One enabled value drives every border button and the fill brush button, so the
                // whole group is enabled or disabled together.
                var enabled = StiActions.Borders.States.GetBorderEnabled(this, border);

                biBorderAll.IsEnabled = enabled;
                biBorderNone.IsEnabled = enabled;
                biBorderLeft.IsEnabled = enabled;
                biBorderRight.IsEnabled = enabled;
                biBorderTop.IsEnabled = enabled;
                biBorderBottom.IsEnabled = enabled;
                biBorderShadow.IsEnabled = enabled;
                biBorderColor.IsEnabled = enabled;
                biBorderStyle.IsEnabled = enabled;
                biFillBrush.IsEnabled = enabled;

                // The dialog launcher of the borders ribbon bar is collapsed, not just disabled,
                // whenever the border commands are disabled.
                this.ribbonBarBorders.RunDialogButtonVisibility = enabled ? Visibility.Visible : Visibility.Collapsed;

                // With no report, the buttons keep the enabled state computed from a null border.
                // Their checked states, colors and style image keep whatever values they had
                // before.
                if (Report == null) return;

                biBorderAll.IsChecked = StiActions.Borders.States.GetBordersAllChecked(this, border);
                biBorderNone.IsChecked = StiActions.Borders.States.GetBordersNoneChecked(this, border);
                biBorderLeft.IsChecked = StiActions.Borders.States.GetBordersLeftChecked(this, border);
                biBorderRight.IsChecked = StiActions.Borders.States.GetBordersRightChecked(this, border);
                biBorderTop.IsChecked = StiActions.Borders.States.GetBordersTopChecked(this, border);
                biBorderBottom.IsChecked = StiActions.Borders.States.GetBordersBottomChecked(this, border);
                biBorderShadow.IsChecked = StiActions.Borders.States.GetBordersShadowChecked(this, border);
                // The helpers return System.Drawing colors, which StiColorHelper converts to WPF
                // colors for the color picker buttons.
                biBorderColor.SelectedColor = StiColorHelper.ColorToWpfColor(StiActions.Borders.States.GetBordersColor(this, border));
                biFillBrush.SelectedColor = StiColorHelper.ColorToWpfColor(StiActions.Borders.States.GetFillBrushColor(this, brush));

                StiScaleImage borderStyleImage = null;
                // Each of the seven listed pen styles maps to its own preview image. Any other
                // value leaves borderStyleImage null, and that null is what ToImage receives.
                switch (StiActions.Borders.States.GetBordersStyle(this, border))
                {
                    case StiPenStyle.Solid: borderStyleImage = StiDesignerWpfImages.BorderStyle.Solid(); break;
                    case StiPenStyle.Dash: borderStyleImage = StiDesignerWpfImages.BorderStyle.Dash(); break;
                    case StiPenStyle.DashDot: borderStyleImage = StiDesignerWpfImages.BorderStyle.DashDot(); break;
                    case StiPenStyle.DashDotDot: borderStyleImage = StiDesignerWpfImages.BorderStyle.DashDotDot(); break;
                    case StiPenStyle.Dot: borderStyleImage = StiDesignerWpfImages.BorderStyle.Dot(); break;
                    case StiPenStyle.Double: borderStyleImage = StiDesignerWpfImages.BorderStyle.Double(); break;
                    case StiPenStyle.None: borderStyleImage = StiDesignerWpfImages.BorderStyle.None(); break;
                }
                this.biBorderStyleImage.Content = StiControlsWpfImages.ToImage(borderStyleImage);
            }
            finally
            {
                this.lockRefreshColors = lockValue;
            }
        }
        #endregion

        #region Methods.RefreshRibbonTextFormat
        /// <summary>
        /// Reads the text format of the current page, or passes null when no report is loaded, and
        /// updates the format label, the format buttons and the dialog launcher from it.
        /// </summary>
        public virtual void RefreshRibbonTextFormat()
        {
            var textFormat = Report != null ? ((StiContainer)Report.GetCurrentPage()).GetTextFormat() : null;

            var text = StiActions.TextFormat.States.GetTextFormatString(this, textFormat);
            // The label text is written only when it differs from the text already shown.
            if (this.biTextFormatLabel.Text != text)
                this.biTextFormatLabel.Text = text;

            this.biCurrencySymbol.IsEnabled = StiActions.TextFormat.States.GetCurrencySymbolEnabled(this, textFormat);
            this.biDateTimeFormat.IsEnabled = StiActions.TextFormat.States.GetDateTimeFormatEnabled(this, textFormat);
            this.biTextFormat.IsEnabled = StiActions.TextFormat.States.GetTextFormatEnabled(this, textFormat);

            // Uses the same GetTextFormatEnabled query as biTextFormat, so the dialog launcher is
            // visible exactly when the text format button is enabled.
            this.ribbonBarTextFormat.RunDialogButtonVisibility = StiActions.TextFormat.States.GetTextFormatEnabled(this, textFormat) ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Methods.RefreshRibbonStyles
        /// <summary>
        /// Needs no report check of its own; the state helpers receive only the control.
        /// buttonStyles shares the style designer's enabled state.
        /// </summary>
        public virtual void RefreshRibbonStyles()
        {
            biConditions.IsEnabled = StiActions.Style.States.GetConditionsEnabled(this);
            biCopyStyle.IsEnabled = StiActions.Style.States.GetCopyStyleEnabled(this);
            biStyleDesigner.IsEnabled = StiActions.Style.States.GetStyleDesignerEnabled(this);
            buttonStyles.IsEnabled = StiActions.Style.States.GetStyleDesignerEnabled(this);
        }
        #endregion

        #region Methods.RefreshRibbonLayout
        /// <summary>
        /// Two collections are used. Button captions come from the size collection, and enabled
        /// states come from the selected-components collection.
        /// </summary>
        public virtual void RefreshRibbonLayout()
        {
            var sizeComponents = StiActions.Layout.States.GetSizeComponentsCollection(this);
            var selectedComponents = StiActions.Layout.States.GetSelectedComponentsCollection(this);

            // The chained assignment gives each make-same button an identical header and tooltip.
            biMakeSameSize.Header = biMakeSameSize.ToolTip = StiActions.Layout.States.GetMakeSameSizeText(this, sizeComponents);
            biMakeSameWidth.Header = biMakeSameWidth.ToolTip = StiActions.Layout.States.GetMakeSameWidthText(this, sizeComponents);
            biMakeSameHeight.Header = biMakeSameHeight.ToolTip = StiActions.Layout.States.GetMakeSameHeightText(this, sizeComponents);

            biSize.IsEnabled = StiActions.Layout.States.GetSizeEnabled(this, selectedComponents);
            biMakeSameSize.IsEnabled = StiActions.Layout.States.GetMakeSameSizeEnabled(this, selectedComponents);
            biMakeSameWidth.IsEnabled = StiActions.Layout.States.GetMakeSameWidthEnabled(this, selectedComponents);
            biMakeSameHeight.IsEnabled = StiActions.Layout.States.GetMakeSameHeightEnabled(this, selectedComponents);

            // Bring to front, send to back, move forward and move backward all take their enabled
            // state from the GetBringToFrontEnabled query, so these four buttons are always
            // enabled or disabled together.
            biBringToFront.IsEnabled = StiActions.Layout.States.GetBringToFrontEnabled(this, selectedComponents);
            biSendToBack.IsEnabled = StiActions.Layout.States.GetBringToFrontEnabled(this, selectedComponents);
            biMoveForward.IsEnabled = StiActions.Layout.States.GetBringToFrontEnabled(this, selectedComponents);
            biMoveBackward.IsEnabled = StiActions.Layout.States.GetBringToFrontEnabled(this, selectedComponents);

            biAlignToGrid.IsEnabled = StiActions.Layout.States.GetAlignToGridEnabled(this, selectedComponents);

            biCenterHorizontally.IsEnabled = StiActions.Layout.States.GetCenterHorizontallyEnabled(this, selectedComponents);
            biCenterVertically.IsEnabled = StiActions.Layout.States.GetCenterVerticallyEnabled(this, selectedComponents);

            biAlign.IsEnabled = StiActions.Layout.States.GetAlignEnabled(this, selectedComponents);
            biAlignLeft.IsEnabled = StiActions.Layout.States.GetAlignLeftEnabled(this, selectedComponents);
            biAlignCenter.IsEnabled = StiActions.Layout.States.GetAlignCenterEnabled(this, selectedComponents);
            biAlignRight.IsEnabled = StiActions.Layout.States.GetAlignRightEnabled(this, selectedComponents);
            biAlignTop.IsEnabled = StiActions.Layout.States.GetAlignTopEnabled(this, selectedComponents);
            biAlignMiddle.IsEnabled = StiActions.Layout.States.GetAlignMiddleEnabled(this, selectedComponents);
            biAlignBottom.IsEnabled = StiActions.Layout.States.GetAlignBottomEnabled(this, selectedComponents);

            biMakeHorizontalSpacingEqual.IsEnabled = StiActions.Layout.States.GetMakeHorizontalSpacingEqualEnabled(this, selectedComponents);
            biMakeVerticalSpacingEqual.IsEnabled = StiActions.Layout.States.GetMakeVerticalSpacingEqualEnabled(this, selectedComponents);

            biLink.IsEnabled = StiActions.Layout.States.GetLinkEnabled(this, selectedComponents);
            biLock.IsEnabled = StiActions.Layout.States.GetLockEnabled(this, selectedComponents);

            // The lock and link toggle states are read only when a report is loaded. Their enabled
            // states above are set either way.
            if (Report == null) return;

            this.biLock.IsChecked = StiActions.Layout.States.GetLockChecked(this);
            this.biLink.IsChecked = StiActions.Layout.States.GetLinkChecked(this);
        }
        #endregion

        #region Methods.RefreshRibbonPage
        /// <summary>
        /// Margins, orientation, page size and columns all share the orientation enabled state. The
        /// column check marks and the page setup launcher are set without a report check, so they
        /// rely on the state helpers to handle a missing report.
        /// </summary>
        public virtual void RefreshRibbonPage()
        {
            biMargins.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this);
            biOrientation.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this);
            biPageSize.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this);
            biColumns.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this);

            this.biColumnsOne.IsChecked = StiActions.Page.States.GetColumnsOneChecked(this);
            this.biColumnsTwo.IsChecked  = StiActions.Page.States.GetColumnsTwoChecked(this);
            this.biColumnsThree.IsChecked = StiActions.Page.States.GetColumnsThreeChecked(this);

            this.ribbonBarPageSetup.RunDialogButtonVisibility = StiActions.Page.States.GetPageSetupDialogEnabled(this) ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Methods.RefreshRibbonWatermarkText
        public virtual void RefreshRibbonWatermarkText()
        {
            // The && short-circuit skips GetCurrentPage when Report is null. The watermark button
            // is enabled only when a current page exists.
            biWatermark.IsEnabled = Report != null && Report.GetCurrentPage() != null;
        }
        #endregion

        #region Methods.RefreshRibbonViewOptions
        /// <summary>
        /// Sets enabled states for every view option, then their checked states only if a report is
        /// loaded. The two grid modes, dots and lines, are set from separate queries.
        /// </summary>
        public virtual void RefreshRibbonViewOptions()
        {
            biViewAlignToGrid.IsEnabled = StiActions.ViewOptions.States.GetAlignToGridEnabled(this);
            biViewShowGrid.IsEnabled = StiActions.ViewOptions.States.GetShowGridEnabled(this);
            biViewShowHeaders.IsEnabled = StiActions.ViewOptions.States.GetShowHeadersEnabled(this);
            biViewShowOrder.IsEnabled = StiActions.ViewOptions.States.GetShowOrderEnabled(this);
            biViewShowRulers.IsEnabled = StiActions.ViewOptions.States.GetShowRulersEnabled(this);
            biGridMode.IsEnabled = StiActions.ViewOptions.States.GetGridModeEnabled(this);
            biQuickInfo.IsEnabled = StiActions.ViewOptions.States.GetQuickInfoEnabled(this);

            if (Report == null) return;

            biViewAlignToGrid.IsChecked = StiActions.ViewOptions.States.GetAlignToGridChecked(this);
            biViewShowGrid.IsChecked = StiActions.ViewOptions.States.GetShowGridChecked(this);
            biViewShowHeaders.IsChecked = StiActions.ViewOptions.States.GetShowHeadersChecked(this);
            biViewShowOrder.IsChecked = StiActions.ViewOptions.States.GetShowOrderChecked(this);
            biViewShowRulers.IsChecked = StiActions.ViewOptions.States.GetShowRulersChecked(this);

            this.biGridModeDotes.IsChecked = StiActions.ViewOptions.States.GetGridModeDotsChecked(this);
            this.biGridModeLines.IsChecked = StiActions.ViewOptions.States.GetGridModeLinesChecked(this);
        }
        #endregion

        #region EventHandler.ribbonTabControl_SelectionChanged
        /// <summary>
        /// Tab index 0 refreshes the Home groups: clipboard, font, alignment, borders, text format
        /// and styles. Index 1 refreshes page, watermark and view options, and index 2 refreshes
        /// layout. Any other index refreshes nothing. Each update flag is cleared before its
        /// refresh runs, so the work happens once until the flag is set again. For example,
        /// selecting tab 1 while updateRibbonTabPage is true runs the three page refreshes. Leaving
        /// that tab and returning without the flag being set again does nothing.
        /// </summary>
        private void ribbonTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // lockRefreshRibbon stays true for the whole refresh and returns to false only at the
            // end of this handler.
            lockRefreshRibbon = true;

            if (ribbonTabControl.SelectedIndex == 0)
            {
                if (updateRibbonTabHome)
                {
                    updateRibbonTabHome = false;
                    RefreshRibbonClipboard();
                    RefreshRibbonFont();
                    RefreshRibbonContentAlignment();
                    RefreshRibbonBorders();
                    RefreshRibbonTextFormat();
                    RefreshRibbonStyles();
                }
            }
            else if (ribbonTabControl.SelectedIndex == 1)
            {
                if (updateRibbonTabPage)
                {
                    updateRibbonTabPage = false;
                    RefreshRibbonPage();
                    RefreshRibbonWatermarkText();
                    RefreshRibbonViewOptions();
                }
            }
            else if (ribbonTabControl.SelectedIndex == 2)
            {
                if (updateRibbonTabLayout)
                {
                    updateRibbonTabLayout = false;
                    RefreshRibbonLayout();
                }
            }

            lockRefreshRibbon = false;
        }
        #endregion

        #region GetCrossTabStyles
        /// <summary>
        /// Builds one StiCrossTabStyle per entry in StiOptions.Designer.CrossTab.StyleColors, in
        /// the same order, setting only its Color. The foreach casts each entry to
        /// System.Drawing.Color. An empty color list gives an empty style list.
        /// </summary>
        private List<StiCrossTabStyle> GetCrossTabStyles()
        {
            var list = new List<StiCrossTabStyle>();
            foreach (System.Drawing.Color color in StiOptions.Designer.CrossTab.StyleColors)
            {
                var style = new StiCrossTabStyle();
                style.Color = color;
                list.Add(style);
            }
            return list;
        }
        #endregion

        #region GetStylesCollectionName
        /// <summary>
        /// Returns null when no report is loaded, but an empty list when the report has no named
        /// collections, so callers must handle both cases.
        /// </summary>
        private List<string> GetStylesCollectionName()
        {
            if (Report == null) return null;

            var list = new List<string>();
            foreach (StiBaseStyle style in Report.Styles)
            {
                // Skips empty or null collection names and keeps only the first occurrence of each
                // name, in report style order. For example, styles named "A", "", "A" and "B"
                // yield the list A, B.
                if (!string.IsNullOrEmpty(style.CollectionName) && !list.Contains(style.CollectionName)) list.Add(style.CollectionName);
            }
            return list;
        }
        #endregion
    }
}
