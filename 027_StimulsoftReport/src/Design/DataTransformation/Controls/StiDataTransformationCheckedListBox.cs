/*
 * Hosts a WinForms CheckedListBox inside a DotNetBar menu container and shows each ButtonItem
 * added to it as a list row. A button's CheckedChanged sets the check on its row. A row toggled in
 * the list raises the button's click. Together these keep the button and the row in step,
 * whichever side the user changes.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.DataTransformation.Controls
{
    [global::System.ComponentModel.ToolboxItem(false)]
    public sealed class StiDataTransformationCheckedListBox : ControlContainerItem
    {
        /// <summary>
        /// CheckOnClick makes a single click toggle a row instead of first selecting it.
        /// </summary>
        CheckedListBox listBox = new CheckedListBox { Height = 200, CheckOnClick = true };

        private void OnItemCheckedChanged(object sender, EventArgs e)
        {
            listBox.SetItemChecked(listBox.Items.IndexOf(sender), ((ButtonItem)sender).Checked);
        }

        private void OnListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            bool check = e.NewValue == CheckState.Checked;
            ButtonItem item = (ButtonItem)listBox.Items[e.Index];
            // When the row change came from the button itself, the states already match, so
            // returning here stops a second click from echoing back.
            if (item.Checked == check)
                return;
            item.RaiseClick();
        }

        protected override void OnItemAdded(BaseItem item)
        {
            ((ButtonItem)item).CheckedChanged += this.OnItemCheckedChanged;
            this.listBox.Items.Add((object)item, ((ButtonItem)item).Checked);
            base.OnItemAdded(item);
        }

        protected override void OnAfterItemRemoved(BaseItem item)
        {
            ((ButtonItem)item).CheckedChanged -= this.OnItemCheckedChanged;
            this.listBox.Items.Remove((object)item);
            base.OnAfterItemRemoved(item);
        }

        public StiDataTransformationCheckedListBox()
        {
            listBox.ItemCheck += this.OnListBoxItemCheck;
            this.Control = (Control)this.listBox;
        }
    }
}
