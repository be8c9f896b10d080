/*
 * A list of child nodes that fills a tree-view item collection: in list order, each node gets a
 * fresh NodeTreeViewItem, is attached to it with the given check flag, and then the item is
 * appended.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.Notes
{
    public class Nodes : List<Node>
    {
        #region Methods
        public void AttachTo(ItemCollection items)
        {
            AttachTo(items, false);
        }

        public void AttachTo(ItemCollection items, bool isCheckPresent)
        {
            foreach (Node node in this)
            {
                Wizards.NodeTreeViewItem item = new Wizards.NodeTreeViewItem();
                node.AttachTo(item, isCheckPresent);
                items.Add(item);
            }
        } 
        #endregion
    }
}
