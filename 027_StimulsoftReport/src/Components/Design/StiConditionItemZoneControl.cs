/*
 * Edits one condition row in the report designer on top of the filter zone control. The report
 * constructor lays out the inherited editors plus a Remove button, then applies localized text;
 * background colour requests are passed up to the enclosing condition zone.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components.Design
{
	[ToolboxItem(false)]
	public class StiConditionItemZoneControl : Stimulsoft.Report.Design.Wizards.StiFilterZoneControl
	{
		public StiConditionItemZoneControl(StiReport report)
			: base(report)
		{
			this.InitializeComponent();

            if (DesignMode)
				return;

            this.Localize();
		}

		/// <summary>
		/// Skips InitializeComponent, so toolButtonRemoveLevel stays null here; only a transparent
		/// background is enabled.
		/// </summary>
		public StiConditionItemZoneControl()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BackColor = Color.Transparent;
		}
	
		private void Localize()
		{
			this.Text = StiLocalization.Get("FormConditions", "title");
			this.toolButtonRemoveLevel.Text = StiLocalization.Get("Buttons", "Remove");
		}
		
		public override void SetBackColor()
		{
			// With no parent or grandparent nothing happens; a grandparent that is not a
			// StiConditionZoneControl makes the cast throw.
			if ((Parent != null) && (Parent.Parent != null))
			{
				((StiConditionZoneControl)Parent.Parent).SetBackColor();
			}
		}

        private void gbPreview_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
        }

        #region ' Windows Form Designer generated code '
        private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.toolButtonRemoveLevel = new Stimulsoft.Controls.StiToolButton();
            this.SuspendLayout();
            // 
            // cbItem
            // 
            this.cbItem.ItemHeight = 13;
            // 
            // cbCondition
            // 
            this.cbCondition.ItemHeight = 13;
            // 
            // tbExpression
            // 
            this.tbExpression.Size = new System.Drawing.Size(392, 20);
            // 
            // cbColumn
            // 
            this.cbColumn.Size = new System.Drawing.Size(226, 21);
            // 
            // cbDataType
            // 
            this.cbDataType.ItemHeight = 13;
            // 
            // dtpValue1
            // 
            this.dtpValue1.Value = new System.DateTime(2006, 8, 3, 23, 2, 6, 562);
            // 
            // dtpValue2
            // 
            this.dtpValue2.Value = new System.DateTime(2006, 8, 3, 23, 2, 6, 562);
            // 
            // toolButtonRemoveLevel
            // 
            this.toolButtonRemoveLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.toolButtonRemoveLevel.Draw3DButton = false;
            this.toolButtonRemoveLevel.DropDownMenu = null;
            this.toolButtonRemoveLevel.HotDragDrop = false;
            this.toolButtonRemoveLevel.Location = new System.Drawing.Point(405, 65);
            this.toolButtonRemoveLevel.Name = "toolButtonRemoveLevel";
            this.toolButtonRemoveLevel.Size = new System.Drawing.Size(72, 20);
            this.toolButtonRemoveLevel.TabIndex = 32;
            this.toolButtonRemoveLevel.Text = "Remove";
            this.toolButtonRemoveLevel.UseVisualStyleBackColor = false;
            // 
            // StiConditionItemZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.toolButtonRemoveLevel);
            this.Name = "StiConditionItemZoneControl";
            this.Size = new System.Drawing.Size(488, 101);
            this.Controls.SetChildIndex(this.cbCondition, 0);
            this.Controls.SetChildIndex(this.cbItem, 0);
            this.Controls.SetChildIndex(this.tbValue1, 0);
            this.Controls.SetChildIndex(this.tbValue2, 0);
            this.Controls.SetChildIndex(this.tbExpression, 0);
            this.Controls.SetChildIndex(this.cbColumn, 0);
            this.Controls.SetChildIndex(this.cbDataType, 0);
            this.Controls.SetChildIndex(this.dtpValue1, 0);
            this.Controls.SetChildIndex(this.dtpValue2, 0);
            this.Controls.SetChildIndex(this.toolButtonRemoveLevel, 0);
            this.Controls.SetChildIndex(this.comboBoxBoolean, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public Stimulsoft.Controls.StiToolButton toolButtonRemoveLevel;
        internal StiConditionZoneControl conditionZoneControl;
	}
}
