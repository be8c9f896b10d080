/*
 * Extends the chart filter zone with a second row: a color picker, plus a marker-type list and a
 * marker-angle box (−360 to 360) that both start hidden. The base constructor builds and localizes
 * the filter row first. InitializeComponent then adds this row and grows the zone from 56 to 96
 * pixels high.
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
	public class StiChartConditionZoneControl : Stimulsoft.Report.Chart.Design.StiChartFilterZoneControl
	{
        public StiColorBox colorBoxColor;
		private System.Windows.Forms.Label lbColor;
		// The marker of the condition (shown by the chart editor for line series only).
		public System.Windows.Forms.Label labelMarkerType;
		public System.Windows.Forms.ComboBox comboBoxMarkerType;
		public System.Windows.Forms.Label labelMarkerAngel;
		public System.Windows.Forms.NumericUpDown numericUpDownMarkerAngel;

		private void InitializeComponent()
		{
            this.colorBoxColor = new StiColorBox();			
			this.lbColor = new System.Windows.Forms.Label();
			this.labelMarkerType = new System.Windows.Forms.Label();
			this.comboBoxMarkerType = new System.Windows.Forms.ComboBox();
			this.labelMarkerAngel = new System.Windows.Forms.Label();
			this.numericUpDownMarkerAngel = new System.Windows.Forms.NumericUpDown();
			this.SuspendLayout();
			// 
			// cbDataType
			// 
			this.cbDataType.ItemHeight = 13;
			// 
			// cbItem
			// 
			this.cbItem.ItemHeight = 13;
			// 
			// cbCondition
			// 
			this.cbCondition.ItemHeight = 13;
			// 
			// dtpValue
			// 
			this.dtpValue.Value = new System.DateTime(2006, 8, 25, 5, 9, 17, 281);						
			// 
			// colorBoxColor
			// 
			this.colorBoxColor.BackColor = System.Drawing.SystemColors.Window;
			this.colorBoxColor.Flat = false;
			this.colorBoxColor.Location = new System.Drawing.Point(8, 64);
			this.colorBoxColor.Name = "colorBoxColor";
			this.colorBoxColor.SelectedColor = System.Drawing.Color.Transparent;
			this.colorBoxColor.Size = new System.Drawing.Size(160, 21);
			this.colorBoxColor.TabIndex = 27;
			// 
			// lbColor
			// 
			this.lbColor.BackColor = System.Drawing.Color.Transparent;			
			this.lbColor.Location = new System.Drawing.Point(8, 48);
			this.lbColor.Name = "lbColor";
			this.lbColor.Size = new System.Drawing.Size(160, 16);
			this.lbColor.TabIndex = 28;
			this.lbColor.Text = "Color";          
			this.lbColor.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelMarkerType
			// 
			this.labelMarkerType.BackColor = System.Drawing.Color.Transparent;
			this.labelMarkerType.Location = new System.Drawing.Point(176, 48);
			this.labelMarkerType.Name = "labelMarkerType";
			this.labelMarkerType.Size = new System.Drawing.Size(160, 16);
			this.labelMarkerType.TabIndex = 29;
			this.labelMarkerType.Text = "Marker Type";
			this.labelMarkerType.TextAlign = ContentAlignment.MiddleLeft;
			this.labelMarkerType.Visible = false;
			// 
			// comboBoxMarkerType
			// 
			this.comboBoxMarkerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMarkerType.Location = new System.Drawing.Point(176, 64);
			this.comboBoxMarkerType.Name = "comboBoxMarkerType";
			this.comboBoxMarkerType.Size = new System.Drawing.Size(160, 21);
			this.comboBoxMarkerType.TabIndex = 30;
			this.comboBoxMarkerType.Visible = false;
			// 
			// labelMarkerAngel
			// 
			this.labelMarkerAngel.BackColor = System.Drawing.Color.Transparent;
			this.labelMarkerAngel.Location = new System.Drawing.Point(344, 48);
			this.labelMarkerAngel.Name = "labelMarkerAngel";
			this.labelMarkerAngel.Size = new System.Drawing.Size(136, 16);
			this.labelMarkerAngel.TabIndex = 31;
			this.labelMarkerAngel.Text = "Marker Angle";
			this.labelMarkerAngel.TextAlign = ContentAlignment.MiddleLeft;
			this.labelMarkerAngel.Visible = false;
			// 
			// numericUpDownMarkerAngel
			// 
			this.numericUpDownMarkerAngel.Location = new System.Drawing.Point(344, 64);
			this.numericUpDownMarkerAngel.Maximum = 360;
			this.numericUpDownMarkerAngel.Minimum = -360;
			this.numericUpDownMarkerAngel.Name = "numericUpDownMarkerAngel";
			this.numericUpDownMarkerAngel.Size = new System.Drawing.Size(136, 21);
			this.numericUpDownMarkerAngel.TabIndex = 32;
			this.numericUpDownMarkerAngel.Visible = false;

			// 
			// StiChartConditionZoneControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {											  
																		  this.colorBoxColor,																		  
																		  this.lbColor,                
																		  this.labelMarkerType,
																		  this.comboBoxMarkerType,
																		  this.labelMarkerAngel,
																		  this.numericUpDownMarkerAngel,
                                                                          this.dtpValue,
                                                                          this.tbValue,
                                                                          this.cbDataType,
                                                                          this.cbItem,
                                                                          this.cbCondition});
			this.Name = "StiChartConditionZoneControl";
			this.Size = new System.Drawing.Size(488, 96);						
			this.ResumeLayout(false);

		}

		public StiChartConditionZoneControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Localization
			if (!this.DesignMode)
			{
				Localize();
			}
			// Replaces the fixed date set in InitializeComponent, so a new condition starts at the
			// current time.
			this.dtpValue.Value = System.DateTime.Now;
		}

		/// <summary>
		/// Localize form
		/// </summary>
		private void Localize()
		{														
            this.lbColor.Text = StiLocalization.Get("PropertyMain", "Color");			
            this.labelMarkerType.Text = StiLocalization.Get("PropertyMain", "MarkerType");
            this.labelMarkerAngel.Text = StiLocalization.Get("PropertyMain", "MarkerAngle");
		}
    }
}
