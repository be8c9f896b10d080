/*
 * Tree control that lists the report's registered data, grouped under category nodes for each data
 * adapter. GetDataAdapterCategories asks an adapter which types it handles and collects each
 * matching data item under the category name the adapter gives it. It returns a temporary root
 * whose children are category nodes tagged with the adapter, each holding data nodes tagged with
 * their StiData. Build clears tvData and moves those category nodes to its top level, either for
 * one given adapter or for every enabled adapter in turn. Callers read the selection through the
 * node Tag values.
 */
using System;
using System.Collections;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using System.Linq;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiDataControl : UserControl
    {
        public StiDataControl()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Lets a right click select the node under the pointer as well.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvData);
        }

        /// <summary>
        /// Categories come out sorted by name because they are gathered in a SortedList; within a
        /// category, items keep their dataStore order.
        /// </summary>
        private static Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem GetDataAdapterCategories(StiDataAdapterService dataAdapter, StiDataCollection dataStore)
        {
            var columnsCategories = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<StiData>>();
            var dataAdaptersCategories = new Hashtable();

            var nodeCategories = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();

            foreach (StiData data in dataStore)
            {
                // The business object adapter skips data sets, tables, views, connections and
                // StiUserData, so those items appear only under other adapters that match them.
                if (dataAdapter is StiBusinessObjectAdapterService 
                    && (data.Data is System.Data.DataSet || data.Data is System.Data.DataTable || data.Data is System.Data.DataView || 
                        data.Data is System.Data.IDbConnection || data.Data is StiUserData))
                    continue;
                
                Type[] types = dataAdapter.GetDataTypes();

                if (types != null)
                {
                    foreach (Type type in types)
                    {
                        // An item joins a category when its runtime type passes either
                        // StiTypeFinder check against one of the adapter's types.
                        if (StiTypeFinder.FindInterface(data.Data.GetType(), type) || StiTypeFinder.FindType(data.Data.GetType(), type))
                        {
                            var categoryName = dataAdapter.GetDataCategoryName(data);
                            if (!columnsCategories.ContainsKey(categoryName))
                                columnsCategories[categoryName] = new System.Collections.Generic.List<StiData>();
                            
                            var list = columnsCategories[categoryName];
                            // An item that matches more than one of the adapter's types is still
                            // listed only once in its category.
                            if (!list.Contains(data))
                                list.Add(data);
                            
                            // Maps the category to the adapter so that the category node can carry
                            // the adapter as its Tag.
                            dataAdaptersCategories[categoryName] = dataAdapter;
                        }
                    }
                }
            }

            foreach (string category in columnsCategories.Keys)
            {
                var list = columnsCategories[category];
                if (list.Count <= 0) continue;

                // Category nodes carry the adapter and data nodes carry the StiData in Tag;
                // StiDataControlWindow relies on the StiData tag to identify the chosen item.
                var nodeCategory = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                {
                    Header = StiTreeViewHelper.GetNodeContent(category, StiControlsWpfImages.Dictionary.Database()),
                    Tag = dataAdaptersCategories[category]
                };
                nodeCategories.Items.Add(nodeCategory);

                foreach (StiData col in list)
                {
                    var nodeColumn = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem
                    {
                        Header = StiTreeViewHelper.GetNodeContent(col.Name, StiControlsWpfImages.Dictionary.DataSource()),
                        Tag = col
                    };
                    nodeCategory.Items.Add(nodeColumn);
                }
            }

            return nodeCategories;
        }

        /// <summary>
        /// With a null adapter, every enabled adapter is queried in service order, so one data item
        /// can appear under categories of several adapters.
        /// </summary>
        public void Build(StiDataCollection dataStore, StiDataAdapterService dataAdapter)
        {
            this.tvData.Items.Clear();

            if (dataAdapter == null)
            {
                foreach (var dataAdapterForBuild in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
                {
                    // An exception from one adapter is swallowed. Nodes it has already moved stay
                    // in the tree, and the loop goes on with the next adapter.
                    try
                    {
                        var nodeCategories = GetDataAdapterCategories(dataAdapterForBuild, dataStore);

                        // Each node is removed from the temporary root before it is added, since a
                        // WPF element can have only one logical parent. Taking Items[0] until none
                        // are left moves all of them in their original order.
                        while (nodeCategories.Items.Count > 0)
                        {
                            var nodeCategory = (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)nodeCategories.Items[0];
                            nodeCategories.Items.Remove(nodeCategory);

                            this.tvData.Items.Add(nodeCategory);
                        }
                    }
                    catch { }
                }
            }
            else
            {
                // Same transfer for the single given adapter; if it fails, the tree stays empty or
                // partly filled and no message is shown.
                try
                {
                    var nodeCategories = GetDataAdapterCategories(dataAdapter, dataStore);

                    while (nodeCategories.Items.Count > 0)
                    {
                        var nodeCategory = (Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem)nodeCategories.Items[0];
                        nodeCategories.Items.Remove(nodeCategory);

                        this.tvData.Items.Add(nodeCategory);
                    }
                }
                catch { }
            }
        }
    }
}
