using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Check;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Ribbon
{
    /// <summary>
    /// The constructor of the ribbon of the designer and the handlers of its items: each passes the command to
    /// the designer's actions.
    /// </summary>
    public partial class StiRibbonDesignerUserControl
    {
        #region Properties
        /// <summary>
        /// Gets the designer control the ribbon works for.
        /// </summary>
        public StiDesignerControl Designer { get; }

        /// <summary>
        /// Gets the ribbon control.
        /// </summary>
        public RibbonControl RibbonControl => ribbonControl;

        /// <summary>
        /// Loads the language of the file (of the localization folder; null for the default language), keeps it in the
        /// settings and localizes the designer.
        /// </summary>
        public void SelectLanguage(string localizationFile)
        {
            StiLocalizationHelper.SetLocalization(Designer, localizationFile);
        }

        /// <summary>
        /// Gets or sets the tab of the ribbon that shows the preview of the report; null when there is none.
        /// </summary>
        public RibbonTabItem RibbonTabPreview { get; set; }

        /// <summary>
        /// Gets or sets whether the ribbon offers the preview as its own tab.
        /// </summary>
        public bool ShowTabPreview { get; set; } = true;
        #endregion

        #region Handlers.MainMenu
        private void biReportNew_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeReportNew(Designer);

        private void biDashboardNew_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeDashboardNewBlank(Designer);

        private void biScreenNew_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeScreenNew(Designer);

        private async void biReportOpen_Click(object sender, EventArgs e) => await StiActions.MainMenu.InvokeReportOpenAsync(Designer);

        private void biReportSave_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeReportSave(Designer);

        private void biReportSaveAs_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeReportSaveAs(Designer);

        private void biReportSetup_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeReportSetup(Designer);

        private void BiCheckIssues_Click(object sender, EventArgs e) => StiReportChecker.RunReportChecker(Designer.Report, true);

        private void biClose_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeClose(Designer);

        private void biExit_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeExit(Designer);

        private void biOptions_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeOptions(Designer);

        private void biAbout_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeAbout(Designer);

        private void biShare_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeShare(Designer);

        private void biPublish_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokePublish(Designer);

        /// <summary>
        /// Opens the recent file the item stands for (its tooltip holds the path).
        /// </summary>
        private async void biRecentFile_Click(object sender, EventArgs e)
        {
            var fileName = (sender as BaseItem)?.Tag as string ?? (sender as BaseItem)?.Tooltip;
            if (string.IsNullOrEmpty(fileName) || Designer.TestReportSave()) return;

            await StiActions.MainMenu.InvokeReportOpenAsync(Designer, fileName);
        }

        /// <summary>
        /// Shows the preview of the report: its tab of the ribbon, else the preview tab of the designer.
        /// </summary>
        private void biReportPreview_Click(object sender, EventArgs e)
        {
            if (RibbonTabPreview != null)
                ribbonControl.SelectedRibbonTabItem = RibbonTabPreview;
            else if (Designer.PagePreviewIndex != -1)
                Designer.TabControl.SelectedTabIndex = Designer.PagePreviewIndex;
        }

        private void OfficeStartButton_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biReportSave.Enabled = StiActions.MainMenu.States.GetReportSaveEnabled(Designer);
            biSaveAs.Enabled = StiActions.MainMenu.States.GetReportSaveAsEnabled(Designer);
            biReportSetup.Enabled = StiActions.MainMenu.States.GetReportSetupEnabled(Designer);
            biClose.Enabled = StiActions.MainMenu.States.GetCloseEnabled(Designer);
            Designer.DesignerConfig?.InitializeRecentFiles();
        }

        /// <summary>
        /// Sign-in, the account's menu and the choice of the language of the account need the account of the
        /// designer, which this build does not hold: the items stay hidden and do nothing.
        /// </summary>
        private void biLogin_Click(object sender, EventArgs e)
        {
        }

        private void biLoginMenu_Click(object sender, EventArgs e)
        {
        }

        private void biSelectLanguage_Click(object sender, EventArgs e)
        {
        }

        private void BiSearch_Click(object sender, EventArgs e)
        {
            searchPopup?.Show(ribbonControl, new Point(ribbonControl.Width - searchPopup.Width, ribbonControl.Height));
        }
        #endregion

        #region Handlers.Quick
        private void biQuickUndo_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokeUndo(Designer);

        private void biQuickRedo_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokeRedo(Designer);
        #endregion

        #region Handlers.Clipboard
        private void biPaste_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokePaste(Designer);

        private void biCut_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokeCut(Designer);

        private void biCopy_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokeCopy(Designer);

        private void biDelete_Click(object sender, EventArgs e) => StiActions.Clipboard.InvokeDelete(Designer);

        private void biClearContents_Click(object sender, EventArgs e) => StiActions.Font.InvokeClearContents(Designer);
        #endregion

        #region Handlers.Font
        private void cbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbFont.SelectedItem != null)
                StiActions.Font.InvokeFontName(Designer, cbFont.SelectedItem.ToString());
        }

        private void cbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbFontSize.SelectedItem != null && float.TryParse(cbFontSize.SelectedItem.ToString(), out var size))
                StiActions.Font.InvokeFontSize(Designer, size);
        }

        private void cbFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            if (float.TryParse(cbFontSize.Text, out var size))
                StiActions.Font.InvokeFontSize(Designer, size);
            e.Handled = true;
        }

        private void cbFontSize_EnabledChanged(object sender, EventArgs e)
        {
            if (!cbFontSize.Enabled) cbFontSize.Text = string.Empty;
        }

        private void biFontBold_Click(object sender, EventArgs e) => StiActions.Font.InvokeBold(Designer, biFontBold.Checked);

        private void biFontItalic_Click(object sender, EventArgs e) => StiActions.Font.InvokeItalic(Designer, biFontItalic.Checked);

        private void biFontUnderline_Click(object sender, EventArgs e) => StiActions.Font.InvokeUnderline(Designer, biFontUnderline.Checked);

        private void biFontStrikeout_Click(object sender, EventArgs e) => StiActions.Font.InvokeStrikeout(Designer, biFontStrikeout.Checked);

        private void biFontGrow_Click(object sender, EventArgs e) => StiActions.Font.InvokeGrowFont(Designer);

        private void biFontShrink_Click(object sender, EventArgs e) => StiActions.Font.InvokeShrinkFont(Designer);

        private void biTextBrush_SelectedColorChanged(object sender, EventArgs e) => StiActions.Font.InvokeTextBrush(Designer, biTextBrush.SelectedColor);

        private void ribbonBarFont_LaunchDialog(object sender, EventArgs e)
        {
            var comp = Designer.SelectedObject as IStiFont;
            if (comp == null) return;

            using (var dialog = new FontDialog { Font = comp.Font, ShowEffects = true })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    StiActions.Font.Apply<IStiFont>(Designer, StiLocalization.Get("PropertyMain", "Font"), c => c.Font = dialog.Font);
            }
        }
        #endregion

        #region Handlers.Alignment
        private void SetTextAlignment(StiTextHorAlignment textAlignment, StiHorAlignment alignment)
        {
            var undoName = StiLocalization.Get("PropertyMain", "HorAlignment");
            StiActions.Font.Apply<StiComponent>(Designer, undoName, c =>
            {
                if (c is IStiTextHorAlignment text) text.HorAlignment = textAlignment;
                else if (c is IStiHorAlignment hor) hor.HorAlignment = alignment;
            });
        }

        private void SetVertAlignment(StiVertAlignment alignment)
        {
            StiActions.Font.Apply<IStiVertAlignment>(Designer, StiLocalization.Get("PropertyMain", "VertAlignment"), c => c.VertAlignment = alignment);
        }

        private void biContentAlignLeft_Click(object sender, EventArgs e) => SetTextAlignment(StiTextHorAlignment.Left, StiHorAlignment.Left);

        private void biContentAlignCenter_Click(object sender, EventArgs e) => SetTextAlignment(StiTextHorAlignment.Center, StiHorAlignment.Center);

        private void biContentAlignRight_Click(object sender, EventArgs e) => SetTextAlignment(StiTextHorAlignment.Right, StiHorAlignment.Right);

        private void biContentAlignWidth_Click(object sender, EventArgs e) => SetTextAlignment(StiTextHorAlignment.Width, StiHorAlignment.Left);

        private void biContentAlignTop_Click(object sender, EventArgs e) => SetVertAlignment(StiVertAlignment.Top);

        private void biContentAlignMiddle_Click(object sender, EventArgs e) => SetVertAlignment(StiVertAlignment.Center);

        private void biContentAlignBottom_Click(object sender, EventArgs e) => SetVertAlignment(StiVertAlignment.Bottom);

        private void biWordWrap_Click(object sender, EventArgs e)
        {
            var value = biWordWrap.Checked;
            StiActions.Font.Apply<StiComponent>(Designer, StiLocalization.Get("PropertyMain", "WordWrap"), c =>
            {
                if (c is IStiTextOptions options)
                {
                    var textOptions = (StiTextOptions)options.TextOptions.Clone();
                    textOptions.WordWrap = value;
                    options.TextOptions = textOptions;
                }
                else if (c is IStiWordWrap wordWrap) wordWrap.WordWrap = value;
            });
        }

        private void biRotateText_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var angle = (Designer.SelectedObject as IStiTextOptions)?.TextOptions.Angle;
            cmRotateAngle0.Checked = angle == 0;
            cmRotateAngle45.Checked = angle == 45;
            cmRotateAngle90.Checked = angle == 90;
            cmRotateAngle180.Checked = angle == 180;
            cmRotateAngle270.Checked = angle == 270;
        }

        private void RotateText(float angle)
        {
            StiActions.Font.Apply<IStiTextOptions>(Designer, StiLocalization.Get("PropertyMain", "Angle"), c =>
            {
                var textOptions = (StiTextOptions)c.TextOptions.Clone();
                textOptions.Angle = angle;
                c.TextOptions = textOptions;
            });
        }

        private void cmRotateAngle0_Click(object sender, EventArgs e) => RotateText(0);

        private void cmRotateAngle45_Click(object sender, EventArgs e) => RotateText(45);

        private void cmRotateAngle90_Click(object sender, EventArgs e) => RotateText(90);

        private void cmRotateAngle180_Click(object sender, EventArgs e) => RotateText(180);

        private void cmRotateAngle270_Click(object sender, EventArgs e) => RotateText(270);

        /// <summary>
        /// The line spacing is a property of the texts that have one; the menu marks the spacing of the selected
        /// component.
        /// </summary>
        private void biLineSpacing_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var spacing = GetLineSpacing(Designer.SelectedObject);
            cmLineSpacing1.Checked = spacing == 1f;
            cmLineSpacing115.Checked = spacing == 1.15f;
            cmLineSpacing15.Checked = spacing == 1.5f;
            cmLineSpacing2.Checked = spacing == 2f;
            cmLineSpacing25.Checked = spacing == 2.5f;
            cmLineSpacing3.Checked = spacing == 3f;
        }

        private static float? GetLineSpacing(object component)
        {
            return component == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(component)["LineSpacing"]?.GetValue(component) as float?;
        }

        private void SetLineSpacing(float spacing)
        {
            StiActions.Font.Apply<StiComponent>(Designer, StiLocalization.Get("PropertyMain", "LineSpacing"), c =>
                System.ComponentModel.TypeDescriptor.GetProperties(c)["LineSpacing"]?.SetValue(c, spacing));
        }

        private void cmLineSpacing1_Click(object sender, EventArgs e) => SetLineSpacing(1f);

        private void cmLineSpacing115_Click(object sender, EventArgs e) => SetLineSpacing(1.15f);

        private void cmLineSpacing15_Click(object sender, EventArgs e) => SetLineSpacing(1.5f);

        private void cmLineSpacing2_Click(object sender, EventArgs e) => SetLineSpacing(2f);

        private void cmLineSpacing25_Click(object sender, EventArgs e) => SetLineSpacing(2.5f);

        private void cmLineSpacing3_Click(object sender, EventArgs e) => SetLineSpacing(3f);
        #endregion

        #region Handlers.Borders
        private void SetBorderSides(StiBorderSides sides, bool? value)
        {
            StiActions.Font.Apply<IStiBorder>(Designer, StiLocalization.Get("PropertyMain", "Borders"), c =>
            {
                var border = (StiBorder)c.Border.Clone();
                if (value == null) border.Side = sides;
                else if (value.Value) border.Side |= sides;
                else border.Side &= ~sides;
                c.Border = border;
            });
        }

        private void biBorderAll_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.All, null);

        private void biBorderNone_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.None, null);

        private void biBorderTop_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.Top, biBorderTop.Checked);

        private void biBorderLeft_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.Left, biBorderLeft.Checked);

        private void biBorderBottom_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.Bottom, biBorderBottom.Checked);

        private void biBorderRight_Click(object sender, EventArgs e) => SetBorderSides(StiBorderSides.Right, biBorderRight.Checked);

        private void biBorderShadow_Click(object sender, EventArgs e)
        {
            var value = biBorderShadow.Checked;
            StiActions.Font.Apply<IStiBorder>(Designer, StiLocalization.Get("PropertyMain", "DropShadow"), c =>
            {
                var border = (StiBorder)c.Border.Clone();
                border.DropShadow = value;
                c.Border = border;
            });
        }

        private void biFillBrush_SelectedColorChanged(object sender, EventArgs e)
        {
            var color = biFillBrush.SelectedColor;
            StiActions.Font.Apply<IStiBrush>(Designer, StiLocalization.Get("PropertyMain", "Brush"), c => c.Brush = new StiSolidBrush(color));
        }

        private void biBorderColor_SelectedColorChanged(object sender, EventArgs e)
        {
            var color = biBorderColor.SelectedColor;
            StiActions.Font.Apply<IStiBorder>(Designer, StiLocalization.Get("PropertyMain", "BorderColor"), c =>
            {
                var border = (StiBorder)c.Border.Clone();
                border.Color = color;
                c.Border = border;
            });
        }

        private void ribbonBarBorders_LaunchDialog(object sender, EventArgs e) => StiActions.Borders.InvokeBordersDialog(Designer);
        #endregion

        #region Handlers.TextFormat
        private void ribbonBarTextFormat_LaunchDialog(object sender, EventArgs e) => StiActions.TextFormat.InvokeTextFormatDialog(Designer);

        private void biCurrencySymbol_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biCurrencySymbol.Enabled = StiActions.TextFormat.States.GetTextFormatEnabled(Designer);
        }

        private void biDateTimeFormat_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biDateTimeFormat.Enabled = StiActions.TextFormat.States.GetTextFormatEnabled(Designer);
        }
        #endregion

        #region Handlers.Page
        private void biMarginsNormal_Click(object sender, EventArgs e) => StiActions.Page.InvokeMarginsNormal(Designer);

        private void biMarginsNarrow_Click(object sender, EventArgs e) => StiActions.Page.InvokeMarginsNarrow(Designer);

        private void biMarginsWide_Click(object sender, EventArgs e) => StiActions.Page.InvokeMarginsWide(Designer);

        private void biOrientationPortrait_Click(object sender, EventArgs e) => StiActions.Page.InvokeOrientationPortrait(Designer);

        private void biOrientationLandscape_Click(object sender, EventArgs e) => StiActions.Page.InvokeOrientationLandscape(Designer);

        private void biColumnsOne_Click(object sender, EventArgs e) => StiActions.Page.InvokeColumnsOne(Designer);

        private void biColumnsTwo_Click(object sender, EventArgs e) => StiActions.Page.InvokeColumnsTwo(Designer);

        private void biColumnsThree_Click(object sender, EventArgs e) => StiActions.Page.InvokeColumnsThree(Designer);

        private void BiPageSetup_Click(object sender, EventArgs e) => StiActions.Page.InvokePageSetupDialog(Designer);

        private void ribbonBarPageSetup_LaunchDialog(object sender, EventArgs e) => StiActions.Page.InvokePageSetupDialog(Designer);

        private void BiWatermarkSettings_Click(object sender, EventArgs e) => StiActions.Watermark.InvokeWatermarkEditor(Designer);

        private void biSurfaceViewDesktop_Click(object sender, EventArgs e) => StiActions.Page.InvokeSurfaceViewDesktop(Designer);

        private void biSurfaceViewMobile_Click(object sender, EventArgs e) => StiActions.Page.InvokeSurfaceViewMobile(Designer);

        private void biSurfaceViewRemoveMobileSurface_Click(object sender, EventArgs e) => StiActions.Page.InvokeSurfaceViewRemoveMobileSurface(Designer);

        private void biSurfaceViewComponents_Click(object sender, EventArgs e) => StiActions.Page.InvokeSurfaceViewComponents(Designer);

        private void biMargins_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biMargins.Enabled = StiActions.Page.States.GetMarginsEnabled(Designer);
        }

        private void biOrientation_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biOrientationPortrait.Checked = StiActions.Page.States.GetOrientationPortraitChecked(Designer);
            biOrientationLandscape.Checked = StiActions.Page.States.GetOrientationLandscapeChecked(Designer);
        }

        private void biPageSize_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            biPageSize.Enabled = StiActions.Page.States.GetPageSizeEnabled(Designer);
        }
        #endregion

        #region Handlers.Layout
        private void biAlignToGrid_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignToGrid(Designer);

        private void biAlignLeft_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignLeft(Designer);

        private void biAlignCenter_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignCenter(Designer);

        private void biAlignRight_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignRight(Designer);

        private void biAlignTop_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignTop(Designer);

        private void biAlignMiddle_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignMiddle(Designer);

        private void biAlignBottom_Click(object sender, EventArgs e) => StiActions.Layout.InvokeAlignBottom(Designer);

        private void biMakeHorizontalSpacingEqual_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMakeHorizontalSpacingEqual(Designer);

        private void biMakeVerticalSpacingEqual_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMakeVerticalSpacingEqual(Designer);

        private void biCenterHorizontally_Click(object sender, EventArgs e) => StiActions.Layout.InvokeCenterHorizontally(Designer);

        private void biCenterVertically_Click(object sender, EventArgs e) => StiActions.Layout.InvokeCenterVertically(Designer);

        private void biBringToFront_Click(object sender, EventArgs e) => StiActions.Layout.InvokeBringToFront(Designer);

        private void biSendToBack_Click(object sender, EventArgs e) => StiActions.Layout.InvokeSendToBack(Designer);

        private void biMoveForward_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMoveForward(Designer);

        private void biMoveBackward_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMoveBackward(Designer);

        private void biMakeSameSize_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMakeSameSize(Designer);

        private void biMakeSameWidth_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMakeSameWidth(Designer);

        private void biMakeSameHeight_Click(object sender, EventArgs e) => StiActions.Layout.InvokeMakeSameHeight(Designer);

        private void biLock_Click(object sender, EventArgs e) => StiActions.Layout.InvokeLock(Designer, biLock.Checked);

        private void biLink_Click(object sender, EventArgs e) => StiActions.Layout.InvokeLink(Designer, biLink.Checked);
        #endregion

        #region Handlers.View
        private void biViewShowGrid_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeShowGrid(Designer);

        private void biViewAlignToGrid_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeAlignToGrid(Designer);

        private void biViewShowHeaders_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeShowHeaders(Designer);

        private void biViewShowRulers_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeShowRulers(Designer);

        private void biViewShowOrder_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeShowOrder(Designer);

        private void biViewShowSmartGuides_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeShowSmartGuides(Designer);

        private void biGridModeLines_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeGridModeLines(Designer);

        private void biGridModeDotes_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeGridModeDots(Designer);

        private void biQuickInfo_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var type = Designer.Report?.Info.QuickInfoType;
            biQuickInfoNone.Checked = type == StiQuickInfoType.None;
            biQuickInfoShowComponentsNames.Checked = type == StiQuickInfoType.ShowComponentsNames;
            biQuickInfoShowAliases.Checked = type == StiQuickInfoType.ShowAliases;
            biQuickInfoShowContent.Checked = type == StiQuickInfoType.ShowContent;
            biQuickInfoShowFields.Checked = type == StiQuickInfoType.ShowFields;
            biQuickInfoShowFieldsOnly.Checked = type == StiQuickInfoType.ShowFieldsOnly;
            biQuickInfoShowEvents.Checked = type == StiQuickInfoType.ShowEvents;
            biQuickInfoOverlay.Checked = Designer.Report?.Info.QuickInfoOverlay == true;
        }

        private void ciQuickInfoNone_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoNone(Designer);

        private void ciQuickInfoShowComponentsNames_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowComponentsNames(Designer);

        private void ciQuickInfoShowAliases_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowAliases(Designer);

        private void ciQuickInfoShowContent_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowContent(Designer);

        private void ciQuickInfoShowFields_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowFields(Designer);

        private void ciQuickInfoShowFieldsOnly_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowFieldsOnly(Designer);

        private void ciQuickInfoShowEvents_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoShowEvents(Designer);

        private void ciQuickInfoOverlay_Click(object sender, EventArgs e) => StiActions.ViewOptions.InvokeQuickInfoOverlay(Designer);
        #endregion

        #region Handlers.Report
        private void ribbonBarReport_LaunchDialog(object sender, EventArgs e) => StiActions.MainMenu.InvokeReportSetup(Designer);

        private void biGlobalization_Click(object sender, EventArgs e) => StiActions.Report.InvokeGlobalizationEditor(Designer);

        /// <summary>
        /// Shows the properties of the report in the property grid.
        /// </summary>
        private void biReportProperties_Click(object sender, EventArgs e)
        {
            Designer.SelectedObject = Designer.Report;
            Designer.AddSelectedToPropertyGrid();
            Designer.InvokeSelectedObjectsChanged();
            Designer.Refresh();
        }

        private void biPreviewSettings_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokePreviewSettingsEditor(Designer);

        private void biExportSettings_Click(object sender, EventArgs e) => StiActions.MainMenu.InvokeExportSettingsEditor(Designer);

        private void biDraleBex_Click(object sender, EventArgs e) => StiActions.Report.InvokeAIReportEditor(Designer);
        #endregion

        #region Handlers.Style
        private void ribbonBarStyle_LaunchDialog(object sender, EventArgs e) => StiActions.Style.InvokeStyleDesigner(Designer);

        private void biStyleDesigner_Click(object sender, EventArgs e) => StiActions.Style.InvokeStyleDesigner(Designer);

        private void biInteraction_Click(object sender, EventArgs e) => StiActions.Style.InvokeInteraction(Designer);

        private void biConditions_Click(object sender, EventArgs e) => StiActions.Style.InvokeConditions(Designer);

        /// <summary>
        /// Switches on the tool that takes the style of one component to the next ones clicked.
        /// </summary>
        private void biCopyStyle_Click(object sender, EventArgs e)
        {
            Tools.StiStyleToolService.GetStyleToolService(Designer)?.Activate();
        }
        #endregion

        #region Handlers.TextFormats
        private void biTextFormat_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            var enabled = StiActions.TextFormat.States.GetTextFormatEnabled(Designer);
            biFormatGeneral.Enabled = biFormatNumber.Enabled = biFormatCurrency.Enabled = biFormatDate.Enabled =
                biFormatTime.Enabled = biFormatPercentage.Enabled = biFormatBoolean.Enabled = enabled;
        }

        private void biFormatGeneral_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeGeneralTextFormat(Designer);

        private void biFormatNumber_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeNumberTextFormat(Designer);

        private void biFormatCurrency_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeCurrencyTextFormat(Designer);

        private void biFormatDate_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeDateTextFormat(Designer);

        private void biFormatTime_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeTimeTextFormat(Designer);

        private void biFormatPercentage_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokePercentageTextFormat(Designer);

        private void biFormatBoolean_Click(object sender, EventArgs e) => StiActions.TextFormat.InvokeBooleanTextFormat(Designer);
        #endregion

        #region Handlers.RibbonControl
        /// <summary>
        /// The quick access toolbar is kept with the configuration of the designer.
        /// </summary>
        private void RibbonControl_AfterAddItemToQuickAccessToolbar(object sender, EventArgs e) => Designer.SaveDesignerParam();

        private void RibbonControl_AfterRemoveItemFromQuickAccessToolbar(object sender, EventArgs e) => Designer.SaveDesignerParam();

        private void RibbonControl_SizeChanged(object sender, EventArgs e) => CalculateRightButtonsSize();

        /// <summary>
        /// The bars are arranged anew for the layout chosen.
        /// </summary>
        private void RibbonControl_RibbonTypeChanged(object sender, EventArgs e) => UpdateRibbonType();
        #endregion

        #region Handlers.Account
        /// <summary>
        /// The account of the designer is not held by this build: its events never come, and the items of the
        /// account stay as InitializeComponent made them.
        /// </summary>
        private void CurrentAccount_ShowNewNotifications(object sender, EventArgs e)
        {
        }

        private void CurrentAccount_ShowNewMessage(object sender, EventArgs e)
        {
        }

        private void CurrentAccount_UserInfoChanged(object sender, EventArgs e) => CheckStatePanel();

        private void User_DesignerSpecificationChanged(object sender, EventArgs e) => CheckStatePanel();

        private void BuildLoginMenu()
        {
            biLoginMenu.Visible = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount?.User != null;
            biLogin.Visible = !biLoginMenu.Visible;
        }

        private void CheckStatePanel()
        {
            BuildLoginMenu();
            CalculateRightButtonsSize();
        }

        /// <summary>
        /// Lays out the items at the right of the strip of the ribbon anew, the chooser of the ribbon's layout
        /// at the strip's right end.
        /// </summary>
        private void CalculateRightButtonsSize()
        {
            var typeButton = ribbonControl.Controls["ribbonTypeChangeButton"];
            if (typeButton != null)
                typeButton.Location = new Point(ribbonControl.Width - typeButton.Width - StiScaleUI.I2, (ribbonControl.DisplayRectangle.Top - typeButton.Height) / 2);
            ribbonControl.RecalcLayout();
        }
        #endregion

        #region Handlers.Init
        /// <summary>
        /// The part of the set-up that waits until the ribbon is shown: the search of the account.
        /// </summary>
        private void TimerDelayedInit_Tick(object sender, EventArgs e)
        {
            (sender as Timer)?.Stop();
            (sender as Timer)?.Dispose();
            ribbonControl.Invalidate(true);
        }

        /// <summary>
        /// Returns the space on the left and right of the image of the office button.
        /// </summary>
        private int GetOfficeStartPadding()
        {
            return StiScaleUI.XXI(6);
        }
        #endregion

        #region Constructors
        public StiRibbonDesignerUserControl(StiDesignerControl designer)
        {
            this.Designer = designer;

            InitializeComponent();
            CreateSingleLineRibbon();
            InitScaledOfficeButton();
            InitRibbonTabColors();
            ConfigureRibbonItems();
            ApplyQuickToolbarVisibility();
            AddCustomMainMenuItems();
            InitializeAccountControls();
            InitShowTabPreview();
            UpdateRibbonType();
            InitializeDelayed();

            // The back stage: the application button holds it (its Tag) and shows its tabs while expanded.
            var backStage = new StiRibbonBackStageUserControl(designer);
            OfficeStartButton.Tag = backStage;
            OfficeStartButton.BackstageTab = backStage.BackStage;
        }
        #endregion
    }
}
