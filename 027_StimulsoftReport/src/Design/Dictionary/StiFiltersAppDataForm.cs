using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The sort dialog of an apps table (the "Sorted by" button of StiEditAppDataControl): one row a sort rule, the column and
    /// its direction; the rules are applied in the order of the rows. ResultColumns holds the rules when the dialog gives OK.
    /// </summary>
    public class StiFiltersAppDataForm : StiForm
    {
        #region Fields
        private readonly DataGridView grid;
        private readonly DataGridViewComboBoxColumn columnName;
        private readonly DataGridViewComboBoxColumn columnDirection;
        #endregion

        #region Properties
        /// <summary>The sort rules of the rows whose column is chosen, in the order of the rows.</summary>
        public List<StiAppsColumnSortRule> ResultColumns { get; private set; }
        #endregion

        #region Events
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            grid.Rows.Add(null, StiAppsColumnSortDirection.Ascending);
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            if (grid.CurrentRow != null && !grid.CurrentRow.IsNewRow)
                grid.Rows.Remove(grid.CurrentRow);
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            ResultColumns = grid.Rows.Cast<DataGridViewRow>()
                .Where(row => !row.IsNewRow && row.Cells[0].Value is string name && !string.IsNullOrEmpty(name))
                .Select(row => new StiAppsColumnSortRule((string)row.Cells[0].Value, (StiAppsColumnSortDirection)row.Cells[1].Value))
                .ToList();

            DialogResult = DialogResult.OK;
        }
        #endregion

        public StiFiltersAppDataForm(List<StiAppsColumnSortRule> sortRoles, List<StiAppsColumnEx> columns)
        {
            StiFormExt.InitializeNetCoreFont(this);

            Text = StiLocalization.Get("FormDictionaryDesigner", "Sort");
            ShowIcon = false;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);

            columnName = new DataGridViewComboBoxColumn
            {
                HeaderText = StiLocalization.Get("PropertyMain", "Column"),
                FlatStyle = FlatStyle.Flat,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            columnName.Items.AddRange(columns.Select(c => (object)c.ColumnName).ToArray());

            columnDirection = new DataGridViewComboBoxColumn
            {
                HeaderText = StiLocalization.Get("PropertyMain", "SortDirection"),
                FlatStyle = FlatStyle.Flat,
                ValueType = typeof(StiAppsColumnSortDirection),
                Width = 120
            };
            columnDirection.Items.AddRange(StiAppsColumnSortDirection.Ascending, StiAppsColumnSortDirection.Descending);

            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                BackgroundColor = SystemColors.Window
            };
            grid.Columns.AddRange(columnName, columnDirection);

            foreach (var rule in sortRoles ?? new List<StiAppsColumnSortRule>())
                grid.Rows.Add(columnName.Items.Contains(rule.ColumnName) ? rule.ColumnName : null, rule.Direction);

            var buttonAdd = new Button { Text = StiLocalization.Get("Buttons", "Add").Replace("&", ""), Width = 80, Left = 8, Top = 8 };
            var buttonRemove = new Button { Text = StiLocalization.Get("Buttons", "Remove").Replace("&", ""), Width = 80, Left = 96, Top = 8 };
            var buttonOk = new Button { Text = StiLocalization.Get("Buttons", "Ok").Replace("&", ""), Width = 80, Top = 8, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            var buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", ""), Width = 80, Top = 8, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            buttonOk.Left = ClientSize.Width - 176;
            buttonCancel.Left = ClientSize.Width - 88;

            buttonAdd.Click += ButtonAdd_Click;
            buttonRemove.Click += ButtonRemove_Click;
            buttonOk.Click += ButtonOk_Click;

            var panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            panelButtons.Controls.AddRange(new Control[] { buttonAdd, buttonRemove, buttonOk, buttonCancel });

            Controls.Add(grid);
            Controls.Add(panelButtons);

            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }
    }
}
