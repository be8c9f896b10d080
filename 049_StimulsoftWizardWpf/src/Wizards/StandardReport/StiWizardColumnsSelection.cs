using System.Windows.Controls;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Represents the method that handles the event in which the node selection of the tree control has been changed.
    /// </summary>
    /// <param name="node">Selected node.</param>
    public delegate void StiColumnsSelectionChanged(TreeViewItem node);
}
