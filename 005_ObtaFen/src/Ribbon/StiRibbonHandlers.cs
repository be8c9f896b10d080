using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using ObtaFen.Components;
using ObtaFen.Editors;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The commands of the ribbon's home, report and layout tabs: each reads the state of its ribbon
    /// control and changes the selected components of the current page (with an undo point), the page or
    /// the designer's view options.
    /// </summary>
    internal sealed class StiRibbonHandlers
    {
        #region Fields
        private readonly StiRibbonMenuControl ribbonMenu;
        #endregion

        #region Properties
        private StiDesignerControl Designer => ribbonMenu.designerControl;
        #endregion

        #region Methods
        /// <summary>Saves an undo point, applies the change to the current page and redraws.</summary>
        private void ApplyToPage(string undoName, Action<StiPage> change)
        {
            try
            {
                Designer.UndoRedoSave(undoName, true);
                change(Designer.Report.GetCurrentPage());
                Designer.RefreshAndSimpleUpdate(false);
                Designer.InvokeSelectedObjectsChanged();
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e);
            }
        }

        /// <summary>Applies a change to each selected component that is a T.</summary>
        private void ApplyToSelected<T>(string undoName, Action<T> change) where T : class
        {
            ApplyToPage(undoName, page =>
            {
                foreach (StiComponent component in Designer.SelectedComponentsOnPage)
                {
                    if (component is T item) change(item);
                }
            });
        }

        private void SetFont(string fontName, float fontSize, bool setFontFamily, bool setSize, bool setStrikeout, bool strikeout)
        {
            var style = strikeout ? System.Drawing.FontStyle.Strikeout : System.Drawing.FontStyle.Regular;
            var font = new System.Drawing.Font(string.IsNullOrEmpty(fontName) ? "Arial" : fontName, fontSize > 0 ? fontSize : 8, style);
            ApplyToPage(StiLocalization.Get("PropertyMain", "Font"), page => page.SetFont(font, setFontFamily, setSize, false, false, false, setStrikeout));
        }

        private void SetBorderSide(StiBorderSides side, bool toggle)
        {
            ApplyToSelected<IStiBorder>(StiLocalization.Get("PropertyMain", "Borders"), item =>
            {
                var border = (StiBorder)item.Border.Clone();
                if (!toggle) border.Side = side;
                else border.Side = (border.Side & side) == side ? border.Side & ~side : border.Side | side;
                item.Border = border;
            });
        }

        private void SetAngle(float angle) =>
            ApplyToSelected<IStiTextOptions>(StiLocalization.Get("PropertyMain", "Angle"), item => item.TextOptions.Angle = angle);

        private void SetLineSpacing(float lineSpacing) =>
            ApplyToSelected<StiText>(StiLocalization.Get("PropertyMain", "LineSpacing"), item => item.LineSpacing = lineSpacing);

        private void SetHorAlign(StiTextHorAlignment textAlignment, StiHorAlignment alignment) => ApplyToPage(StiLocalization.Get("PropertyMain", "HorAlignment"), page =>
        {
            page.SetTextHorAlign(textAlignment);
            page.SetHorAlign(alignment);
        });

        private void SetVertAlign(StiVertAlignment alignment) =>
            ApplyToPage(StiLocalization.Get("PropertyMain", "VertAlignment"), page => page.SetVertAlign(alignment));

        /// <summary>The custom line spacing typed in the menu's box (a positive number), applied on Enter or when the box is left.</summary>
        private void ApplyCustomLineSpacing(object sender)
        {
            var text = (sender as TextBox)?.Text?.Replace(',', '.');
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) && value > 0)
                SetLineSpacing(value);
        }
        #endregion

        #region Handlers.Clipboard
        public void ToolStripUndo_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokeUndo(Designer);

        public void ToolStripRedo_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokeRedo(Designer);

        public void ToolStripPaste_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokePaste(Designer);

        public void ToolStripCut_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokeCut(Designer);

        public void ToolStripCopy_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokeCopy(Designer);

        public void ToolStripDelete_ButtonClick(object sender, EventArgs e) => StiCloudActions.Clipboard.InvokeDelete(Designer);
        #endregion

        #region Handlers.Font
        public void FontName_Modified(object sender, EventArgs e) =>
            SetFont(ribbonMenu.comboBoxFont.SelectedFont, 8, true, false, false, false);

        public void FontSize_Modified(object sender, EventArgs e)
        {
            var text = ((sender as ComboBox)?.Text ?? ribbonMenu.comboBoxFontSize.Text)?.Replace(',', '.');
            if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var size) && size > 0)
                SetFont(null, size, false, true, false, false);
        }

        public void FontSize_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) FontSize_Modified(sender, e);
        }

        public void ToolStripFontStyle_Bold_Click(object sender, EventArgs e) =>
            StiCloudActions.Font.InvokeBold(Designer, ribbonMenu.buttonFontBold.IsChecked == true);

        public void ToolStripFontStyle_Italic_Click(object sender, EventArgs e) =>
            StiCloudActions.Font.InvokeItalic(Designer, ribbonMenu.buttonFontItalic.IsChecked == true);

        public void ToolStripFontStyle_Underline_Click(object sender, EventArgs e) =>
            StiCloudActions.Font.InvokeUnderline(Designer, ribbonMenu.buttonFontUnderline.IsChecked == true);

        public void ToolStripFontStyle_Strikeout_Click(object sender, EventArgs e) =>
            SetFont(null, 8, false, false, true, ribbonMenu.buttonFontStrikeout.IsChecked == true);

        public void ToolStripFontGrow_Click(object sender, EventArgs e) => StiCloudActions.Font.InvokeGrowFont(Designer);

        public void ToolStripFontShrink_Click(object sender, EventArgs e) => StiCloudActions.Font.InvokeShrinkFont(Designer);

        public void MenuClearContents_ButtonClick(object sender, EventArgs e) =>
            ApplyToPage(StiLocalization.Get("MainMenu", "menuEditClearContents"), page => page.ClearContents());

        public void ToolStripTextBrush_ColorChanged(object sender, EventArgs e) =>
            ApplyToPage(StiLocalization.Get("PropertyMain", "TextBrush"), page => page.SetTextBrush(new StiSolidBrush(ribbonMenu.colorButtonTextBrush.SelectedColor.ToNetColor())));
        #endregion

        #region Handlers.Alignment
        public void ButtonContentNone_Click(object sender, EventArgs e) => SetVertAlign(StiVertAlignment.Top);

        public void ButtonContentBottom_Click(object sender, EventArgs e) => SetVertAlign(StiVertAlignment.Bottom);

        public void ButtonContentLeft_Click(object sender, EventArgs e) => SetHorAlign(StiTextHorAlignment.Left, StiHorAlignment.Left);

        public void ButtonContentCenter_Click(object sender, EventArgs e) => SetHorAlign(StiTextHorAlignment.Center, StiHorAlignment.Center);

        public void ButtonContentRight_Click(object sender, EventArgs e) => SetHorAlign(StiTextHorAlignment.Right, StiHorAlignment.Right);

        public void ButtonContentWidth_Click(object sender, EventArgs e) => StiCloudActions.ContentAlignment.InvokeAlignWidth(Designer);

        public void MenuTextAngle0_Click(object sender, EventArgs e) => SetAngle(0);

        public void MenuTextAngle45_Click(object sender, EventArgs e) => SetAngle(45);

        public void MenuTextAngle90_Click(object sender, EventArgs e) => SetAngle(90);

        public void MenuTextAngle180_Click(object sender, EventArgs e) => SetAngle(180);

        public void MenuTextAngle270_Click(object sender, EventArgs e) => SetAngle(270);

        public void ButtonWordWrap_Click(object sender, EventArgs e) =>
            ApplyToPage(StiLocalization.Get("PropertyMain", "WordWrap"), page => page.SetWordWrap(ribbonMenu.buttonWordWrap.IsChecked == true));

        public void MenuLineSpacing1_Click(object sender, EventArgs e) => SetLineSpacing(1f);

        public void MenuLineSpacing115_Click(object sender, EventArgs e) => SetLineSpacing(1.15f);

        public void MenuLineSpacing15_Click(object sender, EventArgs e) => SetLineSpacing(1.5f);

        public void MenuLineSpacing2_Click(object sender, EventArgs e) => SetLineSpacing(2f);

        public void MenuLineSpacing25_Click(object sender, EventArgs e) => SetLineSpacing(2.5f);

        public void MenuLineSpacing3_Click(object sender, EventArgs e) => SetLineSpacing(3f);

        public void MenuLineSpacingCustom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter) ApplyCustomLineSpacing(sender);
        }

        public void MenuLineSpacingCustom_LostFocus(object sender, EventArgs e) => ApplyCustomLineSpacing(sender);

        /// <summary>While typing, only digits and one decimal separator stay in the box.</summary>
        public void MenuLineSpacingCustom_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox box && !float.TryParse(box.Text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out _) && box.Text.Length > 0)
                box.Text = box.Text.Substring(0, box.Text.Length - 1);
        }
        #endregion

        #region Handlers.Borders
        public void RibbonBarBorders_DialogButtonClick(object sender, EventArgs e)
        {
            var component = Designer.SelectedComponentsOnPage.Count > 0 ? Designer.SelectedComponentsOnPage[0] as IStiBorder : null;
            if (component == null) return;

            var window = new StiCloudBorderEditorWindow(Designer, (StiBorder)component.Border.Clone()) { Owner = Designer.Parameters.GetRootWindow() };
            if (window.ShowDialog() == true)
                ApplyToSelected<IStiBorder>(StiLocalization.Get("PropertyMain", "Borders"), item => item.Border = (StiBorder)window.Border.Clone());
        }

        public void ButtonBorderAll_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.All, false);

        public void ButtonNoneBorder_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.None, false);

        public void ButtonTopBorder_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.Top, true);

        public void ButtonLeftBorder_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.Left, true);

        public void ButtonBottomBorder_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.Bottom, true);

        public void ButtonRightBorder_Click(object sender, EventArgs e) => SetBorderSide(StiBorderSides.Right, true);

        public void ToolStripBorderShadow_Click(object sender, EventArgs e) =>
            ApplyToSelected<IStiBorder>(StiLocalization.Get("PropertyMain", "DropShadow"), item =>
            {
                var border = (StiBorder)item.Border.Clone();
                border.DropShadow = ribbonMenu.buttonBorderShadow.IsChecked == true;
                item.Border = border;
            });

        public void BrushFill_ColorChanged(object sender, EventArgs e) =>
            ApplyToPage(StiLocalization.Get("PropertyMain", "Brush"), page => page.SetBrush(new StiSolidBrush(ribbonMenu.colorButtonFillBrush.SelectedColor.ToNetColor())));

        public void BrushBorder_ColorChanged(object sender, EventArgs e)
        {
            var color = ribbonMenu.colorButtonBorderColor.SelectedColor.ToNetColor();
            ApplyToSelected<IStiBorder>(StiLocalization.Get("PropertyMain", "BorderColor"), item =>
            {
                var border = (StiBorder)item.Border.Clone();
                border.Color = color;
                item.Border = border;
            });
        }

        /// <summary>The clicked border style item carries its pen style in its Tag.</summary>
        public void MenuBorderStyles_Click(object sender, EventArgs e)
        {
            if (!((sender as FrameworkElement)?.Tag is StiPenStyle style)) return;

            ApplyToSelected<IStiBorder>(StiLocalization.Get("PropertyMain", "BorderStyle"), item =>
            {
                var border = (StiBorder)item.Border.Clone();
                border.Style = style;
                item.Border = border;
            });
        }
        #endregion

        #region Handlers.Styles
        /// <summary>The copy style button switches the page view to the style tool and back.</summary>
        public void BiCopyStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (ribbonMenu.buttonCopyStyle.IsChecked == true)
                Designer.StyleToolService.Activate();
            else
                Designer.ActivateSelectTool();
        }

        public void ToolStripStyleDesigner_Click(object sender, EventArgs e) =>
            StiModalDialogLauncher.RunStyleDesignerWindow(Designer, Designer.Parameters.GetRootWindow());

        /// <summary>Edits the conditions of the first selected component; OK writes them back with an undo point.</summary>
        public void ToolStripConditions_Click(object sender, EventArgs e)
        {
            if (Designer.SelectedComponentsOnPage.Count == 0) return;

            var globalConditions = new Hashtable();
            var components = new StiComponentsCollection { Designer.SelectedComponentsOnPage[0] };
            var conditions = StiConditionsHelper.GetConditions(components, ref globalConditions);

            var window = new StiConditionsEditorWindow(Designer, Designer.Report, conditions, components[0]) { Owner = Designer.Parameters.GetRootWindow() };
            if (window.ShowDialog() == true)
            {
                Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"), true);
                StiConditionsHelper.SetConditions(components, window.Conditions, globalConditions);
                Designer.Refresh();
            }
        }

        public void ToolStripInteraction_Click(object sender, EventArgs e) => StiCloudActions.Style.InvokeInteraction(Designer);
        #endregion

        #region Handlers.Report, Page and View
        public void RibbonBarReportSetUp_DialogButtonClick(object sender, EventArgs e) => StiCloudActions.MainMenu.InvokeReportSetup(Designer);

        public void ReportSetUp_DialogButtonClick(object sender, EventArgs e) => StiCloudActions.MainMenu.InvokeReportSetup(Designer);

        public void ToolStripPageSetup_Click(object sender, EventArgs e) => StiCloudActions.Page.InvokePageSetupDialog(Designer);

        /// <summary>The watermark is set in the page setup window.</summary>
        public void biWatermark_Click(object sender, EventArgs e) => StiCloudActions.Page.InvokePageSetupDialog(Designer);

        public void ShowGrid_CheckedChanged(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeShowGrid(Designer);

        public void AlignToGrid_CheckedChanged(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeAlignToGrid(Designer);

        public void GridModeLines_Click(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeGridModeLines(Designer);

        public void GridModeDotes_Click(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeGridModeDots(Designer);

        public void ShowHeaders_CheckedChanged(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeShowHeaders(Designer);

        public void ShowOrder_CheckedChanged(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeShowOrder(Designer);

        public void ShowRuler_CheckedChanged(object sender, EventArgs e) => StiCloudActions.ViewOptions.InvokeShowRulers(Designer);
        #endregion

        public StiRibbonHandlers(StiRibbonMenuControl ribbonMenu)
        {
            this.ribbonMenu = ribbonMenu;
        }
    }
}
