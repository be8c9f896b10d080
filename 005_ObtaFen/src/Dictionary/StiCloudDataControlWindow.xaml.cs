/*
 * A dialog for choosing which stored data item a data source should refer to. The constructor
 * fills the embedded data tree for one adapter, expands it and preselects the item whose name
 * matches the current name in source. OK asks the adapter to fill a temporary StiDataTableSource.
 * Its NameInSource, Name and Alias are then exposed through read-only properties for the caller to
 * read after the dialog closes.
 */
using System;
using System.Windows;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design;
using System.Collections.Generic;
using System.Globalization;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudDataControlWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiDataAdapterService adapter;
        /// <summary>
        /// Holds the value passed to the constructor, so after Cancel the property still returns
        /// it. The name and alias stay null unless OK succeeds.
        /// </summary>
        private string nameInSource;
        private string dataSourceName;
        private string dataSourceAlias;

        public string NameInSource
        {
            get { return nameInSource; }
        }

        public string DataSourceName
        {
            get { return dataSourceName; }
        }

        public string DataSourceAlias
        {
            get { return dataSourceAlias; }
        }
        #endregion

        #region Localization
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "NameInSource");
            // Removes the ampersand that marks an access key in the localized caption.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Events
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps later routed handlers from also acting on Escape.
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Only data source nodes carry a StiData tag. With a category node or nothing
            // selected, the click does nothing and the window stays open.
            if (this.dataControl.tvData.SelectedItem is StiTreeViewItem node &&
                node.Tag != null && node.Tag is StiData)
            {
                var data = (this.dataControl.tvData.SelectedItem as StiTreeViewItem).Tag as StiData;
                // The temporary table source only receives names from the adapter, and nothing
                // here adds it to the dictionary.
                var datasource = new StiDataTableSource();
                this.adapter.SetDataSourceNames(data, datasource);
                this.nameInSource = datasource.NameInSource;
                this.dataSourceName = datasource.Name;
                this.dataSourceAlias = datasource.Alias;

                // Flags the report as changed so the selection counts as an edit in the designer.
                if (this.designerControl.Report != null)
                    this.designerControl.Report.IsModified = true;

                // Setting DialogResult closes a window opened with ShowDialog and makes that call
                // return true.
                this.DialogResult = true;
            }
        }
        #endregion

        public StiCloudDataControlWindow(StiDesignerControl designerControl, StiDictionary dict, StiDataAdapterService adapter, string nameInSource)
        {
            this.InitializeComponent();
                
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.adapter = adapter;

            this.nameInSource = nameInSource;

            // Passing the adapter limits the tree to that adapter's categories. ExpandAll makes
            // the preselected node visible.
            this.dataControl.Build(dict.DataStore, adapter);
            StiTreeViewHelper.ExpandAll(this.dataControl.tvData);

            if (this.dataControl.tvData.Items.Count > 0)
            {
                foreach (StiData data in dict.DataStore)
                {
                    // Names are compared case-insensitively with the invariant culture, so
                    // "Orders" matches "orders". Only the first matching data item is used.
                    if (data.Name.ToLower(CultureInfo.InvariantCulture) != nameInSource.ToLower(CultureInfo.InvariantCulture))
                        continue;

                    // Only the children of the first category node are searched, so a matching
                    // item under a later category stays unselected.
                    var item = this.dataControl.tvData.Items[0] as StiTreeViewItem;
                    foreach (StiTreeViewItem innerItem in item.Items)
                    {
                        if (innerItem.Tag == data)
                        {
                            innerItem.IsSelected = true;
                            break;
                        }
                    }

                    break;
                }
            }

            this.Localize();
        }
    }
}
