/*
 * Builds a tree view of the entries in a dictionary's data store, grouped into categories named by
 * data adapters. Build clears the tree, then uses the given adapter alone, or every enabled
 * registered adapter when none is given. For each adapter the static helper matches entries
 * against the adapter's data types and groups them by category name. It returns a detached root
 * whose children Build moves into treeViewData. Category nodes carry their adapter in Tag and leaf
 * nodes carry the StiData, which dialogs read back from the selected node.
 */
#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
#endregion

namespace ObtaFen.Dictionary
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiDataControl : UserControl
    {
        #region Methods.static
        /// <summary>
        /// Returns a detached root with one child per non-empty category, ordered by the
        /// SortedList's key order, each holding one leaf per matching entry.
        /// </summary>
        private static StiTreeViewItem GetDataAdapterCategories(StiDataAdapterService dataAdapter, StiDataCollection dataStore)
        {
            var dataCategories = new SortedList<string, List<StiData>>();
            var dataCategoryAdapters = new Hashtable();

            var categoryTreeViews = new StiTreeViewItem();
            foreach (StiData data in dataStore)
            {
                // The business-object adapter skips DataSet, DataTable and connection entries,
                // leaving them to other adapters.
                if ((dataAdapter is StiBusinessObjectAdapterService) &&
                    ((data.Data is System.Data.DataSet) ||
                    (data.Data is System.Data.DataTable) ||
                    (data.Data is System.Data.IDbConnection)))
                    continue;

                // A null type list means this adapter matches no entry.
                Type[] types = dataAdapter.GetDataTypes();

                if (types != null)
                {
                    foreach (Type type in types)
                    {
                        // An entry matches when either type-finder helper reports a match between
                        // its runtime type and one of the adapter's types.
                        if (StiTypeFinder.FindInterface(data.Data.GetType(), type) ||
                            StiTypeFinder.FindType(data.Data.GetType(), type))
                        {
                            string dataCategory = dataAdapter.GetDataCategoryName(data);
                            List<StiData> datas = null;

                            if (!dataCategories.ContainsKey(dataCategory))
                            {
                                datas = new List<StiData>();
                                dataCategories.Add(dataCategory, datas);
                            }
                            else
                                datas = dataCategories[dataCategory];

                            // An entry can match several of the adapter's types; this check keeps
                            // it only once per category.
                            if (!datas.Contains(data))
                                datas.Add(data);

                            // Remembers which adapter produced the category so the category node
                            // can carry it in Tag.
                            dataCategoryAdapters[dataCategory] = dataAdapter;
                        }
                    }
                }
            }

            foreach (string key in dataCategories.Keys)
            {
                List<StiData> datasCategory = dataCategories[key];

                if (datasCategory.Count != 0)
                {
                    // The category node's Tag is the adapter, not a StiData, which lets selection
                    // handlers tell the two node kinds apart.
                    var cat = new StiTreeViewItem
                    {
                        Header = StiTreeViewContentCreator.GetNodeBoldContent(key, StiControlsWpfImages.Dictionary.Database().ToImage()),
                        Tag = dataCategoryAdapters[key]
                    };
                    categoryTreeViews.Items.Add(cat);

                    foreach (StiData obj in datasCategory)
                    {
                        // Leaf Tag holds the StiData itself; StiDataControlWindow compares it by
                        // reference.
                        var item = new StiTreeViewItem
                        {
                            Header = StiTreeViewContentCreator.GetNodeBoldContent(obj.Name, StiControlsWpfImages.Dictionary.DataSource().ToImage()),
                            Tag = obj
                        };
                        cat.Items.Add(item);
                    }
                }
            }
            return categoryTreeViews;
        }
        #endregion

        #region Methods
        public void Build(StiDataCollection dataStore, StiDataAdapterService dataAdapter)
        {
            this.treeViewData.Items.Clear();
            if (dataAdapter == null)
            {
                // An adapter that throws is skipped, so the remaining adapters still add their
                // categories.
                foreach (StiDataAdapterService adapter in StiOptions.Services.DataAdapters.Where(s => s.ServiceEnabled))
                {
                    try
                    {
                        var tvCategories = GetDataAdapterCategories(adapter, dataStore);

                        // Each node is removed from the temporary root before being added, since a
                        // WPF tree item cannot have two parents at once.
                        while (tvCategories.Items.Count > 0)
                        {
                            var tviSource = (StiTreeViewItem)tvCategories.Items[0];
                            tvCategories.Items.Remove(tviSource);
                            this.treeViewData.Items.Add(tviSource);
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
                    var tvCategories = GetDataAdapterCategories(dataAdapter, dataStore);

                    while (tvCategories.Items.Count > 0)
                    {
                        var tviSource = (StiTreeViewItem)tvCategories.Items[0];
                        tvCategories.Items.Remove(tviSource);
                        this.treeViewData.Items.Add(tviSource);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Ctor
        public StiDataControl()
        {
            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            // Lets a right click select the node under the mouse.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewData);
        }
        #endregion
    }
}
