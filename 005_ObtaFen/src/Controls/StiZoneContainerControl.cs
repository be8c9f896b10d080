/*
 * A user control whose two methods remove one entry from listBoxControls, one by position and one
 * for the selected entry. After removal, each selects the entry just before the removed position,
 * or the first entry when position 0 was removed.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public partial class StiZoneContainerControl : UserControl
    { 
        public StiZoneContainerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// An index outside 0 to Count-1 matches no loop step, so nothing is removed.
        /// </summary>
        public void RemoveByIndex(int removeIndex)
        {
            for (int index = 0; index < this.listBoxControls.Items.Count; index++)
            {
                if (removeIndex == index)
                {
                    this.listBoxControls.Items.Remove(this.listBoxControls.Items[index]);

                    // An emptied list gets no selection.
                    if (this.listBoxControls.Items.Count == 0) return;

                    // For example, removing index 2 of 4 selects the new index 1, and removing
                    // index 0 selects the new first entry. The clamp keeps the choice inside the
                    // shortened list.
                    index--;
                    if (index < 0) index = 0;

                    if (index >= this.listBoxControls.Items.Count) index = this.listBoxControls.Items.Count - 1;
                    this.listBoxControls.SelectedIndex = index;
                    break;
                }
            }            
        }


        public void RemoveFocused()
        {
            for (int index = 0; index < this.listBoxControls.Items.Count; index++)
            {                
                // With nothing selected, SelectedIndex is -1, which no loop index equals, so
                // nothing is removed.
                if (index == this.listBoxControls.SelectedIndex)
                {
                    this.listBoxControls.Items.Remove(this.listBoxControls.Items[index]);

                    if (this.listBoxControls.Items.Count == 0) return;

                    index--;
                    if (index < 0) index = 0;

                    if (index >= this.listBoxControls.Items.Count) index = this.listBoxControls.Items.Count - 1;
                    this.listBoxControls.SelectedIndex = index;
                    break;
                }
            }            
        }
    }
}
