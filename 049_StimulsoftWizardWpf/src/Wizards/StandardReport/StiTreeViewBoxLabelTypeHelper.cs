/*
 * Builds a two-level tree of label types: one folder node for each manufacturer, with each label
 * listed under its manufacturer's folder, then expands the first folder and passes the tree to
 * nodesMemory.LoadExpNodes before returning it.
 */
#region Usings
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Wizard.Wpf.Dictionary;
using System.Collections;
#endregion Usings

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    static internal class StiTreeViewBoxLabelTypeHelper
    {
        #region Methods
        public static StiTreeView TreeNodesFill(ArrayList labels, StiWpfNodesMemory nodesMemory)
        {
            var tree = new StiTreeView();
            StiTreeViewHelper.InitSelectionElementsOnRightButton(tree);
            // Maps each manufacturer to its folder node, so labels from the same manufacturer
            // share one parent and folders appear in the order their manufacturer first occurs.
            var mans = new Hashtable();
            foreach (StiLabelInfo linfo in labels)
            {
                StiTreeViewItem node = mans[linfo.Manufacturer] as StiTreeViewItem;
                if (node == null)
                {
                    node = new StiTreeViewItem() { Header = StiWpfDataBuilder.GetNodeContent(linfo.Manufacturer, StiControlsWpfImages.Actions.Folder()) };
                    tree.Items.Add(node);
                    mans[linfo.Manufacturer] = node;
                }
                // Tag keeps the StiLabelInfo object itself on the leaf node, while the visible
                // header is its ToString text.
                var subText = new StiTreeViewItem() { Header = linfo.ToString(), Tag = linfo };
                node.Items.Add(subText);
            }
            ((StiTreeViewItem)tree.Items[0]).IsExpanded = true;
            nodesMemory.LoadExpNodes(tree, true);
            return tree;
        }
        #endregion Methods
    }
}
