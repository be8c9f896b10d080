/*
 * Builds a panel for one formatting condition. It has a toolbar for font, style toggles, colors,
 * borders and a style box, a permissions drop-down whose check items turn those tools on and off,
 * and a preview label that shows the combined result. The constructor lays out the controls,
 * reloads the icons, stores the owner form, report and component, localizes all text and sets up
 * the style box. Each handler updates the Selected* values or border items and then calls
 * UpdateSample. UpdateSample merges those choices with the component's own font and colors, and a
 * selected style overrides manual formatting. Adding or removing child condition items in
 * panelConditions triggers UpdateStates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Kept out of the designer toolbox. The constructor needs an owner form, a report and a
    /// component, so the control is built in code rather than dropped onto a form.
    /// </summary>
    [ToolboxItem(false)]
    public class StiConditionZoneControl : Stimulsoft.Report.Design.Controls.StiZoneControl
    {
        #region Fields
        /// <summary>
        /// Used to reach the designer: the style box's Designer, ownership of the font dialog and
        /// the expression editor all read it.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Supplies the default font, text color, back color and border side for the preview.
        /// UpdateSample finds them through type tests, so a component that lacks one of the
        /// interfaces simply falls back to the defaults.
        /// </summary>
        private Components.StiComponent component;
        /// <summary>
        /// Copy of the constructor flag. The constructor applies the same flag directly to the
        /// visibility of the assign-expression check box and editor.
        /// </summary>
        private bool allowAssingExpression;
        /// <summary>
        /// While true, UpdateSample returns at once and the preview stays as it was. It is
        /// internal, so other code in the assembly can set several controls without a rebuild after
        /// each one. The preview only catches up when UpdateSample runs again with the flag false.
        /// </summary>
        internal bool blockUpdateSample = false;
        #endregion

        #region Properties
        /// <summary>
        /// Assigned once in the constructor. The private setter keeps the owner fixed for the
        /// control's lifetime.
        /// </summary>
        public StiConditionsEditorForm OwnerForm { get; private set; }

        /// <summary>
        /// Has no backing field of its own; the style box holds the value. A non-null style makes
        /// CheckAllows disable the manual formatting tools and makes UpdateSample take the style
        /// path.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBaseStyle SelectedStyle
        {
            set
            {
                this.styleBoxSelect.SelectedStyle = value;
            }
            get
            {
                return this.styleBoxSelect.SelectedStyle;
            }
        }

        /// <summary>
        /// Stays null until a caller sets it or the font dialog returns OK. The style toggle
        /// handlers only rebuild it when it is not null.
        /// </summary>
        private System.Drawing.Font selectedFont;

        /// <summary>
        /// The setter only stores the font and does not refresh the preview, so callers that change
        /// it must call UpdateSample themselves.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font SelectedFont
        {
            set
            {
                this.selectedFont = value;
            }
            get
            {
                return this.selectedFont;
            }
        }

        /// <summary>
        /// Starts as the default Color value. It is filled from the text color button and used by
        /// the preview only while the text color permission is checked.
        /// </summary>
        private System.Drawing.Color selectedTextColor;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color SelectedTextColor
        {
            set
            {
                this.selectedTextColor = value;
            }
            get
            {
                return this.selectedTextColor;
            }
        }

        /// <summary>
        /// Starts as the default Color value. It is filled from the back color button and used by
        /// the preview only while the back color permission is checked.
        /// </summary>
        private System.Drawing.Color selectedBackColor;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Color SelectedBackColor
        {
            set
            {
                this.selectedBackColor = value;
            }
            get
            {
                return this.selectedBackColor;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the icons set in InitializeComponent with newly requested small images for the
        /// style, color, permission, expression and border items. The constructor calls it only
        /// outside design mode.
        /// </summary>
        private void DoScaling()
        {
            this.tbFontStyleBold.Image = StiReportDesignImages.Editor.FontStyleBold(StiImageSize.Small, true);
            this.tbFontStyleItalic.Image = StiReportDesignImages.Editor.FontStyleItalic(StiImageSize.Small, true);
            this.tbFontStyleUnderline.Image = StiReportDesignImages.Editor.FontStyleUnderline(StiImageSize.Small, true);
            this.tbFontStyleStrikeout.Image = StiReportDesignImages.Editor.FontStyleStrikethrough(StiImageSize.Small, true);

            this.tbTextColor.Image = StiReportDesignImages.Editor.FontColor(StiImageSize.Small, true);
            this.tbBackColor.Image = StiReportDesignImages.Editor.Fill(StiImageSize.Small, true);

            this.buttonPermissions.Image = StiReportDesignImages.Actions.SelectPermissions(StiImageSize.Small, true);

            this.textBoxAssignExpression.Image = StiReportDesignImages.Actions.EditSmall(StiImageSize.Small, true);

            this.buttonBordersAll.Image = StiReportDesignImages.Editor.BorderAll(StiImageSize.Small, true);
            this.buttonBordersNone.Image = StiReportDesignImages.Editor.BorderNone(StiImageSize.Small, true);
            this.buttonBordersTop.Image = StiReportDesignImages.Editor.BorderTop(StiImageSize.Small, true);
            this.buttonBordersLeft.Image = StiReportDesignImages.Editor.BorderLeft(StiImageSize.Small, true);
            this.buttonBordersBottom.Image = StiReportDesignImages.Editor.BorderBottom(StiImageSize.Small, true);
            this.buttonBordersRight.Image = StiReportDesignImages.Editor.BorderRight(StiImageSize.Small, true);
        }

        /// <summary>
        /// Turns the four toggle buttons into flags, regardless of the permission items. For
        /// example, Bold and Underline pushed gives FontStyle.Bold | FontStyle.Underline, and
        /// nothing pushed gives Regular.
        /// </summary>
        private System.Drawing.FontStyle GetFontStyle()
        {
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            if (tbFontStyleBold.Pushed) fontStyle |= System.Drawing.FontStyle.Bold;
            if (tbFontStyleItalic.Pushed) fontStyle |= System.Drawing.FontStyle.Italic;
            if (tbFontStyleUnderline.Pushed) fontStyle |= System.Drawing.FontStyle.Underline;
            if (tbFontStyleStrikeout.Pushed) fontStyle |= System.Drawing.FontStyle.Strikeout;
            return fontStyle;
        }

        /// <summary>
        /// Each formatting tool is enabled only when its permission item is checked and no style is
        /// selected. cbEnabled ignores the style and follows only its own permission.
        /// buttonPermissions is disabled whenever a style is selected. Example: with a style
        /// picked, every formatting tool is off except cbEnabled, which is on if its permission is
        /// checked.
        /// </summary>
        private void CheckAllows()
        {
            var style = this.styleBoxSelect.SelectedStyle != null;

            // The font button edits both name and size, so either permission is enough to enable
            // it.
            this.tbFont.Enabled = (this.buttonItemAllowFontName.Checked || this.buttonItemAllowFontSize.Checked) && !style;
            this.tbTextColor.Enabled = (this.buttonItemAllowTextColor.Checked) && !style;
            this.tbBackColor.Enabled = (this.buttonItemAllowBackColor.Checked) && !style;
            this.tbFontStyleBold.Enabled = (this.buttonItemAllowFontBold.Checked) && !style;
            this.tbFontStyleItalic.Enabled = (this.buttonItemAllowFontItalic.Checked) && !style;
            this.tbFontStyleUnderline.Enabled = (this.buttonItemAllowFontUnderline.Checked) && !style;
            this.tbFontStyleStrikeout.Enabled = (this.buttonItemAllowFontStrikeout.Checked) && !style;
            this.cbEnabled.Enabled = (this.buttonItemAllowEnabled.Checked);
            this.buttonBorders.Enabled = (this.buttonItemAllowBorders.Checked) && !style;
            this.buttonPermissions.Enabled = !style;
        }

        /// <summary>
        /// Brings All and None back in line after a single side is toggled. Example: Left and Top
        /// checked gives neither All nor None; all four sides checked gives All; none checked gives
        /// None.
        /// </summary>
        private void Check()
        {
            buttonBordersAll.Checked =
                buttonBordersLeft.Checked &&
                buttonBordersRight.Checked &&
                buttonBordersTop.Checked &&
                buttonBordersBottom.Checked;

            buttonBordersNone.Checked =
                !buttonBordersLeft.Checked &&
                !buttonBordersRight.Checked &&
                !buttonBordersTop.Checked &&
                !buttonBordersBottom.Checked;
        }

        /// <summary>
        /// Rebuilds the lbAaBbCc preview. It first reads defaults from the component, then takes
        /// either the style branch or the manual branch. Every button handler and permission change
        /// ends up here.
        /// </summary>
        internal void UpdateSample()
        {
            if (this.blockUpdateSample) return;

            System.Drawing.Font sampleFont = null;

            // Nullable lets "the component does not supply this" be told apart from any real color
            // or side, until the fallbacks below fill the gap.
            Nullable<System.Drawing.Color> sampleTextColor = null;
            Nullable<System.Drawing.Color> sampleBrushColor = null;
            Nullable<StiBorderSides> sampleBorderSide = null;

            var fontComp = this.component as IStiFont;
            if (fontComp != null)
                sampleFont = fontComp.Font;

            // brushComp is tested for IStiTextBrush and supplies the text color. textBrushComp
            // below is tested for IStiBrush and supplies the back color.
            var brushComp = this.component as IStiTextBrush;
            if (brushComp != null)
                sampleTextColor = StiBrush.ToColor(brushComp.TextBrush);

            var textBrushComp = this.component as IStiBrush;
            if (textBrushComp != null)
                sampleBrushColor = StiBrush.ToColor(textBrushComp.Brush);

            var borderComp = this.component as IStiBorder;
            if (borderComp != null)
                sampleBorderSide = borderComp.Border.Side;

            // Fallbacks for components without the matching interface: black text, white
            // background and all border sides.
            if (sampleTextColor == null) sampleTextColor = Color.Black;
            if (sampleBrushColor == null) sampleBrushColor = Color.White;
            if (sampleBorderSide == null) sampleBorderSide = StiBorderSides.All;

            // Style branch. Each part of the style (font, text brush, brush) is used only when
            // that style allows it; otherwise the component's value is used.
            if (styleBoxSelect.SelectedStyle != null)
            {
                var style = styleBoxSelect.SelectedStyle as StiStyle;

                if (style.AllowUseFont) this.lbAaBbCc.Font = style.Font;
                else this.lbAaBbCc.Font = sampleFont;
                // Covers the case where neither the style nor the component gives a font: the
                // preview then uses Arial at size 8.
                if (this.lbAaBbCc.Font == null) this.lbAaBbCc.Font = new System.Drawing.Font("Arial", 8);

                if (style.AllowUseTextBrush) this.lbAaBbCc.ForeColor = StiBrush.ToColor(style.TextBrush);
                else this.lbAaBbCc.ForeColor = (System.Drawing.Color)sampleTextColor;

                if (style.AllowUseBrush) this.lbAaBbCc.BackColor = StiBrush.ToColor(style.Brush);
                else this.lbAaBbCc.BackColor = (System.Drawing.Color)sampleBrushColor;
            }
            else
            {
                // Manual branch. A style flag is added only when both its permission item is
                // checked and its toggle is pushed. Example: Bold pushed but Font Bold not
                // permitted leaves the text regular.
                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                if (this.buttonItemAllowFontBold.Checked && this.tbFontStyleBold.Pushed) fontStyle |= System.Drawing.FontStyle.Bold;
                if (this.buttonItemAllowFontItalic.Checked && this.tbFontStyleItalic.Pushed) fontStyle |= System.Drawing.FontStyle.Italic;
                if (this.buttonItemAllowFontUnderline.Checked && this.tbFontStyleUnderline.Pushed) fontStyle |= System.Drawing.FontStyle.Underline;
                if (this.buttonItemAllowFontStrikeout.Checked && this.tbFontStyleStrikeout.Pushed) fontStyle |= System.Drawing.FontStyle.Strikeout;

                // The font name is resolved in this order: SelectedFont when the name is
                // permitted, then the component's font, then "Arial". Example: name not permitted
                // and the component uses Tahoma, so Tahoma is used.
                string fontName = null;
                if (this.buttonItemAllowFontName.Checked && (SelectedFont != null))
                    fontName = SelectedFont.Name;
                if (fontName == null)
                {
                    if (sampleFont != null)
                        fontName = sampleFont.Name;
                    else fontName = "Arial";
                }

                // The size follows the same order. Example: size permitted and SelectedFont is
                // 12pt gives 12; otherwise the component's size, or 8 when the component has no
                // font.
                float? fontSize = null;
                if (this.buttonItemAllowFontSize.Checked && (SelectedFont != null))
                    fontSize = SelectedFont.Size;
                if (fontSize == null)
                {
                    if (sampleFont != null)
                        fontSize = sampleFont.Size;
                    else fontSize = 8;
                }

                // When the font name is allowed and SelectedFont is set, its family object is used
                // directly. Otherwise the resolved name string is used.
                if (this.buttonItemAllowFontName.Checked && (SelectedFont != null))
                    this.lbAaBbCc.Font = new System.Drawing.Font(SelectedFont.FontFamily, (float)fontSize, fontStyle);
                else this.lbAaBbCc.Font = new System.Drawing.Font(fontName, (float)fontSize, fontStyle);

                // Each color comes from its color button when permitted, otherwise from the
                // component's resolved color or its black or white fallback.
                this.lbAaBbCc.ForeColor = this.buttonItemAllowTextColor.Checked ? this.SelectedTextColor : (System.Drawing.Color)sampleTextColor;
                this.lbAaBbCc.BackColor = this.buttonItemAllowBackColor.Checked ? this.SelectedBackColor : (System.Drawing.Color)sampleBrushColor;
            }
        }

        /// <summary>
        /// The break-if-true check box keeps its own tooltip through its SetToolTip method,
        /// separate from toolTip1.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            this.checkBoxBreakIfTrue.SetToolTip(StiLocalization.Get("FormConditions", "BreakIfTrueToolTip"));
        }

        /// <summary>
        /// Fills every visible caption, menu item and tooltip from the localization tables. It also
        /// resizes the And, Or and Add Level controls so longer translations fit.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormConditions", "title");
            this.cbEnabled.Text = StiLocalization.Get("FormConditions", "ComponentIsEnabled");
            this.tbFont.Text = Loc.GetCleaned("FormConditions", "ChangeFont");
            this.styleBoxSelect.Text = StiLocalization.Get("FormConditions", "SelectStyle");
            this.checkBoxCanAssignExpression.Text = StiLocalization.Get("FormConditions", "AssignExpression");
            this.checkBoxBreakIfTrue.Text = StiLocalization.Get("FormConditions", "BreakIfTrue");

            this.radioButtonAnd.Text = StiLocalization.Get("Report", "FilterAnd");
            this.radioButtonOr.Text = StiLocalization.Get("Report", "FilterOr");
            this.buttonAddLevel.Text = StiLocalization.Get("FormConditions", "AddLevel");

            // The width is the measured text width plus I18 padding, so the radio button grows or
            // shrinks with the localized caption.
            this.radioButtonAnd.Width = System.Windows.Forms.TextRenderer.MeasureText(this.radioButtonAnd.Text, this.radioButtonAnd.Font).Width + StiScaleUI.I18;
            this.radioButtonOr.Width = System.Windows.Forms.TextRenderer.MeasureText(this.radioButtonOr.Text, this.radioButtonOr.Font).Width + StiScaleUI.I18;
            // The handler is attached before the Add Level width is set below, so that assignment
            // places And and then Or to its right with I16 gaps. If the measured width equals the
            // current width, SizeChanged does not fire and the radio buttons keep their designer
            // positions.
            this.buttonAddLevel.SizeChanged += (a, b) =>
            {
                this.radioButtonAnd.Left = this.buttonAddLevel.Right + StiScaleUI.I16;
                this.radioButtonOr.Left = radioButtonAnd.Right + StiScaleUI.I16;
            };
            this.buttonAddLevel.Width = System.Windows.Forms.TextRenderer.MeasureText(this.buttonAddLevel.Text, this.buttonAddLevel.Font).Width + StiScaleUI.I18;

            // Tooltips go on the icon-only toolbar buttons and the style box through the shared
            // toolTip1.
            this.toolTip1.SetToolTip(this.tbFontStyleBold, StiLocalization.Get("Toolbars", "FontStyleBold"));
            this.toolTip1.SetToolTip(this.tbFontStyleItalic, StiLocalization.Get("Toolbars", "FontStyleItalic"));
            this.toolTip1.SetToolTip(this.tbFontStyleUnderline, StiLocalization.Get("Toolbars", "FontStyleUnderline"));
            this.toolTip1.SetToolTip(this.tbFontStyleStrikeout, StiLocalization.Get("HelpDesigner", "FontStyleStrikeout"));
            this.toolTip1.SetToolTip(this.tbTextColor, StiLocalization.Get("PropertyMain", "TextColor"));
            this.toolTip1.SetToolTip(this.tbBackColor, StiLocalization.Get("PropertyMain", "BackColor"));
            this.toolTip1.SetToolTip(this.styleBoxSelect, StiLocalization.Get("FormConditions", "SelectStyle"));

            this.buttonBorders.Text = StiLocalization.Get("PropertyMain", "Border");

            this.buttonBordersAll.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll");
            this.buttonBordersNone.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone");
            this.buttonBordersLeft.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft");
            this.buttonBordersRight.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesRight");
            this.buttonBordersTop.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesTop");
            this.buttonBordersBottom.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom");

            this.buttonItemAllowFontName.Text = StiLocalization.Get("PropertyMain", "FontName");
            this.buttonItemAllowFontSize.Text = StiLocalization.Get("PropertyMain", "FontSize");
            this.buttonItemAllowFontBold.Text = StiLocalization.Get("PropertyMain", "FontBold");
            this.buttonItemAllowFontItalic.Text = StiLocalization.Get("PropertyMain", "FontItalic");
            this.buttonItemAllowFontUnderline.Text = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.buttonItemAllowFontStrikeout.Text = StiLocalization.Get("PropertyMain", "FontStrikeout");
            this.buttonItemAllowTextColor.Text = StiLocalization.Get("PropertyMain", "TextColor");
            this.buttonItemAllowBackColor.Text = StiLocalization.Get("PropertyMain", "BackColor");
            this.buttonItemAllowBorders.Text = StiLocalization.Get("PropertyMain", "Border");
            this.buttonItemAllowEnabled.Text = StiLocalization.Get("PropertyMain", "Enabled");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The preview refreshes first from the toggle's Pushed state. SelectedFont, if present, is
        /// then rebuilt with all four toggles through GetFontStyle, so a later font-dialog seed
        /// carries the same style.
        /// </summary>
        private void tbFontStyleBold_Click(object sender, System.EventArgs e)
        {
            this.UpdateSample();
            if (SelectedFont != null)
                SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same sequence as the bold handler: refresh the preview, then rebuild SelectedFont from
        /// all four toggles.
        /// </summary>
        private void tbFontStyleItalic_Click(object sender, System.EventArgs e)
        {
            this.UpdateSample();
            if (SelectedFont != null)
                SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same sequence as the bold handler, for underline.
        /// </summary>
        private void tbFontStyleUnderline_Click(object sender, System.EventArgs e)
        {
            this.UpdateSample();
            if (SelectedFont != null)
                SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Same sequence as the bold handler, for strikeout.
        /// </summary>
        private void tbFontStyleStrikeout_Click(object sender, System.EventArgs e)
        {
            this.UpdateSample();
            if (SelectedFont != null)
                SelectedFont = new System.Drawing.Font(SelectedFont, GetFontStyle());
        }

        /// <summary>
        /// Wired to SelectedColorChanged. The color is stored before UpdateSample runs so the
        /// preview reads the new value.
        /// </summary>
        private void tbBackColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SelectedBackColor = this.tbBackColor.SelectedColor;
            this.UpdateSample();
        }

        /// <summary>
        /// Wired to SelectedColorChanged. The text color is stored first, then the preview
        /// refreshes.
        /// </summary>
        private void tbTextColor_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SelectedTextColor = this.tbTextColor.SelectedColor;
            this.UpdateSample();
        }

        /// <summary>
        /// Opens the font editor seeded with SelectedFont, which may be null. The null-conditional
        /// chain skips ownership when the report has no designer control. Cancel leaves the font,
        /// toggles and preview untouched.
        /// </summary>
        private void tbFont_Click(object sender, System.EventArgs e)
        {
            using (var form = new StiFontEditorForm(this.SelectedFont, this.report))
            {
                this.report?.Designer?.DesignerControl?.AddOwnedForm(form);

                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SelectedFont = form.SelectedFont;
                    // Each toggle is set from the chosen font's style bits so the toggles and
                    // SelectedFont agree. Example: Bold|Italic pushes Bold and Italic and releases
                    // Underline and Strikeout.
                    this.tbFontStyleBold.Pushed = (SelectedFont.Style & System.Drawing.FontStyle.Bold) > 0;
                    this.tbFontStyleItalic.Pushed = (SelectedFont.Style & System.Drawing.FontStyle.Italic) > 0;
                    this.tbFontStyleUnderline.Pushed = (SelectedFont.Style & System.Drawing.FontStyle.Underline) > 0;
                    this.tbFontStyleStrikeout.Pushed = (SelectedFont.Style & System.Drawing.FontStyle.Strikeout) > 0;
                    this.UpdateSample();
                }
            }
        }

        /// <summary>
        /// Paints the preview frame: the theme background first, then a border around the panel's
        /// full 0,0 to width,height area.
        /// </summary>
        private void panelAaBbCc_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics gr = e.Graphics;
            StiDrawing.FillRectangle(gr, Stimulsoft.Base.Drawing.StiUX.Background, ClientRectangle);
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, this.panelAaBbCc.Width, this.panelAaBbCc.Height);
            StiButtonHelper.DrawButtonBorder(gr, r, Stimulsoft.Base.Drawing.StiUX.InputBorder);
        }

        /// <summary>
        /// CheckAllows runs before UpdateSample so the enabled state of the tools matches the new
        /// style before the preview is drawn.
        /// </summary>
        private void StyleBoxSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.CheckAllows();
            this.UpdateSample();
        }

        /// <summary>
        /// The constructor attaches this to both ControlAdded and ControlRemoved of
        /// panelConditions, so every change in the item count passes through UpdateStates.
        /// </summary>
        private void OnControlsChanged(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            this.UpdateStates();
        }

        /// <summary>
        /// The And/Or choice and each item's close button appear only when there are two or more
        /// condition items. Example: one item hides them all, so the last item cannot be closed;
        /// two items show them.
        /// </summary>
        public void UpdateStates()
        {
            this.radioButtonAnd.Visible = this.radioButtonOr.Visible = this.panelConditions.Controls.Count > 1;
            // foreach casts each child to StiConditionItemZoneControl, so panelConditions must
            // hold only that type or the loop throws.
            foreach (StiConditionItemZoneControl zone in this.panelConditions.Controls)
            {
                zone.ShowClose = this.panelConditions.Controls.Count > 1;
            }
        }

        /// <summary>
        /// Opens the expression editor for the assign-expression box with the Condition tip. The
        /// editor result goes back into that box.
        /// </summary>
        private void TextBoxAssignExpression_ButtonClick(object sender, System.EventArgs e)
        {
            StiTextEditor.EditExpression(this.report, this.textBoxAssignExpression, StiExpressionTip.Condition, null, null, default);
        }

        /// <summary>
        /// Unchecks every border item, including both All and None. This leaves a state with no
        /// side chosen, which differs from None being checked.
        /// </summary>
        private void ButtonBordersNotAssigned_Click(object sender, System.EventArgs e)
        {
            this.buttonBordersAll.Checked = false;
            this.buttonBordersNone.Checked = false;
            this.buttonBordersLeft.Checked = false;
            this.buttonBordersRight.Checked = false;
            this.buttonBordersTop.Checked = false;
            this.buttonBordersBottom.Checked = false;
        }

        /// <summary>
        /// Checks All and all four sides and unchecks None, so the menu reads as a consistent set
        /// without calling Check.
        /// </summary>
        private void ButtonBordersAll_Click(object sender, System.EventArgs e)
        {
            this.buttonBordersAll.Checked = true;
            this.buttonBordersNone.Checked = false;
            this.buttonBordersLeft.Checked = true;
            this.buttonBordersRight.Checked = true;
            this.buttonBordersTop.Checked = true;
            this.buttonBordersBottom.Checked = true;
        }

        /// <summary>
        /// Mirror of the All handler: only None stays checked.
        /// </summary>
        private void ButtonBordersNone_Click(object sender, System.EventArgs e)
        {
            this.buttonBordersAll.Checked = false;
            this.buttonBordersNone.Checked = true;
            this.buttonBordersLeft.Checked = false;
            this.buttonBordersRight.Checked = false;
            this.buttonBordersTop.Checked = false;
            this.buttonBordersBottom.Checked = false;
        }

        /// <summary>
        /// Check recomputes All and None from the four side items' current states.
        /// </summary>
        private void ButtonBordersTop_Click(object sender, EventArgs e)
        {
            this.Check();
        }

        /// <summary>
        /// Same as the other side handlers: recompute All and None.
        /// </summary>
        private void ButtonBordersLeft_Click(object sender, EventArgs e)
        {
            this.Check();
        }

        /// <summary>
        /// Same as the other side handlers: recompute All and None.
        /// </summary>
        private void ButtonBordersBottom_Click(object sender, EventArgs e)
        {
            this.Check();
        }

        /// <summary>
        /// Same as the other side handlers: recompute All and None.
        /// </summary>
        private void ButtonBordersRight_Click(object sender, EventArgs e)
        {
            this.Check();
        }

        /// <summary>
        /// The expression editor is usable only while the check box is checked. The check box
        /// starts checked in InitializeComponent.
        /// </summary>
        private void CheckBoxCanAssignExpression_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxAssignExpression.Enabled = this.checkBoxCanAssignExpression.Checked;
        }

        /// <summary>
        /// Shared by all ten permission items. It re-enables or disables the tools first, then
        /// redraws the preview with the new permissions.
        /// </summary>
        private void ButtonItemAllow_CheckedChanged(object sender, System.EventArgs e)
        {
            this.CheckAllows();
            this.UpdateSample();
        }

        /// <summary>
        /// Editing the styles can change the selected style's font or brushes, so the preview is
        /// redrawn.
        /// </summary>
        private void StyleBoxSelect_EditStylesInvoked(object sender, System.EventArgs e)
        {
            this.UpdateSample();
        }
        #endregion

        #region Controls
        /// <summary>
        /// Owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelAaBbCc;
        /// <summary>
        /// The preview label whose Font, ForeColor and BackColor UpdateSample sets.
        /// </summary>
        private System.Windows.Forms.Label lbAaBbCc;
        private Stimulsoft.Controls.StiToolButton stiToolButton3;
        public Stimulsoft.Controls.StiToolButton tbFontStyleBold;
        public Stimulsoft.Controls.StiToolButton tbFontStyleItalic;
        public Stimulsoft.Report.Win.Controls.StiColorButtonUX tbBackColor;
        public Stimulsoft.Controls.StiToolButton tbFontStyleUnderline;
        public Stimulsoft.Controls.StiToolButton tbFontStyleStrikeout;
        public Stimulsoft.Report.Win.Controls.StiColorButtonUX tbTextColor;
        public Stimulsoft.Controls.StiCheckBox cbEnabled;
        private Stimulsoft.Controls.StiToolButton stiToolButton1;
        public Stimulsoft.Controls.StiToolButton tbFont;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Report.Design.Controls.StiStyleBox styleBoxSelect;
        /// <summary>
        /// Holds the condition item controls. Their count drives UpdateStates through the
        /// ControlAdded and ControlRemoved handlers.
        /// </summary>
        public System.Windows.Forms.Panel panelConditions;
        public Stimulsoft.Controls.StiRadioButton radioButtonOr;
        /// <summary>
        /// And is checked by default; it is shown together with Or only when there are at least two
        /// items.
        /// </summary>
        public Stimulsoft.Controls.StiRadioButton radioButtonAnd;
        public Stimulsoft.Controls.StiEditBox textBoxAssignExpression;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonBorders;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersAll;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersTop;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersLeft;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersBottom;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersRight;
        public Stimulsoft.Report.Design.Controls.StiButtonItemX buttonBordersNone;
        public Stimulsoft.Controls.StiToolBar tbTool;
        private System.Windows.Forms.Panel panel3;
        private Stimulsoft.Controls.StiToolButton stiToolButton4;
        private Stimulsoft.Controls.StiToolButton stiToolButton5;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonPermissions;
        /// <summary>
        /// The permission items are internal so other code in the assembly can read and set them.
        /// Their Checked state drives CheckAllows and UpdateSample.
        /// </summary>
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontName;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontSize;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontBold;
        private Stimulsoft.Controls.StiToolButton stiToolButton2;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontItalic;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontUnderline;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowTextColor;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowBackColor;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowBorders;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowEnabled;
        internal Stimulsoft.Report.Design.Controls.StiButtonItemX buttonItemAllowFontStrikeout;
        public Stimulsoft.Controls.StiCheckBox checkBoxCanAssignExpression;
        public Stimulsoft.Report.Design.Controls.StiCheckBoxInfo checkBoxBreakIfTrue;
        private System.Windows.Forms.Panel panelBreakIfTrue;
        public Stimulsoft.Controls.StiButton buttonAddLevel;
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Disposes the container, and with it toolTip1, before the base class disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panels, toolbar and menus. The ten permission items start Checked, so all
        /// tools begin enabled. The style box flags set here are replaced in the constructor. The
        /// assign-expression controls start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.checkBoxCanAssignExpression = new Stimulsoft.Controls.StiCheckBox();
            this.textBoxAssignExpression = new Stimulsoft.Controls.StiEditBox();
            this.cbEnabled = new Stimulsoft.Controls.StiCheckBox();
            this.radioButtonOr = new Stimulsoft.Controls.StiRadioButton();
            this.radioButtonAnd = new Stimulsoft.Controls.StiRadioButton();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.panelAaBbCc = new System.Windows.Forms.Panel();
            this.lbAaBbCc = new System.Windows.Forms.Label();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.styleBoxSelect = new Stimulsoft.Report.Design.Controls.StiStyleBox();
            this.stiToolButton5 = new Stimulsoft.Controls.StiToolButton();
            this.buttonPermissions = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.buttonItemAllowFontName = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowFontSize = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowFontBold = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowFontItalic = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowFontUnderline = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowFontStrikeout = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowTextColor = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowBackColor = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowBorders = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAllowEnabled = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.stiToolButton4 = new Stimulsoft.Controls.StiToolButton();
            this.buttonBorders = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.buttonBordersAll = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonBordersNone = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonBordersTop = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonBordersLeft = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonBordersBottom = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonBordersRight = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.tbBackColor = new Stimulsoft.Report.Win.Controls.StiColorButtonUX();
            this.tbTextColor = new Stimulsoft.Report.Win.Controls.StiColorButtonUX();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.tbFontStyleStrikeout = new Stimulsoft.Controls.StiToolButton();
            this.tbFontStyleUnderline = new Stimulsoft.Controls.StiToolButton();
            this.tbFontStyleItalic = new Stimulsoft.Controls.StiToolButton();
            this.tbFontStyleBold = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.tbFont = new Stimulsoft.Controls.StiToolButton();
            this.buttonAddLevel = new Stimulsoft.Controls.StiButton();
            this.checkBoxBreakIfTrue = new Stimulsoft.Report.Design.Controls.StiCheckBoxInfo();
            this.panelBreakIfTrue = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.panelAaBbCc.SuspendLayout();
            this.tbTool.SuspendLayout();
            this.panelBreakIfTrue.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.Controls.Add(this.checkBoxCanAssignExpression);
            this.panel3.Controls.Add(this.textBoxAssignExpression);
            this.panel3.Controls.Add(this.cbEnabled);
            this.panel3.Location = new System.Drawing.Point(127, 84);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(593, 26);
            this.panel3.TabIndex = 6;
            // 
            // checkBoxCanAssignExpression
            // 
            this.checkBoxCanAssignExpression.AutoWidth = true;
            this.checkBoxCanAssignExpression.BackFill = Stimulsoft.Controls.StiFill.None;
            this.checkBoxCanAssignExpression.Checked = true;
            this.checkBoxCanAssignExpression.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCanAssignExpression.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkBoxCanAssignExpression.Location = new System.Drawing.Point(265, 0);
            this.checkBoxCanAssignExpression.Name = "checkBoxCanAssignExpression";
            this.checkBoxCanAssignExpression.Size = new System.Drawing.Size(111, 26);
            this.checkBoxCanAssignExpression.TabIndex = 15;
            this.checkBoxCanAssignExpression.Text = "Assign Expression";
            this.checkBoxCanAssignExpression.Visible = false;
            this.checkBoxCanAssignExpression.CheckedChanged += new System.EventHandler(this.CheckBoxCanAssignExpression_CheckedChanged);
            // 
            // textBoxAssignExpression
            // 
            this.textBoxAssignExpression.ButtonBitmap = StiReportDesignImages.Actions.EditSmall(StiImageSize.Small, true);
            this.textBoxAssignExpression.Dock = System.Windows.Forms.DockStyle.Right;
            this.textBoxAssignExpression.Image = StiReportDesignImages.Actions.EditSmall(StiImageSize.Small, true);
            this.textBoxAssignExpression.Location = new System.Drawing.Point(376, 0);
            this.textBoxAssignExpression.Name = "textBoxAssignExpression";
            this.textBoxAssignExpression.Size = new System.Drawing.Size(217, 24);
            this.textBoxAssignExpression.TabIndex = 16;
            this.textBoxAssignExpression.Visible = false;
            this.textBoxAssignExpression.ButtonClick += new System.EventHandler(this.TextBoxAssignExpression_ButtonClick);
            // 
            // cbEnabled
            // 
            this.cbEnabled.AutoWidth = true;
            this.cbEnabled.BackFill = Stimulsoft.Controls.StiFill.None;
            this.cbEnabled.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbEnabled.Location = new System.Drawing.Point(0, 0);
            this.cbEnabled.Name = "cbEnabled";
            this.cbEnabled.Size = new System.Drawing.Size(132, 26);
            this.cbEnabled.TabIndex = 14;
            this.cbEnabled.Text = "Component is Enabled";
            // 
            // radioButtonOr
            // 
            this.radioButtonOr.Location = new System.Drawing.Point(150, 9);
            this.radioButtonOr.Name = "radioButtonOr";
            this.radioButtonOr.Size = new System.Drawing.Size(104, 24);
            this.radioButtonOr.TabIndex = 2;
            this.radioButtonOr.Text = "Or";
            this.radioButtonOr.Visible = false;
            // 
            // radioButtonAnd
            // 
            this.radioButtonAnd.Checked = true;
            this.radioButtonAnd.Location = new System.Drawing.Point(100, 9);
            this.radioButtonAnd.Name = "radioButtonAnd";
            this.radioButtonAnd.Size = new System.Drawing.Size(104, 24);
            this.radioButtonAnd.TabIndex = 1;
            this.radioButtonAnd.TabStop = true;
            this.radioButtonAnd.Text = "And";
            this.radioButtonAnd.Visible = false;
            // 
            // panelConditions
            // 
            this.panelConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelConditions.AutoSize = true;
            this.panelConditions.Location = new System.Drawing.Point(4, 37);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(719, 2);
            this.panelConditions.TabIndex = 4;
            // 
            // panelAaBbCc
            // 
            this.panelAaBbCc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panelAaBbCc.BackColor = System.Drawing.Color.White;
            this.panelAaBbCc.Controls.Add(this.lbAaBbCc);
            this.panelAaBbCc.Location = new System.Drawing.Point(8, 52);
            this.panelAaBbCc.Name = "panelAaBbCc";
            this.panelAaBbCc.Padding = new System.Windows.Forms.Padding(1);
            this.panelAaBbCc.Size = new System.Drawing.Size(110, 54);
            this.panelAaBbCc.TabIndex = 4;
            this.panelAaBbCc.Paint += new System.Windows.Forms.PaintEventHandler(this.panelAaBbCc_Paint);
            // 
            // lbAaBbCc
            // 
            this.lbAaBbCc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAaBbCc.Location = new System.Drawing.Point(1, 1);
            this.lbAaBbCc.Name = "lbAaBbCc";
            this.lbAaBbCc.Size = new System.Drawing.Size(108, 52);
            this.lbAaBbCc.TabIndex = 4;
            this.lbAaBbCc.Text = "AaBbCcYyZz";
            this.lbAaBbCc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbTool
            // 
            this.tbTool.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTool.Controls.Add(this.styleBoxSelect);
            this.tbTool.Controls.Add(this.stiToolButton5);
            this.tbTool.Controls.Add(this.buttonPermissions);
            this.tbTool.Controls.Add(this.stiToolButton4);
            this.tbTool.Controls.Add(this.buttonBorders);
            this.tbTool.Controls.Add(this.stiToolButton1);
            this.tbTool.Controls.Add(this.tbBackColor);
            this.tbTool.Controls.Add(this.tbTextColor);
            this.tbTool.Controls.Add(this.stiToolButton3);
            this.tbTool.Controls.Add(this.tbFontStyleStrikeout);
            this.tbTool.Controls.Add(this.tbFontStyleUnderline);
            this.tbTool.Controls.Add(this.tbFontStyleItalic);
            this.tbTool.Controls.Add(this.tbFontStyleBold);
            this.tbTool.Controls.Add(this.stiToolButton2);
            this.tbTool.Controls.Add(this.tbFont);
            this.tbTool.IsMouseOverMoreButton = false;
            this.tbTool.Location = new System.Drawing.Point(124, 49);
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(596, 32);
            this.tbTool.TabIndex = 5;
            this.tbTool.Text = "stiToolBar1";
            // 
            // styleBoxSelect
            // 
            this.styleBoxSelect.CustomColors = null;
            this.styleBoxSelect.Designer = null;
            this.styleBoxSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.styleBoxSelect.DrawBorder = true;
            this.styleBoxSelect.IsCrossTabStyle = false;
            this.styleBoxSelect.Location = new System.Drawing.Point(463, 3);
            this.styleBoxSelect.Name = "styleBoxSelect";
            this.styleBoxSelect.SelectedIndex = 0;
            this.styleBoxSelect.SelectedStyle = null;
            this.styleBoxSelect.ShowChartStyles = true;
            this.styleBoxSelect.ShowCrossTabStyles = true;
            this.styleBoxSelect.ShowCustomStyles = false;
            this.styleBoxSelect.ShowNone = true;
            this.styleBoxSelect.ShowPredefinedStyles = false;
            this.styleBoxSelect.ShowReportStyles = true;
            this.styleBoxSelect.ShowStyle = true;
            this.styleBoxSelect.Size = new System.Drawing.Size(130, 26);
            this.styleBoxSelect.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.styleBoxSelect.TabIndex = 13;
            this.styleBoxSelect.Text = "Select Style";
            this.styleBoxSelect.SelectedIndexChanged += new System.EventHandler(this.StyleBoxSelect_SelectedIndexChanged);
            this.styleBoxSelect.EditStylesInvoked += new System.EventHandler(this.StyleBoxSelect_EditStylesInvoked);
            // 
            // stiToolButton5
            // 
            this.stiToolButton5.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton5.ImageIndex = 11;
            this.stiToolButton5.Location = new System.Drawing.Point(455, 3);
            this.stiToolButton5.Name = "stiToolButton5";
            this.stiToolButton5.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton5.Style = Stimulsoft.Controls.StiToolBarButtonStyle.SmallSeparator;
            this.stiToolButton5.TabIndex = 36;
            // 
            // buttonPermissions
            // 
            this.buttonPermissions.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPermissions.AutoExpandOnClick = true;
            this.buttonPermissions.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonPermissions.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonPermissions.DrawBorder = true;
            this.buttonPermissions.Image = StiReportDesignImages.Actions.SelectPermissions(StiImageSize.Small, true);
            this.buttonPermissions.Location = new System.Drawing.Point(414, 3);
            this.buttonPermissions.LockClosePopup = false;
            this.buttonPermissions.Name = "buttonPermissions";
            this.buttonPermissions.ShowArrow = true;
            this.buttonPermissions.Size = new System.Drawing.Size(41, 26);
            this.buttonPermissions.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonPermissions.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
                this.buttonItemAllowFontName,
                this.buttonItemAllowFontSize,
                this.buttonItemAllowFontBold,
                this.buttonItemAllowFontItalic,
                this.buttonItemAllowFontUnderline,
                this.buttonItemAllowFontStrikeout,
                this.buttonItemAllowTextColor,
                this.buttonItemAllowBackColor,
                this.buttonItemAllowBorders,
                this.buttonItemAllowEnabled});
            this.buttonPermissions.TabIndex = 12;
            this.buttonPermissions.ThemeAware = true;
            // 
            // buttonItemAllowFontName
            // 
            this.buttonItemAllowFontName.AutoCheckOnClick = true;
            this.buttonItemAllowFontName.AutoCollapseOnClick = false;
            this.buttonItemAllowFontName.Checked = true;
            this.buttonItemAllowFontName.GlobalItem = false;
            this.buttonItemAllowFontName.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontName.Name = "buttonItemAllowFontName";
            this.buttonItemAllowFontName.SpecialName = null;
            this.buttonItemAllowFontName.Text = "Font Name";
            this.buttonItemAllowFontName.ThemeAware = true;
            this.buttonItemAllowFontName.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowFontSize
            // 
            this.buttonItemAllowFontSize.AutoCheckOnClick = true;
            this.buttonItemAllowFontSize.AutoCollapseOnClick = false;
            this.buttonItemAllowFontSize.Checked = true;
            this.buttonItemAllowFontSize.GlobalItem = false;
            this.buttonItemAllowFontSize.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontSize.Name = "buttonItemAllowFontSize";
            this.buttonItemAllowFontSize.SpecialName = null;
            this.buttonItemAllowFontSize.Text = "Font Size";
            this.buttonItemAllowFontSize.ThemeAware = true;
            this.buttonItemAllowFontSize.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowFontBold
            // 
            this.buttonItemAllowFontBold.AutoCheckOnClick = true;
            this.buttonItemAllowFontBold.AutoCollapseOnClick = false;
            this.buttonItemAllowFontBold.BeginGroup = true;
            this.buttonItemAllowFontBold.Checked = true;
            this.buttonItemAllowFontBold.GlobalItem = false;
            this.buttonItemAllowFontBold.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontBold.Name = "buttonItemAllowFontBold";
            this.buttonItemAllowFontBold.SpecialName = null;
            this.buttonItemAllowFontBold.Text = "Font Bold";
            this.buttonItemAllowFontBold.ThemeAware = true;
            this.buttonItemAllowFontBold.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowFontItalic
            // 
            this.buttonItemAllowFontItalic.AutoCheckOnClick = true;
            this.buttonItemAllowFontItalic.AutoCollapseOnClick = false;
            this.buttonItemAllowFontItalic.Checked = true;
            this.buttonItemAllowFontItalic.GlobalItem = false;
            this.buttonItemAllowFontItalic.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontItalic.Name = "buttonItemAllowFontItalic";
            this.buttonItemAllowFontItalic.SpecialName = null;
            this.buttonItemAllowFontItalic.Text = "Font Italic";
            this.buttonItemAllowFontItalic.ThemeAware = true;
            this.buttonItemAllowFontItalic.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowFontUnderline
            // 
            this.buttonItemAllowFontUnderline.AutoCheckOnClick = true;
            this.buttonItemAllowFontUnderline.AutoCollapseOnClick = false;
            this.buttonItemAllowFontUnderline.Checked = true;
            this.buttonItemAllowFontUnderline.GlobalItem = false;
            this.buttonItemAllowFontUnderline.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontUnderline.Name = "buttonItemAllowFontUnderline";
            this.buttonItemAllowFontUnderline.SpecialName = null;
            this.buttonItemAllowFontUnderline.Text = "Font Underline";
            this.buttonItemAllowFontUnderline.ThemeAware = true;
            this.buttonItemAllowFontUnderline.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowFontStrikeout
            // 
            this.buttonItemAllowFontStrikeout.AutoCheckOnClick = true;
            this.buttonItemAllowFontStrikeout.AutoCollapseOnClick = false;
            this.buttonItemAllowFontStrikeout.Checked = true;
            this.buttonItemAllowFontStrikeout.GlobalItem = false;
            this.buttonItemAllowFontStrikeout.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowFontStrikeout.Name = "buttonItemAllowFontStrikeout";
            this.buttonItemAllowFontStrikeout.SpecialName = null;
            this.buttonItemAllowFontStrikeout.Text = "Font Strikeout";
            this.buttonItemAllowFontStrikeout.ThemeAware = true;
            this.buttonItemAllowFontStrikeout.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowTextColor
            // 
            this.buttonItemAllowTextColor.AutoCheckOnClick = true;
            this.buttonItemAllowTextColor.AutoCollapseOnClick = false;
            this.buttonItemAllowTextColor.BeginGroup = true;
            this.buttonItemAllowTextColor.Checked = true;
            this.buttonItemAllowTextColor.GlobalItem = false;
            this.buttonItemAllowTextColor.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowTextColor.Name = "buttonItemAllowTextColor";
            this.buttonItemAllowTextColor.SpecialName = null;
            this.buttonItemAllowTextColor.Text = "Text Color";
            this.buttonItemAllowTextColor.ThemeAware = true;
            this.buttonItemAllowTextColor.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowBackColor
            // 
            this.buttonItemAllowBackColor.AutoCheckOnClick = true;
            this.buttonItemAllowBackColor.AutoCollapseOnClick = false;
            this.buttonItemAllowBackColor.Checked = true;
            this.buttonItemAllowBackColor.GlobalItem = false;
            this.buttonItemAllowBackColor.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowBackColor.Name = "buttonItemAllowBackColor";
            this.buttonItemAllowBackColor.SpecialName = null;
            this.buttonItemAllowBackColor.Text = "Back Color";
            this.buttonItemAllowBackColor.ThemeAware = true;
            this.buttonItemAllowBackColor.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowBorders
            // 
            this.buttonItemAllowBorders.AutoCheckOnClick = true;
            this.buttonItemAllowBorders.AutoCollapseOnClick = false;
            this.buttonItemAllowBorders.BeginGroup = true;
            this.buttonItemAllowBorders.Checked = true;
            this.buttonItemAllowBorders.GlobalItem = false;
            this.buttonItemAllowBorders.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowBorders.Name = "buttonItemAllowBorders";
            this.buttonItemAllowBorders.SpecialName = null;
            this.buttonItemAllowBorders.Text = "Borders";
            this.buttonItemAllowBorders.ThemeAware = true;
            this.buttonItemAllowBorders.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // buttonItemAllowEnabled
            // 
            this.buttonItemAllowEnabled.AutoCheckOnClick = true;
            this.buttonItemAllowEnabled.AutoCollapseOnClick = false;
            this.buttonItemAllowEnabled.BeginGroup = true;
            this.buttonItemAllowEnabled.Checked = true;
            this.buttonItemAllowEnabled.GlobalItem = false;
            this.buttonItemAllowEnabled.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAllowEnabled.ImagePaddingHorizontal = 12;
            this.buttonItemAllowEnabled.ImagePaddingVertical = 9;
            this.buttonItemAllowEnabled.Name = "buttonItemAllowEnabled";
            this.buttonItemAllowEnabled.SpecialName = null;
            this.buttonItemAllowEnabled.Text = "Enabled";
            this.buttonItemAllowEnabled.ThemeAware = true;
            this.buttonItemAllowEnabled.CheckedChanged += new System.EventHandler(this.ButtonItemAllow_CheckedChanged);
            // 
            // stiToolButton4
            // 
            this.stiToolButton4.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton4.ImageIndex = 11;
            this.stiToolButton4.Location = new System.Drawing.Point(406, 3);
            this.stiToolButton4.Name = "stiToolButton4";
            this.stiToolButton4.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton4.Style = Stimulsoft.Controls.StiToolBarButtonStyle.SmallSeparator;
            this.stiToolButton4.TabIndex = 34;
            // 
            // buttonBorders
            // 
            this.buttonBorders.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonBorders.AutoExpandOnClick = true;
            this.buttonBorders.AutoWidth = true;
            this.buttonBorders.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonBorders.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBorders.DrawBorder = true;
            this.buttonBorders.Location = new System.Drawing.Point(327, 3);
            this.buttonBorders.LockClosePopup = false;
            this.buttonBorders.Name = "buttonBorders";
            this.buttonBorders.ShowArrow = true;
            this.buttonBorders.Size = new System.Drawing.Size(79, 26);
            this.buttonBorders.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonBorders.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
                this.buttonBordersAll,
                this.buttonBordersNone,
                this.buttonBordersTop,
                this.buttonBordersLeft,
                this.buttonBordersBottom,
                this.buttonBordersRight});
            this.buttonBorders.TabIndex = 11;
            this.buttonBorders.Text = "Borders";
            this.buttonBorders.ThemeAware = true;
            // 
            // buttonBordersAll
            // 
            this.buttonBordersAll.AutoCheckOnClick = true;
            this.buttonBordersAll.AutoCollapseOnClick = false;
            this.buttonBordersAll.BeginGroup = true;
            this.buttonBordersAll.GlobalItem = false;
            this.buttonBordersAll.Image = StiReportDesignImages.Editor.BorderAll(StiImageSize.Small, true);
            this.buttonBordersAll.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersAll.Name = "buttonBordersAll";
            this.buttonBordersAll.SpecialName = null;
            this.buttonBordersAll.Text = "All";
            this.buttonBordersAll.ThemeAware = true;
            this.buttonBordersAll.Click += new System.EventHandler(this.ButtonBordersAll_Click);
            // 
            // buttonBordersNone
            // 
            this.buttonBordersNone.AutoCheckOnClick = true;
            this.buttonBordersNone.AutoCollapseOnClick = false;
            this.buttonBordersNone.GlobalItem = false;
            this.buttonBordersNone.Image = StiReportDesignImages.Editor.BorderNone(StiImageSize.Small, true);
            this.buttonBordersNone.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersNone.Name = "buttonBordersNone";
            this.buttonBordersNone.SpecialName = null;
            this.buttonBordersNone.Text = "None";
            this.buttonBordersNone.ThemeAware = true;
            this.buttonBordersNone.Click += new System.EventHandler(this.ButtonBordersNone_Click);
            // 
            // buttonBordersTop
            // 
            this.buttonBordersTop.AutoCheckOnClick = true;
            this.buttonBordersTop.AutoCollapseOnClick = false;
            this.buttonBordersTop.BeginGroup = true;
            this.buttonBordersTop.GlobalItem = false;
            this.buttonBordersTop.Image = StiReportDesignImages.Editor.BorderTop(StiImageSize.Small, true);
            this.buttonBordersTop.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersTop.Name = "buttonBordersTop";
            this.buttonBordersTop.SpecialName = null;
            this.buttonBordersTop.Text = "Top";
            this.buttonBordersTop.ThemeAware = true;
            this.buttonBordersTop.Click += new System.EventHandler(this.ButtonBordersTop_Click);
            // 
            // buttonBordersLeft
            // 
            this.buttonBordersLeft.AutoCheckOnClick = true;
            this.buttonBordersLeft.AutoCollapseOnClick = false;
            this.buttonBordersLeft.GlobalItem = false;
            this.buttonBordersLeft.Image = StiReportDesignImages.Editor.BorderLeft(StiImageSize.Small, true);
            this.buttonBordersLeft.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersLeft.Name = "buttonBordersLeft";
            this.buttonBordersLeft.SpecialName = null;
            this.buttonBordersLeft.Text = "Left";
            this.buttonBordersLeft.ThemeAware = true;
            this.buttonBordersLeft.Click += new System.EventHandler(this.ButtonBordersLeft_Click);
            // 
            // buttonBordersBottom
            // 
            this.buttonBordersBottom.AutoCheckOnClick = true;
            this.buttonBordersBottom.AutoCollapseOnClick = false;
            this.buttonBordersBottom.GlobalItem = false;
            this.buttonBordersBottom.Image = StiReportDesignImages.Editor.BorderBottom(StiImageSize.Small, true);
            this.buttonBordersBottom.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersBottom.Name = "buttonBordersBottom";
            this.buttonBordersBottom.SpecialName = null;
            this.buttonBordersBottom.Text = "Bottom";
            this.buttonBordersBottom.ThemeAware = true;
            this.buttonBordersBottom.Click += new System.EventHandler(this.ButtonBordersBottom_Click);
            // 
            // buttonBordersRight
            // 
            this.buttonBordersRight.AutoCheckOnClick = true;
            this.buttonBordersRight.AutoCollapseOnClick = false;
            this.buttonBordersRight.GlobalItem = false;
            this.buttonBordersRight.Image = StiReportDesignImages.Editor.BorderRight(StiImageSize.Small, true);
            this.buttonBordersRight.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonBordersRight.Name = "buttonBordersRight";
            this.buttonBordersRight.SpecialName = null;
            this.buttonBordersRight.Text = "Right";
            this.buttonBordersRight.ThemeAware = true;
            this.buttonBordersRight.Click += new System.EventHandler(this.ButtonBordersRight_Click);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.ImageIndex = 11;
            this.stiToolButton1.Location = new System.Drawing.Point(319, 3);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.SmallSeparator;
            this.stiToolButton1.TabIndex = 33;
            // 
            // tbBackColor
            // 
            this.tbBackColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbBackColor.ForeColor = System.Drawing.Color.Transparent;
            this.tbBackColor.ImageIndex = 3;
            this.tbBackColor.Location = new System.Drawing.Point(283, 3);
            this.tbBackColor.Name = "tbBackColor";
            this.tbBackColor.SelectedColor = System.Drawing.Color.Transparent;
            this.tbBackColor.Size = new System.Drawing.Size(36, 26);
            this.tbBackColor.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbBackColor.TabIndex = 10;
            this.tbBackColor.SelectedColorChanged += new System.EventHandler(this.tbBackColor_SelectedIndexChanged);
            // 
            // tbTextColor
            // 
            this.tbTextColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbTextColor.ForeColor = System.Drawing.Color.Red;
            this.tbTextColor.ImageIndex = 4;
            this.tbTextColor.Location = new System.Drawing.Point(247, 3);
            this.tbTextColor.Name = "tbTextColor";
            this.tbTextColor.SelectedColor = System.Drawing.Color.Transparent;
            this.tbTextColor.Size = new System.Drawing.Size(36, 26);
            this.tbTextColor.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbTextColor.TabIndex = 8;
            this.tbTextColor.SelectedColorChanged += new System.EventHandler(this.tbTextColor_SelectedIndexChanged);
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.ImageIndex = 11;
            this.stiToolButton3.Location = new System.Drawing.Point(235, 3);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(12, 26);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 8;
            // 
            // tbFontStyleStrikeout
            // 
            this.tbFontStyleStrikeout.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFontStyleStrikeout.ImageIndex = 2;
            this.tbFontStyleStrikeout.Location = new System.Drawing.Point(202, 3);
            this.tbFontStyleStrikeout.Name = "tbFontStyleStrikeout";
            this.tbFontStyleStrikeout.Size = new System.Drawing.Size(33, 26);
            this.tbFontStyleStrikeout.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbFontStyleStrikeout.TabIndex = 8;
            this.tbFontStyleStrikeout.Click += new System.EventHandler(this.tbFontStyleStrikeout_Click);
            // 
            // tbFontStyleUnderline
            // 
            this.tbFontStyleUnderline.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFontStyleUnderline.ImageIndex = 2;
            this.tbFontStyleUnderline.Location = new System.Drawing.Point(169, 3);
            this.tbFontStyleUnderline.Name = "tbFontStyleUnderline";
            this.tbFontStyleUnderline.Size = new System.Drawing.Size(33, 26);
            this.tbFontStyleUnderline.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbFontStyleUnderline.TabIndex = 8;
            this.tbFontStyleUnderline.Click += new System.EventHandler(this.tbFontStyleUnderline_Click);
            // 
            // tbFontStyleItalic
            // 
            this.tbFontStyleItalic.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFontStyleItalic.ImageIndex = 1;
            this.tbFontStyleItalic.Location = new System.Drawing.Point(136, 3);
            this.tbFontStyleItalic.Name = "tbFontStyleItalic";
            this.tbFontStyleItalic.Size = new System.Drawing.Size(33, 26);
            this.tbFontStyleItalic.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbFontStyleItalic.TabIndex = 7;
            this.tbFontStyleItalic.Click += new System.EventHandler(this.tbFontStyleItalic_Click);
            // 
            // tbFontStyleBold
            // 
            this.tbFontStyleBold.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFontStyleBold.ImageIndex = 0;
            this.tbFontStyleBold.Location = new System.Drawing.Point(103, 3);
            this.tbFontStyleBold.Name = "tbFontStyleBold";
            this.tbFontStyleBold.Size = new System.Drawing.Size(33, 26);
            this.tbFontStyleBold.Style = Stimulsoft.Controls.StiToolBarButtonStyle.ToggleButton;
            this.tbFontStyleBold.TabIndex = 6;
            this.tbFontStyleBold.Click += new System.EventHandler(this.tbFontStyleBold_Click);
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.ImageIndex = 11;
            this.stiToolButton2.Location = new System.Drawing.Point(95, 3);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.SmallSeparator;
            this.stiToolButton2.TabIndex = 14;
            // 
            // tbFont
            // 
            this.tbFont.AutoWidth = true;
            this.tbFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFont.DrawBorder = true;
            this.tbFont.Location = new System.Drawing.Point(3, 3);
            this.tbFont.Name = "tbFont";
            this.tbFont.Size = new System.Drawing.Size(92, 26);
            this.tbFont.TabIndex = 5;
            this.tbFont.Text = "Change Font";
            this.tbFont.Click += new System.EventHandler(this.tbFont_Click);
            // 
            // buttonAddLevel
            // 
            this.buttonAddLevel.FixedHeight = true;
            this.buttonAddLevel.Location = new System.Drawing.Point(8, 8);
            this.buttonAddLevel.Name = "buttonAddLevel";
            this.buttonAddLevel.Size = new System.Drawing.Size(79, 26);
            this.buttonAddLevel.TabIndex = 0;
            this.buttonAddLevel.Text = "Add Level";
            // 
            // checkBoxBreakIfTrue
            // 
            this.checkBoxBreakIfTrue.AutoWidth = true;
            this.checkBoxBreakIfTrue.BackFill = Stimulsoft.Controls.StiFill.None;
            this.checkBoxBreakIfTrue.Dock = System.Windows.Forms.DockStyle.Right;
            this.checkBoxBreakIfTrue.Location = new System.Drawing.Point(129, 0);
            this.checkBoxBreakIfTrue.Name = "checkBoxBreakIfTrue";
            this.checkBoxBreakIfTrue.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
            this.checkBoxBreakIfTrue.Size = new System.Drawing.Size(99, 27);
            this.checkBoxBreakIfTrue.TabIndex = 3;
            this.checkBoxBreakIfTrue.Text = "Break if true";
            // 
            // panelBreakIfTrue
            // 
            this.panelBreakIfTrue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBreakIfTrue.Controls.Add(this.checkBoxBreakIfTrue);
            this.panelBreakIfTrue.Location = new System.Drawing.Point(454, 8);
            this.panelBreakIfTrue.Name = "panelBreakIfTrue";
            this.panelBreakIfTrue.Size = new System.Drawing.Size(228, 27);
            this.panelBreakIfTrue.TabIndex = 3;
            // 
            // StiConditionZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.panelBreakIfTrue);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.tbTool);
            this.Controls.Add(this.radioButtonOr);
            this.Controls.Add(this.radioButtonAnd);
            this.Controls.Add(this.buttonAddLevel);
            this.Controls.Add(this.panelConditions);
            this.Controls.Add(this.panelAaBbCc);
            this.Name = "StiConditionZoneControl";
            this.ShowClose = true;
            this.Size = new System.Drawing.Size(727, 116);
            this.panel3.ResumeLayout(false);
            this.panelAaBbCc.ResumeLayout(false);
            this.tbTool.ResumeLayout(false);
            this.tbTool.PerformLayout();
            this.panelBreakIfTrue.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Initialization order matters. InitializeComponent creates the controls, and the method
        /// returns early in design mode. It then reloads icons, stores the references, localizes
        /// text and reconfigures the style box. It attaches the panelConditions events before any
        /// item is added, and finally applies the expression flag and the initial And/Or state.
        /// </summary>
        public StiConditionZoneControl(StiConditionsEditorForm ownerForm, StiReport report, bool allowAssignExpression, Components.StiComponent component)
        {
            InitializeComponent();

            // In design mode nothing after this runs, so report is not read there. At run time
            // report must be non-null, because its Designer is read below.
            if (this.DesignMode) return;

            DoScaling();

            this.OwnerForm = ownerForm;
            this.report = report;
            this.component = component;
            this.allowAssingExpression = allowAssignExpression;

            Localize();
            LocalizeSuperToolTip();

            // Overrides the InitializeComponent settings: predefined styles are shown, while chart
            // and cross-tab styles are hidden.
            this.styleBoxSelect.Designer = report.Designer;
            this.styleBoxSelect.ShowNone = true;
            this.styleBoxSelect.ShowStyle = true;
            this.styleBoxSelect.ShowPredefinedStyles = true;
            this.styleBoxSelect.ShowChartStyles = false;
            this.styleBoxSelect.ShowCrossTabStyles = false;

            // Attached once here; every later item added or removed calls UpdateStates.
            this.panelConditions.ControlAdded += new System.Windows.Forms.ControlEventHandler(OnControlsChanged);
            this.panelConditions.ControlRemoved += new System.Windows.Forms.ControlEventHandler(OnControlsChanged);

            // The constructor flag sets visibility for both controls directly, rather than the
            // stored field.
            this.checkBoxCanAssignExpression.Visible = allowAssignExpression;
            this.textBoxAssignExpression.Visible = allowAssignExpression;

            // Runs with the current item count, which is zero at this point, so And, Or and the
            // close buttons start hidden.
            UpdateStates();
        }
    }
}
