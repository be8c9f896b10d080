using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// AllowCollapsed is set by the owning node's AttachTo and passed to each child's AttachTo.
    /// </summary>
    public class Nodes : List<Node>
	{
	    internal bool AllowCollapsed;

	    /// <summary>
	    /// A new NodeTreeViewItem is created for each node, in list order.
	    /// </summary>
	    public void AttachTo(ItemCollection items, bool isCheckPresent = false)
	    {	        		
			foreach (var node in this)
			{
				var item = new NodeTreeViewItem();
				node.AttachTo(item, isCheckPresent, AllowCollapsed);

				items.Add(item);
			}
	    }
	}
}
