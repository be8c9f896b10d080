using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The editor of the headers of a web request (the JSON connection form opens it): a grid of keys and values, the
    /// given headers first (the first value of each key) and empty rows to type new ones into; GetHeaders returns the
    /// rows that have a key or a value.
    /// </summary>
    public class StiHeadersEditForm : StiForm
    {
        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        private DataGridView gridHeaders;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("PropertyMain", "Headers");
            this.gridHeaders.Columns[0].HeaderText = Loc.GetMain("Key");
            this.gridHeaders.Columns[1].HeaderText = Loc.GetMain("Value");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        public NameValueCollection GetHeaders()
        {
            var headers = new NameValueCollection();
            foreach (DataGridViewRow row in this.gridHeaders.Rows)
            {
                if (row.IsNewRow) continue;

                var key = row.Cells[0].Value as string;
                var value = row.Cells[1].Value as string;
                if (!string.IsNullOrWhiteSpace(key) || !string.IsNullOrWhiteSpace(value))
                    headers.Add(key, value);
            }
            return headers;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.gridHeaders = new DataGridView();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // gridHeaders
            this.gridHeaders.AllowUserToAddRows = true;
            this.gridHeaders.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gridHeaders.BackgroundColor = Color.White;
            this.gridHeaders.Columns.Add("Key", "Key");
            this.gridHeaders.Columns.Add("Value", "Value");
            this.gridHeaders.Dock = DockStyle.Fill;
            this.gridHeaders.Name = "gridHeaders";
            this.gridHeaders.RowHeadersVisible = false;
            this.gridHeaders.TabIndex = 0;

            // buttonOk
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";

            // buttonCancel
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";

            // panelButtons
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(400, 50);
            this.panelButtons.TabIndex = 1;

            // StiHeadersEditForm
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.gridHeaders);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiHeadersEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public StiHeadersEditForm(NameValueCollection headers)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            if (headers != null)
            {
                for (var index = 0; index < headers.Count; index++)
                    this.gridHeaders.Rows.Add(headers.GetKey(index) ?? string.Empty, headers.GetValues(index)?.FirstOrDefault() ?? string.Empty);
            }

            this.ShowIcon = false;
            this.Localize();
        }
    }
}
