using System;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// The connection string editor of the databases that have no form of their own (Oracle, OData, Sybase, PostgreSQL,
    /// Devart's universal provider): the keys of the string in a property grid, those the database takes shown even while
    /// empty; OK gives the string back without its empty keys.
    /// </summary>
    public class StiConnectionStringEditorForm : Form
    {
        #region Fields
        private readonly DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
        private readonly string[] keys;
        private readonly PropertyGrid propertyGrid;
        #endregion

        #region Properties
        public string ConnectionString
        {
            get
            {
                var result = new DbConnectionStringBuilder();
                foreach (string key in builder.Keys)
                {
                    var value = builder[key]?.ToString();
                    if (!string.IsNullOrEmpty(value))
                        result[key] = value;
                }
                return result.ConnectionString;
            }
            set
            {
                builder.Clear();
                try
                {
                    builder.ConnectionString = value ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    // A string that cannot be read is started anew.
                }

                foreach (var key in keys.Where(k => !builder.ContainsKey(k)))
                    builder[key] = string.Empty;

                propertyGrid.SelectedObject = builder;
            }
        }
        #endregion

        #region Methods
        public string GetConnectionString()
        {
            return ConnectionString;
        }
        #endregion

        public StiConnectionStringEditorForm(string title, string connectionString, params string[] keys)
        {
            this.keys = keys;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 320);

            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
            var panel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            var buttonOk = new Button { Text = Loc.Get("Buttons", "Ok"), DialogResult = DialogResult.OK, Size = new Size(80, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var buttonCancel = new Button { Text = Loc.Get("Buttons", "Cancel"), DialogResult = DialogResult.Cancel, Size = new Size(80, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonOk.Location = new Point(ClientSize.Width - 176, 8);
            buttonCancel.Location = new Point(ClientSize.Width - 88, 8);
            panel.Controls.AddRange(new Control[] { buttonOk, buttonCancel });
            Controls.Add(propertyGrid);
            Controls.Add(panel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ConnectionString = connectionString;
        }
    }
}
