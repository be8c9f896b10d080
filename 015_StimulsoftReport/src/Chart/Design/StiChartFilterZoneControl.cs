/*
 * Lays out one row of a chart filter: a field list, a data-type list, a condition list, and a
 * value typed as text or picked as a date, with the text box and date picker placed at the same
 * spot. Choosing a data type shows the matching value editor and rebuilds the condition list for
 * that type, keeping the earlier condition when it is still offered. Types and conditions are
 * matched by their localized display text, so whoever fills cbDataType must use the same
 * StiLocalization strings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Controls;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Summary description for ZoneControl.
	/// </summary>
	public class StiChartFilterZoneControl : Stimulsoft.Report.Design.Controls.StiZoneControl
	{
		#region Constructor
		private System.Windows.Forms.Label lbFieldIs;
		public System.Windows.Forms.TextBox tbValue;
		public System.Windows.Forms.ComboBox cbDataType;
		public System.Windows.Forms.ComboBox cbItem;
		public System.Windows.Forms.ComboBox cbCondition;
		private System.Windows.Forms.Label lbCondition;
		private System.Windows.Forms.Label lbDataType;
		private System.Windows.Forms.Label lbValue;
		public System.Windows.Forms.DateTimePicker dtpValue;
		private System.ComponentModel.Container components = null;

		public StiChartFilterZoneControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Localization
			if (!this.DesignMode)
			{
				Localize();
			}
		}

		/// <summary>
		/// The zone of a filter of the report's chart (the newer filter editors pass the report the filter
		/// belongs to; this zone takes its value as typed and does not read it).
		/// </summary>
		public StiChartFilterZoneControl(StiReport report) : this()
		{
		}

		/// <summary>
		/// Localize form
		/// </summary>
		private void Localize()
		{
			this.lbCondition.Text = StiLocalization.Get("PropertyMain", "Condition");
			this.lbFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
			this.lbDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
			this.lbValue.Text = StiLocalization.Get("PropertyMain", "Value");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in this class, so the null check stops Dispose from
			// calling through a null reference.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Methods
		private void InitializeComponent()
		{
			this.lbFieldIs = new System.Windows.Forms.Label();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.cbDataType = new System.Windows.Forms.ComboBox();
			this.cbItem = new System.Windows.Forms.ComboBox();
			this.cbCondition = new System.Windows.Forms.ComboBox();
			this.lbCondition = new System.Windows.Forms.Label();
			this.lbDataType = new System.Windows.Forms.Label();
			this.lbValue = new System.Windows.Forms.Label();
			this.dtpValue = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// lbFieldIs
			// 
			this.lbFieldIs.BackColor = System.Drawing.Color.Transparent;
			this.lbFieldIs.Location = new System.Drawing.Point(8, 8);
			this.lbFieldIs.Name = "lbFieldIs";
			this.lbFieldIs.Size = new System.Drawing.Size(112, 16);
			this.lbFieldIs.TabIndex = 24;
			this.lbFieldIs.Text = "Field Is";
			this.lbFieldIs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbDataType_MouseDown);
			// 
			// tbValue
			// 
			this.tbValue.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbValue.Location = new System.Drawing.Point(368, 24);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(112, 20);
			this.tbValue.TabIndex = 3;
			this.tbValue.Text = "";
			// 
			// cbDataType
			// 
			this.cbDataType.BackColor = System.Drawing.SystemColors.Window;
			this.cbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDataType.Location = new System.Drawing.Point(128, 24);
			this.cbDataType.Name = "cbDataType";
			this.cbDataType.Size = new System.Drawing.Size(112, 21);
			this.cbDataType.TabIndex = 1;
			this.cbDataType.SelectedIndexChanged += new System.EventHandler(this.cbDataType_SelectedIndexChanged);
			// 
			// cbItem
			// 
			this.cbItem.BackColor = System.Drawing.SystemColors.Window;
			this.cbItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbItem.Location = new System.Drawing.Point(8, 24);
			this.cbItem.Name = "cbItem";
			this.cbItem.Size = new System.Drawing.Size(112, 21);
			this.cbItem.TabIndex = 0;
			// 
			// cbCondition
			// 
			this.cbCondition.BackColor = System.Drawing.SystemColors.Window;
			this.cbCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCondition.DropDownWidth = 200;
			this.cbCondition.Location = new System.Drawing.Point(248, 24);
			this.cbCondition.Name = "cbCondition";
			this.cbCondition.Size = new System.Drawing.Size(112, 21);
			this.cbCondition.TabIndex = 2;
			// 
			// lbCondition
			// 
			this.lbCondition.BackColor = System.Drawing.Color.Transparent;
			this.lbCondition.Location = new System.Drawing.Point(248, 8);
			this.lbCondition.Name = "lbCondition";
			this.lbCondition.Size = new System.Drawing.Size(112, 16);
			this.lbCondition.TabIndex = 25;
			this.lbCondition.Text = "Condition";
			this.lbCondition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbDataType_MouseDown);
			// 
			// lbDataType
			// 
			this.lbDataType.BackColor = System.Drawing.Color.Transparent;
			this.lbDataType.Location = new System.Drawing.Point(128, 8);
			this.lbDataType.Name = "lbDataType";
			this.lbDataType.Size = new System.Drawing.Size(112, 16);
			this.lbDataType.TabIndex = 22;
			this.lbDataType.Text = "Data Type";
			this.lbDataType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbDataType_MouseDown);
			// 
			// lbValue
			// 
			this.lbValue.BackColor = System.Drawing.Color.Transparent;
			this.lbValue.Location = new System.Drawing.Point(368, 8);
			this.lbValue.Name = "lbValue";
			this.lbValue.Size = new System.Drawing.Size(112, 16);
			this.lbValue.TabIndex = 23;
			this.lbValue.Text = "Value";
			this.lbValue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbDataType_MouseDown);
			// 
			// dtpValue
			// 
			this.dtpValue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpValue.Location = new System.Drawing.Point(368, 24);
			this.dtpValue.Name = "dtpValue";
			this.dtpValue.Size = new System.Drawing.Size(112, 20);
			this.dtpValue.TabIndex = 26;
			// 
			// StiChartFilterZoneControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.dtpValue,
                                                                          this.lbFieldIs,
                                                                          this.tbValue,
                                                                          this.cbDataType,
                                                                          this.cbItem,
                                                                          this.cbCondition,
                                                                          this.lbCondition,
                                                                          this.lbDataType,
                                                                          this.lbValue});
			this.Name = "StiChartFilterZoneControl";
			this.Size = new System.Drawing.Size(488, 56);
			this.ResumeLayout(false);

		}
		#endregion

		#region Handlers
		/// <summary>
		/// Shared by all four captions: clicking one moves focus to the zone itself rather than
		/// leaving it on an editor.
		/// </summary>
		private void lbDataType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Focus();
		}

		private void cbDataType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// DateTime shows the picker and any other type shows the text box; since both sit at
			// (368, 24), exactly one of them is visible.
			this.dtpValue.Visible = (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));
			this.tbValue.Visible = (this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"));

			// Kept before Items.Clear, which also clears the current selection.
			string saveText = this.cbCondition.Text;					
			this.cbCondition.Items.Clear();
			this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));						
			this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
			// Ordering conditions go to every type except String and Boolean, and String gets the
			// four text conditions instead. So String and every other non-Boolean type end with
			// six entries, while Boolean gets only EqualTo and NotEqualTo.
			if ((this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString")) && 
				(this.cbDataType.Text != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean")))
			{
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
			}	
			if (this.cbDataType.Text == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
			{
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
				this.cbCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
			}								
			// Restores the old condition if the new list still has it. Switching from DateTime to
			// String drops GreaterThan, so the first entry, EqualTo, is selected.
			foreach (string item in this.cbCondition.Items)
			{
				if (item == saveText)
				{
					this.cbCondition.Text = saveText;
					return;
				}
			}			
			this.cbCondition.SelectedIndex = 0;
		}
		#endregion
    }
}
