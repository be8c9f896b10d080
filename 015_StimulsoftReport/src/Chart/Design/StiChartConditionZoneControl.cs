using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Controls;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Tools;

namespace Stimulsoft.Report.Chart.Design
{
	/// <summary>
	/// Summary description for ZoneControl.
	/// </summary>
	public class StiChartConditionZoneControl : Stimulsoft.Report.Chart.Design.StiChartFilterZoneControl
	{
        public StiColorBox colorBoxColor;
		private System.Windows.Forms.Label lbColor;

		private void InitializeComponent()
		{
            this.colorBoxColor = new StiColorBox();			
			this.lbColor = new System.Windows.Forms.Label();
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
			// StiChartConditionZoneControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {											  
																		  this.colorBoxColor,																		  
																		  this.lbColor,                
                                                                          this.dtpValue,
                                                                          this.tbValue,
                                                                          this.cbDataType,
                                                                          this.cbItem,
                                                                          this.cbCondition});
			this.Name = "StiChartConditionZoneControl";
			this.Size = new System.Drawing.Size(488, 96);						
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Runs its own InitializeComponent after the base constructor has built the filter row,
		/// adding a color picker below it and growing the control from 56 to 96 pixels high.
		/// </summary>
		public StiChartConditionZoneControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Localization
			if (!this.DesignMode)
			{
				Localize();
			}
			// Replaces the fixed date set during initialization with the current time.
			this.dtpValue.Value = System.DateTime.Now;
		}

		/// <summary>
		/// Localize form
		/// </summary>
		private void Localize()
		{														
            this.lbColor.Text = StiLocalization.Get("PropertyMain", "Color");			
		}
    }
}
