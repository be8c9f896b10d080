/*
 * Shows a modal dialog in which the user picks a data source for a report component, with a
 * data-selection control above an OK/Cancel button panel. The constructor builds the layout, then,
 * outside design mode only, localizes and scales it, hands the component and starting tab to the
 * selection control and restores saved form settings. OK, or the selection control's own Close
 * event, writes the choice back through SaveData and ends with DialogResult.OK. Cancel and Escape
 * close without calling SaveData. Closing always saves the form settings and disposes a helper
 * tied to this form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.DraleBex;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Components.Design
{
	public class StiBandForm : StiForm
	{
		#region Designer generated code - ReSharper disable All
		private IContainer components;
		private StiDataSelectionControl DataSelection;
		private Stimulsoft.Controls.StiButtonPanel panelButtons;
		private Stimulsoft.Controls.StiButton btCancel;
		private Stimulsoft.Controls.StiToolButton separatorButtons;
		private Stimulsoft.Controls.StiButton btOk;
		#endregion

		public StiBandForm(StiComponent component, StiDataSelectionControl.StartTab startTab)
		{
			this.InitializeNetCoreFont();
			this.DoubleBuffered = true;
			this.InitializeComponent();

            // In the Windows Forms designer only the generated layout is built; localization,
            // scaling, the component binding and settings loading are skipped.
            if (this.DesignMode)
            {
                return;
            }

            if (StiOptions.Appearance.ShowFormsHelp)
            {
                this.HelpButton = true;
            }

			this.Localize();
			this.DoScaling();
			
            this.components = null;

			this.DataSelection.Component = component;
			this.DataSelection.TabulatorTabIndex = startTab;

			// Global settings are loaded first, then the stored settings for this form are applied
			// to it.
			StiSettings.Load();
			StiFormSettings.Load(this, false, false);

			this.ShowIcon = false;
		}

		#region Methods
		private void Localize()
		{
			this.Text = StiLocalization.Get("Components", "StiDataBand");

			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");			
		}

		private void DoScaling()
		{
			this.DataSelection.DoScaling();
		}
		#endregion

		#region EventHandlers
		/// <summary>
		/// Shared by the OK button and the selection control's Close event, so both paths save the
		/// selection into the component before reporting OK.
		/// </summary>
		private void This_Click(object sender, EventArgs e)
		{
			this.DataSelection.SaveData();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Counterpart of the Load call in the constructor.
		/// </summary>
		private void This_FormClosed(object sender, FormClosedEventArgs e)
		{
			StiFormSettings.Save(this);
		    Stimulsoft.Report.Design.DraleBex.StiTextAndExpressionAIWrapper.Dispose(this);
        }

		/// <summary>
		/// KeyPreview is set, so the form sees Escape before the child controls do; marking it
		/// handled keeps it from reaching them.
		/// </summary>
		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				this.Close();
			}
		}

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.CreatingListsDataSourceOfDataBand);
		}
		#endregion

		#region Methods.Designer generated code - ReSharper disable All
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.panelButtons = new Stimulsoft.Controls.StiButtonPanel();
			this.btOk = new Stimulsoft.Controls.StiButton();
			this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
			this.btCancel = new Stimulsoft.Controls.StiButton();
			this.DataSelection = new StiDataSelectionControl();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btOk);
			this.panelButtons.Controls.Add(this.separatorButtons);
			this.panelButtons.Controls.Add(this.btCancel);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 423);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(754, 50);
			this.panelButtons.TabIndex = 0;
			// 
			// btOk
			// 
			this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
			this.btOk.Location = new System.Drawing.Point(544, 12);
			this.btOk.Name = "btOk";
			this.btOk.Size = new System.Drawing.Size(75, 26);
			this.btOk.TabIndex = 4;
			this.btOk.Text = "Ok";
			this.btOk.UseVisualStyleBackColor = true;
			this.btOk.Click += new System.EventHandler(this.This_Click);
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
			this.separatorButtons.Location = new System.Drawing.Point(619, 12);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new System.Drawing.Size(8, 26);
			this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 11;
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btCancel.Location = new System.Drawing.Point(627, 12);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 26);
			this.btCancel.TabIndex = 5;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// DataSelection
			// 
			this.DataSelection.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| ((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.DataSelection.Component = null;
			this.DataSelection.Location = new System.Drawing.Point(0, 0);
			this.DataSelection.Margin = new System.Windows.Forms.Padding(6);
			this.DataSelection.Name = "DataSelection";
			this.DataSelection.Size = new System.Drawing.Size(752, 420);
			this.DataSelection.TabIndex = 1;
			this.DataSelection.TabulatorTabIndex = StiDataSelectionControl.StartTab.DataSource;
			this.DataSelection.Close += new System.EventHandler(this.This_Click);
			// 
			// StiBandForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(754, 473);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.DataSelection);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(754, 512);
			this.Name = "StiBandForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "StiBandForm";
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
