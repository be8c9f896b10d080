/*
 * Edits the single CollapsingEnabled flag of a cross-header interaction through one check box.
 * Unlike the band controls, the check box handler writes each change straight to the interaction,
 * so Save only repeats what the handler has already stored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design.Editors;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionCrossHeaderCollapsingControl : UserControl
    {		
		#region Fields
		private StiCrossHeaderInteraction crossHeaderInteraction;
        #endregion

        #region Methods.Overrided
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties
		/// <summary>
		/// Mirrors the check box, which the handler keeps equal to the interaction's flag.
		/// </summary>
		internal bool IsNotEmpty
		{
			get
			{
				return this.checkBoxCollapsingEnabled.Checked;
			}
		}
		#endregion

		#region Methods
		public void Localize()
		{
			this.checkBoxCollapsingEnabled.Text = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
		}

		public void Save()
		{
			this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.Checked;
		}
        #endregion

        #region Handlers
        private void CheckBoxCollapsingEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			// Runs on every toggle, so the interaction changes as soon as the user clicks, before
			// any Save.
			this.crossHeaderInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.Checked;
		}
		#endregion
		
		#region Methods.InitializeComponent
		private void InitializeComponent()
		{
            this.checkBoxCollapsingEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxCollapsingEnabled
            // 
            this.checkBoxCollapsingEnabled.Location = new System.Drawing.Point(12, 12);
            this.checkBoxCollapsingEnabled.Name = "checkBoxCollapsingEnabled";
            this.checkBoxCollapsingEnabled.Size = new System.Drawing.Size(293, 24);
            this.checkBoxCollapsingEnabled.TabIndex = 0;
            this.checkBoxCollapsingEnabled.Text = "Collapsing Enabled";
            this.checkBoxCollapsingEnabled.UseVisualStyleBackColor = true;
            this.checkBoxCollapsingEnabled.CheckedChanged += new System.EventHandler(this.CheckBoxCollapsingEnabled_CheckedChanged);
            // 
            // StiInteractionCrossHeaderCollapsingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxCollapsingEnabled);
            this.Name = "StiInteractionCrossHeaderCollapsingControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public StiInteractionCrossHeaderCollapsingControl(StiComponent comp, StiCrossHeaderInteraction crossHeaderInteraction)
		{
			this.InitializeComponent();
			if (this.DesignMode)return;
			
			// The field must be set before Checked is assigned below, because a change to true
			// fires the handler, which writes through this field.
			this.crossHeaderInteraction = crossHeaderInteraction;
			this.checkBoxCollapsingEnabled.Checked = crossHeaderInteraction.CollapsingEnabled;

            this.Localize();
        }
		#endregion

		#region Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxCollapsingEnabled;
		#endregion
		}
}
