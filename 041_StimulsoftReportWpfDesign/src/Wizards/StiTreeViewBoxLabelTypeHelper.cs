/*
 * Builds a two-level tree of label types grouped by manufacturer. Each distinct manufacturer gets
 * one folder node, and each label is added under its folder in input order. The first folder is
 * expanded, and then the saved expanded state is loaded from NodesMemory.
 */
using System.Collections;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    internal static class StiTreeViewBoxLabelTypeHelper
    {
        public static StiTreeView TreeNodesFill(ArrayList labels, StiWpfNodesMemory NodesMemory)
        {
            var treeView = new StiTreeView();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);

            // Maps each manufacturer to its folder node, so repeated manufacturers share one node.
            var hash = new Hashtable();

            foreach (Report.Labels.StiLabelInfo label in labels)
            {
                // A missing key yields null, which fails the type pattern, so a new folder is
                // created and stored only on the first occurrence.
                if (!(hash[label.Manufacturer] is StiTreeViewItem node))
                {
                    node = new StiTreeViewItem()
                    {
                        Header = StiWpfDataBuilderEx.GetNodeContent(label.Manufacturer, StiControlsWpfImages.Actions.Folder())
                    };

                    treeView.Items.Add(node);
                    hash[label.Manufacturer] = node;
                }

                // The label object is kept in Tag so a selected node gives back its StiLabelInfo;
                // the header shows the label's ToString text.
                var labelNode = new StiTreeViewItem()
                {
                    Header = label.ToString(),
                    Tag = label
                };

                node.Items.Add(labelNode);
            }

            (treeView.Items[0] as StiTreeViewItem).IsExpanded = true;
            // Runs after the first folder is expanded, so the state loaded here is applied after
            // that default.
            NodesMemory.LoadExpNodes(treeView, true);

            return treeView;
        }
    }
}
