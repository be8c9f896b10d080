/*
 * A panel for editing one filter row. The user chooses a value or expression item, a data type, a
 * column, a condition, and one or two operands. Three handlers chain together: changing the item
 * swaps the value widgets for the expression box and reruns the condition handler. Changing the
 * data type rebuilds and reselects the condition list. The condition handler chooses text boxes,
 * date pickers or a true/false list, and shows the second operand only for between conditions.
 * Every decision compares displayed text with StiLocalization captions, so item texts must come
 * from the same localization keys. The report is handed to the expression editor opened by the
 * operand buttons.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Editors;

#endregion


namespace Stimulsoft.Report.Design.Wizards
{
	/// <summary>
	/// Summary description for StiFilterZoneControl.
	/// </summary>
	[ToolboxItem(false)]
	public class StiFilterZoneControl : Stimulsoft.Report.Design.Controls.StiZoneControl
	{
		#region Comp.VS
		private System.Windows.Forms.Label lbFieldIs;
		public System.Windows.Forms.ComboBox cbItem;
		public System.Windows.Forms.ComboBox cbCondition;
		public Stimulsoft.Controls.StiButtonEdit tbExpression;
		private System.Windows.Forms.Label lbColumn;
		public Stimulsoft.Controls.StiButtonEdit tbValue2;
		public Stimulsoft.Controls.StiButtonEdit tbValue1;
		public Stimulsoft.Controls.StiTreeViewBox cbColumn;
		private System.Windows.Forms.ImageList ilButton;
		public System.Windows.Forms.ComboBox cbDataType;
		private System.Windows.Forms.Label lbDataType;
		public System.Windows.Forms.DateTimePicker dtpValue1;
		public System.Windows.Forms.DateTimePicker dtpValue2;
		private System.Windows.Forms.Label lbAnd;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ComboBox comboBoxBoolean;
		#endregion

		/// <summary>
		/// Passed to the text editor; it stays null when the parameterless constructor is used.
		/// </summary>
		protected StiReport report;

		public StiFilterZoneControl() : this(null)
		{
		}

		public StiFilterZoneControl(StiReport report)
		{
			//
			// Required designer variables.
			//
			InitializeComponent();
			this.report = report;

			// Localization is skipped in design mode, so the designer shows the default captions.
			if (!DesignMode)
			{
				Localize();
			}
		}

		#region Methods
		/// <summary>
		/// Only label captions are replaced here; the combo box item texts are compared elsewhere
		/// and are not set by this method.
		/// </summary>
		private void Localize()
		{										
			lbColumn.Text = StiLocalization.Get("PropertyMain", "Column");
			lbFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
			lbDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
			lbAnd.Text = StiLocalization.Get("Report", "FilterAnd");
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Disposes the component container that owns the image list; child controls are disposed
		/// by the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiFilterZoneControl));
            this.lbFieldIs = new System.Windows.Forms.Label();
            this.cbItem = new System.Windows.Forms.ComboBox();
            this.cbCondition = new System.Windows.Forms.ComboBox();
            this.lbColumn = new System.Windows.Forms.Label();
            this.tbValue2 = new Stimulsoft.Controls.StiButtonEdit();
            this.tbValue1 = new Stimulsoft.Controls.StiButtonEdit();
            this.tbExpression = new Stimulsoft.Controls.StiButtonEdit();
            this.cbColumn = new Stimulsoft.Controls.StiTreeViewBox();
            this.ilButton = new System.Windows.Forms.ImageList(this.components);
            this.cbDataType = new System.Windows.Forms.ComboBox();
            this.lbDataType = new System.Windows.Forms.Label();
            this.dtpValue1 = new System.Windows.Forms.DateTimePicker();
            this.dtpValue2 = new System.Windows.Forms.DateTimePicker();
            this.lbAnd = new System.Windows.Forms.Label();
            this.comboBoxBoolean = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lbFieldIs
            // 
            this.lbFieldIs.BackColor = System.Drawing.Color.Transparent;
            this.lbFieldIs.Location = new System.Drawing.Point(8, 8);
            this.lbFieldIs.Name = "lbFieldIs";
            this.lbFieldIs.Size = new System.Drawing.Size(104, 16);
            this.lbFieldIs.TabIndex = 16;
            this.lbFieldIs.Text = "Field Is";
            this.lbFieldIs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // cbItem
            // 
            this.cbItem.BackColor = System.Drawing.SystemColors.Window;
            this.cbItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbItem.Location = new System.Drawing.Point(8, 24);
            this.cbItem.Name = "cbItem";
            this.cbItem.Size = new System.Drawing.Size(104, 21);
            this.cbItem.TabIndex = 0;
            this.cbItem.SelectedIndexChanged += new System.EventHandler(this.cbItem_SelectedIndexChanged);
            // 
            // cbCondition
            // 
            this.cbCondition.BackColor = System.Drawing.SystemColors.Window;
            this.cbCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCondition.DropDownWidth = 200;
            this.cbCondition.Location = new System.Drawing.Point(8, 48);
            this.cbCondition.Name = "cbCondition";
            this.cbCondition.Size = new System.Drawing.Size(104, 21);
            this.cbCondition.TabIndex = 3;
            this.cbCondition.SelectedIndexChanged += new System.EventHandler(this.cbCondition_SelectedIndexChanged);
            // 
            // lbColumn
            // 
            this.lbColumn.BackColor = System.Drawing.Color.Transparent;
            this.lbColumn.Location = new System.Drawing.Point(240, 8);
            this.lbColumn.Name = "lbColumn";
            this.lbColumn.Size = new System.Drawing.Size(136, 16);
            this.lbColumn.TabIndex = 14;
            this.lbColumn.Text = "Column";
            this.lbColumn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // tbValue2
            // 
            this.tbValue2.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue2.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("tbValue2.ButtonIcon")));
            this.tbValue2.ButtonWidth = 20;
            this.tbValue2.Flat = false;
            this.tbValue2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbValue2.Location = new System.Drawing.Point(304, 48);
            this.tbValue2.Name = "tbValue2";
            this.tbValue2.Size = new System.Drawing.Size(152, 20);
            this.tbValue2.TabIndex = 5;
            this.tbValue2.ButtonClick += new System.EventHandler(this.tbValue1_ButtonClick);
            // 
            // tbValue1
            // 
            this.tbValue1.BackColor = System.Drawing.SystemColors.Window;
            this.tbValue1.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("tbValue1.ButtonIcon")));
            this.tbValue1.ButtonWidth = 20;
            this.tbValue1.Flat = false;
            this.tbValue1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbValue1.Location = new System.Drawing.Point(120, 48);
            this.tbValue1.Name = "tbValue1";
            this.tbValue1.Size = new System.Drawing.Size(152, 20);
            this.tbValue1.TabIndex = 4;
            this.tbValue1.ButtonClick += new System.EventHandler(this.tbValue1_ButtonClick);
            // 
            // tbExpression
            // 
            this.tbExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbExpression.BackColor = System.Drawing.SystemColors.Window;
            this.tbExpression.ButtonIcon = ((System.Drawing.Icon)(resources.GetObject("tbExpression.ButtonIcon")));
            this.tbExpression.ButtonWidth = 20;
            this.tbExpression.Flat = false;
            this.tbExpression.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbExpression.Location = new System.Drawing.Point(8, 48);
            this.tbExpression.Name = "tbExpression";
            this.tbExpression.Size = new System.Drawing.Size(360, 20);
            this.tbExpression.TabIndex = 8;
            this.tbExpression.ButtonClick += new System.EventHandler(this.tbValue1_ButtonClick);
            // 
            // cbColumn
            // 
            this.cbColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbColumn.BackColor = System.Drawing.SystemColors.Window;
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.Flat = false;
            this.cbColumn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbColumn.Location = new System.Drawing.Point(240, 24);
            this.cbColumn.MaxDropDownHeight = 300;
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new System.Drawing.Size(216, 21);
            this.cbColumn.TabIndex = 2;
            // 
            // ilButton
            // 
            this.ilButton.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilButton.ImageSize = new System.Drawing.Size(16, 16);
            this.ilButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilButton.ImageStream")));
            this.ilButton.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // cbDataType
            // 
            this.cbDataType.BackColor = System.Drawing.SystemColors.Window;
            this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDataType.DropDownWidth = 150;
            this.cbDataType.Location = new System.Drawing.Point(120, 24);
            this.cbDataType.Name = "cbDataType";
            this.cbDataType.Size = new System.Drawing.Size(112, 21);
            this.cbDataType.TabIndex = 1;
            this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.cbDataType_SelectedIndexChanged);
            // 
            // lbDataType
            // 
            this.lbDataType.BackColor = System.Drawing.Color.Transparent;
            this.lbDataType.Location = new System.Drawing.Point(120, 8);
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.Size = new System.Drawing.Size(112, 16);
            this.lbDataType.TabIndex = 29;
            this.lbDataType.Text = "Data Type";
            this.lbDataType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbCondition_MouseDown);
            // 
            // dtpValue1
            // 
            this.dtpValue1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue1.Location = new System.Drawing.Point(120, 48);
            this.dtpValue1.Name = "dtpValue1";
            this.dtpValue1.Size = new System.Drawing.Size(152, 20);
            this.dtpValue1.TabIndex = 6;
            // 
            // dtpValue2
            // 
            this.dtpValue2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpValue2.Location = new System.Drawing.Point(304, 48);
            this.dtpValue2.Name = "dtpValue2";
            this.dtpValue2.Size = new System.Drawing.Size(152, 20);
            this.dtpValue2.TabIndex = 7;
            // 
            // lbAnd
            // 
            this.lbAnd.BackColor = System.Drawing.Color.Transparent;
            this.lbAnd.Location = new System.Drawing.Point(272, 48);
            this.lbAnd.Name = "lbAnd";
            this.lbAnd.Size = new System.Drawing.Size(32, 20);
            this.lbAnd.TabIndex = 30;
            this.lbAnd.Text = "and";
            this.lbAnd.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxBoolean
            // 
            this.comboBoxBoolean.Items.AddRange(new object[] {
            "true",
            "false"});
            this.comboBoxBoolean.Location = new System.Drawing.Point(120, 48);
            this.comboBoxBoolean.Name = "comboBoxBoolean";
            this.comboBoxBoolean.Size = new System.Drawing.Size(152, 21);
            this.comboBoxBoolean.TabIndex = 31;
            this.comboBoxBoolean.Visible = false;
            // 
            // StiFilterZoneControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.comboBoxBoolean,
            this.lbAnd,
            this.dtpValue2,
            this.dtpValue1,
            this.cbDataType,
            this.lbDataType,
            this.cbColumn,
            this.tbExpression,
            this.tbValue2,
            this.tbValue1,
            this.lbFieldIs,
            this.cbItem,
            this.cbCondition,
            this.lbColumn});
            this.Name = "StiFilterZoneControl";
            this.Size = new System.Drawing.Size(464, 80);
            this.ResumeLayout(false);

		}
		#endregion

		#region Event methods
		/// <summary>
		/// Shared by the three labels, so clicking any label moves focus to the panel.
		/// </summary>
		private void lbCondition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Focus();
		}


		/// <summary>
		/// condBetween is true for Between or NotBetween and decides whether the second operand and
		/// the "and" label show. For example, DateTime with Between shows both date pickers and
		/// "and". Boolean ignores the condition and shows only the true/false list. The expression
		/// item hides the data type and every operand widget.
		/// </summary>
		private void cbCondition_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			bool condBetween = 
				(cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                 cbCondition.Text == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));

			if (cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
			{
				cbDataType.Visible = false;
				lbDataType.Visible = false;

				tbValue1.Visible = false;
				tbValue2.Visible = false;

				dtpValue1.Visible = false;
				dtpValue2.Visible = false;

				lbAnd.Visible = false;

				comboBoxBoolean.Visible = false;
			}
			else
			{
				cbDataType.Visible = true;
				lbDataType.Visible = true;

				// Types are checked in order: DateTime, then Boolean; every other type uses the
				// text boxes.
				if (cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
				{
					dtpValue1.Visible = true;
					dtpValue2.Visible = condBetween;

					lbAnd.Visible = condBetween;

					tbValue1.Visible = false;
					tbValue2.Visible = false;

					comboBoxBoolean.Visible = false;
				}

				else if (cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
				{
					tbValue1.Visible = false;
					tbValue2.Visible = false;

					lbAnd.Visible = false;

					dtpValue1.Visible = false;
					dtpValue2.Visible = false;

					comboBoxBoolean.Visible = true;
				}

				else 
				{
					tbValue1.Visible = true;
					tbValue2.Visible = condBetween;

					lbAnd.Visible = condBetween;

					dtpValue1.Visible = false;
					dtpValue2.Visible = false;

					comboBoxBoolean.Visible = false;
				}
			}
		}


		/// <summary>
		/// The value item shows the column, the condition and the first text box, while any other
		/// item shows the expression box. The final call sets tbValue1 and tbValue2 again, so the
		/// condition handler decides their final visibility.
		/// </summary>
		private void cbItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool itemValue = cbItem.Text == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
			tbExpression.Visible = !itemValue;
			tbValue1.Visible = itemValue;
			tbValue2.Visible = !itemValue;
			cbColumn.Visible = itemValue;
			cbCondition.Visible = itemValue;
			lbColumn.Visible = itemValue;
			cbCondition_SelectedIndexChanged(sender, e);
		}


		private void cbDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Operand edit buttons appear only for the Expression data type.
			bool ExpressionData = cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");
			tbValue1.ShowButton = ExpressionData;
			tbValue2.ShowButton = ExpressionData;

			// The previous condition stays selected if the new list still offers it; otherwise
			// index 0, EqualTo, is chosen. For example, switching from DateTime with Between to
			// String drops Between and selects EqualTo.
			string oldText = cbCondition.Text;

			cbCondition.Items.Clear();

			cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // String and Boolean get no range or ordering conditions; only String gets the
            // containing, beginning and ending conditions.
            if (cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
			}

			if (cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
			{
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
				cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

			foreach (string str in cbCondition.Items)
			{
				if (str == oldText)
				{
					cbCondition.Text = oldText;
					return;					
				}
			}
			cbCondition.SelectedIndex = 0;			
		}


		/// <summary>
		/// Shared by tbValue1, tbValue2 and tbExpression. The sender's text is opened in the code
		/// editor and written back only when the editor returns OK.
		/// </summary>
		private void tbValue1_ButtonClick(object sender, System.EventArgs e)
		{
			StiButtonEdit sender_buttonEdit = sender as StiButtonEdit;
			string newText = sender_buttonEdit.Text;
			DialogResult result = StiTextEditor.EditText(this.report, ref newText, StiCodeEditorMode.EditorCode);

			if (result == DialogResult.OK)
			{
				sender_buttonEdit.Text = newText;
			}
		}
		#endregion
	}
}
