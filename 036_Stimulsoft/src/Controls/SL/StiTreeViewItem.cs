using System.Windows.Controls;

namespace Stimulsoft.Controls.SL
{
    public class StiTreeViewItem : TreeViewItem
    {
        /// <summary>The next item of the same parent, or null.</summary>
        public StiTreeViewItem NextNode => Sibling(1);

        /// <summary>The previous item of the same parent, or null.</summary>
        public StiTreeViewItem PrevNode => Sibling(-1);

        private StiTreeViewItem Sibling(int step)
        {
            var parent = Parent as ItemsControl;
            if (parent == null) return null;
            int index = parent.Items.IndexOf(this) + step;
            return index >= 0 && index < parent.Items.Count ? parent.Items[index] as StiTreeViewItem : null;
        }
    }
}
