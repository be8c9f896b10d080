/*
 * Hosts a checked list box inside a tool strip item so a context menu can show a list of checkable
 * entries. The list's entries are expected to be ToolStripMenuItem objects. Ticking a row clicks
 * the matching item, so its Click handlers run and its Checked state follows the row.
 * CalculateSize should be called once the item has a parent and its entries are in place, because
 * AutoSize is off and the list's size is pinned.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls.Menu
{
    [ToolboxItem(false)]
    public sealed class StiCheckedListContextMenuItem : ToolStripControlHost
    {
        public CheckedListBox.ObjectCollection Items => this.ListBox.Items;

        public StiMenuCheckedListBox ListBox => this.Control as StiMenuCheckedListBox;

        private static Control CreateControlInstance()
        {
            return new StiMenuCheckedListBox()
            {
                Left = 20,
                BorderStyle = BorderStyle.None,
                CheckOnClick = true
            };
        }

        public void CalculateSize()
        {
            // The height covers at most 15 rows. For example, 20 entries with ItemHeight 16 give
            // 240, and an empty list gives a height of 0.
            int height = ListBox.ItemHeight * Math.Min(ListBox.Items.Count, 15);
            int width = StiScaleUI.XXI(200);

            if (this.Parent != null)
            {
                // Widen to the parent's inner width when that exceeds the scaled 200 plus the item
                // margins, so the list spans the whole menu.
                if (width + Margin.Left + Margin.Right < this.Parent.Width - this.Parent.Padding.Left - this.Parent.Padding.Right)
                {
                    width = this.Parent.Width - this.Parent.Padding.Left - this.Parent.Padding.Right;
                }
            }

            // Setting MaximumSize and MinimumSize to the same value fixes the list at exactly this
            // size.
            ListBox.MaximumSize = ListBox.MinimumSize = new Size(width, height);
        }

        private void ListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool value = e.NewValue == CheckState.Checked;
            // The cast throws InvalidCastException if an entry in Items is not a
            // ToolStripMenuItem.
            var item = (ToolStripMenuItem)Items[e.Index];
            //Используем PerformClick вместо Checked = true,
            //т.к. при Checked=true событие Click не вызывается.
            if (item.Checked != value)
            {
                item.PerformClick();
            }

            // After each check change, focus goes back to the parent menu.
            this.Parent?.Focus();
        }

        public StiCheckedListContextMenuItem() : base(CreateControlInstance())
        {
            // The left margin indents the list inside the menu, and the top and bottom margins
            // separate it from neighbouring items.
            this.Margin = new Padding(
                StiScaleUI.XXI(16),
                StiScaleUI.I4,
                0,
                StiScaleUI.I4);

            // With AutoSize off, the host keeps the size set through CalculateSize and does not
            // take its preferred size.
            this.AutoSize = false;

            this.ListBox.ItemCheck += ListBox_ItemCheck;
        }
    }
}
