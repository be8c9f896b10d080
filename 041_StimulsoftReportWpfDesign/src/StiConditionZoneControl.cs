/*
 * Edits the formatting of one condition in the conditions editor window. The formatting is either
 * a report style or separate font, color and border settings, each switched on by an "allow" menu
 * item. The constructor stores the report, component and owning window, localizes the captions,
 * fills the font lists and builds the style list. Handlers update the Selected* properties and the
 * toggle buttons, then call CheckAllows to enable or disable the editors and UpdateSample to
 * redraw the "AaBbCc" preview. Values the user has not allowed fall back to the component's own
 * font, text brush and back brush. Condition levels live in panelConditions, and UpdateStates
 * shows the And/Or choice and the remove buttons only when there is more than one level.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.WpfDesign.Design;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.WpfDesign.Styles;
using Stimulsoft.Controls.Wpf.Exceptions;
using System.ComponentModel;
using Stimulsoft.Report.Helpers;
using StiWpfExceptionProvider = Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using FontFamily = System.Drawing.FontFamily;
using StiFontResourceHelper = Stimulsoft.Report.Wpf.Helpers.StiFontResourceHelper;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
	public partial class StiConditionZoneControl : UserControl, IStiConditionZoneControl
	{
        #region Fields

        /// <summary>
        /// Report being designed, set once by the constructor; it supplies the style list, the
        /// designer used for editing styles, and the recent and resource fonts.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Component the conditions belong to; its font, text brush, back brush and border give the
        /// preview its defaults.
        /// </summary>
        private StiComponent component;
        /// <summary>
        /// While true, textBoxAssignExpression_TextChanged leaves checkBoxCanAssignExpression
        /// alone, so assembly code can fill the text box without ticking it.
        /// </summary>
        internal bool lockCanAssignExpression;
        /// <summary>
        /// While true, UpdateSample returns at once, so several settings can be applied before one
        /// redraw.
        /// </summary>
        internal bool blockUpdateSample;
        /// <summary>
        /// Owning editor window; it removes this condition in ListBoxItem_Delete and is passed to
        /// the style designer.
        /// </summary>
        private Design.StiConditionsEditorWindow conditionsWindow;
        #endregion

        #region Properties
        private StiBaseStyle selectedStyle;
        /// <summary>
        /// The setter only changes the header of buttonSelectStyle, showing a style preview control
        /// or the localized "Select style" text for null; callers must also run CheckAllows and
        /// UpdateSample, as control_MouseUp does.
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
                if (value != null)
                {
                    var control = StiStyleControl.GetControl(value, true);
                    control.Margin = new Thickness(-2, -2, 0, 0);
                    this.buttonSelectStyle.Header = control;
                }
                else
                {
                    this.buttonSelectStyle.Header = StiLocalization.Get("FormConditions", "SelectStyle");
                }
            }
        }

        private Font selectedFont;
        /// <summary>
        /// The setter raises no notification, so the preview changes only when a handler calls
        /// UpdateSample after assigning it.
        /// </summary>
        public Font SelectedFont
        {
            get
            {
                return this.selectedFont;
            }
            set
            {
                if (this.selectedFont != value)
                {
                    this.selectedFont = value;
                }
            }
        }

        private Color selectedTextColor;
        /// <summary>
        /// The preview uses this color only while buttonItemAllowTextColor is checked.
        /// </summary>
        public Color SelectedTextColor
        {
            get
            {
                return this.selectedTextColor;
            }
            set
            {
                this.selectedTextColor = value;
            }
        }

        private Color selectedBackColor;
        /// <summary>
        /// The preview uses this color only while buttonItemAllowBackColor is checked.
        /// </summary>
        public Color SelectedBackColor
        {
            get
            {
                return this.selectedBackColor;
            }
            set
            {
                this.selectedBackColor = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills every caption and tooltip from StiLocalization; the buttonSelectStyle header set
        /// here is replaced once a style is chosen through SelectedStyle.
        /// </summary>
        private void Localize()
        {
            this.checkBoxBreakIfTrue.Content = StiLocalization.Get("FormConditions", "BreakIfTrue");
            this.checkBoxBreakIfTrue.SetToolTipText(null, StiLocalization.Get("FormConditions", "BreakIfTrueToolTip"));
            this.cbEnabled.Content = StiLocalization.Get("FormConditions", "ComponentIsEnabled");
            this.buttonSelectStyle.Header = StiLocalization.Get("FormConditions", "SelectStyle");
            this.checkBoxCanAssignExpression.Content = StiLocalization.Get("FormConditions", "AssignExpression");

            this.radioButtonAnd.Content = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Content = StiLocalization.Get("Report", "FilterOr");
            this.toolButtonAddLevel.Content = StiLocalization.Get("FormConditions", "AddLevel");

            this.textBlockBorders.Text = StiLocalization.Get("PropertyMain", "Border");
            this.buttonBordersAll.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll");
            this.buttonBordersNone.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone");
            this.buttonBordersLeft.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft");
            this.buttonBordersRight.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesRight");
            this.buttonBordersTop.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesTop");
            this.buttonBordersBottom.Header = StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom");

            this.buttonItemAllowFontName.Header = StiLocalization.Get("PropertyMain", "FontName");
            this.buttonItemAllowFontSize.Header = StiLocalization.Get("PropertyMain", "FontSize");
            this.buttonItemAllowFontBold.Header = StiLocalization.Get("PropertyMain", "FontBold");
            this.buttonItemAllowFontItalic.Header = StiLocalization.Get("PropertyMain", "FontItalic");
            this.buttonItemAllowFontUnderline.Header = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.buttonItemAllowFontStrikeout.Header = StiLocalization.Get("PropertyMain", "FontStrikeout");
            this.buttonItemAllowTextColor.Header = StiLocalization.Get("PropertyMain", "TextColor");
            this.buttonItemAllowBackColor.Header = StiLocalization.Get("PropertyMain", "BackColor");
            this.buttonItemAllowBorders.Header = StiLocalization.Get("PropertyMain", "Border");
        }

        /// <summary>
        /// Builds the preview in two steps: it first takes defaults from the component, then
        /// overrides them either from the selected style or from the allowed manual settings.
        /// </summary>
        internal void UpdateSample()
        {
            if (this.blockUpdateSample) return;

            // Arial 8 is the font used when the component does not implement IStiFont.
            var font = new Font("Arial", 8);
            Color? textColor = null;
            Color? backColor = null;
            StiBorderSides? borderSides = null;

            // Each interface is optional, so a component with none of them keeps all the defaults.
            if (this.component is IStiFont) font = ((IStiFont)this.component).Font;
            if (this.component is IStiTextBrush) textColor = StiBrush.ToColor(((IStiTextBrush)this.component).TextBrush);
            if (this.component is IStiBrush) backColor = StiBrush.ToColor(((IStiBrush)this.component).Brush);
            if (this.component is IStiBorder) borderSides = ((IStiBorder)this.component).Border.Side;

            // Any value still null falls back to black text, white background and all border
            // sides.
            if (textColor == null) textColor = Color.Black;
            if (backColor == null) backColor = Color.White;
            if (borderSides == null) borderSides = StiBorderSides.All;

            // With a style, each part comes from the style only if its Allow flag is set. For
            // example, a style with AllowUseFont false and AllowUseBrush true shows the component
            // font on the style's background.
            if (this.SelectedStyle != null)
            {
                var style = this.SelectedStyle as StiStyle;
                if (style.AllowUseFont)
                    ApplyFontToSample(style.Font);
                else
                    ApplyFontToSample(font);

                if (style.AllowUseTextBrush)
                    this.lbAaBbCc.Foreground = style.TextBrush.ToWpfBrush();
                else
                    this.lbAaBbCc.Foreground = new SolidColorBrush(textColor.Value.ColorToWpfColor());

                if (style.AllowUseBrush)
                    this.lbAaBbCc.Background = style.Brush.ToWpfBrush();
                else
                    this.lbAaBbCc.Background = new SolidColorBrush(backColor.Value.ColorToWpfColor());
            }
            else
            {
                // Each style flag counts only when its allow item and its toggle are both checked.
                // With Bold allowed and pressed and Italic pressed but not allowed, the result is
                // Bold alone.
                var fontStyle = System.Drawing.FontStyle.Regular;
                if (this.buttonItemAllowFontBold.IsChecked && this.tbFontStyleBold.IsChecked == true)
                    fontStyle |= System.Drawing.FontStyle.Bold;

                if (this.buttonItemAllowFontItalic.IsChecked && this.tbFontStyleItalic.IsChecked == true)
                    fontStyle |= System.Drawing.FontStyle.Italic;

                if (this.buttonItemAllowFontUnderline.IsChecked && this.tbFontStyleUnderline.IsChecked == true)
                    fontStyle |= System.Drawing.FontStyle.Underline;

                // The name comes from SelectedFont when allowed, otherwise from the component
                // font, otherwise "Arial".
                string fontName = null;
                if (this.buttonItemAllowFontName.IsChecked && this.SelectedFont != null) 
                    fontName = this.SelectedFont.Name;

                if (fontName == null)
                {
                    if (font != null) fontName = font.Name;
                    else fontName = "Arial";
                }

                // Same fallback chain for the size: with the size not allowed and a 10 pt
                // component font, the preview uses 10.
                float? fontSize = null;
                if (this.buttonItemAllowFontSize.IsChecked && this.SelectedFont != null) 
                    fontSize = this.SelectedFont.Size;

                if (fontSize == null)
                {
                    if (font != null) fontSize = font.Size;
                    else fontSize = 8;
                }
                // When the name is allowed, the FontFamily object itself is passed rather than its
                // name, so a custom family built from StiFontCollection in cbFontSelectionChanged
                // is kept.
                if (this.buttonItemAllowFontName.IsChecked)
                    ApplyFontToSample(new Font(this.SelectedFont.FontFamily, fontSize.Value, fontStyle));
                else
                    ApplyFontToSample(new Font(fontName, fontSize.Value, fontStyle));

                // Each color is the user's choice only when its allow item is checked; otherwise
                // it is the component's color or the black/white fallback.
                var textWpfColor = (this.buttonItemAllowTextColor.IsChecked ? this.SelectedTextColor : textColor.Value).ColorToWpfColor();
                this.lbAaBbCc.Foreground = new SolidColorBrush(textWpfColor);

                var wpfBackColor = (this.buttonItemAllowBackColor.IsChecked ? this.SelectedBackColor : backColor.Value).ColorToWpfColor();
                this.borderAaBbCc.Background = new SolidColorBrush(wpfBackColor);
            }
        }

        /// <summary>
        /// An editor is enabled only when its allow item is checked and no style is selected. For
        /// example, with a style chosen everything is disabled, including the permissions menu,
        /// whatever the allow items say.
        /// </summary>
        private void CheckAllows()
        {
            bool useStyle = this.SelectedStyle != null;
            this.cbFont.IsEnabled = this.buttonItemAllowFontName.IsChecked && !useStyle;
            this.cbFontSize.IsEnabled = this.buttonItemAllowFontSize.IsChecked && !useStyle;
            this.tbTextColor.IsEnabled = this.buttonItemAllowTextColor.IsChecked && !useStyle;
            this.tbBackColor.IsEnabled = this.buttonItemAllowBackColor.IsChecked && !useStyle;

            this.tbFontStyleBold.IsEnabled = this.buttonItemAllowFontBold.IsChecked && !useStyle;
            this.tbFontStyleItalic.IsEnabled = this.buttonItemAllowFontItalic.IsChecked && !useStyle;
            this.tbFontStyleUnderline.IsEnabled = this.buttonItemAllowFontUnderline.IsChecked && !useStyle;
            this.buttonBorders.IsEnabled = this.buttonItemAllowBorders.IsChecked && !useStyle;

            this.buttonPermissions.IsEnabled = !useStyle;
        }

        /// <summary>
        /// Copies a GDI+ font onto the preview label, converting its size, family, weight, slant
        /// and decorations.
        /// </summary>
        public void ApplyFontToSample(Font value)
        {
            this.lbAaBbCc.FontFamily = StiTextHelper.GetFontFamily(value.FontFamily.Name);
            // Points are converted to WPF device-independent units (1/96 inch) by multiplying by
            // 96/72; a 9 pt font becomes 12 units.
            this.lbAaBbCc.FontSize = value.Size * 4 / 3;
            this.lbAaBbCc.FontStyle = value.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;
            this.lbAaBbCc.FontWeight = value.Bold ? FontWeights.Bold : FontWeights.Normal;

            // A new collection is made each time so an underline or strikeout from an earlier call
            // does not remain.
            this.lbAaBbCc.TextDecorations = new TextDecorationCollection();
            if (value.Underline)
                this.lbAaBbCc.TextDecorations.Add(TextDecorations.Underline);

            if (value.Strikeout)
                this.lbAaBbCc.TextDecorations.Add(TextDecorations.Strikethrough);
        }

        /// <summary>
        /// With a single level both the And/Or radios and its remove button are collapsed, so the
        /// last level cannot be removed. Every item in panelConditions must be a
        /// StiConditionItemZoneControl, since the foreach cast throws on any other type.
        /// </summary>
        public void UpdateStates()
        {
            this.radioButtonAnd.Visibility = this.radioButtonOr.Visibility = this.panelConditions.Items.Count > 1 ? Visibility.Visible : Visibility.Collapsed;

            foreach (StiConditionItemZoneControl levelItem in this.panelConditions.Items)
            {
                levelItem.buttonRemoveLevel.Visibility = this.panelConditions.Items.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Appends items in a fixed order: a "[None]" entry, an "Edit styles" text, the report's
        /// StiStyle entries, then the designer-wide styles from StiOptions. It does not clear the
        /// list first, so a rebuild must clear listBoxStyles before calling it, as
        /// tbEditStyles_MouseLeftButtonDown does.
        /// </summary>
        public void BuildStyle(StiReport report)
        {
            var titleItem = new StiListBoxItem
            {
                Content = new TextBlock { Text = "[" + StiLocalization.Get("PropertyEnum", "ChartAxesTicksNone") + "]", HorizontalAlignment = System.Windows.HorizontalAlignment.Center },
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center
            };
            // The "[None]" item shares control_MouseUp; because it is not a StiStyleControl, that
            // handler clears the selected style.
            titleItem.MouseUp += new MouseButtonEventHandler(control_MouseUp);
            this.listBoxStyles.Items.Add(titleItem);

            var item = new TextBlock { Text = StiLocalization.Get("Report", "EditStyles"), HorizontalAlignment = System.Windows.HorizontalAlignment.Center };
            item.MouseLeftButtonDown += tbEditStyles_MouseLeftButtonDown;
            this.listBoxStyles.Items.Add(item);

            foreach (StiBaseStyle style in report.Styles)
            {
                // Only StiStyle instances from the report are listed; other style kinds are
                // skipped.
                if (style is StiStyle)
                {
                    var control = StiStyleControl.GetControl(style, true);
                    control.MouseUp += new MouseButtonEventHandler(control_MouseUp);
                    this.listBoxStyles.Items.Add(control);
                }
            }

            foreach (StiBaseStyle style in StiOptions.Designer.Styles)
            {
                var control = StiStyleControl.GetControl(style, true);
                control.MouseUp += new MouseButtonEventHandler(control_MouseUp);
                this.listBoxStyles.Items.Add(control);
            }
        }

        /// <summary>
        /// Closes the style dropdown, opens the style designer with the conditions window as owner,
        /// and rebuilds the style list only when the report's style count differs from its value
        /// before the call.
        /// </summary>
        void tbEditStyles_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            int countStyles = this.report.Styles.Count;

            this.buttonSelectStyle.IsChecked = false;

            // Accepts either a designer that is itself a StiWpfDesignerControl or one whose
            // DesignerControl is; the explicit cast throws when neither is.
            var designer = this.report.Designer is StiWpfDesignerControl
                ? (StiWpfDesignerControl)(this.report.Designer) 
                : (StiWpfDesignerControl)this.report.Designer.DesignerControl;

            StiActions.Style.InvokeStyleDesigner(designer, this.conditionsWindow);

            if (this.report.Styles.Count != countStyles)
            {
                this.listBoxStyles.Items.Clear();
                BuildStyle(this.report);
            }
        }

        /// <summary>
        /// Derives the All and None buttons from the four side buttons. With only Left and Top
        /// checked, both All and None end up unchecked.
        /// </summary>
        private void Check()
        {
            this.buttonBordersAll.IsChecked = this.buttonBordersLeft.IsChecked && this.buttonBordersRight.IsChecked &&
                this.buttonBordersTop.IsChecked && this.buttonBordersBottom.IsChecked;

            this.buttonBordersNone.IsChecked = !this.buttonBordersLeft.IsChecked && !this.buttonBordersRight.IsChecked &&
                !this.buttonBordersTop.IsChecked && !this.buttonBordersBottom.IsChecked;
        }

        /// <summary>
        /// Reads the three toggles directly and ignores the allow items, so the font it helps build
        /// always carries the pressed styles.
        /// </summary>
        private FontStyle GetFontStyle()
        {
            var fontStyle = System.Drawing.FontStyle.Regular;
            if (this.tbFontStyleBold.IsChecked == true)
                fontStyle |= System.Drawing.FontStyle.Bold;

            if (this.tbFontStyleItalic.IsChecked == true)
                fontStyle |= System.Drawing.FontStyle.Italic;

            if (this.tbFontStyleUnderline.IsChecked == true)
                fontStyle |= System.Drawing.FontStyle.Underline;

            return fontStyle;
        }

        /// <summary>
        /// Returns the typed size, or the current SelectedFont size when the text is empty, not a
        /// number in the current culture, or not positive; for example "0" or "abc" keeps the
        /// current size. SelectedFont must not be null on those fallback paths.
        /// </summary>
        private float GetFontSize()
        {
            if (string.IsNullOrEmpty(this.cbFontSize.Text))
            {
                return this.selectedFont.Size;
            }
            else
            {
                float size;
                if (!float.TryParse(this.cbFontSize.Text, out size) || size <= 0) size = this.selectedFont.Size;
                return size;
            }
        }

        /// <summary>
        /// Loads the icons for the border buttons, the font style toggles, the color pickers and
        /// the permissions menu.
        /// </summary>
        private void InitImage()
        {
            this.buttonBordersAll.Icon = StiDesignerWpfImages.Editor.BorderAll().ToImage();
            this.buttonBordersNone.Icon = StiDesignerWpfImages.Editor.BorderNone().ToImage();
            this.buttonBordersTop.Icon = StiDesignerWpfImages.Editor.BorderTop().ToImage();
            this.buttonBordersLeft.Icon = StiDesignerWpfImages.Editor.BorderLeft().ToImage();
            this.buttonBordersBottom.Icon = StiDesignerWpfImages.Editor.BorderBottom().ToImage();
            this.buttonBordersRight.Icon = StiDesignerWpfImages.Editor.BorderRight().ToImage();

            this.tbFontStyleBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToImage();
            this.tbFontStyleItalic.Content = StiControlsWpfImages.Editor.FontStyleItalic().ToImage();
            this.tbFontStyleUnderline.Content = StiControlsWpfImages.Editor.FontStyleUnderline().ToImage();
            this.tbFontStyleBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToImage();

            this.tbTextColor.Icon = StiControlsWpfImages.Editor.Font().ToImage();
            this.tbBackColor.Icon = StiDesignerWpfImages.Editor.Fill().ToImage();

            this.buttonPermissions.Header = StiDesignerWpfImages.Actions.SelectPermissions().ToImage();
        }

        public void SetTextColumn(string text)
        {
        }
        #endregion

        #region IStiConditionZoneControl
        /// <summary>
        /// Required by IStiConditionZoneControl; nothing in this control reads or sets it.
        /// </summary>
        public bool IsChecked { get; set; }
        #endregion

        #region Event handlers

        /// <summary>
        /// itemView identifies this condition to the window; the constructor tags it with this
        /// control.
        /// </summary>
        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            this.conditionsWindow.RemoveCondition(this.itemView);
        }

        /// <summary>
        /// UpdateSample reads the toggles, not SelectedFont's style, so the preview is right even
        /// before SelectedFont is rebuilt. The Font(Font, FontStyle) constructor keeps the family
        /// and size.
        /// </summary>
        private void tbFontStyleBold_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();

            this.SelectedFont = new Font(this.SelectedFont, this.GetFontStyle());
        }

        private void tbFontStyleItalic_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();

            this.SelectedFont = new Font(this.SelectedFont, this.GetFontStyle());
        }

        private void tbFontStyleUnderline_Click(object sender, RoutedEventArgs e)
        {
            UpdateSample();

            this.SelectedFont = new Font(this.SelectedFont, this.GetFontStyle());
        }

        /// <summary>
        /// Converts the WPF color to a System.Drawing color before storing it, because the preview
        /// and the component model use System.Drawing colors.
        /// </summary>
        private void tbBackColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.SelectedBackColor = this.tbBackColor.SelectedColor.WpfColorToColor();
            UpdateSample();
        }

        private void tbTextColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            this.SelectedTextColor = this.tbTextColor.SelectedColor.WpfColorToColor();
            UpdateSample();
        }

        /// <summary>
        /// Shared by every style entry and by the "[None]" item. The Tag of a StiStyleControl is
        /// read as a StiStyle, and a Tag of any other type gives null, the same as choosing None.
        /// The dropdown is then closed, the editors are re-enabled or disabled, and the preview is
        /// redrawn.
        /// </summary>
        private void control_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var control = sender as StiStyleControl;
            if (control != null)
            {
                var style = control.Tag as StiStyle;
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
        private void textBoxAssignExpression_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (!this.lockCanAssignExpression)
                this.checkBoxCanAssignExpression.IsChecked = true;
        }

        /// <summary>
        /// Opens the report's code editor on a copy of the expression; the text box changes only
        /// when the editor returns true.
        /// </summary>
        private void textBoxAssignExpressionRun_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string expr = this.textBoxAssignExpression.Text;
            if (StiWpfTextEditor.EditText(this.report, ref expr, StiCodeEditorMode.EditorCode))
                this.textBoxAssignExpression.Text = expr;
        }

        /// <summary>
        /// Checks all four sides and All and clears None; no Check call is needed because the state
        /// is already consistent.
        /// </summary>
        private void buttonBordersAll_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersAll.IsChecked = true;
            this.buttonBordersNone.IsChecked = false;

            this.buttonBordersLeft.IsChecked = true;
            this.buttonBordersRight.IsChecked = true;
            this.buttonBordersTop.IsChecked = true;
            this.buttonBordersBottom.IsChecked = true;
        }

        /// <summary>
        /// Clears all four sides and All and checks None, the mirror of buttonBordersAll_Click.
        /// </summary>
        private void buttonBordersNone_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersAll.IsChecked = false;
            this.buttonBordersNone.IsChecked = true;

            this.buttonBordersLeft.IsChecked = false;
            this.buttonBordersRight.IsChecked = false;
            this.buttonBordersTop.IsChecked = false;
            this.buttonBordersBottom.IsChecked = false;
        }

        /// <summary>
        /// Toggles one side and then lets Check recompute All and None. For example, with Left,
        /// Right and Bottom on, clicking Top checks All.
        /// </summary>
        private void buttonBordersTop_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersTop.IsChecked = !this.buttonBordersTop.IsChecked;
            this.Check();
        }

        private void buttonBordersLeft_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersLeft.IsChecked = !this.buttonBordersLeft.IsChecked;
            this.Check();
        }

        private void buttonBordersBottom_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersBottom.IsChecked = !this.buttonBordersBottom.IsChecked;
            this.Check();
        }

        private void buttonBordersRight_Click(object sender, RoutedEventArgs e)
        {
            this.buttonBordersRight.IsChecked = !this.buttonBordersRight.IsChecked;
            this.Check();
        }

        /// <summary>
        /// Shared by every allow menu item. It flips the sender's check state itself, then
        /// refreshes the enabled editors and the preview.
        /// </summary>
        private void buttonItemAllow_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as StiMenuItem;
            item.IsChecked = !item.IsChecked;

            CheckAllows();
            UpdateSample();
        }

        private void checkBoxCanAssignExpression_Checked(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so only a true state enables the text box; an indeterminate
            // state disables it.
            this.textBoxAssignExpression.IsEnabled = this.checkBoxCanAssignExpression.IsChecked == true;
        }

        private void cbFontSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The event is marked handled so it does not bubble to parent selectors.
            e.Handled = true;
            if (cbFont.SelectedFont == null) return;
            try
            {
                // Custom fonts are resolved to a FontFamily through StiFontCollection at regular
                // style; system fonts are created by name. Both keep the size from GetFontSize and
                // the pressed styles.
                if (StiFontCollection.IsCustomFont(cbFont.SelectedFont))
                {
                    FontFamily fontFamily = StiFontCollection.GetFontFamily(cbFont.SelectedFont, System.Drawing.FontStyle.Regular, false);
                    this.SelectedFont = new Font(fontFamily, GetFontSize(), this.GetFontStyle());
                }
                else
                {
                    this.SelectedFont = new Font(cbFont.SelectedFont, GetFontSize(), this.GetFontStyle());
                }
                // The chosen font is recorded among the report's recent fonts. Any failure is
                // shown through StiWpfExceptionProvider instead of escaping the handler.
                StiFontResourceHelper.SaveRecentFonts(this.report, cbFont.SelectedFont);
                UpdateSample();
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        private void cbFontSizeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;
            try
            {
                // A selection change that only removes an item is ignored.
                if (e.AddedItems.Count <= 0) return;
                // The cast to int holds because the constructor sets ItemsSource to an int array;
                // typed sizes arrive through cbFontSizeKeyDown instead.
                var txt = (int)e.AddedItems[0];
                // The new font keeps the current style flags.
                this.SelectedFont = new Font(this.SelectedFont.FontFamily, txt, this.GetFontStyle());
                UpdateSample();
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Only Enter commits a typed size, through GetFontSize; other keys pass through unhandled.
        /// </summary>
        private void cbFontSizeKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;
            
            e.Handled = true;
            this.SelectedFont = new Font(this.SelectedFont.FontFamily, this.GetFontSize(), this.GetFontStyle());
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Set-up order matters: the XAML tree must exist before anything is touched, and in the
        /// designer surface the method stops right after InitializeComponent.
        /// </summary>
        public StiConditionZoneControl(
            StiReport report, 
            bool allowAssignExpression, 
            StiComponent component, 
            Design.StiConditionsEditorWindow conditionsWindow)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Content is cleared and itemView is tagged with this control, so code holding
            // itemView can reach this control, as ListBoxItem_Delete passes itemView to the
            // window.
            this.Content = null;
            this.itemView.Tag = this;
            // Fixed list of point sizes offered in the size dropdown; other sizes can still be
            // typed.
            this.cbFontSize.ItemsSource = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 36, 48, 72 };

            this.report = report;
            this.component = component;
            this.conditionsWindow = conditionsWindow;

            // The add-level button carries this control in its Tag so its handler can find the
            // zone it belongs to.
            this.toolButtonAddLevel.Tag = this;

            Localize();

            this.checkBoxCanAssignExpression.Visibility = allowAssignExpression ? Visibility.Visible : Visibility.Collapsed;
            this.textBoxAssignExpression.Visibility = allowAssignExpression ? Visibility.Visible : Visibility.Collapsed;
            this.textBoxAssignExpressionRun.Visibility = allowAssignExpression ? Visibility.Visible : Visibility.Collapsed;

            // The font combo lists the report's recent fonts and the fonts stored in the report's
            // resources.
            this.cbFont.RefreshFonts(
                StiFontResourceHelper.LoadRecentFonts(this.report),
                StiFontResourceHelper.LoadFontsFromReportResources(this.report));

            // The style list is built after Localize, because its "[None]" and "Edit styles"
            // entries use localized text.
            InitImage();
            UpdateStates();
            BuildStyle(report); 
        }
        #endregion
    }
}
