/*
 * Provides a WPF editor for one chart trend line, with controls for its type, color, pen style,
 * width, font, label text and label position. The constructor fills the font-size list, sets label
 * texts and button images, then Build copies the given trend line's values into the controls.
 * While the user edits, the pen style is kept in a field and the line width in comboBoxSize.Tag,
 * both updated by the selection handlers. GetTrendLine creates a new trend line object of the type
 * chosen in the type list, matched by its localized text, and copies the control values onto it,
 * leaving the line passed to the constructor unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using FontStyle = System.Drawing.FontStyle;

namespace ObtaFen.Chart.Editor
{
	[DesignTimeVisible(false)]
	public partial class StiChartTrendLinesZoneControl : UserControl
	{
		/// <summary>
		/// The line given to the constructor; Build reads it to seed the controls, and GetTrendLine
		/// never writes to it.
		/// </summary>
		private StiTrendLine trendLine;
		
		/// <summary>
		/// Current pen style, set in Build from the trend line and by ButtonBorderStyle_Selected;
		/// GetTrendLine copies it onto the result.
		/// </summary>
		private StiPenStyle penStyle;

		#region Constructor
		public StiChartTrendLinesZoneControl(StiTrendLine trendLine)
		{
			InitializeComponent();
			// Clearing Content leaves listBoxItem without this control as its parent, so it can be
			// added to a list box; its Tag points back to this control.
			Content = null;
			listBoxItem.Tag = this;

			this.trendLine = trendLine;
			// Only suggestions: BuildFont and GetFont work through the combo's Text, so a size not
			// in this list, such as 9.75, is still shown and used.
			this.comboBoxFontSize.ItemsSource = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 36, 48, 72 };

			this.Localize();
			this.DoScaling();

			Build();
		}
		#endregion

		#region Methods
		public void Localize()
		{
			// Replace strips colons from the localized labels, e.g. "Type:" becomes "Type".
			this.labelType.Text = StiLocalization.Get("PropertyMain", "Type").Replace(":", "");
			this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color").Replace(":", "");
			this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Style").Replace(":", "");
			this.labelWidth.Text = StiLocalization.Get("PropertyMain", "Width").Replace(":", "");
			this.labelFont.Text = StiLocalization.Get("PropertyMain", "Font").Replace(":", "");
			this.labelText.Text = StiLocalization.Get("PropertyMain", "Text").Replace(":", "");
			this.labelPosition.Text = StiLocalization.Get("PropertyMain", "Position").Replace(":", "");
			this.checkBoxAllowApplyStyle.Content = StiLocalization.Get("PropertyMain", "AllowApplyStyle");
		}

		/// <summary>
		/// Creates the images for the font-style toggles and the item contents for the pen-style
		/// and width combos.
		/// </summary>
		private void DoScaling()
		{
			this.tbFontStyleBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToImage();
			this.tbFontStyleItalic.Content = StiControlsWpfImages.Editor.FontStyleItalic().ToImage();
			this.tbFontStyleUnderline.Content = StiControlsWpfImages.Editor.FontStyleUnderline().ToImage();
			this.tbFontStyleStrikeout.Content = StiControlsWpfImages.Editor.FontStyleStrikethrough().ToImage();

			// The item order here (Solid, Dash, DashDot, DashDotDot, Dot, None) must match the
			// indexes used in RefreshButtonBorderStyle.
			this.buttonSolid.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.Solid(), StiLocalization.Get("PropertyEnum", "StiPenStyleSolid"));
			this.buttonDash.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.Dash(), StiLocalization.Get("PropertyEnum", "StiPenStyleDash"));
			this.buttonDashDot.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.DashDot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot"));
			this.buttonDashDotDot.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.DashDotDot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot"));
			this.buttonDot.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.Dot(), StiLocalization.Get("PropertyEnum", "StiPenStyleDot"));
			this.buttonNone.Content = CreateStyleContent(StiDesignerWpfImages.BorderStyle.None(), StiLocalization.Get("PropertyEnum", "StiPenStyleNone"));

			this.biSize1.Content = CreateSizeContent(1);
			this.biSize2.Content = CreateSizeContent(2);
			this.biSize3.Content = CreateSizeContent(3);
			this.biSize4.Content = CreateSizeContent(4);
			this.biSize5.Content = CreateSizeContent(5);
		}

		private StackPanel CreateStyleContent(StiScaleImage scaleImage, string text)
		{
			var labelText = new StiLabelDefault
			{
				Text = text,
				Margin = new Thickness(4, 0, 0, 0),
			};

			// IsHitTestVisible is false so clicks reach the combo item that hosts the panel, not
			// the image or label.
			var panel = new StackPanel
			{
				VerticalAlignment = VerticalAlignment.Center,
				Orientation = Orientation.Horizontal,
				IsHitTestVisible = false
			};

			panel.Children.Add(scaleImage.ToImage());
			panel.Children.Add(labelText);

			return panel;
		}

		private StackPanel CreateSizeContent(int size)
		{
			var labelText = new StiLabelDefault
			{
				Text = size.ToString(),
				Margin = new Thickness(4, 0, 0, 0),
			};

			var panel = new StackPanel
			{
				VerticalAlignment = VerticalAlignment.Center,
				Orientation = Orientation.Horizontal,
				IsHitTestVisible = false
			};

			// The rectangle's height equals the width in pixels, so item 3 shows a bar 10 wide and
			// 3 high as a preview of the line thickness.
			panel.Children.Add(new System.Windows.Shapes.Rectangle
			{
				Width = 10,
				Height = size,
				Fill = StiThemeSkinV3.Office23ButtonForegroundNO
			});
			panel.Children.Add(labelText);

			return panel;
		}

		private void Build()
		{
			BuildFont();

			FillTypes();
			FillPosition();

			checkBoxAllowApplyStyle.IsChecked = trendLine.AllowApplyStyle;
			textBoxText.Text = trendLine.Text;

			colorBoxColor.SelectedColor = trendLine.LineColor.ToWpfColor();

			// penStyle must be set before RefreshButtonBorderStyle, which picks the combo index
			// from it.
			penStyle = trendLine.LineStyle;
			RefreshButtonBorderStyle();

			comboBoxSize.SelectedIndex = GetSizeIndex(trendLine.LineWidth);
			// The width goes into Tag as a boxed float, because GetTrendLine unboxes it with a
			// float cast and a boxed int would throw. A width outside 1 to 5, such as 1.5, gets
			// index -1 (no item shown) but is kept here unchanged.
			comboBoxSize.Tag = trendLine.LineWidth;
		}

		/// <summary>
		/// Maps whole widths 1 to 5 to combo indexes 0 to 4; any other value gives -1.
		/// </summary>
		private static int GetSizeIndex(float size)
		{
			if (size == 1) return 0;
			if (size == 2) return 1;
			if (size == 3) return 2;
			if (size == 4) return 3;
			if (size == 5) return 4;
            
			return -1;
		}

		private void BuildFont()
		{
			var fonts = StiFontCollection.GetFontFamilies();
			this.comboBoxFont.Items.Clear();
			// Font families are listed by GetName(0), the neutral-culture name, and families whose
			// name is empty are left out.
			fonts.FindAll(font => !string.IsNullOrEmpty(font.GetName(0))).ForEach(font =>
			{
				this.comboBoxFont.Items.Add(font.GetName(0));
			});

			// With no font on the trend line, the first listed family is shown, the size becomes 8
			// and all style toggles are off.
			this.comboBoxFont.Text = this.trendLine.Font?.Name ?? this.comboBoxFont.Items[0].ToString();

			this.comboBoxFontSize.Text = this.trendLine.Font?.SizeInPoints.ToString() ?? "8";

			this.tbFontStyleBold.IsChecked = this.trendLine.Font?.Bold ?? false;
			this.tbFontStyleItalic.IsChecked = this.trendLine.Font?.Italic ?? false;
			this.tbFontStyleUnderline.IsChecked = this.trendLine.Font?.Underline ?? false;
			this.tbFontStyleStrikeout.IsChecked = this.trendLine.Font?.Strikeout ?? false;
		}

		public StiTrendLine GetTrendLine()
		{
			// A new object is built, so only the properties set below reach the result.
			var trendLine = GetTrendLineBySelectedType();
			trendLine.LineColor = this.colorBoxColor.SelectedColor.ToGdiColor();
			trendLine.LineStyle = this.penStyle;
			trendLine.LineWidth = (float)this.comboBoxSize.Tag;
            trendLine.Font = GetFont();

			trendLine.AllowApplyStyle = this.checkBoxAllowApplyStyle.IsChecked.GetValueOrDefault();
			trendLine.Position = GetTextPosition();
			trendLine.Text = this.textBoxText.Text;

			return trendLine;
		}

        private Font GetFont()
        {
            var style = System.Drawing.FontStyle.Regular;
            if (this.tbFontStyleBold.IsChecked.GetValueOrDefault())
                style |= System.Drawing.FontStyle.Bold;
            if (this.tbFontStyleItalic.IsChecked.GetValueOrDefault())
                style |= System.Drawing.FontStyle.Italic;
            if (this.tbFontStyleUnderline.IsChecked.GetValueOrDefault())
                style |= System.Drawing.FontStyle.Underline;
            if (this.tbFontStyleStrikeout.IsChecked.GetValueOrDefault())
                style |= System.Drawing.FontStyle.Strikeout;

			float fontSize = 8;
			// TryParse sets fontSize to 0 when it fails, so the default of 8 is set again; e.g.
			// "abc" gives an 8-point font. Parsing uses the current culture.
			if (!float.TryParse(this.comboBoxFontSize.Text, out fontSize))
			{
				fontSize = 8;
			}

			return new Font(this.comboBoxFont.Text, fontSize, style);
        }

		/// <summary>
		/// Maps the pen style to the combo index in the item order built in DoScaling. Double has
		/// no item and shows as None (index 5). A style not listed here leaves the selection as it
		/// was.
		/// </summary>
		private void RefreshButtonBorderStyle()
		{
			switch (this.penStyle)
			{
				case StiPenStyle.Dash:
					this.comboBoxBorderStyle.SelectedIndex = 1;
					break;
				case StiPenStyle.DashDot:
					this.comboBoxBorderStyle.SelectedIndex = 2;
					break;
				case StiPenStyle.DashDotDot:
					this.comboBoxBorderStyle.SelectedIndex = 3;
					break;
				case StiPenStyle.Dot:
					this.comboBoxBorderStyle.SelectedIndex = 4;
					break;
				case StiPenStyle.Double:
				case StiPenStyle.None:
					this.comboBoxBorderStyle.SelectedIndex = 5;
					break;
				case StiPenStyle.Solid:
					this.comboBoxBorderStyle.SelectedIndex = 0;
					break;
			}
		}

		private void FillPosition()
		{
			var index = 0;
			var selectedIndex = 0;
			// Enum values come in declaration order, so each combo index matches one enum value.
			// If none equals the trend line's position, index 0 stays selected.
			foreach (StiTrendLine.StiTextPosition item in Enum.GetValues(typeof(StiTrendLine.StiTextPosition)))
			{
				if (this.trendLine.Position == item)
				{
					selectedIndex = index;
				}

				// Items are added without clearing the list first, so this must run only once, as
				// Build does from the constructor.
				this.comboBoxPosition.Items.Add(StiLocalization.Get("PropertyEnum", $"StiTextPosition{item}"));
				index++;
			}
			this.comboBoxPosition.SelectedIndex = selectedIndex;
		}

		private void FillTypes()
		{
			var index = 0;
			var selectedIndex = 0;
			// Same scheme as FillPosition: the display text comes from a key built from the enum
			// name, e.g. StiChartTrendLineTypeLinear.
			foreach (StiChartTrendLineType item in Enum.GetValues(typeof(StiChartTrendLineType)))
			{
				if (this.IsEqualType(this.trendLine, item))
				{
					selectedIndex = index;
				}

				this.comboBoxType.Items.Add(StiLocalization.Get("PropertyEnum", $"StiChartTrendLineType{item}"));
				index++;
			}
			this.comboBoxType.SelectedIndex = selectedIndex;
		}

		private StiTrendLine GetTrendLineBySelectedType()
		{
			// The type is found by comparing the selected display text with each localized name.
			// Text that matches none gives a None line.
			var item = this.comboBoxType.SelectedItem.ToString();
			if (item.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeNone")))
			{
				return new StiTrendLineNone();
			}

			if (item.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeLinear")))
			{
				return new StiTrendLineLinear();
			}

			if (item.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeLogarithmic")))
			{
				return new StiTrendLineLogarithmic();
			}

			if (item.Equals(StiLocalization.Get("PropertyEnum", "StiChartTrendLineTypeExponential")))
			{
				return new StiTrendLineExponential();
			}

			return new StiTrendLineNone();
		}

		private StiTrendLine.StiTextPosition GetTextPosition()
		{
			// Works like GetTrendLineBySelectedType. Text that matches no position falls back to
			// LeftTop.
			var positionStr = this.comboBoxPosition.SelectedItem.ToString();
			if (positionStr.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionLeftBottom")))
			{
				return StiTrendLine.StiTextPosition.LeftBottom;
			}

			if (positionStr.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionLeftTop")))
			{
				return StiTrendLine.StiTextPosition.LeftTop;
			}

			if (positionStr.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionRightBottom")))
			{
				return StiTrendLine.StiTextPosition.RightBottom;
			}

			if (positionStr.Equals(StiLocalization.Get("PropertyEnum", "StiTextPositionRightTop")))
			{
				return StiTrendLine.StiTextPosition.RightTop;
			}

			return StiTrendLine.StiTextPosition.LeftTop;
		}

		/// <summary>
		/// Pairs a trend line subclass with its enum value. For any other pairing, FillTypes keeps
		/// index 0.
		/// </summary>
		private bool IsEqualType(StiTrendLine line, StiChartTrendLineType trendLineType)
		{
			if (line is StiTrendLineNone && trendLineType == StiChartTrendLineType.None)
			{
				return true;
			}

			if (line is StiTrendLineExponential && trendLineType == StiChartTrendLineType.Exponential)
			{
				return true;
			}

			if (line is StiTrendLineLinear && trendLineType == StiChartTrendLineType.Linear)
			{
				return true;
			}

			return line is StiTrendLineLogarithmic && trendLineType == StiChartTrendLineType.Logarithmic;
		}
		#endregion

		#region Handler
		private void ButtonBorderStyle_Selected(object sender, SelectionChangedEventArgs e)
		{
			// The selected item is compared by reference with the named combo items. An item that
			// matches none leaves penStyle as it was.
			var buttonContent = (ComboBoxItem)this.comboBoxBorderStyle.SelectedItem;
			if (buttonContent == this.buttonSolid)
				this.penStyle = StiPenStyle.Solid;
			else if (buttonContent == this.buttonDash)
				this.penStyle = StiPenStyle.Dash;
			else if (buttonContent == this.buttonDashDot)
				this.penStyle = StiPenStyle.DashDot;
			else if (buttonContent == this.buttonDashDotDot)
				this.penStyle = StiPenStyle.DashDotDot;
			else if (buttonContent == this.buttonDot)
				this.penStyle = StiPenStyle.Dot;
			else if (buttonContent == this.buttonNone)
				this.penStyle = StiPenStyle.None;

			// Selects the index for the style just stored. Normally this is the item already
			// selected.
			RefreshButtonBorderStyle();
		}

		private void ButtonSize_Selected(object sender, SelectionChangedEventArgs e)
		{
			// Stores the width as a float in Tag, which GetTrendLine reads. Any other item leaves
			// the earlier width in place.
			var buttonContent = (ComboBoxItem)this.comboBoxSize.SelectedItem;
			if (buttonContent == this.biSize1)
				this.comboBoxSize.Tag = 1f;
			else if (buttonContent == this.biSize2)
				this.comboBoxSize.Tag = 2f;
			else if (buttonContent == this.biSize3)
				this.comboBoxSize.Tag = 3f;
			else if (buttonContent == this.biSize4)
				this.comboBoxSize.Tag = 4f;
			else if (buttonContent == this.biSize5)
				this.comboBoxSize.Tag = 5f;
		}

		private void CheckBoxAllowApplyStyle_Checked(object sender, RoutedEventArgs e)
		{
            // The color box is disabled while the style applies. The handler reads the current
            // check state instead of assuming true, so the same code also works for unchecking.
            this.colorBoxColor.IsEnabled = !this.checkBoxAllowApplyStyle.IsChecked.GetValueOrDefault();
		}

		private void ListBoxItem_Delete(object sender, EventArgs e)
		{
			// The list item's parent is taken to be a StiListBox. Removing the item from it is how
			// this zone is deleted.
			var listBox = (StiListBox)this.listBoxItem.Parent;
			listBox.Items.Remove(this.listBoxItem);
		}
		#endregion
	}
}
