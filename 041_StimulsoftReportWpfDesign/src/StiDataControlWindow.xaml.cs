/*
 * Dialog that lets the user pick a registered data item and derive data source names from it. The
 * constructor builds StiDataControl for the given dictionary and adapter, expands the tree and
 * preselects the item whose name matches the name in source passed in. OK passes the selected
 * StiData to the adapter, which fills a scratch StiDataTableSource. Its NameInSource, Name and
 * Alias are then exposed through this window's properties, which callers read after the dialog
 * returns true.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using System.Windows;
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Globalization;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiDataControlWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Returns the constructor's value until OK succeeds; DataSourceName and DataSourceAlias
        /// stay null until then.
        /// </summary>
        public string NameInSource => this.nameInSource;
        public string DataSourceName => this.dataSourceName;
        public string DataSourceAlias => this.dataSourceAlias;
        #endregion

        #region Methods.Localize
        public void Localize()
        {
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.Title = StiLocalization.Get("PropertyMain", "NameInSource");
        }
        #endregion

        #region Methods.Event
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Only a node tagged with StiData qualifies; if a category node or nothing is
            // selected, the click does nothing and the dialog stays open.
            if (this.dataControl.tvData.SelectedItem is Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem &&
                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dataControl.tvData.SelectedItem).Tag != null &&
                ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dataControl.tvData.SelectedItem).Tag is StiData)
            {
                var data = (((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dataControl.tvData.SelectedItem).Tag as StiData);

                // The table source only carries the names the adapter assigns and is not added to
                // the dictionary here.
                StiDataTableSource dataSource = new StiDataTableSource();
                this.adapter.SetDataSourceNames(data, dataSource);
                this.nameInSource = dataSource.NameInSource;
                this.dataSourceName = dataSource.Name;
                this.dataSourceAlias = dataSource.Alias;

                this.DialogResult = true;
            }
        }
        #endregion

        public StiDataControlWindow(StiDictionary dict, StiDataAdapterService adapter, string nameInSource)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Name = StiWindowHelper.GetName(this);

            this.adapter = adapter;
            this.nameInSource = nameInSource;

            // A null adapter makes Build list data from every enabled adapter.
            this.dataControl.Build(dict.DataStore, adapter);
            StiTreeViewHelper.ExpandAll(this.dataControl.tvData);

            // Preselects the first store item whose name equals nameInSource ignoring case under
            // the invariant culture, so "orders" matches "Orders". Only children of the first
            // top-level category node are searched, so an item under another category is left
            // unselected.
            if (this.dataControl.tvData.Items.Count > 0)
            {
                foreach (StiData data in dict.DataStore)
                {
                    if (data.Name.ToLower(CultureInfo.InvariantCulture) == nameInSource.ToLower(CultureInfo.InvariantCulture))
                    {
                        foreach (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem nodeCategory in ((Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)this.dataControl.tvData.Items[0]).Items)
                        {
                            if (nodeCategory.Tag == data)
                            {
                                nodeCategory.IsSelected = true;
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            this.dataControl.Focus();
            this.Localize();
        }

        /// <summary>
        /// The same adapter builds the tree and, on OK, derives the names from the selected data.
        /// </summary>
        private StiDataAdapterService adapter;
        private string nameInSource;
        private string dataSourceName;
        private string dataSourceAlias;
    }
}
