/*
 * Edits the item list spControls, always acting on the selected item. Removing moves the selection
 * to a neighbouring item, and moving swaps the selected item with its neighbour while keeping it
 * selected. When nothing is selected, each method leaves the list as it is.
 */
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudZoneContainerControl : System.Windows.Controls.UserControl
    {
        public StiCloudZoneContainerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes the selected item and selects the one before it, or the new first item if the
        /// first was removed; for A, B, C with C selected, B ends up selected.
        /// </summary>
        public void RemoveFocused()
        {
            for (int index = 0; index < this.spControls.Items.Count; index++)
            {
                if (index == this.spControls.SelectedIndex)
                {
                    this.spControls.Items.Remove(this.spControls.Items[index]);

                    // Once the list is empty there is nothing left to select.
                    if (this.spControls.Items.Count == 0) return;

                    index--;
                    if (index < 0) index = 0;
                    if (index >= this.spControls.Items.Count) index = this.spControls.Items.Count - 1;

                    this.spControls.SelectedIndex = index;

                    return;
                }
            }
        }

        public void MoveUpFocused()
        {
            var item = this.spControls.SelectedItem;
            if (item != null)
            {
                int index = this.spControls.SelectedIndex;
                if (index > 0)
                {
                    // Removing the item takes it out of the selection, so it is selected again
                    // after insertion.
                    this.spControls.Items.Remove(item);
                    this.spControls.Items.Insert(index - 1, item);

                    this.spControls.SelectedItem = item;
                }
            }
        }

        public void MoveDownFocused()
        {
            var item = this.spControls.SelectedItem;
            if (item != null)
            {
                int index = this.spControls.SelectedIndex;
                if (index < this.spControls.Items.Count - 1)
                {
                    // Inserting at index + 1 after removal puts the item one place lower: A, B, C
                    // with A selected becomes B, A, C.
                    this.spControls.Items.Remove(item);
                    this.spControls.Items.Insert(index + 1, item);

                    this.spControls.SelectedItem = item;
                }
            }
        }
    }
}
