/*
 * Callback that receives a single WPF TreeViewItem node.
 */
using System.Windows.Controls;

namespace ObtaFen.Wizards {
    public delegate void StiColumnsSelectionChanged(TreeViewItem node);
}
