/*
 * A drop-down button whose pop-up holds a tree of label types grouped under manufacturer folders.
 * TreeNodesFill rebuilds the tree from a list of StiLabelInfo objects. Double-clicking a leaf
 * shows its text on the button, clears IsChecked and raises the bubbling ValueChanged routed event
 * with that item as source. The tree field is public, so callers can also read or change it
 * directly.
 */
#region Using

using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.Labels;
#endregion

namespace Stimulsoft.Report.WpfDesign.Wizards.Controls
{
    public class StiTreeViewBoxLabelType : DropDownButton
    {
        #region Events
        public static readonly RoutedEvent ValueChangedEvents = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiTreeViewBoxLabelType));

        public event System.Windows.RoutedEventHandler ValueChanged
        {
            add { base.AddHandler(ValueChangedEvents, value); }
            remove { base.RemoveHandler(ValueChangedEvents, value); }
        }
        #endregion

        #region Methods
        public void TreeNodesFill(ArrayList labels, StiWpfNodesMemory NodesMemory)
        {
            treeViewTypes.Items.Clear();

            // Maps each manufacturer to its folder node, so labels from the same manufacturer
            // share one folder even when they are not adjacent in the list; folders appear in the
            // order their first label is met.
            Hashtable hash = new Hashtable();

            TreeViewItem manItem, labelItem;

            // Every element must be a StiLabelInfo, or the cast in this loop throws.
            foreach (StiLabelInfo label in labels)
            {
                manItem = hash[label.Manufacturer] as TreeViewItem;

                if (manItem == null)
                {
                    manItem = new TreeViewItem();
                    manItem.Header = StiWpfDataBuilderEx.GetNodeContent(label.Manufacturer, StiImagesID.Folder);
                    treeViewTypes.Items.Add(manItem);
                    hash[label.Manufacturer] = manItem;
                }

                labelItem = new TreeViewItem();
                labelItem.Header = StiWpfDataBuilderEx.GetNodeContent(label.ToString(), StiImagesID.LabelType);
                // The label object is kept in Tag so that ValueChanged handlers can recover it
                // from the item.
                labelItem.Tag = label;
                manItem.Items.Add(labelItem);
            }

            // Expands only the first top-level folder whose header text is exactly "Avery", if
            // there is one.
            foreach (object obj in treeViewTypes.Items)
            {
                labelItem = (TreeViewItem)obj;
                if (GetTextFromTreeViewItem(labelItem) == "Avery")
                {
                    labelItem.IsExpanded = true;
                    break;
                }
            }

            // Runs after the default expansion, so whatever NodesMemory applies comes last.
            NodesMemory.LoadExpNodes(treeViewTypes, true);
        }

        private string GetTextFromTreeViewItem(TreeViewItem item)
        {
            if (item == null) return null;
            StackPanel panel = item.Header as StackPanel;
            if (panel == null) return null;
            // Headers built by GetNodeContent are StackPanels; with exactly two children the text
            // comes from the second, otherwise from the first, and any other header shape returns
            // null.
            TextBlock textBlock = (panel.Children.Count != 2) ? panel.Children[0] as TextBlock : panel.Children[1] as TextBlock;
            if (textBlock == null) return null;
            return textBlock.Text;
        }
        #endregion

        #region Properties
        public TreeView treeViewTypes = null;
        #endregion

        public StiTreeViewBoxLabelType()
        {
            ScrollViewer viewer = new ScrollViewer();
            // Gives the pop-up a fixed size; the ScrollViewer scrolls the tree when it grows
            // larger.
            viewer.Width = 275;
            viewer.Height = 305;
            viewer.Margin = new Thickness(3);
            this.treeViewTypes = new TreeView();
            this.treeViewTypes.Margin = new Thickness(1);
            viewer.Content = this.treeViewTypes;
            this.DropDownContent = viewer;
            this.treeViewTypes.AddHandler(TreeView.MouseDoubleClickEvent, new System.Windows.Input.MouseButtonEventHandler(treeViewItemTypes_MouseDoubleClick));
        }

        #region Handlers
        private void treeViewItemTypes_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TreeViewItem item = this.treeViewTypes.SelectedItem as TreeViewItem;
            // Accepts only nodes without children, i.e. label types and not manufacturer folders.
            if (item != null && item.Items.Count == 0)
            {
                this.Header = GetTextFromTreeViewItem(item);
                this.IsChecked = false;
                // The selected item is passed as the event's source, and its Tag holds the chosen
                // StiLabelInfo.
                RoutedEventArgs newValue = new RoutedEventArgs(ValueChangedEvents, item);
                this.RaiseEvent(newValue);
            }
        }
        #endregion
    }
}
