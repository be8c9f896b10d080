/*
 * Provides a map designer tab with two drop-target list boxes that hold the map's latitude and
 * longitude values. The constructor keeps the designer form and the map, then loads each box with
 * the map's current value. After that it subscribes the change handlers. Whenever a box changes,
 * its handler writes the first item's text back to the map, or an empty string if the box is
 * empty, and refreshes the designer.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Maps;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Map.Design
{
	[ToolboxItem(false)]
	public class StiMapTabOnlineControl : UserControl
	{
		#region Fields

		/// <summary>
		/// Set only by the constructor outside design mode; otherwise they stay null.
		/// </summary>
		StiMapDesignerForm designerForm;
		StiMap map;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Methods
		private void Localize()
		{
			labelLatitude.Text = StiLocalization.Get("PropertyMain", "Latitude");
			labelLongitude.Text = StiLocalization.Get("PropertyMain", "Longitude");
		}

		private void ListBoxLatitude_ElementsChanged(object sender, EventArgs e)
		{
			// Only the first item counts: it is selected and its text becomes the latitude, while
			// an empty box clears the property.
			if (listBoxLatitude.Items.Count == 0)
			{
				this.map.Latitude = string.Empty;
			}
			else
			{
				StiMeterItem item = listBoxLatitude.Items[0] as StiMeterItem;
				listBoxLatitude.SelectedIndex = 0;
				this.map.Latitude = item.Text;
			}
			designerForm.DesignerControl.Refresh();
		}

		private void ListBoxLongitude_ElementsChanged(object sender, EventArgs e)
		{
			// Mirrors the latitude handler for the longitude box and property.
			if (listBoxLongitude.Items.Count == 0)
			{
				this.map.Longitude = string.Empty;
			}
			else
			{
				StiMeterItem item = listBoxLongitude.Items[0] as StiMeterItem;
				listBoxLongitude.SelectedIndex = 0;
				this.map.Longitude = item.Text;
			}
			designerForm.DesignerControl.Refresh();
		}
		#endregion

		public StiMapTabOnlineControl(StiMapDesignerForm designerForm, StiMap map)
		{
			this.InitializeComponent();

			// In design mode the constructor stops after layout, so no map is bound and no
			// handlers are attached.
			if (this.DesignMode)
				return;

			this.designerForm = designerForm;
			this.map = map;

			listBoxLatitude.Designer = designerForm.DesignerControl;
			listBoxLongitude.Designer = designerForm.DesignerControl;

			// Empty values are not loaded, so such a property starts with an empty box.
			if (!string.IsNullOrEmpty(this.map.Latitude))
				listBoxLatitude.AddItem(new StiMeterItem(this.map.Latitude));

			if (!string.IsNullOrEmpty(this.map.Longitude))
				listBoxLongitude.AddItem(new StiMeterItem(this.map.Longitude));

			// Handlers are attached only after loading, so the initial items do not go through
			// them.
			listBoxLatitude.ElementsChanged += new EventHandler(this.ListBoxLatitude_ElementsChanged);
			listBoxLongitude.ElementsChanged += new EventHandler(this.ListBoxLongitude_ElementsChanged);

			this.Localize();
		}

		#region IDisposable override
		/// <summary>
		/// Disposes the designer container before the base control cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelLatitude = new Stimulsoft.Controls.StiLabel();
			this.listBoxLatitude = new Stimulsoft.Report.Design.Controls.StiMeterListBox();
			this.labelLongitude = new Stimulsoft.Controls.StiLabel();
			this.listBoxLongitude = new Stimulsoft.Report.Design.Controls.StiMeterListBox();
			this.panelBody = new Stimulsoft.Controls.StiPanel();
			this.panelBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.listBoxLongitude);
			this.panelBody.Controls.Add(this.labelLongitude);
			this.panelBody.Controls.Add(this.listBoxLatitude);
			this.panelBody.Controls.Add(this.labelLatitude);
			this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBody.Location = new System.Drawing.Point(0, 40);
			this.panelBody.Name = "panelBody";
			this.panelBody.Size = new System.Drawing.Size(300, 315);
			this.panelBody.TabIndex = 0;
			// 
			// labelLatitude
			// 
			this.labelLatitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelLatitude.Location = new System.Drawing.Point(10, 10);
			this.labelLatitude.Name = "labelLatitude";
			this.labelLatitude.Size = new System.Drawing.Size(250, 16);
			this.labelLatitude.TabIndex = 0;
			this.labelLatitude.Text = "Latitude";
			// 
			// listBoxLatitude
			// 
			this.listBoxLatitude.AllowDrop = true;
			this.listBoxLatitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxLatitude.Location = new System.Drawing.Point(12, 30);
			this.listBoxLatitude.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listBoxLatitude.Name = "listBoxLatitude";
			this.listBoxLatitude.Size = new System.Drawing.Size(276, 34);
			this.listBoxLatitude.TabIndex = 1;
			// 
			// labelLongitude
			// 
			this.labelLongitude.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelLongitude.Location = new System.Drawing.Point(10, 80);
			this.labelLongitude.Name = "labelLongitude";
			this.labelLongitude.Size = new System.Drawing.Size(250, 16);
			this.labelLongitude.TabIndex = 2;
			this.labelLongitude.Text = "Longitude";
			// 
			// listBoxLongitude
			// 
			this.listBoxLongitude.AllowDrop = true;
			this.listBoxLongitude.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxLongitude.Location = new System.Drawing.Point(12, 100);
			this.listBoxLongitude.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.listBoxLongitude.Name = "listBoxLongitude";
			this.listBoxLongitude.Size = new System.Drawing.Size(276, 34);
			this.listBoxLongitude.TabIndex = 3;
			// 
			// StiMapTabOnlineControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.panelBody);
			this.Name = "StiMapTabOnlineControl";
			this.Size = new System.Drawing.Size(300, 300);
			this.panelBody.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Controls
		private Stimulsoft.Controls.StiLabel labelLatitude;
		public Stimulsoft.Report.Design.Controls.StiMeterListBox listBoxLatitude;
		private Stimulsoft.Controls.StiLabel labelLongitude;
		public Stimulsoft.Report.Design.Controls.StiMeterListBox listBoxLongitude;
		private Stimulsoft.Controls.StiPanel panelBody;
		#endregion
	}
}
