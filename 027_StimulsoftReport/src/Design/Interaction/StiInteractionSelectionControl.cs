/*
 * Edits the SelectionEnabled flag of a band interaction through one check box. The constructor
 * copies the flag in. The check box has no change handler, so the interaction is updated only when
 * Save is called.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Interaction
{
    [ToolboxItem(false)]
    public class StiInteractionSelectionControl : UserControl
    {		
		#region Fields
		private StiBandInteraction bandInteraction;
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
		/// Follows the check box rather than the stored flag, so it reflects unsaved changes.
		/// </summary>
		internal bool IsNotEmpty
		{
			get
			{
				return this.checkBoxSelectionEnabled.Checked;
			}
		}
		#endregion

		#region Methods
		public void Localize()
		{
			this.checkBoxSelectionEnabled.Text = StiLocalization.Get("PropertyMain", "SelectionEnabled");
		}

		public void Save()
		{
			this.bandInteraction.SelectionEnabled = this.checkBoxSelectionEnabled.Checked;
		}
		#endregion

		#region Methods.InitializeComponent
		private void InitializeComponent()
		{
            this.checkBoxSelectionEnabled = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxSelectionEnabled
            // 
            this.checkBoxSelectionEnabled.Location = new System.Drawing.Point(12, 12);
            this.checkBoxSelectionEnabled.Name = "checkBoxSelectionEnabled";
            this.checkBoxSelectionEnabled.Size = new System.Drawing.Size(267, 24);
            this.checkBoxSelectionEnabled.TabIndex = 0;
            this.checkBoxSelectionEnabled.Text = "Selection Enabled";
            this.checkBoxSelectionEnabled.UseVisualStyleBackColor = true;
            // 
            // StiInteractionSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.checkBoxSelectionEnabled);
            this.Name = "StiInteractionSelectionControl";
            this.Size = new System.Drawing.Size(300, 300);
            this.ResumeLayout(false);

        }
        #endregion

        #region Constructors
        public StiInteractionSelectionControl(StiBandInteraction bandInteraction)
		{
			this.InitializeComponent();

			// In design mode the field stays null and the box keeps its designer state. Save
			// relies on the assignment below.
			if (this.DesignMode)return;
			
			this.bandInteraction = bandInteraction;
			this.checkBoxSelectionEnabled.Checked = this.bandInteraction.SelectionEnabled;

            this.Localize();
        }
		#endregion

		#region Components
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxSelectionEnabled;
		#endregion
	}
}
