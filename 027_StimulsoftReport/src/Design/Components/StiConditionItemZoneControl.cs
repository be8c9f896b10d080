/*
 * Edits one filter condition inside a conditions editor form: a field-kind combo, a data type, a
 * column tree, a condition and one or two operand editors. Three SelectedIndexChanged handlers
 * drive the layout. The item and data-type handlers both end by calling
 * ComboBoxCondition_SelectedIndexChanged, which decides which operand editors are visible by
 * comparing combo box text against localized enum captions. The data-type handler also rebuilds
 * the condition list and tries to keep the previous choice. The constructor builds the controls
 * and, outside design mode, stores the owner form and report, localizes labels and equalizes
 * control heights.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.DraleBex;

namespace Stimulsoft.Report.Design.Components
{
    [ToolboxItem(false)]
    public class StiConditionItemZoneControl : StiZoneControl
    {
        #region Fields
        private StiLabel lbFieldIs;
        public StiComboBox cbItem;
        public StiComboBox cbCondition;
        public StiEditBox tbExpression;
        private StiLabel lbColumn;
        public StiEditBox tbValue2;
        public StiEditBox tbValue1;
        public StiTreeViewBox cbColumn;
        public StiComboBox cbDataType;
        private StiLabel lbDataType;
        /// <summary>
        /// The date pickers sit at the same positions as tbValue1 and tbValue2. The data type
        /// decides which pair is shown, so only one pair is visible at a time.
        /// </summary>
        public StiDateTimePicker dtpValue1;
        public StiDateTimePicker dtpValue2;
        private StiLabel lbAnd;
        /// <summary>
        /// Holds the fixed choices "true" and "false" and occupies the same spot as tbValue1. It is
        /// shown only for the Boolean data type.
        /// </summary>
        public StiComboBox comboBoxBoolean;
        #endregion

        #region Properties
        public StiConditionsEditorForm OwnerForm { get; }

        /// <summary>
        /// Hidden tells the forms designer not to write this property into generated initialization
        /// code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiConditionZoneControl ConditionZoneControl { get; set; }

        protected StiReport Report { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Replaces the placeholder English label texts set in InitializeComponent, so it must run
        /// after that method has created the labels.
        /// </summary>
        private void Localize()
        {
            this.lbColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            this.lbFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            this.lbDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.lbAnd.Text = StiLocalization.Get("Report", "FilterAnd");
        }

        /// <summary>
        /// FixedHeight is cleared first so the heights assigned below can take effect.
        /// </summary>
        private void DoScaling()
        {
            this.cbColumn.FixedHeight = false;
            this.tbValue1.FixedHeight = false;
            this.tbValue2.FixedHeight = false;
            this.tbExpression.FixedHeight = false;

            // The chained assignment gives the column tree, the expression box and both value
            // boxes the same height as the data-type combo, so every row lines up.
            this.tbExpression.Height = this.cbColumn.Height = this.tbValue1.Height = this.tbValue2.Height = this.cbDataType.Height;

            this.tbExpression.Image = StiReportDesignImages.Actions.EditSmall();
            this.tbValue1.Image = StiReportDesignImages.Actions.EditSmall();
            this.tbValue2.Image = StiReportDesignImages.Actions.EditSmall();

            this.tbExpression.ButtonIcon = StiReportDesignImages.Actions.EditSmall().ToIcon();
        }

        /// <summary>
        /// Clicking a caption label moves focus to the zone itself rather than leaving it on the
        /// previous editor.
        /// </summary>
        private void Label_MouseDown(object sender, MouseEventArgs e) => this.Focus();

        private void ComboBoxCondition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // True only for the Between and NotBetween captions. It controls whether the second
            // operand and the "and" label appear.
            var isBetween =
                this.cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                this.cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");

            // In Expression mode the whole condition lives in tbExpression, so the data-type,
            // operand and boolean controls are all hidden.
            if (this.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            { // Expression
                this.cbDataType.Visible = false;
                this.lbDataType.Visible = false;

                this.tbValue1.Visible = false;
                this.tbValue2.Visible = false;

                this.dtpValue1.Visible = false;
                this.dtpValue2.Visible = false;

                this.lbAnd.Visible = false;
                this.comboBoxBoolean.Visible = false;
            }
            else
            {
                this.cbDataType.Visible = true;
                this.lbDataType.Visible = true;

                // IsNull and IsNotNull take no operand, so every value editor is hidden.
                if (this.cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull") || this.cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"))
                {
                    this.tbValue1.Visible = false;
                    this.tbValue2.Visible = false;

                    this.lbAnd.Visible = false;

                    this.dtpValue1.Visible = false;
                    this.dtpValue2.Visible = false;

                    this.comboBoxBoolean.Visible = false;
                }
                else
                {
                    // For DateTime, the pickers replace the text boxes. For example, DateTime with
                    // Between shows dtpValue1, "and" and dtpValue2, and hides both text boxes.
                    if (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
                    {
                        this.dtpValue1.Visible = true;
                        this.dtpValue2.Visible = isBetween;

                        this.lbAnd.Visible = isBetween;

                        this.tbValue1.Visible = false;
                        this.tbValue2.Visible = false;

                        this.comboBoxBoolean.Visible = false;
                    }
                    else if (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
                    {
                        this.tbValue1.Visible = false;
                        this.tbValue2.Visible = false;

                        this.lbAnd.Visible = false;

                        this.dtpValue1.Visible = false;
                        this.dtpValue2.Visible = false;

                        this.comboBoxBoolean.Visible = true;
                    }
                    else
                    {
                        // Any other data type uses the text boxes. With Between, tbValue2 and the
                        // "and" label are shown too.
                        this.tbValue1.Visible = true;

                        this.tbValue2.Visible = isBetween;
                        this.lbAnd.Visible = isBetween;

                        this.dtpValue1.Visible = false;
                        this.dtpValue2.Visible = false;

                        this.comboBoxBoolean.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// isValue switches between the column/condition controls and the expression box. The
        /// data-type controls are handled by the condition handler called below.
        /// </summary>
        private void ComboBoxItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            var isValue = this.cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");

            this.tbExpression.Visible = !isValue;

            this.tbValue1.Visible = isValue;
            this.tbValue2.Visible = !isValue;

            this.cbColumn.Visible = isValue;
            this.cbCondition.Visible = isValue;
            this.lbColumn.Visible = isValue;

            // Runs last, so the value-editor visibility it computes replaces the settings made
            // just above.
            ComboBoxCondition_SelectedIndexChanged(sender, e);
        }

        private void ComboBoxDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool expressionType = (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression"));
            // The expression-editor button appears on the value boxes only when the data type is
            // Expression.
            this.tbValue1.ShowButton = expressionType;
            this.tbValue2.ShowButton = expressionType;

            // The current caption is saved before the list is cleared, so it can be restored
            // afterwards if it is still valid.
            string condition = this.cbCondition.Text;
            this.cbCondition.Items.Clear();

            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Range conditions are offered for every type except String and Boolean. Equality and
            // the two null checks are offered for all types.
            if (this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
                this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            // Both operands of the non-short-circuit | are bool, so the result is the same as ||.
            // String and Expression types get the four text-matching conditions. In total,
            // Expression lists 14 conditions, String lists 8 and Boolean lists 4.
            if  ((this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString")) | expressionType)
            {
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));

            // Restores the saved condition if the new list still has it. Otherwise the list falls
            // back to index 0 (EqualTo). For example, switching to String while Between is
            // selected resets the condition to EqualTo, because Between is not listed for String.
            foreach (string str in this.cbCondition.Items)
            {
                if (str == condition)
                {
                    this.cbCondition.Text = condition;
                    return;
                }
            }
            this.cbCondition.SelectedIndex = 0;
        }

        /// <summary>
        /// This handler is shared by tbValue1 and tbValue2, and the sender identifies which box to
        /// edit. It does nothing when the constructor received no report.
        /// </summary>
        private void TextBoxValue_ButtonClick(object sender, EventArgs e)
        {
            if (this.Report == null)
                return;

            StiTextEditor.EditExpression(this.Report, sender as StiEditBox, StiExpressionTip.All);
        }

        /// <summary>
        /// Opens the same expression editor for tbExpression, and is likewise a no-op without a
        /// report.
        /// </summary>
        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            if (this.Report == null)
                return;

            StiTextEditor.EditExpression(this.Report, sender as StiEditBox, StiExpressionTip.All);
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base class
        /// releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Methods.Designer
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Lays out two rows, at y=28 and y=61. In the second row, tbValue1, dtpValue1 and
        /// comboBoxBoolean share x=126, tbValue2 and dtpValue2 share x=300, and tbExpression starts
        /// at x=12 over cbCondition. The handlers are attached here but only fire on later
        /// selection changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxBoolean = new StiComboBox();
            this.lbAnd = new StiLabel();
            this.dtpValue2 = new StiDateTimePicker();
            this.dtpValue1 = new StiDateTimePicker();
            this.cbDataType = new StiComboBox();
            this.lbDataType = new StiLabel();
            this.cbColumn = new StiTreeViewBox();
            this.tbExpression = new StiEditBox();
            this.tbValue2 = new StiEditBox();
            this.tbValue1 = new StiEditBox();
            this.lbFieldIs = new StiLabel();
            this.cbItem = new StiComboBox();
            this.cbCondition = new StiComboBox();
            this.lbColumn = new StiLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValue2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValue1)).BeginInit();
            this.SuspendLayout();

            this.comboBoxBoolean.Items.AddRange(
                new object[]
                {
                    "true",
                    "false"});
            this.comboBoxBoolean.Location = new System.Drawing.Point(126, 61);
            this.comboBoxBoolean.Name = "comboBoxBoolean";
            this.comboBoxBoolean.Size = new System.Drawing.Size(142, 24);
            this.comboBoxBoolean.TabIndex = 31;
            this.comboBoxBoolean.Visible = false;

            this.lbAnd.Location = new System.Drawing.Point(268, 61);
            this.lbAnd.Name = "lbAnd";
            this.lbAnd.Size = new System.Drawing.Size(32, 24);
            this.lbAnd.TabIndex = 30;
            this.lbAnd.Text = "and";
            this.lbAnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.dtpValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue2.Location = new System.Drawing.Point(300, 61);
            this.dtpValue2.Name = "dtpValue2";
            this.dtpValue2.Size = new System.Drawing.Size(155, 24);
            this.dtpValue2.TabIndex = 7;

            this.dtpValue1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue1.Location = new System.Drawing.Point(126, 61);
            this.dtpValue1.Name = "dtpValue1";
            this.dtpValue1.Size = new System.Drawing.Size(142, 24);
            this.dtpValue1.TabIndex = 6;

            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.DropDownWidth = 150;
            this.cbDataType.Location = new System.Drawing.Point(126, 28);
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.Size = new System.Drawing.Size(112, 24);
            this.cbDataType.TabIndex = 1;
            this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDataType_SelectedIndexChanged);

            this.lbDataType.Location = new System.Drawing.Point(126, 8);
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.Size = new System.Drawing.Size(112, 16);
            this.lbDataType.TabIndex = 29;
            this.lbDataType.Text = "Data Type";
            this.lbDataType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);

            this.cbColumn.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.Location = new System.Drawing.Point(250, 28);
            this.cbColumn.MaxDropDownHeight = 300;
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new System.Drawing.Size(205, 24);
            this.cbColumn.TabIndex = 2;

            this.tbExpression.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.tbExpression.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            this.tbExpression.Location = new System.Drawing.Point(12, 61);
            this.tbExpression.Name = "tbExpression";
            this.tbExpression.Size = new System.Drawing.Size(442, 24);
            this.tbExpression.TabIndex = 8;
            this.tbExpression.ButtonClick += new System.EventHandler(this.TextBoxExpression_ButtonClick);

            this.tbValue2.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            this.tbValue2.Location = new System.Drawing.Point(300, 61);
            this.tbValue2.Name = "tbValue2";
            this.tbValue2.Size = new System.Drawing.Size(155, 24);
            this.tbValue2.TabIndex = 5;
            this.tbValue2.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);

            this.tbValue1.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
            this.tbValue1.Location = new System.Drawing.Point(126, 61);
            this.tbValue1.Name = "tbValue1";
            this.tbValue1.Size = new System.Drawing.Size(142, 24);
            this.tbValue1.TabIndex = 4;
            this.tbValue1.ButtonClick += new System.EventHandler(this.TextBoxValue_ButtonClick);

            this.lbFieldIs.Location = new System.Drawing.Point(12, 8);
            this.lbFieldIs.Name = "lbFieldIs";
            this.lbFieldIs.Size = new System.Drawing.Size(104, 16);
            this.lbFieldIs.TabIndex = 16;
            this.lbFieldIs.Text = "Field Is";
            this.lbFieldIs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);

            this.cbItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItem.Location = new System.Drawing.Point(12, 28);
            this.cbItem.Name = "cbItem";
            this.cbItem.Size = new System.Drawing.Size(102, 24);
            this.cbItem.TabIndex = 0;
            this.cbItem.SelectedIndexChanged += new System.EventHandler(this.ComboBoxItem_SelectedIndexChanged);

            this.cbCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCondition.DropDownWidth = 200;
            this.cbCondition.Location = new System.Drawing.Point(12, 61);
            this.cbCondition.Name = "cbCondition";
            this.cbCondition.Size = new System.Drawing.Size(102, 24);
            this.cbCondition.TabIndex = 3;
            this.cbCondition.SelectedIndexChanged += new System.EventHandler(this.ComboBoxCondition_SelectedIndexChanged);

            this.lbColumn.Location = new System.Drawing.Point(250, 8);
            this.lbColumn.Name = "lbColumn";
            this.lbColumn.Size = new System.Drawing.Size(136, 16);
            this.lbColumn.TabIndex = 14;
            this.lbColumn.Text = "Column";
            this.lbColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Label_MouseDown);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);

            this.Controls.Add(this.comboBoxBoolean);
            this.Controls.Add(this.lbAnd);
            this.Controls.Add(this.dtpValue2);
            this.Controls.Add(this.dtpValue1);
            this.Controls.Add(this.cbDataType);
            this.Controls.Add(this.lbDataType);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.tbExpression);
            this.Controls.Add(this.tbValue2);
            this.Controls.Add(this.tbValue1);
            this.Controls.Add(this.lbFieldIs);
            this.Controls.Add(this.cbItem);
            this.Controls.Add(this.cbCondition);
            this.Controls.Add(this.lbColumn);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.Name = "StiConditionItemZoneControl";
            this.Size = new System.Drawing.Size(467, 94);
            ((System.ComponentModel.ISupportInitialize)(this.dtpValue2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpValue1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Methods.Constructor
        public StiConditionItemZoneControl(StiConditionsEditorForm ownerForm, StiReport report)
        {
            this.InitializeComponent();
            // The forms designer only needs the layout, so it skips storing references,
            // localization and rescaling.
            if (this.DesignMode) return;

            this.OwnerForm = ownerForm;
            // A null report is accepted here; the edit-button handlers then simply do nothing.
            this.Report = report;

            this.Localize();
            this.DoScaling();
        }
        #endregion
    }
}
