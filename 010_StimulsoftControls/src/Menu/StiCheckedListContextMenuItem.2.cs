/*
 * Hosts a checked list box inside a menu strip, where each list entry is a ToolStripMenuItem and
 * ticking an entry clicks that menu item. The list box is created before the base constructor
 * runs. CalculateSize must be called by the owner after the items are added, because it fixes the
 * list box size from the item count.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public sealed class StiCheckedListContextMenuItem : ToolStripControlHost
    {
        public CheckedListBox.ObjectCollection Items => ListBox.Items;

        public StiMenuCheckedListBox ListBox => Control as StiMenuCheckedListBox;

        public StiCheckedListContextMenuItem() : base(CreateControlInstance())
        {
            // AutoSize is off, leaving sizing to CalculateSize.
            this.Margin = new Padding(Base.StiScaleUI.XXI(16), Base.StiScaleUI.I4, 0, Base.StiScaleUI.I4);
            this.AutoSize = false;

            ListBox.ItemCheck += ListBox_ItemCheck;
        }

        /// <summary>
        /// Static because it runs as the base constructor argument, before any instance member
        /// exists.
        /// </summary>
        private static System.Windows.Forms.Control CreateControlInstance()
        {
            return new StiMenuCheckedListBox
            {
                Left = 20,
                BorderStyle = BorderStyle.None,
                CheckOnClick = true,
            };
        }

        public void CalculateSize()
        {
            // Shows at most 15 rows: 20 items give 15 item heights, 3 items give 3, and an empty
            // list gives height 0.
            int height = ListBox.ItemHeight * Math.Min(ListBox.Items.Count, 15);
            int width = Base.StiScaleUI.XXI(200);

            if (Parent != null)
            {
                // The width grows to the parent's inner width only when XXI(200) plus both margins
                // still fits inside it; otherwise it stays at XXI(200).
                if (width + Margin.Left + Margin.Right < Parent.Width - Parent.Padding.Left - Parent.Padding.Right) 
                {
                    width = Parent.Width - Parent.Padding.Left - Parent.Padding.Right;
                }
            }

            // Equal minimum and maximum pin the list box to exactly this size.
            ListBox.MaximumSize = ListBox.MinimumSize = new Size(width, height);
        }

        private void ListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so NewValue is the state the entry is
            // about to take.
            bool isChecked = e.NewValue == CheckState.Checked;
            // Every entry in the list must be a ToolStripMenuItem; any other object makes this
            // cast throw.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)Items[e.Index];

            //Используем PerformClick вместо Checked = true,
            //т.к. при Checked=true событие Click не вызывается.
            if (menuItem.Checked != isChecked)
            {
                // The comparison above skips the click when the menu item already has the new
                // state, so Click is raised only for a real change.
                menuItem.PerformClick();
            }

            // Hands focus back to the owning strip after each check.
            Parent?.Focus();
        }
    }
}
