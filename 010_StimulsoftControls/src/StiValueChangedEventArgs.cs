using System;

namespace Stimulsoft.Controls;

/// <summary>
/// The arguments of the ValueChanged event of StiTreeViewBox: the text that the box takes, which a
/// handler may change, and the tree whose selected node was picked.
/// </summary>
public class StiValueChangedEventArgs : EventArgs
{
    public string Text { get; set; }

    public StiTreeView TreeView { get; }

    public StiValueChangedEventArgs(string text, StiTreeView treeView)
    {
        this.Text = text;
        this.TreeView = treeView;
    }
}
