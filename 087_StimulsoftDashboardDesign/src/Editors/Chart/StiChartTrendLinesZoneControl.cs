/*
 * Edits a single chart trend line inside a zone panel: the constructor builds the controls, stores
 * the chart element and trend line, and then Build copies the line's field, type, color, style and
 * width into them. While the user edits, the chosen pen style lives in the penStyle field and the
 * chosen width lives in buttonSize.Tag, because neither drop-down button keeps a selected value of
 * its own. GetTrendLine later reads the combos, the color box and those two holders to produce a
 * fresh StiChartTrendLine, leaving the one passed in untouched.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    [ToolboxItem(false)]
    public class StiChartTrendLinesZoneControl : StiZoneControl
    {
        #region Fields
        /// <summary>
        /// Supplies the value meters listed in the field combo; it is only read, in FillFieldsIs.
        /// </summary>
        private StiChartElement chartElement;
        /// <summary>
        /// The trend line whose settings seed the controls; the code only reads it, and
        /// GetTrendLine returns a new object instead of changing it.
        /// </summary>
        private StiChartTrendLine trendLine;

        /// <summary>
        /// Current line style picked from the style menu; set from the trend line in Build, changed
        /// by ButtonTypeSelected_Click and copied into GetTrendLine.
        /// </summary>
        private StiPenStyle penStyle;

        public StiComboBox comboBoxField;
        public StiComboBox comboBoxType;
        #endregion

        #region Methods
        /// <summary>
        /// Releases the components container only on an explicit dispose, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the labels, combos, color box and the two drop-down buttons; their
        /// English texts are placeholders that Localize replaces. All five width items share
        /// ButtonSize1_Click and all six style items share ButtonTypeSelected_Click, so each
        /// handler works out the choice from its sender.
        /// </summary>
        private void InitializeComponent()
        {
            comboBoxType = new StiComboBox();
            comboBoxField = new StiComboBox();
            buttonSize = new StiButtonX();
            biSize1 = new StiButtonItemX();
            biSize2 = new StiButtonItemX();
            biSize3 = new StiButtonItemX();
            biSize4 = new StiButtonItemX();
            biSize5 = new StiButtonItemX();
            labelWidth = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            labelStyle = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            buttonBorderStyle = new StiButtonX();
            buttonSolid = new StiButtonItemX();
            buttonDash = new StiButtonItemX();
            buttonDashDot = new StiButtonItemX();
            buttonDashDotDot = new StiButtonItemX();
            buttonDot = new StiButtonItemX();
            buttonNone = new StiButtonItemX();
            colorBoxColor = new StiColorBoxUX();
            labelColor = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            labelType = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            lbFieldIs = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            SuspendLayout();
            // 
            // comboBoxType
            // 
            comboBoxType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxType.FormattingEnabled = true;
            comboBoxType.Location = new Point(116, 46);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Size = new Size(120, 24);
            comboBoxType.TabIndex = 4;
            // 
            // comboBoxField
            // 
            comboBoxField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxField.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxField.Location = new Point(116, 13);
            comboBoxField.Name = "comboBoxField";
            comboBoxField.Size = new Size(120, 24);
            comboBoxField.TabIndex = 2;
            // 
            // buttonSize
            // 
            buttonSize.AccessibleRole = AccessibleRole.PushButton;
            buttonSize.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            buttonSize.AutoExpandOnClick = true;
            buttonSize.ColorTable = eButtonColor.Flat;
            buttonSize.DrawBorder = true;
            buttonSize.FillButton = StiFill.Default;
            buttonSize.InputBorder = true;
            buttonSize.Location = new Point(116, 145);
            buttonSize.LockClosePopup = false;
            buttonSize.Name = "buttonSize";
            buttonSize.ShowArrow = true;
            buttonSize.Size = new Size(120, 25);
            buttonSize.SubItems.AddRange(new BaseItem[] { biSize1, biSize2, biSize3, biSize4, biSize5 });
            buttonSize.TabIndex = 10;
            buttonSize.TabStop = false;
            buttonSize.PopupOpen += new EventHandler(ButtonSize_PopupOpen);
            // 
            // biSize1
            // 
            biSize1.GlobalItem = false;
            biSize1.ImagePaddingHorizontal = 16;
            biSize1.ImagePaddingVertical = 12;
            biSize1.Name = "biSize1";
            biSize1.Text = "1";
            biSize1.Click += new EventHandler(ButtonSize1_Click);
            // 
            // biSize2
            // 
            biSize2.GlobalItem = false;
            biSize2.ImagePaddingHorizontal = 16;
            biSize2.ImagePaddingVertical = 12;
            biSize2.Name = "biSize2";
            biSize2.Text = "2";
            biSize2.Click += new EventHandler(ButtonSize1_Click);
            // 
            // biSize3
            // 
            biSize3.GlobalItem = false;
            biSize3.ImagePaddingHorizontal = 16;
            biSize3.ImagePaddingVertical = 12;
            biSize3.Name = "biSize3";
            biSize3.Text = "3";
            biSize3.Click += new EventHandler(ButtonSize1_Click);
            // 
            // biSize4
            // 
            biSize4.GlobalItem = false;
            biSize4.ImagePaddingHorizontal = 16;
            biSize4.ImagePaddingVertical = 12;
            biSize4.Name = "biSize4";
            biSize4.Text = "4";
            biSize4.Click += new EventHandler(ButtonSize1_Click);
            // 
            // biSize5
            // 
            biSize5.GlobalItem = false;
            biSize5.ImagePaddingHorizontal = 16;
            biSize5.ImagePaddingVertical = 12;
            biSize5.Name = "biSize5";
            biSize5.Text = "5";
            biSize5.Click += new EventHandler(ButtonSize1_Click);
            // 
            // labelWidth
            // 
            labelWidth.Location = new Point(12, 144);
            labelWidth.Name = "labelWidth";
            labelWidth.Size = new Size(97, 24);
            labelWidth.TabIndex = 9;
            labelWidth.Text = "Size";
            labelWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelStyle
            // 
            labelStyle.Location = new Point(12, 112);
            labelStyle.Name = "labelStyle";
            labelStyle.Size = new Size(97, 23);
            labelStyle.TabIndex = 7;
            labelStyle.Text = "Style";
            labelStyle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonBorderStyle
            // 
            buttonBorderStyle.AccessibleRole = AccessibleRole.PushButton;
            buttonBorderStyle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            buttonBorderStyle.AutoExpandOnClick = true;
            buttonBorderStyle.ColorTable = eButtonColor.Flat;
            buttonBorderStyle.DrawBorder = true;
            buttonBorderStyle.FixedHeight = true;
            buttonBorderStyle.FillButton = StiFill.Default;
            buttonBorderStyle.InputBorder = true;
            buttonBorderStyle.Location = new Point(116, 112);
            buttonBorderStyle.LockClosePopup = false;
            buttonBorderStyle.Margin = new Padding(4, 4, 4, 4);
            buttonBorderStyle.Name = "buttonBorderStyle";
            buttonBorderStyle.PopupSide = ePopupSide.Bottom;
            buttonBorderStyle.ShowArrow = true;
            buttonBorderStyle.Size = new Size(120, 25);
            buttonBorderStyle.Style = eDotNetBarStyle.Office2007;
            buttonBorderStyle.SubItems.AddRange(new BaseItem[] { buttonSolid, buttonDash, buttonDashDot, buttonDashDotDot, buttonDot, buttonNone });
            buttonBorderStyle.TabIndex = 8;
            buttonBorderStyle.Text = "buttonX1";
            buttonBorderStyle.TextAlignment = eButtonTextAlignment.Left;
            // 
            // buttonSolid
            // 
            buttonSolid.GlobalItem = false;
            buttonSolid.ImagePaddingHorizontal = 16;
            buttonSolid.ImagePaddingVertical = 12;
            buttonSolid.Name = "buttonSolid";
            buttonSolid.Text = "Solid";
            buttonSolid.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // buttonDash
            // 
            buttonDash.GlobalItem = false;
            buttonDash.ImagePaddingHorizontal = 16;
            buttonDash.ImagePaddingVertical = 12;
            buttonDash.Name = "buttonDash";
            buttonDash.Text = "Dash";
            buttonDash.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // buttonDashDot
            // 
            buttonDashDot.GlobalItem = false;
            buttonDashDot.ImagePaddingHorizontal = 16;
            buttonDashDot.ImagePaddingVertical = 12;
            buttonDashDot.Name = "buttonDashDot";
            buttonDashDot.Text = "Dash Dot";
            buttonDashDot.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // buttonDashDotDot
            // 
            buttonDashDotDot.GlobalItem = false;
            buttonDashDotDot.ImagePaddingHorizontal = 16;
            buttonDashDotDot.ImagePaddingVertical = 12;
            buttonDashDotDot.Name = "buttonDashDotDot";
            buttonDashDotDot.Text = "Dash Dot Dot";
            buttonDashDotDot.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // buttonDot
            // 
            buttonDot.GlobalItem = false;
            buttonDot.ImagePaddingHorizontal = 16;
            buttonDot.ImagePaddingVertical = 12;
            buttonDot.Name = "buttonDot";
            buttonDot.Text = "Dot";
            buttonDot.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // buttonNone
            // 
            buttonNone.GlobalItem = false;
            buttonNone.ImagePaddingHorizontal = 16;
            buttonNone.ImagePaddingVertical = 12;
            buttonNone.Name = "buttonNone";
            buttonNone.Text = "None";
            buttonNone.Click += new EventHandler(ButtonTypeSelected_Click);
            // 
            // colorBoxColor
            // 
            colorBoxColor.AccessibleRole = AccessibleRole.PushButton;
            colorBoxColor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            colorBoxColor.Location = new Point(116, 79);
            colorBoxColor.Name = "colorBoxColor";
            colorBoxColor.ShowColorName = false;
            colorBoxColor.Size = new Size(120, 24);
            colorBoxColor.TabIndex = 6;
            colorBoxColor.TabStop = false;
            // 
            // labelColor
            // 
            labelColor.Location = new Point(12, 79);
            labelColor.Margin = new Padding(2, 0, 2, 0);
            labelColor.Name = "labelColor";
            labelColor.Size = new Size(99, 20);
            labelColor.TabIndex = 5;
            labelColor.Text = "Color";
            labelColor.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelType
            // 
            labelType.Location = new Point(12, 46);
            labelType.Margin = new Padding(2, 0, 2, 0);
            labelType.Name = "labelType";
            labelType.Size = new Size(97, 21);
            labelType.TabIndex = 3;
            labelType.Text = "Type";
            labelType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lbFieldIs
            // 
            lbFieldIs.Location = new Point(12, 13);
            lbFieldIs.Margin = new Padding(2, 0, 2, 0);
            lbFieldIs.Name = "lbFieldIs";
            lbFieldIs.Size = new Size(97, 21);
            lbFieldIs.TabIndex = 1;
            lbFieldIs.Text = "Field Is";
            lbFieldIs.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StiChartTrendLinesZoneControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxType);
            Controls.Add(comboBoxField);
            Controls.Add(buttonSize);
            Controls.Add(labelWidth);
            Controls.Add(labelStyle);
            Controls.Add(buttonBorderStyle);
            Controls.Add(colorBoxColor);
            Controls.Add(labelColor);
            Controls.Add(labelType);
            Controls.Add(lbFieldIs);
            Margin = new Padding(4, 4, 4, 4);
            Name = "StiChartTrendLinesZoneControl";
            ShowClose = true;
            Size = new Size(257, 185);
            ResumeLayout(false);
        }

        /// <summary>
        /// Builds the editor for one trend line of the given chart element.
        /// </summary>
        public StiChartTrendLinesZoneControl(StiChartElement chartElement, StiChartTrendLine trendLine)
        {
            this.InitializeComponent();

            // In the forms designer no element or line exists, so setup stops here and both fields
            // stay null.
            if (this.DesignMode)
                return;

            this.buttonSolid.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Solid, true, false);
            this.buttonDash.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dash, true, false);
            this.buttonDashDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDot, true, false);
            this.buttonDashDotDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDotDot, true, false);
            this.buttonDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dot, true, false);
            this.buttonNone.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.None, true, false);

            this.Localize();

            this.DrawBorder = false;
            this.DoScaling();

            // The width items carry their width as a boxed float; ButtonSize1_Click and
            // ButtonSize_PopupOpen cast Tag to float, so these must be floats, not ints.
            this.biSize1.Tag = 1f;
            this.biSize2.Tag = 2f;
            this.biSize3.Tag = 3f;
            this.biSize4.Tag = 4f;
            this.biSize5.Tag = 5f;

            // Both fields must be set before Build, which reads them.
            this.chartElement = chartElement;
            this.trendLine = trendLine;
            this.Build();
        }

        private void DoScaling()
        {
            this.biSize1.Image = StiPenStyleDrawer.GetStyleImage(1, StiPenStyle.Solid, false, false);
            this.biSize2.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Solid, false, false);
            this.biSize3.Image = StiPenStyleDrawer.GetStyleImage(3, StiPenStyle.Solid, false, false);
            this.biSize4.Image = StiPenStyleDrawer.GetStyleImage(4, StiPenStyle.Solid, false, false);
            this.biSize5.Image = StiPenStyleDrawer.GetStyleImage(5, StiPenStyle.Solid, false, false);

            // Chained assignment: the color box, style button and type combo all take the field
            // combo's width so the right-hand column lines up.
            this.colorBoxColor.Width = this.buttonBorderStyle.Width = this.comboBoxType.Width = this.comboBoxField.Width;
        }

        /// <summary>
        /// Public so the texts can be refreshed; GetSelectedType compares the type combo's text
        /// against the same Loc lookups, so the combo entries and that comparison must come from
        /// the same localization.
        /// </summary>
        public void Localize()
        {
            this.buttonSolid.Text = Loc.GetEnum("StiPenStyleSolid");
            this.buttonDash.Text = Loc.GetEnum("StiPenStyleDash");
            this.buttonDashDot.Text = Loc.GetEnum("StiPenStyleDashDot");
            this.buttonDashDotDot.Text = Loc.GetEnum("StiPenStyleDashDotDot");
            this.buttonDot.Text = Loc.GetEnum("StiPenStyleDot");
            this.buttonNone.Text = Loc.GetEnum("StiPenStyleNone");

            this.lbFieldIs.Text = Loc.GetMain("FieldIs");
            this.labelType.Text = Loc.GetMain("Type");
            this.labelColor.Text = Loc.GetMain("Color");
            this.labelStyle.Text = Loc.GetMain("Style");
            this.labelWidth.Text = Loc.GetMain("Width");
        }

        /// <summary>
        /// Copies the trend line into the controls: field and type lists first, then color, style
        /// and width.
        /// </summary>
        private void Build()
        {
            this.FillFieldsIs();
            this.FillTypes();

            this.colorBoxColor.SelectedColor = this.trendLine.LineColor;
            this.penStyle = this.trendLine.LineStyle;
            this.RefreshButtonBorderStyle();

            // A width of 1 to 5 maps to index 0 to 4; any other width leaves the size button
            // without an image, but Tag still keeps the exact value.
            var index = GetSizeIndex(this.trendLine.LineWidth);
            if (index != -1)
            {
                this.buttonSize.Image = StiPenStyleDrawer.GetStyleImage(index, StiPenStyle.Solid, false, false);
            }
            this.buttonSize.Tag = this.trendLine.LineWidth;
        }

        /// <summary>
        /// Collects the current choices into a new trend line; with no field selected the meter key
        /// is an empty string. LineWidth casts buttonSize.Tag, which Build and ButtonSize1_Click
        /// always set to a float.
        /// </summary>
        public StiChartTrendLine GetTrendLine()
        {
            return new StiChartTrendLine
            {
                KeyValueMeter = this.comboBoxField.SelectedItem != null ? ((StiChartElementConditionControl.StiChartMeterComboBoxItem)this.comboBoxField.SelectedItem).Key : "",
                Type = this.GetSelectedType(),
                LineColor = this.colorBoxColor.SelectedColor,
                LineStyle = this.penStyle,
                LineWidth = (float)this.buttonSize.Tag
            };
        }

        /// <summary>
        /// Returns 0 for width 1 through 4 for width 5, and -1 for any other value, such as 1.5 or
        /// 6.
        /// </summary>
        private static int GetSizeIndex(float size)
        {
            if (size == 1) return (0);
            if (size == 2) return (1);
            if (size == 3) return (2);
            if (size == 4) return (3);
            if (size == 5) return (4);
            return (-1);
        }

        /// <summary>
        /// Updates the style button's image and caption from penStyle.
        /// </summary>
        private void RefreshButtonBorderStyle()
        {
            var image = default(Image);
            var style = string.Empty;

            switch (this.penStyle)
            {
                case StiPenStyle.Dash:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dash, true, false);
                    style = Loc.GetEnum("StiPenStyleDash");
                    break;

                case StiPenStyle.DashDot:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDot, true, false);
                    style = Loc.GetEnum("StiPenStyleDashDot");
                    break;

                case StiPenStyle.DashDotDot:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDotDot, true, false);
                    style = Loc.GetEnum("StiPenStyleDashDotDot");
                    break;

                case StiPenStyle.Dot:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dot, true, false);
                    style = Loc.GetEnum("StiPenStyleDot");
                    break;

                case StiPenStyle.None:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.None, true, false);
                    style = Loc.GetEnum("StiPenStyleNone");
                    break;

                case StiPenStyle.Solid:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Solid, true, false);
                    style = Loc.GetEnum("StiPenStyleSolid");
                    break;

                case StiPenStyle.Double:
                    image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Double, true, false);
                    style = Loc.GetEnum("StiPenStyleNone");
                    break;
            }

            // Captions wider than 100 pixels are cut to the number of characters that fit by
            // average letter width, for example 150 pixels over 15 characters gives 10 pixels per
            // letter, so 10 characters plus "..." are kept.
            var size = TextRenderer.MeasureText(style, this.buttonBorderStyle.Font);
            if (size.Width > 100)
            {
                var letterWidth = (float)size.Width / style.Length;
                var countLetters = (int)(100 / letterWidth);
                this.buttonBorderStyle.Text = style.Substring(0, countLetters) + "...";
            }
            else
            {
                this.buttonBorderStyle.Text = style;
            }

            this.buttonBorderStyle.Image = image;
        }

        /// <summary>
        /// Fills the field combo with one item per value meter and selects the one whose key
        /// matches the trend line.
        /// </summary>
        private void FillFieldsIs()
        {
            // First pass counts each label; a repeat is marked 2, so any count other than 1 means
            // the label is shared.
            var counts = new System.Collections.Generic.Dictionary<string, int>();

            foreach (StiValueChartMeter meter in this.chartElement.Values)
            {
                var label = StiLabelHelper.GetLabel(meter);

                if (counts.ContainsKey(label))
                    counts[label] = 2;

                else
                    counts.Add(label, 1);
            }

            var fieldIsValue = true;
            foreach (StiValueChartMeter meter in this.chartElement.Values)
            {
                var label = StiLabelHelper.GetLabel(meter);

                // A shared label gets the localized "Value" suffix, so two meters both labeled
                // "Sales" each read "Sales - Value".
                if (counts[label] != 1)
                    label = label + " - " + Loc.GetMain("Value");

                var item = new StiChartElementConditionControl.StiChartMeterComboBoxItem
                {
                    Text = label,
                    Key = meter.Key,
                    SeriesType = meter.SeriesType,
                    Field = StiChartConditionalField.Value
                };

                this.comboBoxField.Items.Add(item);

                // If several meters share the key, the last match stays selected.
                if (meter.Key == this.trendLine.KeyValueMeter)
                {
                    this.comboBoxField.SelectedItem = item;
                    fieldIsValue = false;
                }
            }

            // With no key match the first item is chosen, so a non-empty list always has a
            // selection.
            if (fieldIsValue && this.comboBoxField.Items.Count > 0)
                this.comboBoxField.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the localized names of all enum members in declaration order and selects the one
        /// equal to the trend line's type, falling back to the first entry.
        /// </summary>
        private void FillTypes()
        {
            var selectedIndex = 0;
            var currentIndex = 0;

            foreach (StiChartTrendLineType type in Enum.GetValues(typeof(StiChartTrendLineType)))
            {
                if (type == this.trendLine.Type)
                {
                    selectedIndex = currentIndex;
                }
                this.comboBoxType.Items.Add(Loc.GetEnum($"StiChartTrendLineType{type}"));
                currentIndex++;
            }
            this.comboBoxType.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Maps the selected display text back to an enum member by comparing it with the localized
        /// names; text matching none of the four yields None.
        /// </summary>
        private StiChartTrendLineType GetSelectedType()
        {
            var selectedType = this.comboBoxType.SelectedItem.ToString();

            if (selectedType.Equals(Loc.GetEnum("StiChartTrendLineTypeNone")))
                return StiChartTrendLineType.None;

            if (selectedType.Equals(Loc.GetEnum("StiChartTrendLineTypeLinear")))
                return StiChartTrendLineType.Linear;

            if (selectedType.Equals(Loc.GetEnum("StiChartTrendLineTypeLogarithmic")))
                return StiChartTrendLineType.Logarithmic;

            if (selectedType.Equals(Loc.GetEnum("StiChartTrendLineTypeExponential")))
                return StiChartTrendLineType.Exponential;

            return StiChartTrendLineType.None;
        }

        #region Handlers
        /// <summary>
        /// Sets penStyle from whichever style item raised the click; an unknown sender leaves it
        /// unchanged, yet the button is still redrawn.
        /// </summary>
        private void ButtonTypeSelected_Click(object sender, EventArgs e)
        {
            var item = sender as ButtonItem;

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

            this.RefreshButtonBorderStyle();
        }

        /// <summary>
        /// Before the width menu opens, ticks the item equal to the current width; a width outside
        /// 1 to 5 leaves all five unticked, and a Tag that is not a float skips the update.
        /// </summary>
        private void ButtonSize_PopupOpen(object sender, EventArgs e)
        {
            if (this.buttonSize.Tag is not float)
                return;

            this.biSize1.Checked = (float)this.buttonSize.Tag == 1f;
            this.biSize2.Checked = (float)this.buttonSize.Tag == 2f;
            this.biSize3.Checked = (float)this.buttonSize.Tag == 3f;
            this.biSize4.Checked = (float)this.buttonSize.Tag == 4f;
            this.biSize5.Checked = (float)this.buttonSize.Tag == 5f;
        }

        /// <summary>
        /// Stores the clicked item's width in buttonSize.Tag, which GetTrendLine reads, and
        /// refreshes the button image when the width maps to an index.
        /// </summary>
        private void ButtonSize1_Click(object sender, EventArgs e)
        {
            var item = sender as ButtonItem;
            this.buttonSize.Tag = (float)item.Tag;
            var index = GetSizeIndex((float)this.buttonSize.Tag);
            if (index != -1)
            {
                this.buttonSize.Image = StiPenStyleDrawer.GetStyleImage(index, StiPenStyle.Solid, false, false);
            }
        }
        #endregion
        #endregion

        #region Controls
        /// <summary>
        /// Only disposed by Dispose; InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private StiColorBoxUX colorBoxColor;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelColor;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel lbFieldIs;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelType;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelStyle;
        private StiButtonX buttonBorderStyle;
        private StiButtonItemX buttonSolid;
        private StiButtonItemX buttonDash;
        private StiButtonItemX buttonDashDot;
        private StiButtonItemX buttonDashDotDot;
        private StiButtonItemX buttonDot;
        private StiButtonItemX buttonNone;
        private StiButtonX buttonSize;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelWidth;
        private StiButtonItemX biSize1;
        private StiButtonItemX biSize2;
        private StiButtonItemX biSize3;
        private StiButtonItemX biSize4;
        private StiButtonItemX biSize5;
        #endregion
    }
}
