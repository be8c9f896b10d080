/*
 * Dialog that picks which report page a sub-report component renders, or none. When the form
 * loads, the list gets a "not assigned" entry and then every page of the component's report except
 * the page that holds the component. The pages are kept in a parallel list, so list entry i maps
 * to datas[i - 1]. OK or a double-click writes the chosen page, or null, back to the component and
 * returns DialogResult.OK. Cancel only closes. Saved form settings are restored when the form is
 * built and saved again when it closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.Design
{
	public class StiSubReportPageSelectForm : System.Windows.Forms.Form
	{
		#region Components
		private StiSubReport component;
		/// <summary>
		/// Holds the candidate pages in the same order as the list entries after the placeholder at
		/// index 0.
		/// </summary>
		private ArrayList datas;
		private System.Windows.Forms.ImageList ilData;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.ListBox lbPanels;
		private System.ComponentModel.IContainer components;
		#endregion
	
		/// <summary>
		/// The form as the sub-report's designer and its page editor open it; this form shows the
		/// same list on the first run (the sub-report just placed) as on a later edit.
		/// </summary>
		public StiSubReportPageSelectForm(StiSubReport component, bool firstRun)
			: this(component)
		{
		}

		public StiSubReportPageSelectForm(StiSubReport component )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.component = component;

			if (!this.DesignMode)
			{
				Localize();
			}

			//Load user setting for UI
			StiSettings.Load();
			StiFormSettings.Load(this);

            if (!this.DesignMode)
            {
                this.Icon = StiAppIcons.GetDesignerIcon();
            }
		}

		private void Localize()
		{
			this.Text = StiLocalization.Get("FormTitles", "SubReportPageSelectForm");
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ilData = new System.Windows.Forms.ImageList(this.components);
			this.btOk = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.lbPanels = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// ilData
			// 
			this.ilData.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilData.ImageSize = new System.Drawing.Size(16, 16);
			this.ilData.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btOk
			// 
			this.btOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btOk.Location = new System.Drawing.Point(224, 353);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 1;
			this.btOk.Text = "Ok";
			this.btOk.Click += new System.EventHandler(this.tbOk_Click);
			// 
			// btCancel
			// 
			this.btCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(304, 353);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 2;
			this.btCancel.Text = "Cancel";
			this.btCancel.Click += new System.EventHandler(this.tbCancel_Click);
			// 
			// lbPanels
			// 
			this.lbPanels.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.lbPanels.BackColor = System.Drawing.SystemColors.Window;
			this.lbPanels.Location = new System.Drawing.Point(4, 4);
			this.lbPanels.Name = "lbPanels";
			this.lbPanels.Size = new System.Drawing.Size(384, 342);
			this.lbPanels.TabIndex = 0;
			this.lbPanels.DoubleClick += new System.EventHandler(this.tbOk_Click);
			// 
			// StiSubReportPageSelectForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(392, 382);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lbPanels,
																		  this.btCancel,
																		  this.btOk});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiSubReportPageSelectForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select container for clone";
			this.Load += new System.EventHandler(this.StiPanelSelectForm_Load);
			this.Closed += new System.EventHandler(this.StiContainerSelectForm_Closed);
			this.ResumeLayout(false);

		}
		#endregion

		private void StiPanelSelectForm_Load(object sender, System.EventArgs e)
		{
			this.lbPanels.Items.Clear();
			// Index 0 means no page; it is preselected, so the list stays on it when the current
			// SubReportPage is not a candidate.
			this.lbPanels.Items.Add("[" + StiLocalization.Get("Report","NotAssigned") + "]");
			this.lbPanels.SelectedIndex = 0;
			this.datas = new ArrayList();

			foreach (StiPage page in this.component.Report.Pages)
			{
				// The component's own page is left out, so a sub-report cannot be pointed at the
				// page containing it.
				if (page != this.component.Page)
				{
					datas.Add(page);
					this.lbPanels.Items.Add(page.Name);

					if (page == this.component.SubReportPage)
					{
						// For example, with pages A (holding the component), B and C, the list is
						// [placeholder, B, C]; if SubReportPage is C the selection becomes 2.
						this.lbPanels.SelectedIndex = this.lbPanels.Items.Count - 1;
					}
				}
			}
		}

		private void tbCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Also wired to the list's DoubleClick, so double-clicking an entry commits it.
		/// </summary>
		private void tbOk_Click(object sender, System.EventArgs e)
		{
			// Index 0 (placeholder) or -1 (nothing selected) clears the link; index 2 reads
			// datas[1].
			if (lbPanels.SelectedIndex > 0)
				this.component.SubReportPage = (StiPage)datas[lbPanels.SelectedIndex - 1];
			else
				this.component.SubReportPage = null;

			// The designer reads the choice from the result of the dialog.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}


		#region Save & Restore UI Settings
		private void StiContainerSelectForm_Closed(object sender, System.EventArgs e)
		{
			// Reloads the store, writes this form's settings into it, then persists the store.
			StiSettings.Load();
			StiFormSettings.Save(this);
			StiSettings.Save();
		}
		#endregion

	}
}
