/*
 * Dialog that lets the user pick a data item from an adapter's category tree and turns that item
 * into names for a table data source. The constructor builds and expands the tree, preselects the
 * item whose name matches the given one, then loads saved settings and localizes the form. Both OK
 * and a double-click on the tree run the same handler. That handler asks the adapter to fill a
 * scratch StiDataTableSource and copies its three names out. Form settings are saved on close.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    public partial class StiDataControlForm : StiForm
    {
        #region Fields
        private StiDataAdapterService adapter;
        #endregion

        #region Properties
        public string NameInSource { get; private set; }
        
        public string DataSourceName { get; private set; }

        public string DataSourceAlias { get; private set; }
        #endregion

        #region Methods
        private void Build(StiDictionary dict, StiDataAdapterService adapter, string nameInSource)
        {
            this.dataControl.Build(dict.DataStore, adapter);
            this.dataControl.tvData.ExpandAll();

            if (this.dataControl.tvData.Nodes.Count > 0)
            {
                foreach (StiData data in dict.DataStore)
                {
                    // Names are compared without regard to case. Only the first matching item is
                    // used, and it is searched for only among the direct children of the first
                    // root node.
                    if (data.Name.ToLowerInvariant() != nameInSource.ToLowerInvariant())
                        continue;

                    foreach (TreeNode node in this.dataControl.tvData.Nodes[0].Nodes)
                    {
                        if (node.Tag == data)
                        {
                            dataControl.tvData.SelectedNode = node;
                            return;
                        }
                    }

                    return;
                }
            }
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("PropertyMain", "NameInSource");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Any selection that does not carry an StiData tag leaves the dialog open and the
            // properties unchanged.
            if (dataControl.tvData.SelectedNode != null && dataControl.tvData.SelectedNode.Tag != null && dataControl.tvData.SelectedNode.Tag is StiData data)
            {
                var dsTable = new StiDataTableSource();
                adapter.SetDataSourceNames(data, dsTable);

                this.NameInSource = dsTable.NameInSource;
                this.DataSourceName = dsTable.Name;
                this.DataSourceAlias = dsTable.Alias;

                DialogResult = DialogResult.OK;
            }
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }
        #endregion

        public StiDataControlForm(StiDictionary dict, StiDataAdapterService adapter, string nameInSource)
        {
            StiFormExt.InitializeNetCoreFont(this);
            DoubleBuffered = true;
            InitializeComponent();
            // In design mode the form stops before any data is loaded.
            if (this.DesignMode) return;

            this.adapter = adapter;
            // NameInSource starts as the passed name, so after a cancel it still holds that name,
            // while DataSourceName and DataSourceAlias stay null.
            this.NameInSource = nameInSource;
            Build(dict, adapter, nameInSource);
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            this.Localize();

            dataControl.tvData.DoubleClick += This_OkClick;
            this.ShowIcon = false;
        }
    }
}
