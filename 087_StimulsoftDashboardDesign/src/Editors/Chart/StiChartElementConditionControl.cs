/*
 * Edits one conditional-formatting rule of a chart element in a WinForms panel: it loads a
 * StiChartElementCondition into pickers for value meter, data type, comparison, value, color and
 * marker settings, and builds a new condition from them on request. The constructor stores the
 * chart element and condition, then Build fills the lists through FillFieldsIs and sets the value
 * editor. Selection changes on cbItem and cbDataType run UpdateState, which shows or hides the
 * marker and value editors and rebuilds the comparison list. GetChartElementCondition reads the
 * controls back, writing dates in en-US format so that Build can parse them again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Chart;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Base.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    /// <summary>
    /// Designer-built panel; InitializeComponent lays out a top row (field, data type, condition,
    /// value) and a second row (color, marker type, marker angle), and wires only cbItem and
    /// cbDataType to UpdateState.
    /// </summary>
    public class StiChartElementConditionControl : StiZoneControl
    {
        #region Private Class ComboBoxItem
        /// <summary>
        /// Entry of cbItem for one value meter of the chart; the list shows Text through ToString,
        /// while Key and SeriesType drive saving and marker visibility.
        /// </summary>
        internal class StiChartMeterComboBoxItem
        {
            #region Properties
            public string Text { get; set; }

            public StiChartConditionalField Field { get; set; }

            /// <summary>
            /// Compared with condition.KeyValueMeter to preselect the entry and returned as the
            /// meter key of the rebuilt condition.
            /// </summary>
            public string Key { get; set; }

            /// <summary>
            /// Copied from the meter; UpdateState checks it to decide whether marker controls
            /// apply.
            /// </summary>
            public StiChartSeriesType SeriesType { get; set; }
            #endregion

            #region Methods
            public override string ToString()
            {
                return this.Text;
            }
            #endregion
        }
        #endregion

        #region Fields
        /// <summary>
        /// Source of the meters listed in cbItem; set once in the constructor.
        /// </summary>
        StiChartElement chartElement;
        /// <summary>
        /// Condition being edited; it is only read, since GetChartElementCondition returns a new
        /// object instead of changing this one.
        /// </summary>
        StiChartElementCondition condition;
        private System.ComponentModel.IContainer components;
        private Button buttonExpression;
        public DateTimePicker dtpValue;
        private StiHitTestVisibleLabel lbFieldIs;
        public TextBox tbValue;
        public StiComboBox cbDataType;
        public StiComboBox cbItem;
        public StiComboBox cbCondition;
        private StiHitTestVisibleLabel lbCondition;
        private StiHitTestVisibleLabel lbDataType;
        private StiHitTestVisibleLabel lbValue;
        /// <summary>
        /// Range is set in InitializeComponent with Minimum as the negative of Maximum; assigning a
        /// MarkerAngle outside it makes NumericUpDown throw.
        /// </summary>
        public NumericUpDown numericUpDownMarkerAngel;
        public StiComboBox comboBoxMarkerType;
        public StiHitTestVisibleLabel labelMarkerAngel;
        public StiHitTestVisibleLabel labelMarkerType;
        public StiColorBox colorBoxColor;
        private StiHitTestVisibleLabel lbColor;
        public StiGroupLine groupLine;
        #endregion

        #region Methods
        public StiChartElementConditionControl(StiChartElement chartElement, StiChartElementCondition condition)
        {
            InitializeComponent();

            // In the forms designer there is no chart element, so localization and Build are
            // skipped and the panel keeps its design-time texts.
            if (this.DesignMode) return;

            this.DrawBorder = false;
            this.Localize();
            // Gives the picker a current date so it holds a sensible value when the condition is
            // not a DateTime one or its stored date fails to parse.
            this.dtpValue.Value = DateTime.Now;

            // Both fields must be set before Build, because Build and the UpdateState calls raised
            // by its list selections read them.
            this.chartElement = chartElement;
            this.condition = condition;

            this.Build();
        }

        private void Localize()
        {
            this.lbColor.Text = StiLocalization.Get("PropertyMain", "Color");
            this.lbCondition.Text = StiLocalization.Get("PropertyMain", "Condition");
            this.lbFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            this.lbDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.lbValue.Text = StiLocalization.Get("PropertyMain", "Value");
            this.labelMarkerAngel.Text = StiLocalization.Get("PropertyMain", "MarkerAngle");
            this.labelMarkerType.Text = StiLocalization.Get("PropertyMain", "MarkerType");
        }

        private void cbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void cbItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        /// <summary>
        /// Lists and choices are compared by their localized display text, so every string here
        /// must come from the same StiLocalization keys that Build and the converters in
        /// StiFilterHelper use.
        /// </summary>
        private void UpdateState()
        {
            if (this.cbItem.SelectedItem is StiChartMeterComboBoxItem)
            {
                StiChartMeterComboBoxItem cbItem = this.cbItem.SelectedItem as StiChartMeterComboBoxItem;

                // Only these series types draw point markers, so only for them are the marker type
                // and angle editors shown; for any other series they are hidden but still read on
                // save.
                if (
                    cbItem.SeriesType == StiChartSeriesType.AreaSpline ||
                    cbItem.SeriesType == StiChartSeriesType.AreaSplineStepArea ||
                    cbItem.SeriesType == StiChartSeriesType.AreaStepArea ||
                    cbItem.SeriesType == StiChartSeriesType.Bubble ||
                    cbItem.SeriesType == StiChartSeriesType.LineSpline ||
                    cbItem.SeriesType == StiChartSeriesType.LineSplineStepLine ||
                    cbItem.SeriesType == StiChartSeriesType.LineStepLine ||
                    cbItem.SeriesType == StiChartSeriesType.RadarLine ||
                    cbItem.SeriesType == StiChartSeriesType.RadarPoint ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineArea ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineAreaSpline ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineBar ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineColumn ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineLine ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineLineSpline ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineWinLossLine ||
                    cbItem.SeriesType == StiChartSeriesType.SparklineWinLossColumn ||
                    cbItem.SeriesType == StiChartSeriesType.Scatter ||
                    cbItem.SeriesType == StiChartSeriesType.ScatterSpline ||
                    cbItem.SeriesType == StiChartSeriesType.ScatterLine)
                {
                    this.labelMarkerAngel.Visible =
                        this.labelMarkerType.Visible =
                        this.comboBoxMarkerType.Visible  = 
                        this.numericUpDownMarkerAngel.Visible = true;

                    // Rebuilt from the condition on each call and filled in enum order; if no
                    // entry matches condition.MarkerType, nothing is selected.
                    this.comboBoxMarkerType.Items.Clear();
                    foreach (StiMarkerType markerType in System.Enum.GetValues(typeof(StiMarkerType)))
                    {
                        this.comboBoxMarkerType.Items.Add(StiLocalization.Get("PropertyEnum", "StiMarkerType" + markerType.ToString()));
                        if (markerType == this.condition.MarkerType) this.comboBoxMarkerType.SelectedIndex = this.comboBoxMarkerType.Items.Count - 1;
                    }

                    this.numericUpDownMarkerAngel.Value = (decimal)this.condition.MarkerAngle;
                }
                else
                {
                    this.labelMarkerAngel.Visible =
                        this.labelMarkerType.Visible =
                        this.comboBoxMarkerType.Visible =
                        this.numericUpDownMarkerAngel.Visible = false;
                }
            }

            // Exactly one of the two overlapping value editors is visible: the date picker for
            // DateTime, the text box for every other type.
            this.dtpValue.Visible = this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime");
            this.tbValue.Visible = this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime");
            this.buttonExpression.Visible = this.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression");

            // While the expression button is shown, the comparison and data type cannot be
            // changed.
            this.cbCondition.Enabled = !this.buttonExpression.Visible;
            this.lbCondition.Enabled = !this.buttonExpression.Visible;
            this.cbDataType.Enabled = !this.buttonExpression.Visible;
            this.lbDataType.Enabled = !this.buttonExpression.Visible;

            // The current choice is saved before the list is cleared so it can be restored when it
            // is still valid for the new data type.
            string text = this.cbCondition.Text;
            this.cbCondition.Items.Clear();
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Numeric and DateTime types, and an empty data type, get the four ordering
            // comparisons, so Boolean ends up with only EqualTo and NotEqualTo.
            if (this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
                this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            // Strings get text matching instead of ordering, for six items in all: EqualTo,
            // NotEqualTo, Containing, NotContaining, BeginningWith, EndingWith.
            if (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            // Example: with GreaterThan chosen, switching Numeric to Boolean drops GreaterThan
            // from the list, so the loop finds no match and selection falls back to index 0,
            // EqualTo.
            foreach (string name in this.cbCondition.Items)
            {
                if (name == text)
                {
                    this.cbCondition.Text = text;
                    return;
                }
            }

            this.cbCondition.SelectedIndex = 0;
        }

        /// <summary>
        /// Order matters: meters first, then the full comparison list with the stored condition
        /// selected, then the data type, so that if choosing the data type raises
        /// SelectedIndexChanged, UpdateState narrows the list and keeps the stored comparison.
        /// </summary>
        private void Build()
        {
            // Turns the enum values into the localized strings used as list entries.
            string conditionStr = StiFilterHelper.ConvertConditionToString(this.condition.Condition);
            string dataTypeStr = StiFilterHelper.ConvertDataTypeToString(this.condition.DataType);
            this.colorBoxColor.SelectedColor = this.condition.Color;

            this.FillFieldsIs();

            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            this.cbCondition.Text = conditionStr;

            this.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeNumeric"));
            this.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"));
            this.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
            this.cbDataType.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"));
            this.cbDataType.Text = dataTypeStr;

            // The stored value is parsed with en-US rules to match how GetChartElementCondition
            // writes it; if parsing fails, the picker keeps the date set in the constructor.
            if (dataTypeStr == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                DateTime dateTime;
                if (DateTime.TryParse(this.condition.Value, new CultureInfo("en-US", false), DateTimeStyles.None, out dateTime))
                    this.dtpValue.Value = dateTime;
            }
            else
            {
                this.tbValue.Text = this.condition.Value;
            }

            this.Width = 1;
        }

        /// <summary>
        /// Adds one entry per value meter and selects the one whose key matches the condition; with
        /// several matches the last one stays selected, with none the first entry is used, and with
        /// no meters nothing is selected.
        /// </summary>
        private void FillFieldsIs()
        {
            bool isFirst = true;
            foreach (StiValueChartMeter item in this.chartElement.Values)
            {
                StiChartMeterComboBoxItem cbItem = new StiChartMeterComboBoxItem
                {
                    Text = item.GetLabel(),
                    Key = item.Key,
                    SeriesType = item.SeriesType
                };
                
                this.cbItem.Items.Add(cbItem);
                if (item.Key == this.condition.KeyValueMeter)
                {
                    // Selecting here can raise SelectedIndexChanged and so run UpdateState while
                    // the data type list is still empty.
                    this.cbItem.SelectedItem = cbItem;
                    isFirst = false;
                }
            }

            if (isFirst && this.cbItem.Items.Count > 0)
            {
                this.cbItem.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Expects a selected entry in cbItem; if the chart has no value meters, SelectedItem is
        /// null and reading Key throws.
        /// </summary>
        public StiChartElementCondition GetChartElementCondition()
        {
            string keyItem = ((StiChartMeterComboBoxItem)this.cbItem.SelectedItem).Key;
            StiFilterCondition condition = StiFilterHelper.ConvertStringToCondition(this.cbCondition.Text);
            StiFilterDataType dataType = StiFilterHelper.ConvertStringToDataType(this.cbDataType.Text);
            // The marker type is converted from the displayed text even when the marker editors
            // are hidden for the chosen series.
            StiMarkerType markerType = StiFilterHelper.ConvertStringToMarkerType(this.comboBoxMarkerType.Text);
            string value = null;

            if (dataType == StiFilterDataType.DateTime)
            {
                // The thread culture is switched to en-US only for formatting, so the short date
                // always uses month/day/year order; finally restores the caller's culture even if
                // formatting throws.
                CultureInfo oldThreadCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    value = this.dtpValue.Value.ToShortDateString();
                }
                finally
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = oldThreadCulture;
                }
            }
            else
            {
                value = this.tbValue.Text;
            }

            // The angle is narrowed from decimal to float, and the color is taken as currently
            // shown in the color box.
            return new StiChartElementCondition(
                keyItem, this.colorBoxColor.SelectedColor, dataType,
                condition, value, markerType, (float)this.numericUpDownMarkerAngel.Value);
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base control
        /// releases its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiChartElementConditionControl));
            this.buttonExpression = new System.Windows.Forms.Button();
            this.dtpValue = new System.Windows.Forms.DateTimePicker();
            this.lbFieldIs = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.cbDataType = new Stimulsoft.Controls.StiComboBox();
            this.cbItem = new Stimulsoft.Controls.StiComboBox();
            this.cbCondition = new Stimulsoft.Controls.StiComboBox();
            this.lbCondition = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.lbDataType = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.lbValue = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.numericUpDownMarkerAngel = new System.Windows.Forms.NumericUpDown();
            this.comboBoxMarkerType = new Stimulsoft.Controls.StiComboBox();
            this.labelMarkerAngel = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelMarkerType = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.colorBoxColor = new Stimulsoft.Controls.StiColorBox();
            this.lbColor = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.groupLine = new Stimulsoft.Controls.StiGroupLine();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarkerAngel)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonExpression
            // 
            this.buttonExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExpression.Image = ((System.Drawing.Image)(resources.GetObject("buttonExpression.Image")));
            this.buttonExpression.Location = new System.Drawing.Point(478, 27);
            this.buttonExpression.Name = "buttonExpression";
            this.buttonExpression.Size = new System.Drawing.Size(25, 22);
            this.buttonExpression.TabIndex = 6;
            this.buttonExpression.UseVisualStyleBackColor = true;
            this.buttonExpression.Visible = false;
            // 
            // dtpValue
            // 
            this.dtpValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue.Location = new System.Drawing.Point(362, 28);
            this.dtpValue.Name = "dtpValue";
            this.dtpValue.Size = new System.Drawing.Size(139, 20);
            this.dtpValue.TabIndex = 4;
            // 
            // lbFieldIs
            // 
            this.lbFieldIs.BackColor = System.Drawing.Color.Transparent;
            this.lbFieldIs.Location = new System.Drawing.Point(14, 12);
            this.lbFieldIs.Name = "lbFieldIs";
            this.lbFieldIs.Size = new System.Drawing.Size(104, 16);
            this.lbFieldIs.TabIndex = 34;
            this.lbFieldIs.Text = "Field Is";
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbValue.Location = new System.Drawing.Point(362, 28);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(139, 20);
            this.tbValue.TabIndex = 5;
            // 
            // cbDataType
            // 
            this.cbDataType.BackColor = System.Drawing.SystemColors.Window;
            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.Location = new System.Drawing.Point(130, 28);
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.Size = new System.Drawing.Size(104, 21);
            this.cbDataType.TabIndex = 2;
            this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.cbDataType_SelectedIndexChanged);
            // 
            // cbItem
            // 
            this.cbItem.BackColor = System.Drawing.SystemColors.Window;
            this.cbItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItem.Location = new System.Drawing.Point(14, 28);
            this.cbItem.Name = "cbItem";
            this.cbItem.Size = new System.Drawing.Size(104, 21);
            this.cbItem.TabIndex = 1;
            this.cbItem.SelectedIndexChanged += new System.EventHandler(this.cbItem_SelectedIndexChanged);
            // 
            // cbCondition
            // 
            this.cbCondition.BackColor = System.Drawing.SystemColors.Window;
            this.cbCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCondition.DropDownWidth = 200;
            this.cbCondition.Location = new System.Drawing.Point(246, 28);
            this.cbCondition.Name = "cbCondition";
            this.cbCondition.Size = new System.Drawing.Size(104, 21);
            this.cbCondition.TabIndex = 3;
            // 
            // lbCondition
            // 
            this.lbCondition.BackColor = System.Drawing.Color.Transparent;
            this.lbCondition.Location = new System.Drawing.Point(246, 12);
            this.lbCondition.Name = "lbCondition";
            this.lbCondition.Size = new System.Drawing.Size(104, 16);
            this.lbCondition.TabIndex = 35;
            this.lbCondition.Text = "Condition";
            // 
            // lbDataType
            // 
            this.lbDataType.BackColor = System.Drawing.Color.Transparent;
            this.lbDataType.Location = new System.Drawing.Point(130, 12);
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.Size = new System.Drawing.Size(104, 16);
            this.lbDataType.TabIndex = 32;
            this.lbDataType.Text = "Data Type";
            // 
            // lbValue
            // 
            this.lbValue.BackColor = System.Drawing.Color.Transparent;
            this.lbValue.Location = new System.Drawing.Point(363, 12);
            this.lbValue.Name = "lbValue";
            this.lbValue.Size = new System.Drawing.Size(112, 16);
            this.lbValue.TabIndex = 33;
            this.lbValue.Text = "Value";
            // 
            // numericUpDownMarkerAngel
            // 
            this.numericUpDownMarkerAngel.Location = new System.Drawing.Point(301, 74);
            this.numericUpDownMarkerAngel.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericUpDownMarkerAngel.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.numericUpDownMarkerAngel.Name = "numericUpDownMarkerAngel";
            this.numericUpDownMarkerAngel.Size = new System.Drawing.Size(120, 20);
            this.numericUpDownMarkerAngel.TabIndex = 9;
            this.numericUpDownMarkerAngel.Visible = false;
            // 
            // comboBoxMarkerType
            // 
            this.comboBoxMarkerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMarkerType.FormattingEnabled = true;
            this.comboBoxMarkerType.Location = new System.Drawing.Point(186, 74);
            this.comboBoxMarkerType.Name = "comboBoxMarkerType";
            this.comboBoxMarkerType.Size = new System.Drawing.Size(104, 21);
            this.comboBoxMarkerType.TabIndex = 8;
            this.comboBoxMarkerType.Visible = false;
            // 
            // labelMarkerAngel
            // 
            this.labelMarkerAngel.BackColor = System.Drawing.Color.Transparent;
            this.labelMarkerAngel.Location = new System.Drawing.Point(301, 56);
            this.labelMarkerAngel.Name = "labelMarkerAngel";
            this.labelMarkerAngel.Size = new System.Drawing.Size(112, 16);
            this.labelMarkerAngel.TabIndex = 40;
            this.labelMarkerAngel.Text = "Marker Angle";
            this.labelMarkerAngel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMarkerAngel.Visible = false;
            // 
            // labelMarkerType
            // 
            this.labelMarkerType.BackColor = System.Drawing.Color.Transparent;
            this.labelMarkerType.Location = new System.Drawing.Point(186, 57);
            this.labelMarkerType.Name = "labelMarkerType";
            this.labelMarkerType.Size = new System.Drawing.Size(104, 16);
            this.labelMarkerType.TabIndex = 41;
            this.labelMarkerType.Text = "Marker Type";
            this.labelMarkerType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelMarkerType.Visible = false;
            // 
            // colorBoxColor
            // 
            this.colorBoxColor.BackColor = System.Drawing.SystemColors.Window;
            this.colorBoxColor.Flat = false;
            this.colorBoxColor.Location = new System.Drawing.Point(14, 74);
            this.colorBoxColor.Name = "colorBoxColor";
            this.colorBoxColor.SelectedColor = System.Drawing.Color.Transparent;
            this.colorBoxColor.Size = new System.Drawing.Size(160, 21);
            this.colorBoxColor.TabIndex = 7;
            // 
            // lbColor
            // 
            this.lbColor.BackColor = System.Drawing.Color.Transparent;
            this.lbColor.Location = new System.Drawing.Point(14, 57);
            this.lbColor.Name = "lbColor";
            this.lbColor.Size = new System.Drawing.Size(160, 16);
            this.lbColor.TabIndex = 39;
            this.lbColor.Text = "Color";
            this.lbColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupLine
            // 
            this.groupLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupLine.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.groupLine.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.groupLine.Location = new System.Drawing.Point(0, 106);
            this.groupLine.Name = "groupLine";
            this.groupLine.Size = new System.Drawing.Size(514, 2);
            this.groupLine.TabIndex = 72;
            // 
            // StiChartElementConditionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupLine);
            this.Controls.Add(this.numericUpDownMarkerAngel);
            this.Controls.Add(this.comboBoxMarkerType);
            this.Controls.Add(this.labelMarkerAngel);
            this.Controls.Add(this.labelMarkerType);
            this.Controls.Add(this.colorBoxColor);
            this.Controls.Add(this.lbColor);
            this.Controls.Add(this.buttonExpression);
            this.Controls.Add(this.dtpValue);
            this.Controls.Add(this.lbFieldIs);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.cbDataType);
            this.Controls.Add(this.cbItem);
            this.Controls.Add(this.cbCondition);
            this.Controls.Add(this.lbCondition);
            this.Controls.Add(this.lbDataType);
            this.Controls.Add(this.lbValue);
            this.Name = "StiChartElementConditionControl";
            this.Size = new System.Drawing.Size(514, 108);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMarkerAngel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
