/*
 * Shows a report dictionary's data store as a two-level tree in tvData. Category nodes are tagged
 * with the data adapter that recognised their items, and under each sits one data source node
 * tagged with its StiData. Build fills the tree from a single given adapter, or from every enabled
 * registered adapter when none is given. For each adapter it calls the static grouping helper and
 * moves the resulting category nodes onto the tree. Right-click selection is wired once, at
 * construction.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.Images;
using ObtaFen.Images;
using System.Linq;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    [DesignTimeVisible(false)]
    public partial class StiCloudDataControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Returns an unattached root item whose children are the category nodes, and callers move
        /// those children onto a real tree. Categories come out in the SortedList's key order, so
        /// with categories "B" and "A" the node for "A" is added first.
        /// </summary>
        private static StiTreeViewItem GetDataAdapterCategories(StiDataAdapterService dataAdapter, StiDataCollection dataStore)
        {
            var categories = new SortedList<string, List<StiData>>();
            var hashtable = new Hashtable();

            var treeItem = new StiTreeViewItem();
            foreach (StiData data in dataStore)
            {
                // Business object adapters ignore ADO.NET containers, so a DataSet, DataTable or
                // connection never appears under a business object category.
                if (dataAdapter is StiBusinessObjectAdapterService && (data.Data is DataSet || data.Data is DataTable ||
                    data.Data is IDbConnection))
                    continue;

                var types = dataAdapter.GetDataTypes();
                if (types != null)
                {
                    foreach (Type type in types)
                    {
                        // An item matches when its runtime type implements or derives from any
                        // type the adapter handles. If it matches two types it reaches this point
                        // twice, and the Contains check below keeps it listed once.
                        if (StiTypeFinder.FindInterface(data.Data.GetType(), type) || StiTypeFinder.FindType(data.Data.GetType(), type))
                        {
                            var category = dataAdapter.GetDataCategoryName(data);

                            List<StiData> dataList = null;
                            if (!categories.ContainsKey(category))
                            {
                                dataList = new List<StiData>();
                                categories.Add(category, dataList);
                            }
                            else
                            {
                                dataList = categories[category];
                            }

                            if (!dataList.Contains(data))
                                dataList.Add(data);

                            // Remembers which adapter produced the category, so the category node
                            // can carry that adapter as its Tag.
                            hashtable[category] = dataAdapter;
                        }
                    }
                }
            }

            foreach (var category in categories.Keys)
            {
                var connectionItems = categories[category];
                if (connectionItems.Count == 0)
                    continue;

                var connectionItem = new StiTreeViewItem
                {
                    Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(
                        category,
                        StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.Connection())),
                    Tag = hashtable[category]
                };
                treeItem.Items.Add(connectionItem);

                foreach (StiData data in connectionItems)
                {
                    var dataItem = new StiTreeViewItem
                    {
                        Header = StiCloudTreeViewContentCreator.GetNodeBoldContent(
                            data.Name,
                            StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Dictionary16.DataSource())),
                        Tag = data
                    };

                    connectionItem.Items.Add(dataItem);
                }
            }

            return treeItem;
        }

        /// <summary>
        /// Always rebuilds from an empty tree. With a null adapter, every enabled adapter adds its
        /// own categories, so the same category name from two adapters shows as two top-level
        /// nodes. An adapter that throws is skipped, and the others still contribute.
        /// </summary>
        public void Build(StiDataCollection dataStore, StiDataAdapterService dataAdapter)
        {
            tvData.Items.Clear();

            if (dataAdapter == null)
            {
                foreach (StiDataAdapterService adapter in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
                {
                    try
                    {
                        var treeItem = GetDataAdapterCategories(adapter, dataStore);
                        while (treeItem.Items.Count > 0)
                        {
                            var item = treeItem.Items[0] as TreeViewItem;

                            // Each node is detached from the temporary root before it is added,
                            // because a WPF element can have only one logical parent and adding it
                            // while still attached throws.
                            treeItem.Items.Remove(item);
                            tvData.Items.Add(item);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                try
                {
                    var treeItem = GetDataAdapterCategories(dataAdapter, dataStore);
                    while (treeItem.Items.Count > 0)
                    {
                        var item = treeItem.Items[0] as TreeViewItem;

                        treeItem.Items.Remove(item);
                        // Same detach-then-add move as above, applied to the single requested
                        // adapter's categories.
                        tvData.Items.Add(item);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        public StiCloudDataControl()
        {
            this.InitializeComponent();

            // When hosted in a visual designer, the right-click wiring is skipped and only the
            // markup is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(tvData);
        }
    }
}
