using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// Shows every keyword of an MS SQL connection string in a property grid (the "Advanced" button
    /// of the MS SQL connection form); OK hands the edited string back.
    /// </summary>
    public class StiAdvancedPropertiesForm : StiForm
    {
        private readonly SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();

        public string ConnectionString
        {
            get { return builder.ConnectionString; }
            set { builder.ConnectionString = value ?? string.Empty; }
        }

        public StiAdvancedPropertiesForm()
        {
            this.Text = StiLocalization.Get("FormDatabaseEdit", "Advanced");
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(400, 460);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;

            var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = builder, ToolbarVisible = false };
            var buttonOK = new Button { Text = StiLocalization.Get("Buttons", "Ok"), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            panelButtons.Controls.Add(buttonCancel);
            panelButtons.Controls.Add(buttonOK);

            this.Controls.Add(grid);
            this.Controls.Add(panelButtons);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }
    }
}
