/*
 * Lets the user pick one data adapter service from those registered for StiDataAdapterService in
 * StiConfig.Services. Build fills the list with wrappers that display the service name and
 * preselects the first one. OK or a double-click copies the wrapped service into SelectedService
 * and closes with DialogResult.OK, which callers read after the dialog closes. Stored form
 * settings are loaded in the constructor and saved when the form closes.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Resources;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Summary description for StiDataAdapterServiceSelectForm.
    /// </summary>
    public class StiDataAdapterServiceSelectForm : System.Windows.Forms.Form
    {
        #region fields
        private StiDesigner Designer = null;

        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.ImageList ilDataAdapter;
        private Stimulsoft.Controls.StiListBox lbDataAdapter;
        private System.ComponentModel.IContainer components;
        #endregion

        #region StiAdapterWrapper
        /// <summary>
        /// Gives the list box an item whose display text, taken from ToString, is the service's
        /// ServiceName, while keeping the service itself for btOk_Click.
        /// </summary>
        private class StiAdapterWrapper
        {
            public StiDataAdapterService service;

            public override string ToString()
            {
                return this.service.ServiceName;
            }

            public StiAdapterWrapper(StiDataAdapterService service)
            {
                this.service = service;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a selected Data Adapter service.
        /// </summary>
        /// <value>Selected Data Adapter service</value>
        private StiDataAdapterService selectedService;
        /// <summary>
        /// Null until OK or a double-click accepts a selection, and it stays null if the dialog is
        /// cancelled.
        /// </summary>
        public StiDataAdapterService SelectedService
        {
            get
            {
                return this.selectedService;
            }
        }
        #endregion

        #region Methods
        public StiDataAdapterServiceSelectForm(StiDesigner designer)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            this.Designer = designer;
            this.Build(designer);

            if (!this.DesignMode)
                this.Localize();

            // Settings are loaded before StiFormSettings.Load reads this form's stored values from
            // them.
            StiSettings.Load();
            StiFormSettings.Load(this);

            if (!this.DesignMode)
                this.Icon = StiAppIcons.GetDesignerIcon();
        }

        #region Localization
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormTitles", "DataAdapterServiceSelectForm");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (StiDataAdapterServiceSelectForm));
            this.btOk = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.ilDataAdapter = new System.Windows.Forms.ImageList(this.components);
            this.lbDataAdapter = new Stimulsoft.Controls.StiListBox();
            this.SuspendLayout();

            this.btOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btOk.Location = new System.Drawing.Point(120, 416);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            this.btCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(200, 416);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.ilDataAdapter.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilDataAdapter.ImageSize = new System.Drawing.Size (16, 16);
            this.ilDataAdapter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("ilDataAdapter.ImageStream")));
            this.ilDataAdapter.TransparentColor = System.Drawing.Color.Magenta;
            this.lbDataAdapter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

            this.lbDataAdapter.ImageList = this.ilDataAdapter;
            this.lbDataAdapter.ItemHeight = 18;
            this.lbDataAdapter.Location = new System.Drawing.Point(4, 4);
            this.lbDataAdapter.Name = "lbDataAdapter";
            this.lbDataAdapter.Size = new System.Drawing.Size(280, 408);
            this.lbDataAdapter.TabIndex = 0;
            this.lbDataAdapter.UseFirstImage = true;
            this.lbDataAdapter.DoubleClick += new System.EventHandler(this.btOk_Click);
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(288, 445);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.lbDataAdapter,
                                                                          this.btCancel,
                                                                          this.btOk});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataAdapterServiceSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Adapter Select";
            this.Closed += new System.EventHandler(this.StiDataAdapterServiceSelectForm_Closed);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Shared by the OK button and a list double-click. With nothing selected it does nothing,
        /// so the dialog stays open and SelectedService is unchanged.
        /// </summary>
        private void btOk_Click(object sender, System.EventArgs e)
        {
            if (this.lbDataAdapter.SelectedItem != null)
            {
                this.selectedService = ((StiAdapterWrapper)this.lbDataAdapter.SelectedItem).service;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Clears and refills the list on each call, so a repeat call adds no duplicates. With no
        /// services registered, the list stays empty and nothing is selected, so OK does nothing.
        /// </summary>
        public void Build(StiDesigner designer)
        {
            this.lbDataAdapter.Items.Clear();

            StiServiceContainer services = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
            foreach (StiDataAdapterService service in services)
            {
                this.lbDataAdapter.Items.Add(new StiAdapterWrapper(service));
            }
            if (this.lbDataAdapter.Items.Count > 0)
                this.lbDataAdapter.SelectedIndex = 0;
        }

        /// <summary>
        /// Reloads settings before writing this form's entry, so the save starts from the stored
        /// state, then writes all settings back.
        /// </summary>
        private void StiDataAdapterServiceSelectForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }
        #endregion
    }
}
