/*
 * Builds a two-level WPF tree from a list of label descriptions, with one folder node for each
 * distinct manufacturer and a leaf node under it for each label. Once the tree is filled, the
 * first folder is expanded and the remembered expansion state is applied through the nodes memory.
 */
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.WpfDesign;
using System.Collections;

namespace ObtaFen.Helpers
{
    static class StiCloudTreeViewBoxLabelTypeHelper
    {
        #region Methods

        public static StiTreeView TreeNodesFill(ArrayList labels, StiWpfNodesMemory nodesMemory)
        {
            var treeView = new StiTreeView();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);

            var hashtable = new Hashtable();

            foreach (StiLabelInfo label in labels)
            {
                // The hashtable maps each manufacturer to its folder, so labels of one
                // manufacturer gather under one folder even when they are not adjacent. Folders
                // keep the order in which their manufacturer first appears: manufacturers A, B, A
                // give folders A and B, and A holds two labels.
                if (!(hashtable[label.Manufacturer] is StiTreeViewItem currentCollectionNode))
                {
                    currentCollectionNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(label.Manufacturer, StiDesignerWpfImages.Dictionary16.Folder().ToDesignerImage())
                    };
                    treeView.Items.Add(currentCollectionNode);
                    hashtable[label.Manufacturer] = currentCollectionNode;
                }

                // Tag keeps the label object itself, so a selected leaf leads back to its label
                // info.
                var currentDataSourceNode = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(label.ToString(), StiDesignerWpfImages.Dictionary16.LabelType().ToDesignerImage()),
                    Tag = label
                };

                currentCollectionNode.Items.Add(currentDataSourceNode);
            }

            ((StiTreeViewItem)treeView.Items[0]).IsExpanded = true;

            // This runs after every node exists and after the default expansion, so the remembered
            // state is applied to the finished tree.
            nodesMemory.LoadExpNodes(treeView, true);

            return treeView;
        }

        #endregion
    }
}
