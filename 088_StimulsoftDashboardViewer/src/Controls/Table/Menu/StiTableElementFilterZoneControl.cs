/*
 * Builds a one-row filter editor for a table column: a condition drop-down followed by value
 * editors whose kind depends on the column type and the chosen condition. The constructor fills
 * the condition list from the column type, aligns and sizes the editors, then selects the first
 * condition and the first boolean item. Selecting a condition, or toggling the Expression check
 * box, re-runs one handler that decides which editors are visible. Date columns get date pickers,
 * bool columns a True/False list, and other columns combo boxes, or edit boxes when Expression is
 * checked. The second editor and the "and" label appear only for the two between conditions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.Menu
{
    /// <summary>
    /// ToolboxItem(false) keeps the control out of the Visual Studio toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTableElementFilterZoneControl : StiTableZoneControl
    {
        #region Fields

        private IStiDesignerBase designer;

        /// <summary>
        /// Decides which conditions Localize lists and which editor the condition handler shows.
        /// When it is null, the list holds only the two null checks.
        /// </summary>
        private Type columnType;

        #endregion

        #region Constructors

        /// <summary>
        /// Passes null for both arguments, so the condition list offers only Is null and Is not
        /// null.
        /// </summary>
        public StiTableElementFilterZoneControl()
            : this(null, null)
        {

        }

        public StiTableElementFilterZoneControl(IStiDesignerBase designer, Type columnType)
        {
            // Must run before Localize and DoScaling, which both touch the child controls it
            // creates.
            InitializeComponent();

            // Returning here leaves the condition list empty, so the SelectedIndex assignment
            // below, which would throw on an empty list, is never reached.
            if (DesignMode) return;
            this.designer = designer;
            this.columnType = columnType;

            // Localize must come before DoScaling, because DoScaling sizes the drop-down from the
            // items that Localize adds.
            Localize();
            DoScaling();

            // Raises SelectedIndexChanged, so the editor layout matches the first condition from
            // the start: Equal to for a typed column, Is null otherwise.
            comboBoxCondition.SelectedIndex = 0;
            this.comboBoxBoolean.SelectedIndex = 0;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the condition list by column type. A string column gets 2+4+6+2+2 = 16 items, a
        /// numeric or date column 2+6+2 = 10, any other type 4, and a null type 2. The condition
        /// handler matches on these localized texts, not on indexes, so both must use the same Loc
        /// keys.
        /// </summary>
        private void Localize()
        {
            this.labelAnd.Text = Loc.Get("Report", "FilterAnd").ToLowerInvariant();

            this.checkBoxExpression.Text = Loc.Get("PropertyEnum", "StiFilterDataTypeExpression");

            if (columnType != null)
            {
                this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionEqualTo"));
                this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

                if (columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionContaining"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionEndingWith"));
                }

                if (columnType.IsStringType() || columnType.IsNumericType() || columnType.IsDateType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionBetween"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionLessThan"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
                }

                if (columnType.IsStringType())
                {
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsBlank"));
                    this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNotBlank"));
                }
            }

            this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(Loc.Get("PropertyEnum", "StiFilterConditionIsNotNull"));
        }

        /// <summary>
        /// The text and date editors share their X position with the matching combo box. Copying
        /// the combo widths lets them swap in place without shifting the row.
        /// </summary>
        private void DoScaling()
        {
            this.textBoxValue.Image = StiDashboardViewerImages.Editors.EditSmall();
            this.textBoxValue2.Image = StiDashboardViewerImages.Editors.EditSmall();

            this.textBoxValue.Width = this.datePickerValue.Width = this.comboBoxValue.Width;
            this.textBoxValue2.Width = this.datePickerValue2.Width = this.comboBoxValue2.Width;

            this.textBoxValue.FixedHeight = this.textBoxValue2.FixedHeight = false;
            this.textBoxValue.Height = this.textBoxValue2.Height = this.comboBoxValue.Height;

            // Only on scaled UIs, each editor is centered vertically. For example, a Height of 36
            // and an editor height of 25 give Top = 5.
            if (StiScaleUI.Factor > 1)
            {
                this.comboBoxCondition.Top = (this.Height - this.comboBoxCondition.Height) / 2;
                this.datePickerValue.Top = (this.Height - this.datePickerValue.Height) / 2;
                this.datePickerValue2.Top = (this.Height - this.datePickerValue2.Height) / 2;
                this.comboBoxValue.Top = (this.Height - this.comboBoxValue.Height) / 2;
                this.comboBoxValue2.Top = (this.Height - this.comboBoxValue2.Height) / 2;
                this.comboBoxBoolean.Top = (this.Height - this.comboBoxBoolean.Height) / 2;
                this.textBoxValue.Top = (this.Height - this.textBoxValue.Height) / 2;
                this.textBoxValue2.Top = (this.Height - this.textBoxValue2.Height) / 2;
            }

            this.checkBoxExpression.Top = (this.Height - this.checkBoxExpression.Height) / 2;
            // Sets the drop-down width to the widest measured item text. Max never sees an empty
            // list, because Localize always adds the two null checks.
            this.comboBoxCondition.DropDownWidth = this.comboBoxCondition.Items.Cast<string>().Max(x => TextRenderer.MeasureText(x, this.comboBoxCondition.Font).Width);
        }

        /// <summary>
        /// Focuses the control itself, then the first visible value editor, checked in the order
        /// text box, combo, date picker, boolean. Under a null or blank condition none is visible,
        /// so focus stays on the control.
        /// </summary>
        public void FocusZoneControl()
        {
            this.Focus();

            if (this.textBoxValue.Visible)
            {
                this.textBoxValue.Focus();
            }
            else if (this.comboBoxValue.Visible)
            {
                this.comboBoxValue.Focus();
            }
            else if (this.datePickerValue.Visible)
            {
                this.datePickerValue.Focus();
            }
            else if (this.comboBoxBoolean.Visible)
            {
                this.comboBoxBoolean.Focus();
            }
        }

        /// <summary>
        /// Clicking the "and" label moves focus to the zone control.
        /// </summary>
        private void Label_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
        }

        private void ComboBoxCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares the displayed text with the localized names that Localize added.
            var isBetweenCondition = 
                this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionBetween") || 
                this.comboBoxCondition.Text == Loc.Get("PropertyEnum", "StiFilterConditionNotBetween");

            // Null and blank conditions take no value, so every editor and the Expression check
            // box are hidden.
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
                // The Expression check box chooses between free-text edit boxes and value combo
                // boxes. The second editor of either kind shows only for between conditions.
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

            // Places the check box StiScaleUI.I12 to the right of the last edit box. The edit-box
            // bounds also suit the combos, since DoScaling gave both the same width. For a between
            // condition, textBoxValue2.Right is 305 + 153 = 458 at design size.
            this.checkBoxExpression.Location = isBetweenCondition 
                ? new Point(this.textBoxValue2.Right + StiScaleUI.I12, this.checkBoxExpression.Location.Y)
                : new Point(this.textBoxValue.Right + StiScaleUI.I12, this.checkBoxExpression.Location.Y);
        }

        /// <summary>
        /// When Expression is turned on, each empty edit box takes the text of its combo box, so
        /// the value already chosen carries over. Edit boxes that already hold text keep it.
        /// </summary>
        private void CheckBoxExpression_CheckedChanged(object sender, EventArgs e)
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

            // Visibility depends on Checked, so the layout handler is re-run after each toggle.
            this.ComboBoxCondition_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Both edit boxes share this handler, and sender is the box whose button was clicked. Its
        /// text changes only when the editor dialog closes with OK.
        /// </summary>
        private void TextBoxValue_ButtonClick(object sender, EventArgs e)
        {
            var textBox = sender as StiEditBox;

            using (var form = new StiTextEditorForm(textBox.Text))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    textBox.Text = form.TextValue;
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container before the base class releases the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The editors are public so that callers can read the chosen condition and values
        /// directly.
        /// </summary>
        public CheckBox checkBoxExpression;
        public ComboBox comboBoxBoolean;
        private Label labelAnd;
        public DateTimePicker datePickerValue;
        public DateTimePicker datePickerValue2;
        public StiEditBox textBoxValue2;
        public StiEditBox textBoxValue;
        public ComboBox comboBoxCondition;
        public ComboBox comboBoxValue;
        public ComboBox comboBoxValue2;

        /// <summary>
        /// Value editors overlap on purpose: the first-value editors sit at X 120 and the
        /// second-value editors at X 305, and the condition handler shows only one kind at a time.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiTableElementFilterZoneControl));
            this.checkBoxExpression = new System.Windows.Forms.CheckBox();
            this.comboBoxBoolean = new System.Windows.Forms.ComboBox();
            this.labelAnd = new System.Windows.Forms.Label();
            this.datePickerValue = new System.Windows.Forms.DateTimePicker();
            this.datePickerValue2 = new System.Windows.Forms.DateTimePicker();
            this.textBoxValue2 = new Stimulsoft.Controls.StiEditBox();
            this.textBoxValue = new Stimulsoft.Controls.StiEditBox();
            this.comboBoxCondition = new System.Windows.Forms.ComboBox();
            this.comboBoxValue = new System.Windows.Forms.ComboBox();
            this.comboBoxValue2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // checkBoxExpression
            // 
            this.checkBoxExpression.AutoSize = true;
            this.checkBoxExpression.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxExpression.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxExpression.Location = new System.Drawing.Point(466, 9);
            this.checkBoxExpression.Name = "checkBoxExpression";
            this.checkBoxExpression.Size = new System.Drawing.Size(83, 18);
            this.checkBoxExpression.TabIndex = 8;
            this.checkBoxExpression.Text = "Expression";
            this.checkBoxExpression.UseVisualStyleBackColor = false;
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
            this.comboBoxBoolean.Size = new System.Drawing.Size(152, 21);
            this.comboBoxBoolean.TabIndex = 6;
            this.comboBoxBoolean.Visible = false;
            // 
            // labelAnd
            // 
            this.labelAnd.BackColor = System.Drawing.Color.Transparent;
            this.labelAnd.ForeColor = System.Drawing.Color.DimGray;
            this.labelAnd.Location = new System.Drawing.Point(273, 8);
            this.labelAnd.Name = "labelAnd";
            this.labelAnd.Size = new System.Drawing.Size(32, 20);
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
            this.datePickerValue.Size = new System.Drawing.Size(152, 20);
            this.datePickerValue.TabIndex = 4;
            // 
            // datePickerValue2
            // 
            this.datePickerValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datePickerValue2.Location = new System.Drawing.Point(305, 8);
            this.datePickerValue2.Name = "datePickerValue2";
            this.datePickerValue2.Size = new System.Drawing.Size(152, 20);
            this.datePickerValue2.TabIndex = 5;
            // 
            // textBoxValue2
            // 
            this.textBoxValue2.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxValue2.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("textBoxValue2.ButtonIcon")));
            this.textBoxValue2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxValue2.Location = new System.Drawing.Point(305, 8);
            this.textBoxValue2.Name = "textBoxValue2";
            this.textBoxValue2.Size = new System.Drawing.Size(153, 21);
            this.textBoxValue2.TabIndex = 7;
            this.textBoxValue2.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);
            // 
            // textBoxValue
            // 
            this.textBoxValue.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxValue.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("textBoxValue.ButtonIcon")));
            this.textBoxValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textBoxValue.Location = new System.Drawing.Point(120, 8);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(153, 21);
            this.textBoxValue.TabIndex = 6;
            this.textBoxValue.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);
            // 
            // comboBoxCondition
            // 
            this.comboBoxCondition.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCondition.Location = new System.Drawing.Point(8, 8);
            this.comboBoxCondition.Name = "comboBoxCondition";
            this.comboBoxCondition.Size = new System.Drawing.Size(104, 21);
            this.comboBoxCondition.TabIndex = 1;
            this.comboBoxCondition.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCondition_SelectedIndexChanged);
            // 
            // comboBoxValue
            // 
            this.comboBoxValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxValue.Location = new System.Drawing.Point(120, 8);
            this.comboBoxValue.MaxDropDownItems = 15;
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(152, 21);
            this.comboBoxValue.TabIndex = 2;
            // 
            // comboBoxValue2
            // 
            this.comboBoxValue2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxValue2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxValue2.Location = new System.Drawing.Point(305, 8);
            this.comboBoxValue2.MaxDropDownItems = 15;
            this.comboBoxValue2.Name = "comboBoxValue2";
            this.comboBoxValue2.Size = new System.Drawing.Size(152, 21);
            this.comboBoxValue2.TabIndex = 3;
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
            this.Size = new System.Drawing.Size(550, 36);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
