using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Dictionary.Design
{
    /// <summary>
    /// The form of the tables of a new connection: it reads what the database holds (its tables, views and stored
    /// procedures with their columns) and lists them with check boxes under one node a kind; OK applies the checked
    /// objects with their checked columns to the database, which adds their data sources to the report's dictionary.
    /// A failed read shows the server's message in place of the list.
    /// </summary>
    public class StiSelectDataForm : StiForm
    {
        #region Fields
        private IContainer components;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButtonPanel panelButtons;
        private StiLabel labelError;
        private readonly StiReport report;
        private PriviVelInformation information = new PriviVelInformation();
        private bool lockCheck;
        public TreeView treeViewObjects;
        #endregion

        #region Properties
        public PriviVel SelectedDatabase { get; }

        /// <summary>
        /// The objects checked when the form closed with OK (null before), with the relations read (those between two
        /// checked tables become the dictionary's).
        /// </summary>
        public PriviVelInformation InformationSelected { get; private set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourcesNew");
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Reads the database's information, with its exceptions allowed so that a failed read tells why.
        /// </summary>
        private void BuildObjects()
        {
            var allowException = this.SelectedDatabase.AllowException;
            try
            {
                this.SelectedDatabase.AllowException = true;
                information = this.SelectedDatabase.GetDatabaseInformation(this.report);
            }
            catch (Exception exception)
            {
                this.labelError.Text = exception.Message;
                this.labelError.Visible = true;
                return;
            }
            finally
            {
                this.SelectedDatabase.AllowException = allowException;
            }

            this.treeViewObjects.BeginUpdate();
            AddObjects(StiLocalization.Get("QueryBuilder", "Tables"), information.Tables, true);
            AddObjects(StiLocalization.Get("QueryBuilder", "Views"), information.Views, false);
            AddObjects(StiLocalization.Get("QueryBuilder", "Procedures"), information.StoredProcedures, false);
            this.treeViewObjects.EndUpdate();
        }

        private void AddObjects(string text, System.Collections.Generic.List<DataTable> tables, bool isChecked)
        {
            if (tables == null || tables.Count == 0) return;

            var kindNode = this.treeViewObjects.Nodes.Add(text);
            kindNode.Checked = isChecked;
            foreach (var table in tables.OrderBy(t => t.TableName, StringComparer.Ordinal))
            {
                var tableNode = kindNode.Nodes.Add(table.TableName);
                tableNode.Tag = table;
                tableNode.Checked = isChecked;
                foreach (DataColumn column in table.Columns)
                {
                    var columnNode = tableNode.Nodes.Add(column.ColumnName);
                    columnNode.Tag = column;
                    columnNode.Checked = isChecked;
                }
            }
            kindNode.Expand();
        }

        /// <summary>
        /// A checked object with its checked columns (one with none checked is added with no columns).
        /// </summary>
        private static System.Collections.Generic.List<DataTable> GetChecked(TreeNode kindNode)
        {
            var result = new System.Collections.Generic.List<DataTable>();
            if (kindNode == null) return result;

            foreach (TreeNode tableNode in kindNode.Nodes)
            {
                if (!tableNode.Checked) continue;

                var table = new DataTable(tableNode.Text);
                foreach (TreeNode columnNode in tableNode.Nodes)
                {
                    if (columnNode.Checked)
                        table.Columns.Add(new DataColumn(columnNode.Text, ((DataColumn)columnNode.Tag).DataType));
                }
                result.Add(table);
            }
            return result;
        }

        private TreeNode FindKind(string text)
        {
            return this.treeViewObjects.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
        }
        #endregion

        #region Handlers
        private void This_Load(object sender, EventArgs e)
        {
            BuildObjects();
        }

        /// <summary>
        /// A checked node checks what it holds; a checked column checks its object.
        /// </summary>
        private void TreeViewObjects_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (this.lockCheck) return;

            this.lockCheck = true;
            try
            {
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Checked = e.Node.Checked;
                    foreach (TreeNode grandChild in child.Nodes)
                        grandChild.Checked = e.Node.Checked;
                }

                if (e.Node.Checked && e.Node.Tag is DataColumn)
                    e.Node.Parent.Checked = true;
            }
            finally
            {
                this.lockCheck = false;
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            this.InformationSelected = new PriviVelInformation(
                GetChecked(FindKind(StiLocalization.Get("QueryBuilder", "Tables"))),
                GetChecked(FindKind(StiLocalization.Get("QueryBuilder", "Views"))),
                GetChecked(FindKind(StiLocalization.Get("QueryBuilder", "Procedures"))));
            this.InformationSelected.Relations.AddRange(this.information.Relations);

            this.SelectedDatabase.ApplyDatabaseInformation(this.InformationSelected, this.report);
            this.DialogResult = DialogResult.OK;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            StiFormSettings.Save(this);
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
            this.treeViewObjects = new TreeView();
            this.labelError = new StiLabel();
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();

            // treeViewObjects
            this.treeViewObjects.CheckBoxes = true;
            this.treeViewObjects.Dock = DockStyle.Fill;
            this.treeViewObjects.Name = "treeViewObjects";
            this.treeViewObjects.TabIndex = 0;
            this.treeViewObjects.AfterCheck += this.TreeViewObjects_AfterCheck;

            // labelError
            this.labelError.Dock = DockStyle.Top;
            this.labelError.ForeColor = Color.Red;
            this.labelError.Name = "labelError";
            this.labelError.Size = new Size(376, 60);
            this.labelError.Visible = false;

            // buttonOk
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += this.ButtonOk_Click;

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
            this.panelButtons.Size = new Size(376, 50);
            this.panelButtons.TabIndex = 1;

            // StiSelectDataForm
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(376, 450);
            this.Controls.Add(this.treeViewObjects);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSelectDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += this.This_Load;
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public StiSelectDataForm(StiReport report, PriviVel database)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();

            this.report = report;
            this.SelectedDatabase = database;

            if (this.DesignMode)
                return;

            this.ShowIcon = false;
            this.Localize();

            StiFormSettings.Load(this, false, false);
        }
    }
}
