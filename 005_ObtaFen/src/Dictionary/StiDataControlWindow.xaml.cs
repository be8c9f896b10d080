/*
 * Shows a modal picker for one entry of a dictionary's data store, limited to the categories of a
 * single data adapter. The constructor builds the tree with that adapter, expands it and
 * preselects the entry whose name matches the given source name. OK accepts only a leaf whose Tag
 * is a StiData, lets the adapter fill a new table source with names for it, and copies the source
 * name, name and alias into fields. Callers read them through the properties once the dialog
 * returns true.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using ObtaFen.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Helpers;
#endregion

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDataControlWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        private StiDataAdapterService adapter;
        /// <summary>
        /// Starts as the constructor argument, so NameInSource returns it unchanged when the dialog
        /// is cancelled.
        /// </summary>
        private string nameInSource;
        /// <summary>
        /// Stays null unless OK accepts a selection; the alias field behaves the same way.
        /// </summary>
        private string dataSourceName;
        private string dataSourceAlias;
        #endregion

        #region Properties
        public string NameInSource
        {
            get
            {
                return this.nameInSource;
            }
        }

        public string DataSourceName
        {
            get
            {
                return this.dataSourceName;
            }
        }

        public string DataSourceAlias
        {
            get
            {
                return this.dataSourceAlias;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "NameInSource");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Event handling
        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        #region Clicks       
        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // Category nodes carry the adapter in Tag, so with one selected nothing happens and
            // the window stays open.
            if ((this.dataControl.treeViewData.SelectedItem as StiTreeViewItem) != null && ((StiTreeViewItem)this.dataControl.treeViewData.SelectedItem).Tag != null && ((StiTreeViewItem)this.dataControl.treeViewData.SelectedItem).Tag is StiData)
            {
                var obj = ((StiTreeViewItem)this.dataControl.treeViewData.SelectedItem).Tag as StiData;
                // Scratch data source used only to receive the names the adapter assigns.
                var ds = new StiDataTableSource();
                this.adapter.SetDataSourceNames(obj, ds);
                this.nameInSource = ds.NameInSource;
                this.dataSourceName = ds.Name;
                this.dataSourceAlias = ds.Alias;
                
                if (this.designerControl.Report != null)
                {
                    this.designerControl.Report.IsModified = true;
                }
                this.DialogResult = true;                
            }
        }
        #endregion
        #endregion

        #region Ctor
        public StiDataControlWindow(StiDesignerControl designerControl, StiDictionary dict, StiDataAdapterService adapter, string nameInSource)
        {
            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.designerControl = designerControl;
            this.adapter = adapter;
            this.nameInSource = nameInSource;
            // Passing a non-null adapter limits the tree to that adapter's categories.
            this.dataControl.Build(dict.DataStore, adapter);

            StiTreeViewHelper.ExpandAll(this.dataControl.treeViewData);

            if (this.dataControl.treeViewData.Items.Count > 0)
            {
                foreach (StiData data in dict.DataStore)
                {
                    // Comparison ignores case under the invariant culture, so "Orders" matches
                    // "orders"; the loop stops after the first matching entry.
                    if (data.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture) != nameInSource.ToLower(System.Globalization.CultureInfo.InvariantCulture)) continue;

                    // The search covers only the first category node; a matching entry in a later
                    // category is left unselected.
                    var catItem = (StiTreeViewItem)this.dataControl.treeViewData.Items[0];
                    foreach (StiTreeViewItem item in catItem.Items)
                    {
                        if (item.Tag == data)
                        {
                            item.IsSelected = true;
                            break;
                        }
                    }

                    break;
                }
            }

            this.Localize();
        }
        #endregion
    }
}
