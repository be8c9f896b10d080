/*
 * A WPF user control edits how a report component's interaction sorts: a checkbox turns sorting on
 * or off, and a tree lists the data sources and business objects of the report's data bands so the
 * user can pick one column. The constructor copies SortingEnabled into the checkbox and waits for
 * the first Loaded event before building the tree. Build adds a first entry built from
 * StiCloudDataBuilderEx.NoColumn and one node per data band, then follows the stored SortingColumn
 * path to preselect a node. Save writes the checkbox state and the chosen column path back to the
 * interaction. Data source nodes load their children when first expanded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

using ObtaFen.Dictionary;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionSortControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiInteractionSortControl : UserControl
    {
        #region Fields
        private StiComponent comp;
        private StiInteraction interaction;
        /// <summary>
        /// Kept as a field because DataBandNode_Expanded reuses the same builder to fill nodes
        /// after Build has finished.
        /// </summary>
        private StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        #endregion

        public StiInteractionSortControl(StiComponent comp, StiInteraction interaction)
        {
            this.InitializeComponent();

            // In the designer the method leaves here, so comp and interaction stay null and Loaded
            // is never hooked.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.comp = comp;
            this.interaction = interaction;

            this.checkBoxSortingEnabled.IsChecked = interaction.SortingEnabled;

            this.Localize();

            // This_Loaded unhooks itself, so Build runs once even if the control is loaded again.
            this.Loaded += new RoutedEventHandler(This_Loaded);
        }

        public void Localize()
        {
            this.checkBoxSortingEnabled.Content = StiLocalization.Get("PropertyMain", "SortingEnabled");
            this.groupBoxSortingColumn.Header = StiLocalization.Get("PropertyMain", "SortingColumn");
        }

        public void Save()
        {
            // An indeterminate (null) checkbox state is saved as false.
            this.interaction.SortingEnabled = this.checkBoxSortingEnabled.IsChecked.GetValueOrDefault();

            string column = string.Empty;

            var node = this.treeViewDataColumn.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                string checkName = StiLocalization.Get("Report", "No");
                // Only a data column node yields a path. The localized "No" entry, data band nodes
                // and relation nodes all leave column empty, which clears SortingColumn.
                if (StiTreeViewHelper.GetTextFromNode(node) == checkName)
                {
                    column = string.Empty;
                }
                else if (node.Tag is StiDataColumn)
                {
                    column = StiWpfDataBuilderEx.GetDataBandColumnPathFromNode(node, true);
                }
            }

            // A null path from the builder is stored as an empty string.
            if (string.IsNullOrEmpty(column))
            {
                this.interaction.SortingColumn = string.Empty;
            }
            else
            {
                this.interaction.SortingColumn = column;
            }
        }

        internal bool IsNotEmpty
        {
            get
            {
                // The cast assumes every tree entry is an StiTreeViewItem, which holds for the
                // items Build adds.
                return (this.checkBoxSortingEnabled.IsChecked.GetValueOrDefault() &&
                    this.treeViewDataColumn.SelectedItem != null &&
                    ((StiTreeViewItem)this.treeViewDataColumn.SelectedItem).Tag is StiDataColumn);
            }
        }

        private void Build()
        {
            StiTreeViewItem noneItem = new StiTreeViewItem();
            noneItem.Header = StiCloudDataBuilderEx.GetNodeContent(StiCloudDataBuilderEx.NoColumn, StiControlsWpfImages.Dictionary.Close().ToImage());
            this.treeViewDataColumn.Items.Add(noneItem);

            StiComponentsCollection comps = this.comp.Report.GetComponents();
            foreach (StiComponent currcomp in comps)
            {
                StiDataBand dataBand = currcomp as StiDataBand;

                //Add data sources
                if (dataBand != null && dataBand.DataSource != null)
                {
                    StiTreeViewItem item = new StiTreeViewItem();

                    // The handler loads the band's child columns when the node is first expanded.
                    item.Expanded += new RoutedEventHandler(DataBandNode_Expanded);

                    // The header is assumed to be a StackPanel whose second child is a TextBlock.
                    // Its text is replaced with the band's name, so SelectNode matches paths by
                    // band name.
                    this.dataBuilder.BuildDataSource(dataBand.DataSource, ref item, true);

                    StackPanel headerItem = (StackPanel)((StiTreeViewItem)item).Header;
                    var text = (TextBlock)headerItem.Children[1];
                    text.Text = dataBand.ToString();

                    // Overwrites whatever Tag the builder set, so the node stands for the data
                    // band itself.
                    item.Tag = dataBand;

                    this.treeViewDataColumn.Items.Add(item);
                }

                //Add business objects
                if (dataBand != null && dataBand.BusinessObject != null)
                {
                    StiTreeViewItem item = new StiTreeViewItem();

                    item.Header = StiCloudDataBuilderEx.GetNodeContent(dataBand.BusinessObject.Name, StiControlsWpfImages.Dictionary.BusinessObject().ToImage());

                    this.dataBuilder.BuildBusinessObject(dataBand.BusinessObject, item.Items, dataBand.BusinessObject.Dictionary, true, true);

                    StackPanel headerItem = (StackPanel)item.Header;
                    var text = (TextBlock)headerItem.Children[1];
                    text.Text = dataBand.ToString();

                    item.Tag = dataBand;

                    this.treeViewDataColumn.Items.Add(item);
                }
            }

            // Braces are stripped before splitting. For example, "{DataBand1.Name}" becomes
            // "DataBand1.Name" and then ["DataBand1", "Name"].
            string path = this.interaction.SortingColumn;
            if (path.StartsWith("{"))
            {
                path = path.Remove(0, 1);
            }
            if (path.EndsWith("}"))
            {
                path = path.Remove(path.Length - 1, 1);
            }
            string[] strs = path.Split('.');
            SelectNode(strs, 0, this.treeViewDataColumn.Items);
            this.treeViewDataColumn.Focus();
        }

        /// <summary>
        /// Performs node selection.
        /// </summary>
        /// <param name="strs">Array of strings.</param>
        /// <param name="index">The index of the string array.</param>
        /// <param name="nodes">Collection of TreeView nodes.</param>
        /// <returns>True, if the node is selected, otherwise false.</returns>
        private bool SelectNode(string[] strs, int index, ItemCollection nodes)
        {
            // The path ran out before a leaf was reached, so nothing is selected.
            if (strs.Length <= index)
            {
                return false;
            }

            string tagString = strs[index];

            foreach (StiTreeViewItem item in nodes)
            {
                string nodeName;
                if (item.Tag is StiDataRelation)
                {
                    nodeName = ((StiDataRelation)item.Tag).Name;
                }
                else
                {
                    nodeName = this.GetTextFromNode(item);
                }
                // Node names are corrected the same way before comparing, so they match the form
                // stored in the path.
                nodeName = StiNameValidator.CorrectName(nodeName, false);

                if (nodeName == tagString)
                {
                    // A leaf is selected only if it is the last segment. A leaf matched at index 0
                    // of ["DataBand1", "Name"] returns false.
                    if (item.Items.Count == 0)
                    {
                        if ((strs.Length - 1) != index)
                        {
                            return false;
                        }

                        item.IsSelected = true;
                        return true;
                    }

                    // A single placeholder child means the node has not been loaded yet. Expanding
                    // it lets the Expanded handler fill the real children before the recursion
                    // searches them.
                    if (item.Items.Count == 1 && item.Items[0] is StiEmptyTreeViewItem)
                    {
                        item.IsExpanded = true;
                    }

                    // Only the first node with a matching name is followed. Its siblings are not
                    // tried if the search fails below it.
                    return this.SelectNode(strs, index + 1, item.Items);
                }
            }
            return false;
        }

        /// <summary>
        /// Extracts text from node.
        /// </summary>
        /// <param name="node">Node from which to extract text.</param>
        /// <returns>Text extracted from node.</returns>
        private string GetTextFromNode(StiTreeViewItem node)
        {
            var header = (StackPanel)node.Header;
            // Relies on the same header layout that Build assumes.
            return ((TextBlock)header.Children[1]).Text;
        }

        #region Event handling
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            this.Build();
        }

        private void DataBandNode_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles, so expanding a nested node also reaches this handler, with that
            // nested node as OriginalSource.
            var item = (StiTreeViewItem)e.OriginalSource;
            // Unhooking keeps the children from being loaded twice.
            item.Expanded -= new RoutedEventHandler(DataBandNode_Expanded);
            this.dataBuilder.ExpandedDataObject(item, true, true);
        }
        #endregion
    }
}
