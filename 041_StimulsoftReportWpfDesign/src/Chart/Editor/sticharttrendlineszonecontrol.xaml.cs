/*
 * Edits the settings of a single chart trend line. The constructor fills the style and width lists
 * with image-and-text items, localizes the labels, sets the font toggle images and then calls
 * Build to copy the given trend line into the controls. The chosen pen style lives in the penStyle
 * field and the chosen width in buttonSize.Tag, and the selection handlers update both.
 * GetTrendLine reads everything back into a new trend line object of the selected type. The type
 * and text position are recovered by comparing the selected item text with the same localized
 * names the lists were filled with.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.WpfDesign.Chart.Editor
{
    /// <summary>
    /// Interaction logic for StiChartTrendLinesZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiChartTrendLinesZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// The trend line passed to the constructor. It is only read to fill the controls, because
        /// GetTrendLine builds a new instance rather than changing this one.
        /// </summary>
        private StiTrendLine trendLine = null;

        /// <summary>
        /// Current pen style, set by Build from the trend line and by ButtonBorderStyle_Selected,
        /// and read back by GetTrendLine.
        /// </summary>
        private StiPenStyle penStyle = StiPenStyle.Solid;
        #endregion

        #region Methods
        public void Localize()
        {
            labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
            labelStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            labelWidth.Text = StiLocalization.Get("PropertyMain", "Width");
            labelFont.Text = StiLocalization.Get("PropertyMain", "Font");
            labelText.Text = StiLocalization.Get("PropertyMain", "Text");
            labelPosition.Text = StiLocalization.Get("PropertyMain", "Position");
            checkBoxAllowApplyStyle.Content = StiLocalization.Get("PropertyMain", "AllowApplyStyle");
        }

        private void DoScaling()
        {
            tbFontStyleBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToImage();
            tbFontStyleItalic.Content = StiControlsWpfImages.Editor.FontStyleItalic().ToImage();
            tbFontStyleUnderline.Content = StiControlsWpfImages.Editor.FontStyleUnderline().ToImage();
        }

        /// <summary>
        /// Builds list item content as an image followed by text with a 4-pixel left gap.
        /// IsHitTestVisible is false so clicks pass through to the containing item.
        /// </summary>
        private StackPanel CreateStyleContent(string text, StiScaleImage scaleImage)
        {
            var textBlock = new TextBlock { Text = text, Margin = new Thickness(4, 0, 0, 0) };

            var stackPanel = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            stackPanel.Children.Add(scaleImage.ToImage());
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }

        /// <summary>
        /// Width preview: a black bar 10 wide and size pixels tall next to its number, so size 3
        /// gives a 10 by 3 bar labelled "3".
        /// </summary>
        private StackPanel CreateSizeContent(int size)
        {
            var rect = new System.Windows.Shapes.Rectangle
            {
                Width = 10,
                Height = size,
                Fill = System.Windows.Media.Brushes.Black,
                Margin = new Thickness(4, 0, 4, 0)
            };
            var textBlock = new TextBlock { Text = size.ToString() };

            var stackPanel = new StackPanel
            {
                VerticalAlignment = VerticalAlignment.Center,
                Orientation = Orientation.Horizontal,
                IsHitTestVisible = false
            };

            stackPanel.Children.Add(rect);
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }

        /// <summary>
        /// FillTypes and FillPosition append items, so Build is meant to run once. Tag is assigned
        /// after SelectedIndex, so it ends up holding the trend line's exact width even when that
        /// width has no matching item.
        /// </summary>
        private void Build()
        {
            BuildFont();

            FillTypes();
            FillPosition();

            checkBoxAllowApplyStyle.IsChecked = trendLine.AllowApplyStyle;
            textBoxText.Text = trendLine.Text;
            colorBoxColor.SelectedColor = trendLine.LineColor.ToWpfColor();
            penStyle = trendLine.LineStyle;
            RefreshButtonBorderStyle();
            buttonSize.SelectedIndex = GetSizeIndex(trendLine.LineWidth);
            buttonSize.Tag = trendLine.LineWidth;
        }

        /// <summary>
        /// Maps widths 1 to 5 onto list positions 0 to 4. Any other width, such as 1.5, gives -1,
        /// which leaves no item selected.
        /// </summary>
        private static int GetSizeIndex(float size)
        {
            if (size == 1f) return 0;
            if (size == 2f) return 1;
            if (size == 3f) return 2;
            if (size == 4f) return 3;
            if (size == 5f) return 4;

            return -1;
        }

        /// <summary>
        /// Lists every font family whose name at index 0 is non-empty. When the trend line has no
        /// font, it falls back to the first listed family, size 8, and no bold, italic or
        /// underline.
        /// </summary>
        private void BuildFont()
        {
            cbFont.Items.Clear();
            StiFontCollection.GetFontFamilies().FindAll(font => !string.IsNullOrEmpty(font.GetName(0))).ForEach(font => cbFont.Items.Add(font.GetName(0)));

            cbFont.Text = trendLine.Font?.Name ?? cbFont.Items[0].ToString();
            cbFontSize.Text = trendLine.Font?.SizeInPoints.ToString() ?? "8";
            tbFontStyleBold.IsChecked = trendLine.Font?.Bold ?? false;
            tbFontStyleItalic.IsChecked = trendLine.Font?.Italic ?? false;
            tbFontStyleUnderline.IsChecked = trendLine.Font?.Underline ?? false;
        }

        /// <summary>
        /// GetTrendLineBySelectedType creates a fresh object, so properties not copied here keep
        /// that class's defaults. The cast of Tag to float relies on Build and ButtonSize_Selected
        /// storing only float values there.
        /// </summary>
        public StiTrendLine GetTrendLine()
        {
            var trendLine = GetTrendLineBySelectedType();
            trendLine.LineColor = colorBoxColor.SelectedColor.ToGdiColor();
            trendLine.LineStyle = penStyle;
            trendLine.LineWidth = (float)buttonSize.Tag;
            trendLine.Font = GetFont();
            trendLine.AllowApplyStyle = checkBoxAllowApplyStyle.IsChecked ?? false;
            trendLine.Position = GetTextPosition();
            trendLine.Text = textBoxText.Text;

            return trendLine;
        }

        /// <summary>
        /// Combines the toggles into flags, so bold plus underline gives Bold | Underline. Size
        /// text that does not parse as a float, such as "abc", falls back to 8.
        /// </summary>
        private System.Drawing.Font GetFont()
        {
            var fontStyle = System.Drawing.FontStyle.Regular;

            if (tbFontStyleBold.IsChecked ?? false)
                fontStyle |= System.Drawing.FontStyle.Bold;

            if (tbFontStyleItalic.IsChecked ?? false)
                fontStyle |= System.Drawing.FontStyle.Italic;

            if (tbFontStyleUnderline.IsChecked ?? false)
                fontStyle |= System.Drawing.FontStyle.Underline;

            if (!float.TryParse(cbFontSize.Text, out var fontSize))
                fontSize = 8f;

            return new System.Drawing.Font(cbFont.Text, fontSize, fontStyle);
        }

        /// <summary>
        /// Selects the list position for penStyle. Double and None share position 5, so a Double
        /// line is shown on the same entry as None.
        /// </summary>
        private void RefreshButtonBorderStyle()
        {
            switch (penStyle)
            {
                case StiPenStyle.Dash:
                    {
                        this.buttonBorderStyle.SelectedIndex = 1;
                        break;
                    }
                case StiPenStyle.DashDot:
                    {
                        this.buttonBorderStyle.SelectedIndex = 2;
                        break;
                    }
                case StiPenStyle.DashDotDot:
                    {
                        this.buttonBorderStyle.SelectedIndex = 3;
                        break;
                    }
                case StiPenStyle.Dot:
                    {
                        this.buttonBorderStyle.SelectedIndex = 4;
                        break;
                    }
                case StiPenStyle.Double:
                case StiPenStyle.None:
                    {
                        this.buttonBorderStyle.SelectedIndex = 5;
                        break;
                    }
                case StiPenStyle.Solid:
                    {
                        this.buttonBorderStyle.SelectedIndex = 0;
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds one localized entry per enum value in Enum.GetValues order and selects the entry
        /// equal to the trend line's position. If none matches, position 0 stays selected.
        /// </summary>
        private void FillPosition()
        {
            var selectedIndex = 0;
            var index = 0;

            foreach (StiTrendLine.StiTextPosition position in Enum.GetValues(typeof(StiTrendLine.StiTextPosition)))
            {
                if (trendLine.Position == position)
                    selectedIndex = index;

                comboBoxPosition.Items.Add(StiLocalization.Get("PropertyEnum", $"StiTextPosition{position}"));
                index++;
            }

            comboBoxPosition.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Same pattern as FillPosition, but the match is decided by the trend line's runtime class
        /// through IsEqualType.
        /// </summary>
        private void FillTypes()
        {
            var selectedIndex = 0;
            var index = 0;

            foreach (StiChartTrendLineType position in Enum.GetValues(typeof(StiChartTrendLineType)))
            {
                if (IsEqualType(trendLine, position))
                    selectedIndex = index;

                comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiChartTrendLineType{position}"));
                index++;
            }

            comboBoxType.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Text that matches none of the four localized names yields a None trend line.
        /// </summary>
        private StiTrendLine GetTrendLineBySelectedType()
        {
            var selectedType = this.comboBoxType.SelectedItem.ToString();

            if (selectedType.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeNone")))
                return new StiTrendLineNone();

            if (selectedType.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeLinear")))
                return new StiTrendLineLinear();

            if (selectedType.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeLogarithmic")))
                return new StiTrendLineLogarithmic();

            if (selectedType.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeExponential")))
                return new StiTrendLineExponential();

            return new StiTrendLineNone();
        }

        /// <summary>
        /// Text that matches none of the four localized names yields LeftTop.
        /// </summary>
        private StiTrendLine.StiTextPosition GetTextPosition()
        {
            var selectedPosition = this.comboBoxPosition.SelectedItem.ToString();

            if (selectedPosition.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionLeftBottom")))
                return StiTrendLine.StiTextPosition.LeftBottom;

            if (selectedPosition.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionLeftTop")))
                return StiTrendLine.StiTextPosition.LeftTop;

            if (selectedPosition.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionRightBottom")))
                return StiTrendLine.StiTextPosition.RightBottom;

            if (selectedPosition.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionRightTop")))
                return StiTrendLine.StiTextPosition.RightTop;

            return StiTrendLine.StiTextPosition.LeftTop;
        }

        /// <summary>
        /// True only when the object's class corresponds to the enum value, for example
        /// StiTrendLineLinear with Linear. Any other pairing gives false.
        /// </summary>
        private bool IsEqualType(StiTrendLine line, StiChartTrendLineType trendLineType)
        {
            if (line is StiTrendLineNone && trendLineType == StiChartTrendLineType.None)
                return true;

            if (line is StiTrendLineExponential && trendLineType == StiChartTrendLineType.Exponential)
                return true;

            if (line is StiTrendLineLinear && trendLineType == StiChartTrendLineType.Linear)
                return true;

            if (line is StiTrendLineLogarithmic && trendLineType == StiChartTrendLineType.Logarithmic)
                return true;

            return false;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// If the selected item is none of the six known items, penStyle keeps its previous value.
        /// RefreshButtonBorderStyle then sets the selection again from penStyle.
        /// </summary>
        private void ButtonBorderStyle_Selected(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var item = (System.Windows.Controls.ComboBoxItem)this.buttonBorderStyle.SelectedItem;
            if (item == this.buttonSolid)
                this.penStyle = StiPenStyle.Solid;

            else if (item == this.buttonDash)
                this.penStyle = StiPenStyle.Dash;

            else if (item == this.buttonDashDot)
                this.penStyle = StiPenStyle.DashDot;

            else if (item == this.buttonDashDotDot)
                this.penStyle = StiPenStyle.DashDotDot;

            else if (item == this.buttonDot)
                this.penStyle = StiPenStyle.Dot;

            else if (item == this.buttonNone)
                this.penStyle = StiPenStyle.None;

            RefreshButtonBorderStyle();
        }

        /// <summary>
        /// Stores the chosen width as a float in Tag for GetTrendLine. An unrecognized item leaves
        /// Tag unchanged.
        /// </summary>
        private void ButtonSize_Selected(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var item = (System.Windows.Controls.ComboBoxItem)buttonSize.SelectedItem;

            if (item == biSize1) buttonSize.Tag = 1f;
            else if (item == biSize2) buttonSize.Tag = 2f;
            else if (item == biSize3) buttonSize.Tag = 3f;
            else if (item == biSize4) buttonSize.Tag = 4f;
            else if (item == biSize5) buttonSize.Tag = 5f;
        }

        private void CheckBoxAllowApplyStyle_Checked(object sender, RoutedEventArgs e)
        {
            // The color picker is enabled only while the check box is unchecked.
            this.colorBoxColor.IsEnabled = !(checkBoxAllowApplyStyle.IsChecked ?? false);
        }
        #endregion

        #region Constructor
        public StiChartTrendLinesZoneControl(StiTrendLine trendLine)
        {
            // Must run first because it creates the named controls that every later step fills.
            InitializeComponent();

            this.trendLine = trendLine;

            this.buttonSolid.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"), StiDesignerWpfImages.BorderStyle.Solid());
            this.buttonDash.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleDash"), StiDesignerWpfImages.BorderStyle.Dash());
            this.buttonDashDot.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot"), StiDesignerWpfImages.BorderStyle.DashDot());
            this.buttonDashDotDot.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot"), StiDesignerWpfImages.BorderStyle.DashDotDot());
            this.buttonDot.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleDot"), StiDesignerWpfImages.BorderStyle.Dot());
            this.buttonNone.Content = CreateStyleContent(StiLocalization.Get("PropertyEnum", "StiPenStyleNone"), StiDesignerWpfImages.BorderStyle.None());

            this.biSize1.Content = CreateSizeContent(1);
            this.biSize2.Content = CreateSizeContent(2);
            this.biSize3.Content = CreateSizeContent(3);
            this.biSize4.Content = CreateSizeContent(4);
            this.biSize5.Content = CreateSizeContent(5);

            Localize();
            DoScaling();
            // Runs last, after the list items exist, so that its index-based selections have items
            // to select.
            Build();
        }
        #endregion
    }
}
