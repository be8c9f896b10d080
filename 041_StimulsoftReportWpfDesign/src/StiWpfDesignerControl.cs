/*
 * Ribbon and quick-access handlers for the WPF report designer, each turning a click, selection
 * change or key press into a call on a StiActions group (MainMenu, Clipboard, Font,
 * ContentAlignment, Borders, TextFormat, Style, Page) and passing this control as the target. Both
 * Save handlers and Save As first run the account checks when StiAccountSettings.CurrentAccount is
 * set, and stop at the first failed one. The font and colour handlers read lockRefreshRibbon,
 * lockFontSize and lockRefreshColors, and while those flags are set they send nothing to the
 * report. The SubmenuOpened handlers work the other way: they read the current page's selection,
 * border or text format and set the menu check marks and localized headers to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Resources;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Design.Tools;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiColorHelper = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWpfDesignerControl
    public partial class StiWpfDesignerControl : UserControl, IStiWpfDesignerControl
    {
        #region Methods
        /// <summary>
        /// Save report event execute
        /// </summary>
        private void biReportSave_Click(object sender, RoutedEventArgs e)
        {
            // With no current account, the checks are skipped and the save goes ahead.
            if (StiAccountSettings.CurrentAccount != null)
            {
                // CheckUserActivated takes a Win32 window handle. WindowInteropHelper gets it from
                // the window that StiWindowHelper.FindWindow returns for this control.
                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle);
                // The three checks run in a fixed order: activation, then trial expiry, then
                // product expiry. The first one that returns false cancels the save, so the later
                // checks are not run.
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (result == false) return;
            }
            // This is reached only when there is no account or all three checks passed.
            StiActions.MainMenu.InvokeReportSave(this);
        }

        /// <summary>
        /// Save As report event execute
        /// </summary>
        private void biReportSaveAs_Click(object sender, RoutedEventArgs e)
        {
            // The gate matches the one on Save, so Save As cannot avoid the account checks.
            if (StiAccountSettings.CurrentAccount != null)
            {
                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle);
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (result == false) return;
            }
            // StiSaveEventSource.Menu marks this save as coming from the menu.
            StiActions.MainMenu.InvokeReportSaveAs(this, StiSaveEventSource.Menu);
        }

        /// <summary>
        /// Edit report setup event execute
        /// </summary>
        private void biReportSetup_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeReportSetup(this);
        }

        /// <summary>
        /// Close report button
        /// </summary>
        private void biClose_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeClose(this);
        }

        /// <summary>
        /// The quick-access Open button calls the same MainMenu action as the main menu and has no
        /// account gate, because opening does not save.
        /// </summary>
        private void biQuickReportOpen_Click(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeReportOpen(this);
        }

        private void biQuickReportSave_Click(object sender, RoutedEventArgs e)
        {
            // The quick-access Save repeats the full gate from biReportSave_Click, so both save
            // entry points behave the same.
            if (StiAccountSettings.CurrentAccount != null)
            {
                var handle = new WindowInteropHelper(StiWindowHelper.FindWindow(this)).Handle;
                var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle);
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                if (result == false) return;
                result = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                if (result == false) return;
            }
            StiActions.MainMenu.InvokeReportSave(this);
        }

        private void biQuickUndo_Click(object sender, RoutedEventArgs e)
        {
            // The undo and redo buttons hand the whole operation to StiActions.Clipboard and keep
            // no history of their own.
            StiActions.Clipboard.InvokeUndo(this);
        }

        private void biQuickRedo_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeRedo(this);
        }

        private void biPaste_Click(object sender, RoutedEventArgs e)
        {
            // Paste, cut, copy and delete pass only this control, and the Clipboard action group
            // works out what they apply to.
            StiActions.Clipboard.InvokePaste(this);
        }

        private void biCut_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeCut(this);
        }

        private void biCopy_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeCopy(this);
        }

        private void biDelete_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Clipboard.InvokeDelete(this);
        }

        private void cbFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // While the ribbon is locked, a selection change in the font box does not become a
            // FontName action on the report.
            if (this.lockRefreshRibbon) return;
            // If no font is selected, for example after the selection is cleared, nothing is sent.
            if (cbFont.SelectedFont == null) return;

            // Any exception from the font action is caught and dropped, so it does not escape the
            // WPF event handler.
            try
            {
                StiActions.Font.InvokeFontName(this, cbFont.SelectedFont);
            }
            catch
            {
            }
        }

        private void cbFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.lockRefreshRibbon) return;
            // lockFontSize is checked only here and not in the Enter-key path, so it blocks
            // selection changes but not typed sizes.
            if (this.lockFontSize) return;

            try
            {
                // If the change only removed items and added none, nothing is applied.
                if (e.AddedItems.Count > 0)
                {
                    var item = e.AddedItems[0] as ComboBoxItem;
                    // The item's text is parsed as a float using the current culture, so the
                    // content "12" becomes 12f. A failed parse falls into the empty catch and the
                    // size stays as it was.
                    var value = float.Parse(item.Content.ToString());
                    StiActions.Font.InvokeFontSize(this, value);
                }
            }
            catch
            {
            }
        }

        private void cbFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Enter key commits a typed size. Every other key returns before e.Handled is
            // set and goes on to the combo box as normal.
            if (e.Key != Key.Enter) return;
            if (this.lockRefreshRibbon) return;

            try
            {
                // An empty text box is skipped. Text such as "14" becomes 14f. Text that does not
                // parse, such as "abc", throws inside the try and is dropped quietly.
                if (cbFontSize.Text != "")
                {
                    var value = float.Parse(cbFontSize.Text);
                    StiActions.Font.InvokeFontSize(this, value);
                }
            }
            catch
            {
            }

            // Enter is marked as handled even when the text was empty or did not parse. It is not
            // marked when the ribbon lock caused the early return.
            e.Handled = true;
        }

        private void biFontBold_Click(object sender, RoutedEventArgs e)
        {
            // GetValueOrDefault turns a null (indeterminate) checked state into false, so the
            // action always gets a plain bool.
            StiActions.Font.InvokeBold(this, biFontBold.IsChecked.GetValueOrDefault());
        }

        private void biFontItalic_Click(object sender, RoutedEventArgs e)
        {
            // Italic follows the same rule as Bold: the button's checked state is passed on, and
            // null counts as false.
            StiActions.Font.InvokeItalic(this, biFontItalic.IsChecked.GetValueOrDefault());
        }

        private void biFontUnderline_Click(object sender, RoutedEventArgs e)
        {
            // Underline also passes the checked state, with null counted as false.
            StiActions.Font.InvokeUnderline(this, biFontUnderline.IsChecked.GetValueOrDefault());
        }

        private void biTextBrush_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            // Colour changes are forwarded only when neither the ribbon lock nor the colour lock
            // is set. The WPF colour is converted by StiColorHelper.WpfColorToColor before it is
            // passed on.
            if (!this.lockRefreshRibbon && !this.lockRefreshColors)
                StiActions.Font.InvokeTextBrush(this, StiColorHelper.WpfColorToColor(biTextBrush.SelectedColor));
        }

        private void biFontGrow_Click(object sender, RoutedEventArgs e)
        {
            // Grow and shrink pass no size, so the Font action group picks the step.
            StiActions.Font.InvokeGrowFont(this);
        }

        private void biFontShrink_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Font.InvokeShrinkFont(this);
        }

        private void biClearContents_Click(object sender, RoutedEventArgs e)
        {
            // This handler sits with the font handlers but calls
            // StiActions.Font.InvokeClearContents.
            StiActions.Font.InvokeClearContents(this);
        }

        private void biContentAlignTop_Click(object sender, RoutedEventArgs e)
        {
            // The three vertical alignment buttons each call one action with no argument and do
            // not change any check mark here.
            StiActions.ContentAlignment.InvokeAlignTop(this);
        }

        private void biContentAlignMiddle_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignMiddle(this);
        }

        private void biContentAlignBottom_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignBottom(this);
        }

        private void cmRotateAngle0_Click(object sender, RoutedEventArgs e)
        {
            // Each rotation item calls its own action. Its check mark is set only when the
            // rotation submenu opens.
            StiActions.ContentAlignment.InvokeRotate0(this);
        }

        private void cmRotateAngle45_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate45(this);
        }

        private void cmRotateAngle90_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate90(this);
        }

        private void cmRotateAngle180_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate180(this);
        }

        private void cmRotateAngle270_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeRotate270(this);
        }

        private void biContentAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            // The horizontal alignment buttons, including Width, follow the same pattern as the
            // vertical ones.
            StiActions.ContentAlignment.InvokeAlignLeft(this);
        }

        private void biContentAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignCenter(this);
        }

        private void biContentAlignRight_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignRight(this);
        }

        private void biContentAlignWidth_Click(object sender, RoutedEventArgs e)
        {
            StiActions.ContentAlignment.InvokeAlignWidth(this);
        }

        private void biWordWrap_Click(object sender, RoutedEventArgs e)
        {
            // The word-wrap button passes its new checked state, with null counted as false.
            StiActions.ContentAlignment.InvokeWordWrap(this, biWordWrap.IsChecked.GetValueOrDefault());
        }

        private void biBorderAll_Click(object sender, RoutedEventArgs e)
        {
            // The four side toggles are checked before the action runs, so the ribbon shows all
            // sides on without waiting for a refresh.
            this.biBorderTop.IsChecked = true;
            this.biBorderLeft.IsChecked = true;
            this.biBorderBottom.IsChecked = true;
            this.biBorderRight.IsChecked = true;
            StiActions.Borders.InvokeBorderAll(this);
        }

        private void biBorderNone_Click(object sender, RoutedEventArgs e)
        {
            // The four side toggles are cleared first, to match the border-none action that
            // follows.
            this.biBorderTop.IsChecked = false;
            this.biBorderLeft.IsChecked = false;
            this.biBorderBottom.IsChecked = false;
            this.biBorderRight.IsChecked = false;
            StiActions.Borders.InvokeBorderNone(this);
        }

        private void biBorderTop_Click(object sender, RoutedEventArgs e)
        {
            // Each side toggle sends only its own side and its checked state, so the other sides
            // keep their current setting.
            StiActions.Borders.InvokeBorderTop(this, biBorderTop.IsChecked.GetValueOrDefault());
        }

        private void biBorderLeft_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderLeft(this, biBorderLeft.IsChecked.GetValueOrDefault());
        }

        private void biBorderBottom_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderBottom(this, biBorderBottom.IsChecked.GetValueOrDefault());
        }

        private void biBorderRight_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderRight(this, biBorderRight.IsChecked.GetValueOrDefault());
        }

        private void biBorderShadow_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderShadow(this, biBorderShadow.IsChecked.GetValueOrDefault());
        }

        private void biFillBrush_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            // Fill colour uses the same two locks as the text colour, so the ribbon setting its
            // own colours does not write back to the report.
            if (!this.lockRefreshRibbon && !this.lockRefreshColors)
                StiActions.Borders.InvokeFillBrush(this, StiColorHelper.WpfColorToColor(this.biFillBrush.SelectedColor));
        }

        private void biBorderColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            // Border colour is gated the same way as fill colour.
            if (!this.lockRefreshRibbon && !this.lockRefreshColors)
                StiActions.Borders.InvokeBorderColor(this, StiColorHelper.WpfColorToColor(this.biBorderColor.SelectedColor));
        }

        private void biBorderStyleSolid_Click(object sender, RoutedEventArgs e)
        {
            // Every border style item calls InvokeBorderStyle with a fixed StiPenStyle and does
            // not change the check marks, which are set when the menu opens.
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.Solid);
        }

        private void biBorderStyleDash_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.Dash);
        }

        private void biBorderStyleDashDot_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.DashDot);
        }

        private void biBorderStyleDashDotDot_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.DashDotDot);
        }

        private void biBorderStyleDot_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.Dot);
        }

        private void biBorderStyleDouble_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.Double);
        }

        private void biBorderStyleNone_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Borders.InvokeBorderStyle(this, StiPenStyle.None);
        }

        private void biFormatGeneral_Click(object sender, RoutedEventArgs e)
        {
            // Each format button picks one format type and calls it with no settings. The format
            // dialog is the way to change details.
            StiActions.TextFormat.InvokeGeneralTextFormat(this);
        }

        private void biFormatNumber_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeNumberTextFormat(this);
        }

        private void biFormatCurrency_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeCurrencyTextFormat(this);
        }

        private void biFormatDate_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeDateTextFormat(this);
        }

        private void biFormatTime_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeTimeTextFormat(this);
        }

        private void biFormatPercentage_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokePercentageTextFormat(this);
        }

        private void biFormatBoolean_Click(object sender, RoutedEventArgs e)
        {
            StiActions.TextFormat.InvokeBooleanTextFormat(this);
        }

        private void biRotateTextMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // angle stays null unless exactly one selected component is a StiText.
            float? angle = null;

            var collection = (report.GetCurrentPage() as StiContainer).GetSelectedComponents();
            foreach (StiComponent item in collection)
            {
                // Components that are not StiText, such as images, are ignored, so they do not
                // stop the text's angle from being shown.
                if (item is StiText)
                {
                    var text = item as StiText;
                    if (angle == null)
                        angle = text.Angle;
                    else
                    {
                        // A second StiText resets angle to null and stops the loop, even if both
                        // texts have the same angle. For two texts both at 90, no item is checked.
                        angle = null;
                        break;
                    }
                }
            }

            // A null angle, or one outside the five listed values such as 30, leaves every item
            // unchecked. One StiText at 90 checks only cmRotateAngle90.
            this.cmRotateAngle0.IsChecked = angle == 0;
            this.cmRotateAngle45.IsChecked = angle == 45;
            this.cmRotateAngle90.IsChecked = angle == 90;
            this.cmRotateAngle180.IsChecked = angle == 180;
            this.cmRotateAngle270.IsChecked = angle == 270;
        }

        private void biBorderStyleMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // With no report, or a border that is not a StiBorder, border is null and every style
            // item ends up unchecked.
            var border = Report != null ? (Report.GetCurrentPage() as StiContainer).GetBorder() as StiBorder : null;
            // At most one item is checked, the one whose StiPenStyle equals border.Style.
            this.biBorderStyleDash.IsChecked = border != null && border.Style == StiPenStyle.Dash;
            this.biBorderStyleDashDot.IsChecked = border != null && border.Style == StiPenStyle.DashDot;
            this.biBorderStyleDashDotDot.IsChecked = border != null && border.Style == StiPenStyle.DashDotDot;
            this.biBorderStyleDot.IsChecked = border != null && border.Style == StiPenStyle.Dot;
            this.biBorderStyleDouble.IsChecked = border != null && border.Style == StiPenStyle.Double;
            this.biBorderStyleNone.IsChecked = border != null && border.Style == StiPenStyle.None;
            this.biBorderStyleSolid.IsChecked = border != null && border.Style == StiPenStyle.Solid;

            // The headers are localized again each time the menu opens, so they follow the current
            // StiLocalization language.
            this.biBorderStyleDash.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.biBorderStyleDashDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.biBorderStyleDashDotDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.biBorderStyleDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.biBorderStyleDouble.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.biBorderStyleNone.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
            this.biBorderStyleSolid.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
        }

        private void biTextFormatMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // With no report or no text format, textFormat is null and every format item is
            // unchecked.
            var textFormat = Report != null ? (Report.GetCurrentPage() as StiContainer).GetTextFormat() : null;
            // The match is a substring test on the full type name from GetType().ToString(). For
            // example, a StiCurrencyFormatService instance checks only Currency.
            this.biFormatGeneral.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiGeneralFormatService");
            this.biFormatNumber.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiNumberFormatService");
            this.biFormatCurrency.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiCurrencyFormatService");
            this.biFormatDate.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiDateFormatService");
            this.biFormatTime.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiTimeFormatService");
            this.biFormatPercentage.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiPercentageFormatService");
            this.biFormatBoolean.IsChecked = textFormat != null && textFormat.GetType().ToString().Contains("StiBooleanFormatService");

            // The format headers are taken from the FormFormatEditor localization section each
            // time the menu opens.
            this.biFormatGeneral.Header = StiLocalization.Get("FormFormatEditor", "General");
            this.biFormatNumber.Header = StiLocalization.Get("FormFormatEditor", "Number");
            this.biFormatCurrency.Header = StiLocalization.Get("FormFormatEditor", "Currency");
            this.biFormatDate.Header = StiLocalization.Get("FormFormatEditor", "Date");
            this.biFormatTime.Header = StiLocalization.Get("FormFormatEditor", "Time");
            this.biFormatPercentage.Header = StiLocalization.Get("FormFormatEditor", "Percentage");
            this.biFormatBoolean.Header = StiLocalization.Get("FormFormatEditor", "Boolean");
        }

        private void biCurrencySymbolMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The currency symbol list is rebuilt by InitCurrencySymbol each time the submenu
            // opens, not once at startup.
            InitCurrencySymbol();
        }

        private void biDateTimeFormatMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The date and time format list is likewise filled by InitDateTimeFormats on every
            // open.
            InitDateTimeFormats();
        }

        private void biConditions_Click(object sender, RoutedEventArgs e)
        {
            // The Conditions and Style Designer buttons pass only this control, and the Style
            // action group opens the matching editor.
            StiActions.Style.InvokeConditions(this);
        }

        private void biStyleDesigner_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Style.InvokeStyleDesigner(this);
        }

        #region Dialogs
        private void ribbonBarBorders_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            // The dialog button on the Borders ribbon bar opens the full borders dialog, which
            // offers more settings than the single-click border buttons.
            StiActions.Borders.InvokeBordersDialog(this);
        }

        private void ribbonBarTextFormat_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            // The Text Format ribbon bar's dialog button opens the full format dialog for the
            // settings the format buttons leave at their defaults.
            StiActions.TextFormat.InvokeTextFormatDialog(this);
        }

        private void ribbonBarPageSetup_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            // The Page Setup ribbon bar's dialog button opens the page setup dialog, which goes
            // beyond the fixed margin, orientation and column presets below.
            StiActions.Page.InvokePageSetupDialog(this);
        }
        #endregion

        private void biMarginsNormal_Click(object sender, RoutedEventArgs e)
        {
            // Each margin preset is a separate action with no argument, and the Page action group
            // chooses the values.
            StiActions.Page.InvokeMarginsNormal(this);
        }

        private void biMarginsNarrow_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Page.InvokeMarginsNarrow(this);
        }

        private void biMarginsWide_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Page.InvokeMarginsWide(this);
        }

        private void biOrientationPortrait_Click(object sender, RoutedEventArgs e)
        {
            // Each orientation button calls its own Page action directly and passes no argument.
            StiActions.Page.InvokeOrientationPortrait(this);
        }

        private void biOrientationLandscape_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Page.InvokeOrientationLandscape(this);
        }

        private void biColumnsOne_Click(object sender, RoutedEventArgs e)
        {
            // The column buttons pick a fixed count of one, two or three through separate actions
            // and pass no number.
            StiActions.Page.InvokeColumnsOne(this);
        }

        private void biColumnsTwo_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Page.InvokeColumnsTwo(this);
        }

        private void biColumnsThree_Click(object sender, RoutedEventArgs e)
        {
            StiActions.Page.InvokeColumnsThree(this);
        }

        #endregion
    }
    #endregion
}
