using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Asks for the values of the query's parameters before its rows are shown: one row a parameter,
    /// its value typed beside it. OK writes the values into the command's parameters of the same
    /// names (an empty value is NULL).
    /// </summary>
    public class QueryParametersForm : StiForm
    {
        #region Fields
        private readonly ParameterList parameters;
        private readonly IDbCommand command;
        private readonly DataGridView grid;
        #endregion

        #region Methods
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            for (int index = 0; index < parameters.Count; index++)
            {
                var name = parameters[index].FullName;
                if (!command.Parameters.Contains(name)) continue;

                var text = grid.Rows[index].Cells[1].Value as string;
                ((IDataParameter)command.Parameters[name]).Value = string.IsNullOrEmpty(text) ? DBNull.Value : text;
            }
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        public QueryParametersForm(ParameterList parameters, IDbCommand command)
        {
            this.parameters = parameters;
            this.command = command;

            this.Text = StiLocalization.Get("QueryBuilder", "Parameters");
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 220);
            this.MinimizeBox = false;
            this.MaximizeBox = false;

            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Name", StiLocalization.Get("PropertyMain", "Name"));
            grid.Columns.Add("Value", StiLocalization.Get("PropertyMain", "Value"));
            grid.Columns[0].ReadOnly = true;
            for (int index = 0; index < parameters.Count; index++)
                grid.Rows.Add(parameters[index].FullName, string.Empty);

            var buttonOK = new Button { Text = StiLocalization.Get("Buttons", "Ok"), Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(190, 8), Size = new Size(75, 24) };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(275, 8), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonOK.Click += ButtonOK_Click;
            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            panelButtons.Controls.Add(buttonOK);
            panelButtons.Controls.Add(buttonCancel);

            this.Controls.Add(grid);
            this.Controls.Add(panelButtons);
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }
    }
}
