/*
 * A WPF control for editing one conditional-formatting rule. It holds one or more filter rows in
 * panelConditions, the formatting to apply (font, text and back colors, borders, a named style,
 * enabled state and an assigned expression), and permission menu items that choose which of those
 * properties the rule may change. Font, color, permission and style inputs call CheckAllows and
 * UpdateSample, which enable or disable the editors and redraw the preview label from the
 * component's own values overlaid with the allowed selections. The border menu and the style list
 * are built only on the first open of their drop-downs, and the style designer and expression
 * editor hide the owning conditions window and reopen it from their close callbacks. Save turns
 * the current control state into a StiCondition for a single row or a StiMultiCondition for
 * several.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Input;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf;
using ObtaFen.Styles;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf.Helpers;
using System.Collections.Generic;
using System.Windows.Controls;
using ObtaFen.Editors;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;

namespace ObtaFen.Components
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiConditionZoneControl : UserControl, IStiConditionZoneControl
    {
		#region FildsPrivate
		/// <summary>
		/// Инициализация BorderSides
		/// </summary>
		Stimulsoft.Report.Components.StiConditionBorderSides sidesDefault;
		/// <summary>
		/// Becomes true once the border menu has been built; until then the buttonBorders* fields
		/// below are null and Save falls back to sidesDefault instead of reading them.
		/// </summary>
		private bool isInitBorders = false;

        /// <summary>
        /// Border menu items, created in ButtonBorders_Opened on the first open of the drop-down;
        /// Check and the border click handlers touch them only after that point.
        /// </summary>
        private StiMenuItem buttonBordersAll;
        private StiMenuItem buttonBordersNone;
        private StiMenuItem buttonBordersTop;
        private StiMenuItem buttonBordersLeft;
        private StiMenuItem buttonBordersBottom;
        private StiMenuItem buttonBordersRight;
        /// <summary>
        /// Style drop-down list, created on first open and cleared and rebuilt in
        /// styleDesignerClosed when the report's style count changes.
        /// </summary>
        private StiListBox listBoxStyles;
		#endregion

		#region Fields
		private StiReport report = null;
		private StiComponent component = null;
		/// <summary>
		/// While true, text changes in textBoxAssignExpression do not tick
		/// checkBoxCanAssignExpression.
		/// </summary>
		internal bool lockCanAssignExpression = false;
		/// <summary>
		/// While true, UpdateSample returns at once and leaves the preview as it is.
		/// </summary>
		internal bool blockUpdateSample = false;
		/// <summary>
		/// Owning editor window; it is hidden and reshown around the modal style and expression
		/// editors and supplies GetFilterCondition, AllowExpression and designerControl.
		/// </summary>
		internal StiConditionsEditorWindow conditionsWindow = null;
		/// <summary>
		/// When non-null, the preview shows this style's values and CheckAllows disables the
		/// individual format editors.
		/// </summary>
		private StiBaseStyle selectedStyle = null;
		/// <summary>
		/// May be null; font style and size handlers build a new Font from it, so they need it set
		/// before they run.
		/// </summary>
		private Font selectedFont = null;
		/// <summary>
		/// Number of report styles recorded just before the style designer opens;
		/// styleDesignerClosed compares against it to decide whether to rebuild the list.
		/// </summary>
		private int lastStylesCount = 0;
        #endregion

        /// <summary>
        /// Builds the border menu the first time the drop-down opens. Unsubscribing first makes
        /// this run only once, so later opens reuse the same items and keep the user's toggles.
        /// </summary>
        private void ButtonBorders_Opened(object sender, RoutedEventArgs e)
        {
            buttonBorders.Opened -= ButtonBorders_Opened;
            // Set before the items exist, but this method runs to the end synchronously, so Save
            // cannot see the flag true while the fields are still null.
            isInitBorders = true;

            var panel = new System.Windows.Controls.StackPanel();
            this.buttonBordersAll = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"),
                StaysOpenOnClick = true
            };
            buttonBordersAll.Click += ButtonBordersAll_Click;

            this.buttonBordersNone = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"),
                StaysOpenOnClick = true
            };
            buttonBordersNone.Click += ButtonBordersNone_Click;

            var separator = new StiMenuItemSeparator();

            this.buttonBordersTop = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"),
                StaysOpenOnClick = true
            };
            buttonBordersTop.Click += ButtonBordersTop_Click;

            this.buttonBordersLeft = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"),
                StaysOpenOnClick = true
            };
            buttonBordersLeft.Click += ButtonBordersLeft_Click;

            this.buttonBordersBottom = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"),
                StaysOpenOnClick = true
            };
            buttonBordersBottom.Click += ButtonBordersBottom_Click;

            this.buttonBordersRight = new StiMenuItem
            {
                Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"),
                StaysOpenOnClick = true
            };
            buttonBordersRight.Click += ButtonBordersRight_Click;

            // All and None are checked only when sidesDefault equals them exactly, while each side
            // is checked by a bit test. For example, Top|Left checks Top and Left and leaves All
            // and None clear.
            buttonBordersAll.IsChecked = (this.sidesDefault == Stimulsoft.Report.Components.StiConditionBorderSides.All);
            buttonBordersNone.IsChecked = (this.sidesDefault == Stimulsoft.Report.Components.StiConditionBorderSides.None);
            buttonBordersLeft.IsChecked = ((this.sidesDefault & Stimulsoft.Report.Components.StiConditionBorderSides.Left) > 0);
            buttonBordersRight.IsChecked = ((this.sidesDefault & Stimulsoft.Report.Components.StiConditionBorderSides.Right) > 0);
            buttonBordersTop.IsChecked = ((this.sidesDefault & Stimulsoft.Report.Components.StiConditionBorderSides.Top) > 0);
            buttonBordersBottom.IsChecked = ((this.sidesDefault & Stimulsoft.Report.Components.StiConditionBorderSides.Bottom) > 0);

            panel.Children.Add(buttonBordersAll);
            panel.Children.Add(buttonBordersNone);
            panel.Children.Add(separator);
            panel.Children.Add(buttonBordersTop);
            panel.Children.Add(buttonBordersLeft);
            panel.Children.Add(buttonBordersBottom);
            panel.Children.Add(buttonBordersRight);

            this.buttonBorders.DropDownContent = panel;
        }

        /// <summary>
        /// Fills the style drop-down on its first open only; MaxHeight 300 makes a long style list
        /// scroll instead of growing the popup.
        /// </summary>
        private void ButtonSelectStyle_Opened(object sender, RoutedEventArgs e)
        {
            buttonSelectStyle.Opened -= ButtonSelectStyle_Opened;

            this.listBoxStyles = new StiListBox { MaxHeight = 300 };
            BuildStyles();

            this.buttonSelectStyle.DropDownContent = this.listBoxStyles;
        }

        /// <summary>
        /// Wires the control to its owner window, report and component, then fills sizes, captions,
        /// font list and icons. In the designer surface it stops right after InitializeComponent,
        /// so none of these fields are set there.
        /// </summary>
        public StiConditionZoneControl(StiConditionsEditorWindow conditionsWindow, StiReport report, bool allowAssignExpression, StiComponent component, StiConditionBorderSides sides)
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

			// The sizes are boxed ints; ComboBoxFontSize_SelectionChanged depends on that when it
			// unboxes the added item with an int cast.
			this.comboBoxFontSize.ItemsSource = new[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 36, 48, 72 };

            this.report = report;
			this.component = component;
			this.sidesDefault = sides;
			this.conditionsWindow = conditionsWindow;
			// Makes this zone reachable from the add-level button through its Tag.
			this.buttonAddLevel.Tag = this;

			this.Localize();
			// The assign-expression checkbox, text box and run button are shown or collapsed
			// together.
			var visibility = allowAssignExpression ? Visibility.Visible : Visibility.Collapsed;
			checkBoxCanAssignExpression.Visibility = visibility;
			textBoxAssignExpression.Visibility = visibility;
			textBoxAssignExpressionRun.Visibility = visibility;

            // The font list is filled from the report's recently used fonts and the fonts stored
            // in the report's resources.
            this.comboBoxFont.RefreshFonts(StiFontResourceHelper.LoadRecentFonts(this.report), StiFontResourceHelper.LoadFontsFromReportResources(this.report));

            // With no rows yet, UpdateStates hides the And/Or choice; it runs again whenever rows
            // are added or removed.
            this.UpdateStates();
            this.DoScaling();
        }

        /// <summary>
        /// Setting a style replaces the drop-down header with a small preview of that style, while
        /// null restores the localized "Style" caption. The setter does not refresh enabled states
        /// or the preview, so callers such as Control_MouseUp call CheckAllows and UpdateSample
        /// afterwards.
        /// </summary>
        public StiBaseStyle SelectedStyle
        {
            get
            {
                return this.selectedStyle;
            }
            set
            {
                this.selectedStyle = value;

                if (value == null)
                {
                    this.buttonSelectStyle.Header = StiLocalization.Get("PropertyMain", "Style");
                }
                else
                {
                    var control = StiStyleControlHelper.GetControl(value, true);
                    control.Margin = new Thickness(-2, -2, 0, 0);
                    this.buttonSelectStyle.Header = control;
                }
            }
        }

        /// <summary>
        /// Only stores the font; it does not redraw the preview, so handlers call UpdateSample
        /// themselves.
        /// </summary>
        public Font SelectedFont
        {
            get
            {
                return this.selectedFont;
            }
            set
            {
                if (selectedFont != value)
                {
                    this.selectedFont = value;
                }
            }
        }

        /// <summary>
        /// Bridges the WPF color held by the text color button and the System.Drawing color used by
        /// conditions.
        /// </summary>
        public Color SelectedTextColor
        {
            get
            {
                return this.buttonTextColor.SelectedColor.ToNetColor();
            }
            set
            {
                this.buttonTextColor.SelectedColor = value.ToWpfColor();
            }
        }

        /// <summary>
        /// Same bridge for the back color button.
        /// </summary>
        public Color SelectedBackColor
        {
            get
            {
                return this.buttonBackColor.SelectedColor.ToNetColor();
            }
            set
            {
                this.buttonBackColor.SelectedColor = value.ToWpfColor();
            }
        }

        #region Methods
        /// <summary>
        /// Fills captions from the localization tables under their section and key pairs.
        /// </summary>
        private void Localize()
		{
			this.checkBoxBreakIfTrue.Content = StiLocalization.Get("FormConditions", "BreakIfTrue");
            this.checkBoxEnabled.Content = StiLocalization.Get("FormConditions", "ComponentIsEnabled");
			this.buttonSelectStyle.Header = StiLocalization.Get("PropertyMain", "Style");
            this.checkBoxCanAssignExpression.Content = StiLocalization.Get("FormConditions", "AssignExpression");
            this.radioButtonAnd.Content = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Content = StiLocalization.Get("Report", "FilterOr");
            this.buttonAddLevel.Content = StiLocalization.Get("FormConditions", "AddLevel");
            this.buttonBorders.Header = StiLocalization.Get("PropertyMain", "Border");
            this.buttonItemAllowFontName.Header = StiLocalization.Get("PropertyMain", "FontName");
            this.buttonItemAllowFontSize.Header = StiLocalization.Get("PropertyMain", "FontSize");
            this.buttonItemAllowFontBold.Header = StiLocalization.Get("PropertyMain", "FontBold");
            this.buttonItemAllowFontItalic.Header = StiLocalization.Get("PropertyMain", "FontItalic");
            this.buttonItemAllowFontUnderline.Header = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.buttonItemAllowFontStrikeout.Header = StiLocalization.Get("PropertyMain", "FontStrikeout");
            this.buttonItemAllowTextColor.Header = StiLocalization.Get("PropertyMain", "TextColor");
            this.buttonItemAllowBackColor.Header = StiLocalization.Get("PropertyMain", "BackColor");
            this.buttonItemAllowBorders.Header = StiLocalization.Get("PropertyMain", "Border");
            this.buttonItemAllowEnabled.Header = StiLocalization.Get("PropertyMain", "Enabled");
        }

        /// <summary>
        /// Assigns the icon images for the font style toggles, color buttons, permissions button
        /// and expression run button.
        /// </summary>
        private void DoScaling()
        {
            this.buttonFontStyleBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToImage();
            this.buttonFontStyleItalic.Content = StiControlsWpfImages.Editor.FontStyleItalic().ToImage();
            this.buttonFontStyleUnderline.Content = StiControlsWpfImages.Editor.FontStyleUnderline().ToImage();
            this.buttonFontStyleStrikeout.Content = StiControlsWpfImages.Editor.FontStyleStrikethrough().ToImage();
            this.buttonTextColor.Icon = StiControlsWpfImages.Editor.Font().ToImage();
            this.buttonBackColor.Icon = StiDesignerWpfImages.Editor.Fill().ToImage();

            this.buttonPermissions.Header = StiDesignerWpfImages.Actions.SelectPermissions().ToImage();
			this.textBoxAssignExpressionRun.Content = StiControlsWpfImages.Dictionary.Function().ToImage();
        }

        /// <summary>
        /// Redraws the "AaBbCc" preview. It starts from the component's own font, text color and
        /// back color, falling back to Arial 8, black and white when the component lacks a
        /// capability. A selected style then overrides everything for the parts it allows. Without
        /// a style, each allowed selection replaces the component value.
        /// </summary>
        internal void UpdateSample()
        {
			if (this.blockUpdateSample) return;

            System.Drawing.Font font = null;
			Color? textColor = null;
			Color? backColor = null;
			StiBorderSides? borderSides = null;

            var iFont = this.component as IStiFont;
            // A component without IStiFont is previewed with Arial 8 points.
            font = iFont == null ? new Font("Arial", 8) : iFont.Font;

            var iTextBrush = this.component as IStiTextBrush;
            if (iTextBrush != null) textColor = StiBrush.ToColor(iTextBrush.TextBrush);

            var iBrush = this.component as IStiBrush;
            if (iBrush != null) backColor = StiBrush.ToColor(iBrush.Brush);

            var iBorder = this.component as IStiBorder;
            if (iBorder != null) borderSides = iBorder.Border.Side;

            if (textColor == null) textColor = System.Drawing.Color.Black;
            if (backColor == null) backColor = System.Drawing.Color.White;
            if (borderSides == null) borderSides = StiBorderSides.All;

            #region SelectedStyle
            // When a style is selected, its font, text brush and brush are used wherever the style
            // allows them, otherwise the component values are used. The method returns here, so
            // the permission items and font toggles have no effect on the preview while a style is
            // chosen.
            if (this.SelectedStyle != null)
            {
                // SelectedStyle is only ever assigned a StiStyle or null (see Control_MouseUp), so
                // this cast yields the same object.
                var style = this.SelectedStyle as StiStyle;

                if (style.AllowUseFont)
                {
                    this.ApplyFontToSample(style.Font);
                }
                else
                {
                    this.ApplyFontToSample(font);
                }
                
                if (style.AllowUseTextBrush)
                {
                    this.labelAaBbCc.Foreground = style.TextBrush.ToWpfBrush();
                }
                else
                {
                    this.labelAaBbCc.Foreground = new SolidColorBrush(Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor((System.Drawing.Color)textColor));
                }

                if (style.AllowUseBrush)
                {
                    this.labelAaBbCc.Background = style.Brush.ToWpfBrush();
                }
                else
                {
                    this.labelAaBbCc.Background = new SolidColorBrush(Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor((System.Drawing.Color)backColor));
                }

                return;
            }
            #endregion

            #region SelectedFont
            // A style flag is added only when both its permission item and its toggle are checked.
            // For example, Bold allowed and pressed with Italic pressed but not allowed gives Bold
            // only.
            var fontStyle = System.Drawing.FontStyle.Regular;
            if (this.buttonItemAllowFontBold.IsChecked)
                if (this.buttonFontStyleBold.IsChecked.GetValueOrDefault()) fontStyle |= System.Drawing.FontStyle.Bold;
            if (this.buttonItemAllowFontItalic.IsChecked)
                if (this.buttonFontStyleItalic.IsChecked.GetValueOrDefault()) fontStyle |= System.Drawing.FontStyle.Italic;
            if (this.buttonItemAllowFontUnderline.IsChecked)
                if (this.buttonFontStyleUnderline.IsChecked.GetValueOrDefault()) fontStyle |= System.Drawing.FontStyle.Underline;
            if (this.buttonItemAllowFontStrikeout.IsChecked)
                if (this.buttonFontStyleStrikeout.IsChecked.GetValueOrDefault()) fontStyle |= System.Drawing.FontStyle.Strikeout;

            // Name order is the selected font when the name is allowed and a font is set, then the
            // component font, then Arial.
            var fontName = default(string);
            if (this.buttonItemAllowFontName.IsChecked)
                if (this.SelectedFont != null) fontName = this.SelectedFont.Name;

            if (fontName == null)
                if (font != null) fontName = font.Name;
                else fontName = "Arial";

            // Size uses the same order. For example, with size not allowed and a component font of
            // 10 points, the preview uses 10.
            float? fontSize = null;
            if (this.buttonItemAllowFontSize.IsChecked)
                if (this.SelectedFont != null) fontSize = this.SelectedFont.Size;

            if (fontSize == null)
                if (font != null) fontSize = font.Size;
                else fontSize = 8;

            // This branch reads SelectedFont.FontFamily, so SelectedFont has to be set whenever
            // the font-name item is checked. Passing the family object rather than a name also
            // keeps families that were resolved from custom fonts.
            if (this.buttonItemAllowFontName.IsChecked)
                this.ApplyFontToSample(new Font(this.SelectedFont.FontFamily, (float)fontSize, fontStyle));
            else
                this.ApplyFontToSample(new Font(fontName, (float)fontSize, fontStyle));
            #endregion

            #region Colors
            // Text and back colors come from the color buttons only when their permission items
            // are checked, otherwise from the component.
            var textColorSample = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor(this.buttonItemAllowTextColor.IsChecked ? this.SelectedTextColor : (Color)textColor);
            this.labelAaBbCc.Foreground = new SolidColorBrush(textColorSample);

            var backColorSample = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ColorToWpfColor(this.buttonItemAllowBackColor.IsChecked ? this.SelectedBackColor : (Color)backColor);
            panelAaBbCc.Background = new SolidColorBrush(backColorSample);
            #endregion
        }

        /// <summary>
        /// Each format editor is enabled only if its permission item is checked and no style is
        /// selected. The permissions button itself depends only on whether a style is selected.
        /// </summary>
        internal void CheckAllows()
        {
            bool isStyle = this.SelectedStyle != null;

            this.comboBoxFont.IsEnabled = this.buttonItemAllowFontName.IsChecked && !isStyle;
            this.comboBoxFontSize.IsEnabled = this.buttonItemAllowFontSize.IsChecked && !isStyle;
            this.buttonTextColor.IsEnabled = this.buttonItemAllowTextColor.IsChecked && !isStyle;
            this.buttonBackColor.IsEnabled = this.buttonItemAllowBackColor.IsChecked && !isStyle;
            this.buttonFontStyleBold.IsEnabled = this.buttonItemAllowFontBold.IsChecked && !isStyle;
            this.buttonFontStyleItalic.IsEnabled = this.buttonItemAllowFontItalic.IsChecked && !isStyle;
            this.buttonFontStyleUnderline.IsEnabled = this.buttonItemAllowFontUnderline.IsChecked && !isStyle;
            this.buttonFontStyleStrikeout.IsEnabled = this.buttonItemAllowFontStrikeout.IsChecked && !isStyle;
            this.buttonBorders.IsEnabled = this.buttonItemAllowBorders.IsChecked && !isStyle;
            this.checkBoxEnabled.IsEnabled = this.buttonItemAllowEnabled.IsChecked && !isStyle;
            this.buttonPermissions.IsEnabled = !isStyle;
        }

        /// <summary>
        /// Copies a System.Drawing font onto the preview label. Size times 4/3 converts points to
        /// WPF units of 1/96 inch, so 9 points becomes 12.
        /// </summary>
        public void ApplyFontToSample(System.Drawing.Font value)
        {
            this.labelAaBbCc.FontFamily = Stimulsoft.Report.Wpf.StiTextHelper.GetFontFamily(value.FontFamily.Name);
            this.labelAaBbCc.FontSize = value.Size * 4 / 3;
            this.labelAaBbCc.FontStyle = value.Italic ? FontStyles.Italic : FontStyles.Normal;
            this.labelAaBbCc.FontWeight = value.Bold ? FontWeights.Bold : FontWeights.Normal;

            // A fresh collection drops any underline or strikethrough left from the previous font
            // before the current flags are added.
            this.labelAaBbCc.TextDecorations = new TextDecorationCollection();
            if (value.Underline) this.labelAaBbCc.TextDecorations.Add(TextDecorations.Underline);
            if (value.Strikeout) this.labelAaBbCc.TextDecorations.Add(TextDecorations.Strikethrough);
        }

        /// <summary>
        /// With a single row or none, the And/Or choice is hidden and no row shows a delete button,
        /// so the last remaining row cannot be removed. The loop casts every item, so
        /// panelConditions may hold only StiListBoxItemWithDelete entries.
        /// </summary>
        public void UpdateStates()
        {
            bool allow = panelConditions.Items.Count > 1;

            this.radioButtonOr.Visibility = this.radioButtonAnd.Visibility = allow.ToVisibility();

            foreach (StiListBoxItemWithDelete item in panelConditions.Items)
            {
                item.ShowDeleteButton = allow;
            }
        }

        /// <summary>
        /// Fills the style list in this order: a "none" entry, the edit-styles entry, the report's
        /// styles of type StiStyle (other style kinds are skipped), then every style in the
        /// designer's global style list without filtering by type.
        /// </summary>
        public void BuildStyles()
        {
            var tb = new TextBlock { Text = "[" + StiLocalization.Get("PropertyEnum", "ChartAxesTicksNone") + "]", HorizontalAlignment = HorizontalAlignment.Center };
            var item = new StiListBoxItem { Content = tb, HorizontalContentAlignment = HorizontalAlignment.Center };
            // The none entry has no Tag, so Control_MouseUp ends with a null style whichever of
            // its branches the sender takes, which clears the selection.
            item.MouseUp += this.Control_MouseUp;
            this.listBoxStyles.Items.Add(item);

            var tbEditStyles = new TextBlock { Text = StiLocalization.Get("Report", "EditStyles"), HorizontalAlignment = HorizontalAlignment.Center };
            // The edit-styles entry gets no Control_MouseUp handler, so clicking it never changes
            // the selected style.
            tbEditStyles.MouseUp += TbEditStyles_MouseUp;
            tbEditStyles.MouseLeftButtonDown += tbEditStyles_MouseLeftButtonDown;
            this.listBoxStyles.Items.Add(tbEditStyles);

            foreach (StiBaseStyle baseStyle in this.report.Styles)
            {
                if (baseStyle is StiStyle)
                {
                    var control = StiStyleControlHelper.GetControl(baseStyle, true);
                    control.MouseUp += this.Control_MouseUp;
                    this.listBoxStyles.Items.Add(control);
                }
            }

            foreach (StiBaseStyle baseStyle in Stimulsoft.Report.StiOptions.Designer.Styles)
            {
                var control = StiStyleControlHelper.GetControl(baseStyle, true);
                control.MouseUp += this.Control_MouseUp;
                this.listBoxStyles.Items.Add(control);
            }
        }

        private void TbEditStyles_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Marks the press handled, closes the style drop-down, hides the conditions window and
        /// opens the style designer modally. styleDesignerClosed restores the window when the
        /// designer closes.
        /// </summary>
        private void tbEditStyles_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // Recorded so styleDesignerClosed can tell whether styles were added or removed.
            this.lastStylesCount = this.report.Styles.Count;
            this.buttonSelectStyle.IsChecked = false;
            this.conditionsWindow.Hide();
            StiModalDialogLauncher.RunStyleDesignerWindow(this.conditionsWindow.designerControl, null, styleDesignerClosed);
        }

        private void styleDesignerClosed(object sender, EventArgs e)
        {
            // Styles are reapplied to the report and the designer is refreshed, then the
            // conditions window is reopened.
            var control = (StiStyleDesignerWindow)sender;

            this.conditionsWindow.designerControl.Report.ApplyStyles();
            this.conditionsWindow.designerControl.Refresh();

            // Only a change in the style count rebuilds the list. A style edited in place keeps
            // its old preview entry until the list is rebuilt for another reason.
            if (this.report.Styles.Count != lastStylesCount)
            {
                this.listBoxStyles.Items.Clear();
                this.BuildStyles();
            }

            this.conditionsWindow.ShowDialog();
        }

        /// <summary>
        /// Keeps All and None consistent after a side is toggled: All is checked only when all four
        /// sides are on, and None only when all four are off.
        /// </summary>
        private void Check()
        {
            this.buttonBordersAll.IsChecked = this.buttonBordersLeft.IsChecked && this.buttonBordersRight.IsChecked && this.buttonBordersTop.IsChecked && this.buttonBordersBottom.IsChecked;
            this.buttonBordersNone.IsChecked = !this.buttonBordersLeft.IsChecked && !this.buttonBordersRight.IsChecked && !this.buttonBordersTop.IsChecked && !this.buttonBordersBottom.IsChecked;
        }

        /// <summary>
        /// Reads the four style toggles regardless of the permission items, unlike UpdateSample, so
        /// the stored font carries every pressed style.
        /// </summary>
        private System.Drawing.FontStyle GetFontStyle()
        {
            var result = System.Drawing.FontStyle.Regular;
            if (buttonFontStyleBold.IsChecked.GetValueOrDefault()) result |= System.Drawing.FontStyle.Bold;
            if (buttonFontStyleItalic.IsChecked.GetValueOrDefault()) result |= System.Drawing.FontStyle.Italic;
            if (buttonFontStyleUnderline.IsChecked.GetValueOrDefault()) result |= System.Drawing.FontStyle.Underline;
            if (buttonFontStyleStrikeout.IsChecked.GetValueOrDefault()) result |= System.Drawing.FontStyle.Strikeout;
            return result;
        }


        private float GetFontSize()
        {
            // An empty size box keeps the current font size. Unparsable text, or a size that is
            // not positive, also leaves the current size, because it is replaced only by a
            // positive parsed value. Both paths need selectedFont to be non-null.
            if (string.IsNullOrEmpty(this.comboBoxFontSize.Text))
            {
                return this.selectedFont.Size;
            }

            var currFontSize = selectedFont.Size;
            float parsedFontSize;
            if (float.TryParse(this.comboBoxFontSize.Text, out parsedFontSize) && parsedFontSize > 0) currFontSize = parsedFontSize;
            return currFontSize;
        }

		public void SetTextColumn(string text)
		{
		}

		/// <summary>
		/// Reads the whole control back into a condition. One row gives a StiCondition built from
		/// that row's filter, while any other count gives a StiMultiCondition holding every row's
		/// filter and the And/Or mode; with zero rows that is a multi-condition with no filters.
		/// The expressions are unpacked against report.Designer.DesignerControl, so the report
		/// needs an attached designer here.
		/// </summary>
		public StiBaseCondition Save()
        {
			Color styleTextColor = this.buttonTextColor.SelectedColor.WpfColorToColor();
			Color styleFillColor = this.buttonBackColor.SelectedColor.WpfColorToColor();
			System.Drawing.Font styleFont = this.SelectedFont;
            bool styleEnabled = this.checkBoxEnabled.IsChecked.GetValueOrDefault();
            // The expression is marked assignable only if the checkbox is ticked and the owner
            // window allows expressions at all.
            bool styleCanAssignExpression = this.checkBoxCanAssignExpression.IsChecked.GetValueOrDefault() && conditionsWindow.AllowExpression;
            string styleExpression = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(this.textBoxAssignExpression.Text, this.report.Designer.DesignerControl, false);
            bool breakIfTrue = this.checkBoxBreakIfTrue.IsChecked.GetValueOrDefault();

            StiConditionBorderSides borderSides;

            // If the border menu was never opened, the sides passed to the constructor are kept
            // unchanged. Otherwise All and None win, and in any other case the checked sides are
            // combined, for example Top and Right giving Top|Right.
            if (isInitBorders)
            {
                if (buttonBordersAll.IsChecked)
                {
                    borderSides = StiConditionBorderSides.All;
                }
                else if (buttonBordersNone.IsChecked)
                {
                    borderSides = StiConditionBorderSides.None;
                }
                else
                {
                    borderSides = StiConditionBorderSides.None;

                    if (buttonBordersBottom.IsChecked) borderSides |= StiConditionBorderSides.Bottom;
                    if (buttonBordersTop.IsChecked) borderSides |= StiConditionBorderSides.Top;
                    if (buttonBordersLeft.IsChecked) borderSides |= StiConditionBorderSides.Left;
                    if (buttonBordersRight.IsChecked) borderSides |= StiConditionBorderSides.Right;
                }
            }
            else
            {
                borderSides = this.sidesDefault;
            }

            // Each checked permission item adds its flag, except Enabled, whose flag is added when
            // its item is unchecked.
            var permissions = StiConditionPermissions.None;

            if (this.buttonItemAllowFontName.IsChecked) permissions |= StiConditionPermissions.FontName;
            if (this.buttonItemAllowFontSize.IsChecked) permissions |= StiConditionPermissions.FontSize;
            if (this.buttonItemAllowFontBold.IsChecked) permissions |= StiConditionPermissions.FontStyleBold;
            if (this.buttonItemAllowFontItalic.IsChecked) permissions |= StiConditionPermissions.FontStyleItalic;
            if (this.buttonItemAllowFontUnderline.IsChecked) permissions |= StiConditionPermissions.FontStyleUnderline;
            if (this.buttonItemAllowFontStrikeout.IsChecked) permissions |= StiConditionPermissions.FontStyleStrikeout;
            if (this.buttonItemAllowTextColor.IsChecked) permissions |= StiConditionPermissions.TextColor;
            if (this.buttonItemAllowBackColor.IsChecked) permissions |= StiConditionPermissions.BackColor;
            if (this.buttonItemAllowBorders.IsChecked) permissions |= StiConditionPermissions.Borders;
            if (!this.buttonItemAllowEnabled.IsChecked) permissions |= StiConditionPermissions.Enabled;

            // No selected style is saved as an empty name.
            string styleName = this.SelectedStyle != null ? this.SelectedStyle.Name : string.Empty;

            // A style that matches an entry in the designer's global list is saved as "##" + name
            // + "##", so "Header" becomes "##Header##". Report styles are saved by their plain
            // name.
            if (this.SelectedStyle != null)
            {
                foreach (StiBaseStyle styleSite in StiOptions.Designer.Styles)
                {
                    if (this.SelectedStyle == styleSite)
                    {
                        styleName = "##" + styleName + "##";
                        break;
                    }
                }
            }

            if (panelConditions.Items.Count == 1)
            {
                var item = (StiListBoxItemWithDelete)this.panelConditions.Items[0];

                // The row control is stored in the list item's Tag, and the owner window converts
                // it into a filter.
                var filter = this.conditionsWindow.GetFilterCondition((StiConditionItemZoneControl)item.Tag);

                var condition = new StiCondition(
                    filter.Item,
                    filter.Column,
                    filter.Condition,
                    filter.Value1,
                    filter.Value2,
                    filter.DataType,
                    Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression((string)filter.Expression, this.report.Designer.DesignerControl, false),
                    styleTextColor,
                    styleFillColor,
                    styleFont,
                    styleEnabled,
                    styleCanAssignExpression,
                    styleExpression)
                {
                    BreakIfTrue = breakIfTrue,
                    BorderSides = borderSides,
                    Permissions = permissions,
                    Style = styleName
                };

                // Copies this control's Tag onto the condition.
                condition.Tag = Tag;
                return condition;
            }
            else
            {
                // The assign flag and expression are computed again with the same rule used for
                // styleCanAssignExpression and styleExpression above.
                var mulCondition = new StiMultiCondition(
                    styleTextColor,
                    styleFillColor,
                    styleFont,
                    styleEnabled,
                    radioButtonAnd.IsChecked.GetValueOrDefault() ? StiFilterMode.And : StiFilterMode.Or,
                    checkBoxCanAssignExpression.IsChecked.GetValueOrDefault() && conditionsWindow.AllowExpression,
                    Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(this.textBoxAssignExpression.Text, this.report.Designer.DesignerControl, false))
                {
                    BorderSides = borderSides,
                    Permissions = permissions,
                    Style = styleName,
                    BreakIfTrue = breakIfTrue
                };

                mulCondition.Tag = Tag;

                // Rows are added in list order, each filter's expression unpacked in place before
                // it is added.
                foreach (StiListBoxItemWithDelete item in panelConditions.Items)
                {
                    var iCtrl = (StiConditionItemZoneControl)item.Tag;

                    var filter = this.conditionsWindow.GetFilterCondition(iCtrl);
                    filter.Expression = Stimulsoft.Report.Design.StiExpressionPacker.UnPackExpression(filter.Expression, this.report.Designer.DesignerControl, false);

                    mulCondition.Filters.Add(filter);
                }

                return mulCondition;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The preview reads the toggles directly, so redrawing before SelectedFont is rebuilt
        /// gives the same result. The rebuild copies SelectedFont with the new style flags, so
        /// SelectedFont must be set.
        /// </summary>
        private void ButtonFontStyleBold_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();
            SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same as bold: redraw the preview, then rebuild SelectedFont with the current style
        /// flags.
        /// </summary>
        private void ButtonFontStyleItalic_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();
            SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same as bold, for underline.
        /// </summary>
        private void ButtonFontStyleUnderline_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();
            SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same as bold, for strikeout.
        /// </summary>
        private void ButtonFontStyleStrikeout_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();
            SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// A color change only affects the preview when its permission item is checked, but the
        /// preview is redrawn in either case.
        /// </summary>
        private void ButtonBackColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            UpdateSample();
        }

        private void ButtonTextColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            UpdateSample();
        }


        /// <summary>
        /// Selects the style stored in the clicked entry's Tag. A sender that is not a UserControl,
        /// or whose Tag is not a StiStyle, clears the selection. Afterwards the drop-down closes
        /// and the enabled states and preview are refreshed.
        /// </summary>
        private void Control_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var ctrl = sender as UserControl;
            if (ctrl != null)
            {
                var style = ctrl.Tag as StiStyle;
                this.SelectedStyle = style;
            }
            else
            {
                this.SelectedStyle = null;
            }
            this.buttonSelectStyle.IsChecked = false;

            CheckAllows();
            UpdateSample();
        }

        /// <summary>
        /// Typing an expression ticks the assign checkbox automatically unless
        /// lockCanAssignExpression is set.
        /// </summary>
        private void TextBoxAssignExpression_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.lockCanAssignExpression)
                this.checkBoxCanAssignExpression.IsChecked = true;
        }

        /// <summary>
        /// Hides the conditions window and opens the code editor on the current expression text.
        /// TextBoxAssignExpression_WindowClosed writes the result back and shows the window again.
        /// </summary>
        private void TextBoxAssignExpressionRun_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.conditionsWindow.Hide();
            StiModalDialogLauncher.RunTextEditorWindow(
                this.conditionsWindow.designerControl,
                this.report,
                this.textBoxAssignExpression.Text,
                StiCodeEditorMode.EditorCode,
                null,
                TextBoxAssignExpression_WindowClosed,
                null,
                Visibility.Collapsed);
        }

        /// <summary>
        /// The edited text is copied back only when the editor reports acceptance. The conditions
        /// window is reopened modally in either case.
        /// </summary>
        private void TextBoxAssignExpression_WindowClosed(object sender, EventArgs e)
        {
            var window = sender as StiTextEditorWindow;
            if (window.ResDialogResult)
            {
                this.textBoxAssignExpression.Text = window.TextValue;
            }
            this.conditionsWindow.ShowDialog();

        }

        /// <summary>
        /// Checking All turns on all four sides and clears None, keeping the menu consistent
        /// without calling Check.
        /// </summary>
        private void ButtonBordersAll_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersAll.IsChecked = true;
            this.buttonBordersNone.IsChecked = false;
            this.buttonBordersLeft.IsChecked = true;
            this.buttonBordersRight.IsChecked = true;
            this.buttonBordersTop.IsChecked = true;
            this.buttonBordersBottom.IsChecked = true;
        }

        /// <summary>
        /// Checking None clears all four sides and All.
        /// </summary>
        private void ButtonBordersNone_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersAll.IsChecked = false;
            this.buttonBordersNone.IsChecked = true;
            this.buttonBordersLeft.IsChecked = false;
            this.buttonBordersRight.IsChecked = false;
            this.buttonBordersTop.IsChecked = false;
            this.buttonBordersBottom.IsChecked = false;
        }

        /// <summary>
        /// The menu items do not toggle themselves here, so each side handler flips its own state
        /// and then resyncs All and None through Check.
        /// </summary>
        private void ButtonBordersTop_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersTop.IsChecked = !this.buttonBordersTop.IsChecked;

            this.Check();
        }

        /// <summary>
        /// Same as top: flip this side, then resync All and None.
        /// </summary>
        private void ButtonBordersLeft_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersLeft.IsChecked = !this.buttonBordersLeft.IsChecked;

            this.Check();
        }

        /// <summary>
        /// Same as top, for the bottom side.
        /// </summary>
        private void ButtonBordersBottom_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersBottom.IsChecked = !this.buttonBordersBottom.IsChecked;

            this.Check();
        }

        /// <summary>
        /// Same as top, for the right side.
        /// </summary>
        private void ButtonBordersRight_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersRight.IsChecked = !this.buttonBordersRight.IsChecked;

            this.Check();
        }

        /// <summary>
        /// Permission items are toggled by hand, then the editors' enabled states and the preview
        /// are refreshed so a newly disallowed property falls back to the component value.
        /// </summary>
        private void ButtonItemAllow_Click(object sender, RoutedEventArgs e)
        {
            var itemCtrl = sender as StiMenuItem;
            itemCtrl.IsChecked = !itemCtrl.IsChecked;

            this.CheckAllows();
            UpdateSample();
        }

        /// <summary>
        /// Same toggle-and-refresh sequence as ButtonItemAllow_Click, used for the Enabled
        /// permission item.
        /// </summary>
        private void ButtonItemEnabled_Click(object sender, RoutedEventArgs e)
        {
            var itemCtrl = sender as StiMenuItem;
            itemCtrl.IsChecked = !itemCtrl.IsChecked;

            this.CheckAllows();
            UpdateSample();
        }

        /// <summary>
        /// Enables the expression box and its run button to match the checkbox; reading IsChecked
        /// lets the same handler also serve an unchecked state.
        /// </summary>
        private void CheckBoxCanAssignExpression_Checked(object sender, RoutedEventArgs e)
        {
			this.textBoxAssignExpressionRun.IsEnabled = this.textBoxAssignExpression.IsEnabled = this.checkBoxCanAssignExpression.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Builds SelectedFont from the chosen family with the current size and style flags,
        /// remembers the family among the report's recent fonts and redraws the preview. Custom
        /// fonts are resolved to a FontFamily through StiFontCollection, while installed fonts are
        /// created by name. Any exception is shown in a message rather than thrown on.
        /// </summary>
        private void ComboBoxFont_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (this.comboBoxFont.SelectedFont == null) return;

            try
            {
                if (Stimulsoft.Base.StiFontCollection.IsCustomFont(this.comboBoxFont.SelectedFont))
                {
                    var fontFamily = Stimulsoft.Base.StiFontCollection.GetFontFamily(this.comboBoxFont.SelectedFont, System.Drawing.FontStyle.Regular, false);
                    this.SelectedFont = new System.Drawing.Font(fontFamily, this.GetFontSize(), this.GetFontStyle());
                }
                else
                {
                    this.SelectedFont = new System.Drawing.Font(this.comboBoxFont.SelectedFont, this.GetFontSize(), this.GetFontStyle());
                }

                StiFontResourceHelper.SaveRecentFonts(this.report, this.comboBoxFont.SelectedFont);
                this.UpdateSample();
            }
            catch (Exception ex)
            {
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
            }
        }

        private void ComboBoxFontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            try
            {
                // A selection change that adds no item, such as clearing the selection, leaves the
                // font unchanged. Picking 14 gives the current family at 14 points with the
                // current style flags.
                if (e.AddedItems.Count <= 0) return;

                // Items in the size list are boxed ints, so the unboxing cast matches. Text typed
                // into the editable box goes through the KeyDown path instead. The new font keeps
                // the current style flags.
                var size = (int)e.AddedItems[0];
                this.SelectedFont = new System.Drawing.Font(this.SelectedFont.FontFamily, size, this.GetFontStyle());

                this.UpdateSample();
            }
            catch (Exception ex)
            {
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
            }
        }

        private void ComboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits a typed size. The font keeps the current style flags; the
            // sample is not refreshed here.
            if (e.Key != Key.Enter) return;
            e.Handled = true;

            // The typed text is parsed with float.TryParse under the current culture, so "13.5"
            // gives 13.5 where the decimal separator is a point.
            this.SelectedFont = new System.Drawing.Font(this.SelectedFont.FontFamily, this.GetFontSize(), this.GetFontStyle());
        }
        #endregion
    }
}
