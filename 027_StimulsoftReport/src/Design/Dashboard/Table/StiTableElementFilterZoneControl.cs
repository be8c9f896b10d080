/*
 * A WinForms row that edits one filter condition for a dashboard table column: a localized
 * condition list on the left and one or two value editors beside it. The constructor stores the
 * column type, fills the condition list to suit that type, matches editor widths and selects the
 * first condition. ComboBoxCondition_SelectedIndexChanged then shows one editor set (date pickers,
 * a True/False list, free-text combos, or expression boxes) by comparing the selected text with
 * localized strings. The expression checkbox seeds the expression boxes and re-runs that handler.
 * The editors are public fields.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Dashboard.Table
{
    #region StiTableElementFilterZoneControl
    [ToolboxItem(false)]
    public class StiTableElementFilterZoneControl : StiTableZoneControl
    {
        #region Fields
        private IStiDesignerBase designer;
        private System.Type columnType;
        private IContainer components = null;
        public StiCheckBox checkBoxExpression;
        public StiComboBox comboBoxBoolean;
        private StiLabel labelAnd;
        public StiDateTimePicker datePickerValue;
        public StiDateTimePicker datePickerValue2;
        public StiEditBox textBoxValue2;
        public StiEditBox textBoxValue;
        public StiComboBox comboBoxCondition;
        public StiComboBoxSystem comboBoxValue;
        public StiComboBoxSystem comboBoxValue2;
        #endregion

        #region Init
        /// <summary>
        /// Used by the forms designer; with a null column type the condition list holds only the
        /// two null checks, and the expression button does nothing.
        /// </summary>
        public StiTableElementFilterZoneControl()
            : this(null, null)
        {
        }

        public StiTableElementFilterZoneControl(IStiDesignerBase designer, System.Type columnType)
        {
            InitializeComponent();

            // When DesignMode is true, the designer, type, localized items and initial selections
            // are not set.
            if (DesignMode) return;

            this.designer = designer;
            this.columnType = columnType;

            Localize();
            DoScaling();

            // Must follow Localize, because the list is empty until then. Moving from index -1 to
            // 0 raises SelectedIndexChanged, which sets the first editor visibility.
            this.comboBoxCondition.SelectedIndex = 0;
            this.comboBoxBoolean.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the condition list in a fixed order. A string column gets 2+4+6+2+2 = 16 entries;
        /// a numeric or date column gets 2+6+2 = 10; any other non-null type gets 2+2 = 4.
        /// </summary>
        private void Localize()
        {
            this.labelAnd.Text = Loc.Get("Report", "FilterAnd").ToLowerInvariant();
            this.checkBoxExpression.Text = Loc.Get("PropertyEnum", "StiFilterDataTypeExpression");

            if (this.columnType != null)
            {
                this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionEqualTo"));
                this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

                if (this.columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionContaining"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionEndingWith"));
                }
                if (this.columnType.IsStringType() || this.columnType.IsNumericType() || this.columnType.IsDateType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionBetween"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionLessThan"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
                }
                if (this.columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsBlank"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNotBlank"));
                }
            }

            // Null checks are added for every column type, so the list is never empty.
            this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNotNull"));
        }

        private void DoScaling()
        {
            this.textBoxValue.Image = StiReportDesignImages.Actions.EditSmall();
            this.textBoxValue2.Image = StiReportDesignImages.Actions.EditSmall();

            // The value editors for each slot share one location, so equal widths let them replace
            // one another without shifting the layout.
            textBoxValue.Width = datePickerValue.Width = comboBoxValue.Width;
            textBoxValue2.Width = datePickerValue2.Width = comboBoxValue2.Width;

            // Widens the drop-down to the widest measured item. Max cannot fail on an empty
            // sequence, because Localize always adds at least two items.
            comboBoxCondition.DropDownWidth = comboBoxCondition.Items.Cast<string>().Max(x => TextRenderer.MeasureText(x, comboBoxCondition.Font).Width);
        }

        /// <summary>
        /// Moves focus to whichever first-value editor is currently visible, checked in a fixed
        /// priority order.
        /// </summary>
        public void FocusZoneControl()
        {
            this.Focus();

            if (this.textBoxValue.Visible)
                this.textBoxValue.Focus();
            else if (this.comboBoxValue.Visible)
                this.comboBoxValue.Focus();
            else if (this.datePickerValue.Visible)
                this.datePickerValue.Focus();
            else if (this.comboBoxBoolean.Visible)
                this.comboBoxBoolean.Focus();
        }
        #endregion

        #region Handlers
        private void Label_MouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Conditions are recognised by their localized text, so these Loc.Get keys must match
        /// those used in Localize.
        /// </summary>
        private void ComboBoxCondition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            var isBetweenCondition = (this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionBetween")) ||
                (this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionNotBetween"));

            // These conditions need no value, so every editor, including the expression checkbox,
            // is hidden.
            if (this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionIsNull") ||
                this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionIsNotNull") ||
                this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionIsBlank") ||
                this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionIsNotBlank"))
            {
                this.textBoxValue.Visible = false;
                this.textBoxValue2.Visible = false;
                this.comboBoxValue.Visible = false;
                this.comboBoxValue2.Visible = false;
                this.labelAnd.Visible = false;
                this.datePickerValue.Visible = false;
                this.datePickerValue2.Visible = false;
                this.comboBoxBoolean.Visible = false;
                this.checkBoxExpression.Visible = false;
            }
            else if (this.columnType.IsDateType() && !this.checkBoxExpression.Checked)
            {
                // Date columns without an expression use pickers. The second picker and the "and"
                // label appear only for between and not-between.
                this.datePickerValue.Visible = true;
                this.datePickerValue2.Visible = isBetweenCondition;
                this.labelAnd.Visible = isBetweenCondition;
                this.textBoxValue.Visible = false;
                this.textBoxValue2.Visible = false;
                this.comboBoxValue.Visible = false;
                this.comboBoxValue2.Visible = false;
                this.comboBoxBoolean.Visible = false;
                this.checkBoxExpression.Visible = true;
            }
            else if (this.columnType == typeof(bool) && !this.checkBoxExpression.Checked)
            {
                // Boolean columns without an expression offer only the True/False list.
                this.textBoxValue.Visible = false;
                this.textBoxValue2.Visible = false;
                this.comboBoxValue.Visible = false;
                this.comboBoxValue2.Visible = false;
                this.labelAnd.Visible = false;
                this.datePickerValue.Visible = false;
                this.datePickerValue2.Visible = false;
                this.comboBoxBoolean.Visible = true;
                this.checkBoxExpression.Visible = true;
            }
            else
            {
                // All other cases, including any column with an expression: a checked box shows
                // the edit boxes with the expression button; an unchecked box shows the editable
                // combos.
                this.textBoxValue.Visible = this.checkBoxExpression.Checked;
                this.textBoxValue2.Visible = this.checkBoxExpression.Checked && isBetweenCondition;
                this.comboBoxValue.Visible = !this.checkBoxExpression.Checked;
                this.comboBoxValue2.Visible = !this.checkBoxExpression.Checked && isBetweenCondition;
                this.labelAnd.Visible = isBetweenCondition;
                this.datePickerValue.Visible = false;
                this.datePickerValue2.Visible = false;
                this.comboBoxBoolean.Visible = false;
                this.checkBoxExpression.Visible = true;
            }

            // The checkbox is placed after the last value slot. Slot positions come from the text
            // boxes even when combos or pickers are shown; DoScaling gives them equal widths, so
            // their right edges match.
            this.checkBoxExpression.Location = isBetweenCondition
                ? new Point(this.textBoxValue2.Right + StiScaleUI.I12, this.checkBoxExpression.Location.Y)
                : new Point(this.textBoxValue.Right + StiScaleUI.I12, this.checkBoxExpression.Location.Y);
        }

        /// <summary>
        /// Checking the box copies the combo text into empty expression boxes so an entered value
        /// carries over. Unchecking copies nothing back. The layout handler then runs again.
        /// </summary>
        private void CheckBoxExpression_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.checkBoxExpression.Checked)
            {
                if (string.IsNullOrEmpty(this.textBoxValue.Text))
                {
                    this.textBoxValue.Text = this.comboBoxValue.Text;
                }

                if (string.IsNullOrEmpty(this.textBoxValue2.Text))
                {
                    this.textBoxValue2.Text = this.comboBoxValue2.Text;
                }
            }

            this.ComboBoxCondition_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Shared by both edit boxes. The sender identifies which box the expression editor writes
        /// to. Nothing happens without a designer.
        /// </summary>
        private void TextBoxValue_ButtonClick(object sender, System.EventArgs e)
        {
            if (this.designer != null)
            {
                StiTextEditor.EditExpression(
                    this.designer.Report,
                    sender as StiEditBox,
                    StiExpressionTip.Complex);
            }
        }
        #endregion

        #region IDisposable override
        /// <summary>
        /// Releases the designer-created component container, if any, before the base control
        /// disposes its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Several editors overlap on purpose: the first value slot sits at x 120 and the second at
        /// x 305. The selection handler's visibility settings decide which editor is seen.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxExpression = new StiCheckBox();
            this.comboBoxBoolean = new StiComboBox();
            this.labelAnd = new StiLabel();
            this.datePickerValue = new StiDateTimePicker();
            this.datePickerValue2 = new StiDateTimePicker();
            this.textBoxValue2 = new StiEditBox();
            this.textBoxValue = new StiEditBox();
            this.comboBoxCondition = new StiComboBox();
            this.comboBoxValue = new StiComboBoxSystem();
            this.comboBoxValue2 = new StiComboBoxSystem();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue2)).BeginInit();
            this.SuspendLayout();
            // 
            // checkBoxExpression
            // 
            this.checkBoxExpression.BackFill = StiFill.Transparent;
            this.checkBoxExpression.Location = new System.Drawing.Point(466, 8);
            this.checkBoxExpression.Name = "checkBoxExpression";
            this.checkBoxExpression.Size = new System.Drawing.Size(83, 24);
            this.checkBoxExpression.TabIndex = 3;
            this.checkBoxExpression.Text = "Expression";
            this.checkBoxExpression.CheckedChanged += new System.EventHandler(this.CheckBoxExpression_CheckedChanged);
            // 
            // comboBoxBoolean
            // 
            this.comboBoxBoolean.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBoolean.Items.AddRange(new object[] {
            "True",
            "False"});
            this.comboBoxBoolean.Location = new System.Drawing.Point(120, 8);
            this.comboBoxBoolean.Name = "comboBoxBoolean";
            this.comboBoxBoolean.Size = new System.Drawing.Size(152, 24);
            this.comboBoxBoolean.TabIndex = 6;
            this.comboBoxBoolean.Visible = false;
            // 
            // labelAnd
            // 
            this.labelAnd.BackFill = StiFill.None;
            this.labelAnd.Location = new System.Drawing.Point(273, 8);
            this.labelAnd.Name = "labelAnd";
            this.labelAnd.Size = new System.Drawing.Size(32, 24);
            this.labelAnd.TabIndex = 38;
            this.labelAnd.Text = "and";
            this.labelAnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelAnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);
            // 
            // datePickerValue
            // 
            this.datePickerValue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerValue.Location = new System.Drawing.Point(120, 8);
            this.datePickerValue.Name = "datePickerValue";
            this.datePickerValue.Size = new System.Drawing.Size(152, 24);
            this.datePickerValue.TabIndex = 4;
            // 
            // datePickerValue2
            // 
            this.datePickerValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerValue2.Location = new System.Drawing.Point(305, 8);
            this.datePickerValue2.Name = "datePickerValue2";
            this.datePickerValue2.Size = new System.Drawing.Size(152, 24);
            this.datePickerValue2.TabIndex = 5;
            // 
            // textBoxValue2
            // 
            this.textBoxValue2.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            this.textBoxValue2.Location = new System.Drawing.Point(305, 8);
            this.textBoxValue2.Name = "textBoxValue2";
            this.textBoxValue2.Size = new System.Drawing.Size(152, 24);
            this.textBoxValue2.TabIndex = 7;
            this.textBoxValue2.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);
            // 
            // textBoxValue
            // 
            this.textBoxValue.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            this.textBoxValue.Location = new System.Drawing.Point(120, 8);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(152, 24);
            this.textBoxValue.TabIndex = 6;
            this.textBoxValue.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);
            // 
            // comboBoxCondition
            // 
            this.comboBoxCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition.Location = new System.Drawing.Point(8, 8);
            this.comboBoxCondition.Name = "comboBoxCondition";
            this.comboBoxCondition.Size = new System.Drawing.Size(104, 24);
            this.comboBoxCondition.TabIndex = 0;
            this.comboBoxCondition.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCondition_SelectedIndexChanged);
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxValue.Location = new System.Drawing.Point(120, 8);
            this.comboBoxValue.MaxDropDownItems = 15;
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(152, 24);
            this.comboBoxValue.TabIndex = 1;
            // 
            // comboBoxValue2
            // 
            this.comboBoxValue2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxValue2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxValue2.Location = new System.Drawing.Point(305, 8);
            this.comboBoxValue2.MaxDropDownItems = 15;
            this.comboBoxValue2.Name = "comboBoxValue2";
            this.comboBoxValue2.Size = new System.Drawing.Size(152, 24);
            this.comboBoxValue2.TabIndex = 2;
            // 
            // StiTableElementFilterZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxValue2);
            this.Controls.Add(this.comboBoxValue);
            this.Controls.Add(this.checkBoxExpression);
            this.Controls.Add(this.comboBoxBoolean);
            this.Controls.Add(this.labelAnd);
            this.Controls.Add(this.datePickerValue);
            this.Controls.Add(this.datePickerValue2);
            this.Controls.Add(this.textBoxValue2);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.comboBoxCondition);
            this.Name = "StiTableElementFilterZoneControl";
            this.Size = new System.Drawing.Size(550, 39);
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datePickerValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxValue2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
