/*
 * Builds a two-level tree of label types for a wizard: one top node per manufacturer, and under it
 * one child per label, with the label info kept in the child's Tag. After building, the first
 * manufacturer is expanded and saved expansion state is reapplied.
 */
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Labels;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    internal static class StiTreeViewBoxLabelTypeHelper
    {
        public static StiTreeView TreeNodesFill(List<StiLabelInfo> labels, StiSLNodesMemory NodesMemory)
        {
            StiTreeView treeView = new StiTreeView();

            StiTreeViewItem node;
            // Maps each manufacturer to its node so labels share one parent; for example, labels
            // A(M1), B(M2), C(M1) give M1 with A and C, then M2 with B, in first-seen order.
            StiHashtable hash = new StiHashtable();
            foreach (StiLabelInfo label in labels)
            {
                node = hash[label.Manufacturer] as StiTreeViewItem;
                if (node == null)
                {
                    node = new StiTreeViewItem();
                    node.Header = StiHeaderHelper.GetNodeContent(label.Manufacturer, StiDictionaryImageId.StiLabelsPageSmall);
                    treeView.Items.Add(node);
                    hash[label.Manufacturer] = node;
                }
                StiTreeViewItem childNode = new StiTreeViewItem();
                childNode.Header = StiHeaderHelper.GetNodeContent(label.ToString(), StiDictionaryImageId.StiLabelsSmall);
                childNode.Tag = label;
                node.Items.Add(childNode);
            }
            ((StiTreeViewItem)treeView.Items[0]).IsExpanded = true;
            // Runs after the default expansion, so remembered expansion state is applied on top of
            // it.
            NodesMemory.LoadExpNodes(treeView, true);

            return treeView;
        }
    }
}
