/*
 * Keeps the designer's ribbon buttons, combo boxes and 2010-style backstage menu in step with the
 * designer's state and the StiDesignerSLOptions.MainMenu switches. RefreshAllControl forces one
 * enabled value onto nearly every control, while the private Refresh* methods each handle one
 * ribbon group by asking the matching StiActions.*.States helpers. The group methods read the
 * needed values from the current page, such as font, border, brush, text format or alignment, and
 * pass them to those helpers. Several of them set IsEnabled first and return early when
 * designer.Report is null, so checked states, texts and brushes are only filled when a report
 * exists. RefreshTabState shows or hides the Home, Page and Layout tabs and moves the selection
 * off a hidden tab.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.SL;
using System.Windows.Media.Imaging;
using Stimulsoft.Report.SLDesign.Dialogs;
using Stimulsoft.Base.SL.Extensions;
#endregion

namespace Stimulsoft.Report.SLDesign.Ribbon
{
	public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
    {
        #region Methods.Public
        /// <summary>
        /// Applies isEnabled to the listed controls across every ribbon group and the backstage
        /// menu. It does not consult the designer's selection or the undo history, so biUndo and
        /// biRedo are left as they are. The dialog launchers of the Borders, Style and Page Setup
        /// bars are collapsed whatever isEnabled is. Later calls to RefreshRibbonBorders,
        /// RefreshRibbonStyles and RefreshRibbonPage set those launchers visible again from their
        /// own enabled checks.
        /// </summary>
        public void RefreshAllControl(bool isEnabled)
        {
            this.biReportOpen.IsEnabled = isEnabled;
            this.biReportSave.IsEnabled = isEnabled;
            // The backstage menu object can be null, and in that case every item inside this block
            // is skipped while the ribbon buttons below are still updated.
            if (this.mainMenu2010Background != null)
            {
                this.mainMenu2010Background.MenuItem2010NewUserControl.biNewPage.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biOptions.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010PageUserControl.biOptions.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biCheckIssues.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biRunGlobalizationStringsEditor.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biRunStyleDesigner.IsEnabled = isEnabled;

                this.mainMenu2010Background.MenuItem2010NewUserControl.biStandardReport.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010NewUserControl.biMasterDetailReport.IsEnabled = isEnabled;
                this.mainMenu2010Background.MenuItem2010NewUserControl.biLabelReport.IsEnabled = isEnabled;

                // These three items, and biOptions2010 below, follow the option switches instead
                // of isEnabled. For example, with isEnabled false and OpenReportEnabled true,
                // biReportOpen2010 stays enabled while the other backstage items are disabled.
                this.mainMenu2010Background.biReportSaveAsToGoogleDocs.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportAsToGoogleDocs;
                this.mainMenu2010Background.biReportOpenFromGoogleDocs.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportFromGoogleDocsEnabled;
                this.mainMenu2010Background.biReportOpen2010.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportEnabled;
                this.mainMenu2010Background.biReportSave2010.IsEnabled = isEnabled;
                this.mainMenu2010Background.biReportSaveAs2010.IsEnabled = isEnabled;
                this.mainMenu2010Background.biPageSaveAs2010.IsEnabled = isEnabled;
                this.mainMenu2010Background.biPageOpen2010.IsEnabled = isEnabled;
                this.mainMenu2010Background.biPageDelete2010.IsEnabled = isEnabled;
                this.mainMenu2010Background.biOptions2010.IsEnabled = StiDesignerSLOptions.MainMenu.OptionsEnabled;
                this.mainMenu2010Background.biClose2010.IsEnabled = isEnabled;
            }

            #region Ribbon Clipboard
            this.biCut.IsEnabled = isEnabled;
            this.biCopy.IsEnabled = isEnabled;
            this.biPaste.IsEnabled = isEnabled;
            this.biDelete.IsEnabled = isEnabled;
            #endregion

            #region Ribbon MainMenu
            this.biReportOpen.IsEnabled = isEnabled;
            this.biReportSave.IsEnabled = isEnabled;
            #endregion

            #region Ribbon Font
            this.cbFont.IsEnabled = isEnabled;
            this.cbFontSize.IsEnabled = isEnabled;
            this.biFontBold.IsEnabled = isEnabled;
            this.biFontItalic.IsEnabled = isEnabled;
            this.biFontUnderline.IsEnabled = isEnabled;
            this.biFontGrow.IsEnabled = isEnabled;
            this.biFontShrink.IsEnabled = isEnabled;
            this.biClearContents.IsEnabled = isEnabled;
            this.biTextBrush.IsEnabled = isEnabled;
            #endregion

            #region Ribbon Borders
            this.biBorderAll.IsEnabled = isEnabled;
            this.biBorderNone.IsEnabled = isEnabled;
            this.biBorderLeft.IsEnabled = isEnabled;
            this.biBorderRight.IsEnabled = isEnabled;
            this.biBorderTop.IsEnabled = isEnabled;
            this.biBorderBottom.IsEnabled = isEnabled;
            this.biBorderShadow.IsEnabled = isEnabled;
            this.biBorderColor.IsEnabled = isEnabled;
            this.biBorderStyle.IsEnabled = isEnabled;
            this.biFillBrush.IsEnabled = isEnabled;
            // The launcher is hidden even when isEnabled is true. RefreshRibbonBorders later sets
            // it from the border-enabled flag.
            this.ribbonBarBorders.RunDialogButtonVisibility = Visibility.Collapsed;
            #endregion

            #region Ribbon Style
            this.biConditions.IsEnabled = isEnabled;
            this.biStyleDesigner.IsEnabled = isEnabled;
            this.ribbonBarStyle.RunDialogButtonVisibility = Visibility.Collapsed;
            #endregion

            #region Ribbon Content Alignment
            this.biContentAlignLeft.IsEnabled = isEnabled;
            this.biContentAlignCenter.IsEnabled = isEnabled;
            this.biContentAlignRight.IsEnabled = isEnabled;
            this.biContentAlignWidth.IsEnabled = isEnabled;
            this.biContentAlignTop.IsEnabled = isEnabled;
            this.biContentAlignMiddle.IsEnabled = isEnabled;
            this.biContentAlignBottom.IsEnabled = isEnabled;
            this.biRotateText.IsEnabled = isEnabled;
            this.biWordWrap.IsEnabled = isEnabled;
            #endregion

            #region Ribbon Text Format
            this.biTextFormat.IsEnabled = isEnabled;
            this.biCurrencySymbol.IsEnabled = isEnabled;
            this.biDateTimeFormat.IsEnabled = isEnabled;
            this.biConditions.IsEnabled = isEnabled;
            this.biStyleDesigner.IsEnabled = isEnabled;
            #endregion

            #region Ribbon Page
            this.biMargins.IsEnabled = isEnabled;
            this.biOrientation.IsEnabled = isEnabled;
            this.biColumns.IsEnabled = isEnabled;
            this.biWatermarkLoadImage.IsEnabled = isEnabled;
            this.biWatermarkImageAlignment.IsEnabled = isEnabled;
            this.biWatermarkShowImageBehind.IsEnabled = isEnabled;
            #endregion

            #region Ribbon Layout
            this.biSize.IsEnabled = isEnabled;
            this.biMakeSameSize.IsEnabled = isEnabled;
            this.biMakeSameWidth.IsEnabled = isEnabled;
            this.biMakeSameHeight.IsEnabled = isEnabled;

            this.biBringToFront.IsEnabled = isEnabled;
            this.biSendToBack.IsEnabled = isEnabled;
            this.biMoveForward.IsEnabled = isEnabled;
            this.biMoveBackward.IsEnabled = isEnabled;

            this.biAlignToGrid.IsEnabled = isEnabled;

            // Only biCenterHorizontally is null-checked. The other centering, align and spacing
            // buttons in this block are used without their own checks, so they are assumed to
            // exist whenever it does.
            if (this.biCenterHorizontally != null)
            {
                this.biCenterHorizontally.IsEnabled = isEnabled;
                this.biCenterVertically.IsEnabled = isEnabled;

                this.biAlign.IsEnabled = isEnabled;
                this.biAlignLeft.IsEnabled = isEnabled;
                this.biAlignCenter.IsEnabled = isEnabled;
                this.biAlignRight.IsEnabled = isEnabled;
                this.biAlignTop.IsEnabled = isEnabled;
                this.biAlignMiddle.IsEnabled = isEnabled;
                this.biAlignBottom.IsEnabled = isEnabled;

                this.biMakeHorizontalSpacingEqual.IsEnabled = isEnabled;
                this.biMakeVerticalSpacingEqual.IsEnabled = isEnabled;                
            }                        

            this.biLink.IsEnabled = isEnabled;
            this.biLock.IsEnabled = isEnabled;

            this.biDockStyleFill.IsEnabled = isEnabled;
            this.biDockStyleNone.IsEnabled = isEnabled;
            this.biDockStyleLeft.IsEnabled = isEnabled;
            this.biDockStyleRight.IsEnabled = isEnabled;
            this.biDockStyleTop.IsEnabled = isEnabled;
            this.biDockStyleBottom.IsEnabled = isEnabled;
            #endregion

            // Collapsed unconditionally, like the Borders and Style launchers above.
            // RefreshRibbonPage sets it again from GetPageSetupDialogEnabled.
            this.ribbonBarPageSetup.RunDialogButtonVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// First sets each tab's visibility from the designer's ShowTab* flags, then makes sure the
        /// selected tab is visible. If no tab is selected or the selected one is now collapsed, it
        /// selects the first visible tab in Items order. If every tab is hidden, the selection
        /// stays null. The casts require each entry in Items to be a RibbonTabControlItem.
        /// </summary>
        public void RefreshTabState()
        {
            this.ribbonTabHome.Visibility = designer.ShowTabHome.ToVisibility();
            this.ribbonTabPage.Visibility = designer.ShowTabPage.ToVisibility();
            this.ribbonTabLayout.Visibility = designer.ShowTabLayout.ToVisibility();

            // Example: with Home selected and ShowTabHome now false, Home is collapsed, so the
            // loop runs. If Page is visible, Page becomes selected.
            if (this.ribbonMainTabControl.SelectedItem == null || 
                ((RibbonTabControlItem)this.ribbonMainTabControl.SelectedItem).Visibility == Visibility.Collapsed)
            {
                // The selection is cleared before the search so that it ends up null, rather than
                // on the hidden tab, when no visible tab is found.
                this.ribbonMainTabControl.SelectedItem = null;
                foreach (RibbonTabControlItem item in this.ribbonMainTabControl.Items)
                {
                    if (item.Visibility == Visibility.Visible)
                    {
                        this.ribbonMainTabControl.SelectedItem = item;
                        break;
                    }
                }
            }
        }        
        #endregion

        #region Methods
        /// <summary>
        /// Sets the main menu and backstage items from the StiDesignerSLOptions.MainMenu switches
        /// alone, without looking at the report or selection. Some items are set to true here and
        /// then reassigned further down. The last assignment in this method decides their final
        /// state.
        /// </summary>
        private void RefreshRibbonMainMenu()
        {
            this.biReportOpen.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportEnabled;
            this.biReportSave.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportEnabled;
            if (this.mainMenu2010Background != null)
            {
                // These items are enabled unconditionally, since there is no option switch for
                // them here.
                this.mainMenu2010Background.MenuItem2010NewUserControl.biNewPage.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biOptions.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biRunGlobalizationStringsEditor.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010ReportUserControl.biRunStyleDesigner.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010PageUserControl.biOptions.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010NewUserControl.biStandardReport.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010NewUserControl.biMasterDetailReport.IsEnabled = true;
                this.mainMenu2010Background.MenuItem2010NewUserControl.biLabelReport.IsEnabled = true;
                // biReportSave2010 and biPageOpen2010 are reassigned below from SaveReportEnabled
                // and OpenPageEnabled, so the value true set here is not their final state.
                this.mainMenu2010Background.biReportSave2010.IsEnabled = true;
                this.mainMenu2010Background.biPageOpen2010.IsEnabled = true;

                this.mainMenu2010Background.MenuItem2010ReportUserControl.biCheckIssues.IsEnabled = StiDesignerSLOptions.MainMenu.CheckIssuesEnabled;

                this.mainMenu2010Background.biGroupNew2010.IsEnabled = StiDesignerSLOptions.MainMenu.NewEnabled;
                this.mainMenu2010Background.biGroupReport2010.IsEnabled = StiDesignerSLOptions.MainMenu.ReportEnabled;

                this.mainMenu2010Background.biReportOpen2010.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportEnabled;
                this.mainMenu2010Background.biReportSave2010.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportEnabled;
                this.mainMenu2010Background.biReportSaveAs2010.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportAsEnabled;
                this.mainMenu2010Background.biClose2010.IsEnabled = StiDesignerSLOptions.MainMenu.CloseEnabled;

                // The Page group shares the ReportEnabled switch with the Report group, so turning
                // that switch off disables both groups.
                this.mainMenu2010Background.biGroupPage2010.IsEnabled = StiDesignerSLOptions.MainMenu.ReportEnabled;
                this.mainMenu2010Background.biPageSaveAs2010.IsEnabled = StiDesignerSLOptions.MainMenu.SavePageAsEnabled;
                this.mainMenu2010Background.biPageOpen2010.IsEnabled = StiDesignerSLOptions.MainMenu.OpenPageEnabled;
                this.mainMenu2010Background.biPageDelete2010.IsEnabled = StiDesignerSLOptions.MainMenu.DeletePageEnabled;
                this.mainMenu2010Background.biGroupDesigner2010.IsEnabled = StiDesignerSLOptions.MainMenu.DesignerEnabled;
                this.mainMenu2010Background.biOptions2010.IsEnabled = StiDesignerSLOptions.MainMenu.OptionsEnabled;
                this.mainMenu2010Background.biExit2010.IsEnabled = StiDesignerSLOptions.MainMenu.ExitEnabled;

                this.mainMenu2010Background.biReportSaveAsToGoogleDocs.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportAsToGoogleDocs;
                this.mainMenu2010Background.biReportOpenFromGoogleDocs.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportFromGoogleDocsEnabled;
            }
        }

        /// <summary>
        /// Each edit button is enabled only when its own Can* check and the overall clipboard
        /// switch are both true. For example, if CanCopy is true but GetClipboardEnabled is false,
        /// biCopy is disabled.
        /// </summary>
        private void RefreshRibbonClipboard()
        {
            bool isEnabled = StiActions.Clipboard.States.GetClipboardEnabled(this.designer);
            
            this.biCut.IsEnabled = StiActions.Clipboard.States.CanCut(this.designer) && isEnabled;
            this.biCopy.IsEnabled = StiActions.Clipboard.States.CanCopy(this.designer) && isEnabled;
            this.biPaste.IsEnabled = StiActions.Clipboard.States.CanPaste(this.designer) && isEnabled;
            this.biDelete.IsEnabled = StiActions.Clipboard.States.CanDelete(this.designer) && isEnabled;

            // Undo and Redo are gated by the separate undo/redo switch rather than the clipboard
            // switch. They are queried on every refresh and are not touched by RefreshAllControl.
            this.biUndo.IsEnabled = StiActions.Clipboard.States.CanUndo(this.designer) && StiActions.Clipboard.States.GetUndoRedoEnabled(this.designer);
            this.biRedo.IsEnabled = StiActions.Clipboard.States.CanRedo(this.designer) && StiActions.Clipboard.States.GetUndoRedoEnabled(this.designer);
        }

        private void RefreshRibbonFont()
        {
            // Without a report, obj and brush are null, and the enabled getters below are still
            // called with those nulls. With a report, the font and text brush are read from the
            // current page through two separate GetCurrentPage calls.
            var obj = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetFont() : null;
            // The "as" cast yields null when the page returns a brush that is not a StiBrush, and
            // the helpers then receive null, just as they do without a report.
            var brush = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetTextBrush() as StiBrush : null;

            this.cbFont.IsEnabled = StiActions.Font.States.GetFontNameEnabled(this.designer, obj);
            this.cbFontSize.IsEnabled = StiActions.Font.States.GetFontSizeEnabled(this.designer, obj);

            this.biFontBold.IsEnabled = StiActions.Font.States.GetFontBoldEnabled(this.designer, obj);
            this.biFontItalic.IsEnabled = StiActions.Font.States.GetFontItalicEnabled(this.designer, obj);
            this.biFontUnderline.IsEnabled = StiActions.Font.States.GetFontUnderlineEnabled(this.designer, obj);
            this.biFontGrow.IsEnabled = StiActions.Font.States.GetFontGrowEnabled(this.designer, obj);
            this.biFontShrink.IsEnabled = StiActions.Font.States.GetFontShrinkEnabled(this.designer, obj);

            this.biClearContents.IsEnabled = StiActions.Font.States.GetClearContentsEnabled(this.designer, obj);
            this.biTextBrush.IsEnabled = StiActions.Font.States.GetTextBrushEnabled(this.designer, brush);

            // The Font dialog launcher follows the enabled state just computed for the font-name
            // box, so both appear and disappear together.
            this.ribbonBarFont.RunDialogButtonVisibility = this.cbFont.IsEnabled.ToVisibility();

            // Without a report, the buttons have been enabled or disabled, but the font name,
            // size, checks and color keep whatever they showed before.
            if (this.designer.Report == null) return;

            this.cbFont.Text = StiActions.Font.States.GetFontName(this.designer, obj);
            // The font size from the helper is turned into text for the editable size box.
            this.cbFontSize.Text = StiActions.Font.States.GetFontSize(this.designer, obj).ToString();

            this.biFontBold.IsChecked = StiActions.Font.States.GetFontBoldChecked(this.designer, obj);
            this.biFontItalic.IsChecked = StiActions.Font.States.GetFontItalicChecked(this.designer, obj);
            this.biFontUnderline.IsChecked = StiActions.Font.States.GetFontUnderlineChecked(this.designer, obj);

            // A new SolidColorBrush is created on each refresh from the color the helper returns
            // for the current text brush.
            this.biTextBrush.SelectedBrush = new SolidColorBrush(StiActions.Font.States.GetTextBrush(this.designer, brush));
        }

        /// <summary>
        /// Follows the same two phases as the font group. It first enables or disables every border
        /// button and the fill button from one flag, then fills checks, colors and the style image
        /// only when a report exists.
        /// </summary>
        private void RefreshRibbonBorders()
        {
            var border = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetBorder() : null;
            var brush = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetBrush() as StiBrush : null;

            #region Visibility
            // One flag derived from the border alone controls the fill-brush button too, so fill
            // is disabled whenever borders are, even if a brush is available.
            bool isEnabled = StiActions.Borders.States.GetBorderEnabled(this.designer, border);
            this.biBorderAll.IsEnabled = isEnabled;
            this.biBorderNone.IsEnabled = isEnabled;
            this.biBorderLeft.IsEnabled = isEnabled;
            this.biBorderRight.IsEnabled = isEnabled;
            this.biBorderTop.IsEnabled = isEnabled;
            this.biBorderBottom.IsEnabled = isEnabled;
            this.biBorderShadow.IsEnabled = isEnabled;
            this.biBorderColor.IsEnabled = isEnabled;
            this.biBorderStyle.IsEnabled = isEnabled;

            this.biFillBrush.IsEnabled = isEnabled;
            #endregion

            // The Borders dialog launcher is shown exactly when the border buttons are enabled.
            this.ribbonBarBorders.RunDialogButtonVisibility = isEnabled.ToVisibility();

            if (this.designer.Report == null) return;

            #region SetData to controls
            this.biBorderAll.IsChecked = StiActions.Borders.States.GetBordersAllChecked(this.designer, border);
            this.biBorderNone.IsChecked = StiActions.Borders.States.GetBordersNoneChecked(this.designer, border);
            this.biBorderLeft.IsChecked = StiActions.Borders.States.GetBordersLeftChecked(this.designer, border);
            this.biBorderRight.IsChecked = StiActions.Borders.States.GetBordersRightChecked(this.designer, border);
            this.biBorderTop.IsChecked = StiActions.Borders.States.GetBordersTopChecked(this.designer, border);
            this.biBorderBottom.IsChecked = StiActions.Borders.States.GetBordersBottomChecked(this.designer, border);
            this.biBorderShadow.IsChecked = StiActions.Borders.States.GetBordersShadowChecked(this.designer, border);

            // The border color and fill color helpers return colors, and each is wrapped in a new
            // SolidColorBrush for the drop-down buttons.
            this.biBorderColor.SelectedBrush = new SolidColorBrush(StiActions.Borders.States.GetBordersColor(this.designer, border));
            this.biFillBrush.SelectedBrush = new SolidColorBrush(StiActions.Borders.States.GetFillBrushColor(this.designer, brush));

            // biBorderStyle.Tag holds the style whose image is currently shown, and the image is
            // reloaded only when the style changes. Because the cast unboxes Tag, it must already
            // hold a StiPenStyle value before the first refresh.
            StiPenStyle style = StiActions.Borders.States.GetBordersStyle(border);
            if ((StiPenStyle)this.biBorderStyle.Tag != style)
            {
                // The image file name is the enum member's name. A style whose ToString returns X
                // loads X.png from the BorderStyle folder of the assembly's embedded resources.
                this.imageBorderStyle.Source = new BitmapImage(new Uri("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/Home/Borders/BorderStyle/" + style.ToString() + ".png", UriKind.Relative));
                this.biBorderStyle.Tag = style;
            }
            #endregion
        }

        /// <summary>
        /// Has no early return, because it only sets enabled and launcher state. The Style dialog
        /// launcher follows the style-designer check rather than the conditions check.
        /// </summary>
        private void RefreshRibbonStyles()
        {
            this.biConditions.IsEnabled = StiActions.Style.States.GetConditionsEnabled(this.designer);
            this.biStyleDesigner.IsEnabled = StiActions.Style.States.GetStyleDesignerEnabled(this.designer);
            this.ribbonBarStyle.RunDialogButtonVisibility = StiActions.Style.States.GetStyleDesignerEnabled(this.designer).ToVisibility();
        }

        /// <summary>
        /// Runs fully even without a report, passing a null text format to the helpers. The label
        /// text is assigned only when it differs, so an unchanged format does not rewrite the
        /// label.
        /// </summary>
        private void RefreshRibbonTextFormat()
        {
            var textFormat = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetTextFormat() : null;
            var formatString = StiActions.TextFormat.States.GetTextFormatString(this.designer, textFormat);
            if (biTextFormatLabel.Text != formatString)
            {
                this.biTextFormatLabel.Text = formatString;
            }

            // The currency and date-time buttons are always disabled by this method, whatever the
            // designer's state.
            this.biCurrencySymbol.IsEnabled = false;
            this.biDateTimeFormat.IsEnabled = false;

            this.biTextFormat.IsEnabled = StiActions.TextFormat.States.GetTextFormatEnabled(this.designer, textFormat);

            // The Text Format dialog launcher is shown exactly when biTextFormat is enabled, since
            // both use the same helper call.
            this.ribbonBarTextFormat.RunDialogButtonVisibility = StiActions.TextFormat.States.GetTextFormatEnabled(this.designer, textFormat).ToVisibility();
        }

        /// <summary>
        /// Unlike the other group refreshers, this one is public. Left, center and right use both
        /// the text and the component horizontal alignment. Justify uses only the text alignment,
        /// and the three vertical buttons use only the vertical alignment. Rotate and word wrap
        /// depend on the designer alone.
        /// </summary>
        public void RefreshRibbonContentAlignment()
        {
            var textHorAlignment = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetTextHorAlignment() : null;
            var horAlignment = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetHorAlignment() : null;
            var vertAlignment = this.designer.Report != null ? this.designer.Report.GetCurrentPage().GetVertAlignment() : null;

            this.biContentAlignLeft.IsEnabled = StiActions.ContentAlignment.States.GetAlignLeftEnabled(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignCenter.IsEnabled = StiActions.ContentAlignment.States.GetAlignCenterEnabled(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignRight.IsEnabled = StiActions.ContentAlignment.States.GetAlignRightEnabled(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignWidth.IsEnabled = StiActions.ContentAlignment.States.GetAlignWidthEnabled(this.designer, textHorAlignment);

            this.biContentAlignTop.IsEnabled = StiActions.ContentAlignment.States.GetAlignTopEnabled(this.designer, vertAlignment);
            this.biContentAlignMiddle.IsEnabled = StiActions.ContentAlignment.States.GetAlignMiddleEnabled(this.designer, vertAlignment);
            this.biContentAlignBottom.IsEnabled = StiActions.ContentAlignment.States.GetAlignBottomEnabled(this.designer, vertAlignment);

            this.biRotateText.IsEnabled = StiActions.ContentAlignment.States.GetRotateTextEnabled(this.designer);

            this.biWordWrap.IsEnabled = StiActions.ContentAlignment.States.GetWordWrapEnabled(this.designer);

            // Without a report, the checked states keep their previous values. Rotate text never
            // gets a checked state from this method.
            if (this.designer.Report == null) return;

            this.biContentAlignLeft.IsChecked = StiActions.ContentAlignment.States.GetAlignLeftChecked(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignCenter.IsChecked = StiActions.ContentAlignment.States.GetAlignCenterChecked(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignRight.IsChecked = StiActions.ContentAlignment.States.GetAlignRightChecked(this.designer, textHorAlignment, horAlignment);
            this.biContentAlignWidth.IsChecked = StiActions.ContentAlignment.States.GetAlignWidthChecked(this.designer, textHorAlignment);

            this.biContentAlignTop.IsChecked = StiActions.ContentAlignment.States.GetAlignTopChecked(this.designer, vertAlignment);
            this.biContentAlignMiddle.IsChecked = StiActions.ContentAlignment.States.GetAlignMiddleChecked(this.designer, vertAlignment);
            this.biContentAlignBottom.IsChecked = StiActions.ContentAlignment.States.GetAlignBottomChecked(this.designer, vertAlignment);            

            this.biWordWrap.IsChecked = StiActions.ContentAlignment.States.GetWordWrapChecked(this.designer);
        }

        /// <summary>
        /// Margins, orientation and columns all use the orientation check, so they are always
        /// enabled or disabled together. The launcher has its own page-setup check.
        /// </summary>
        private void RefreshRibbonPage()
        {
            this.biMargins.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this.designer);
            this.biOrientation.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this.designer);
            this.biColumns.IsEnabled = StiActions.Page.States.GetOrientationEnabled(this.designer);
            this.ribbonBarPageSetup.RunDialogButtonVisibility = StiActions.Page.States.GetPageSetupDialogEnabled(this.designer).ToVisibility();
        }

        /// <summary>
        /// All three watermark buttons are enabled from separate checks. Only the show-behind
        /// toggle has a checked state, and it is filled only when a report exists.
        /// </summary>
        private void RefreshRibbonWatermarkImage()
        {
            this.biWatermarkLoadImage.IsEnabled = StiActions.WatermarkImage.States.GetLoadImageEnabled(this.designer);
            this.biWatermarkImageAlignment.IsEnabled = StiActions.WatermarkImage.States.GetImageAlignmentEnabled(this.designer);
            this.biWatermarkShowImageBehind.IsEnabled = StiActions.WatermarkImage.States.GetShowImageBehindEnabled(this.designer);

            if (this.designer.Report == null) return;

            this.biWatermarkShowImageBehind.IsChecked = StiActions.WatermarkImage.States.GetShowImageBehindChecked(this.designer);
        }
        #endregion
	}
}
