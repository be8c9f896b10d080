/*
 * Shows the localized entries whose key contains "date" in a list, each drawn as the service's
 * sample formatted with that pattern. When the user picks one, its pattern becomes the
 * StiDateFormatService's StringFormat and UpdateSample is raised. The locked flag keeps the
 * initial selection made in the constructor from being treated as a user choice.
 */
namespace Stimulsoft.Report.Components.TextFormats.Design
{
    [System.ComponentModel.ToolboxItem(false)]
    public class StiDateEditor : Stimulsoft.Report.Components.TextFormats.Design.StiFormatEditor
    {
        #region Fields
        private Stimulsoft.Report.Components.TextFormats.StiDateFormatService service;

        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.StiListBox listBoxFormats;

        private bool locked = false;
        #endregion

        public StiDateEditor(Stimulsoft.Report.Components.TextFormats.StiDateFormatService service, Stimulsoft.Report.Design.StiDesignerControl designer) : base(designer)
        {
            this.service = service;

            this.InitializeComponent();

            if (this.DesignMode) return;

            // Selecting the Build result raises SelectedIndexChanged. With locked set, the handler
            // leaves StringFormat unchanged and raises no UpdateSample while the editor is being
            // built.
            this.locked = true;
            this.listBoxFormats.SelectedIndex = this.Build(service, "date", this.listBoxFormats.Items);
            this.locked = false;
        }

        #region Methods
        private void ListBoxFormats_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.locked)
                return;

            this.service.StringFormat = this.Formats[this.listBoxFormats.SelectedIndex];
            this.InvokeUpdateSample();
        }
        #endregion

        #region Methods.Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.listBoxFormats = new Stimulsoft.Controls.StiListBox();
            this.SuspendLayout();

            this.listBoxFormats.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listBoxFormats.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.listBoxFormats.Location = new System.Drawing.Point(0, 24);
            this.listBoxFormats.Margin = new System.Windows.Forms.Padding(6);
            this.listBoxFormats.Name = "listBoxFormats";
            this.listBoxFormats.Size = new System.Drawing.Size(480, 638);
            this.listBoxFormats.TabIndex = 0;
            this.listBoxFormats.SelectedIndexChanged += new System.EventHandler(this.ListBoxFormats_SelectedIndexChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.listBoxFormats);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiDateEditor";
            this.Size = new System.Drawing.Size(480, 662);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
