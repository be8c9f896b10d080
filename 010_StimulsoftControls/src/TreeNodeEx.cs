using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary;

/// <summary>
/// A tree node whose child nodes are built when it is expanded (a "Loading" node stands in for them
/// until then).
/// </summary>
public class TreeNodeEx : TreeNode
{
    public TreeNodeEx()
    {
    }

    public TreeNodeEx(string text) : base(text)
    {
    }
}
