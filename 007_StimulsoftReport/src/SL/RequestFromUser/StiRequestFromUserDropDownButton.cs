using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SL.RequestFromUser
{
    /// <summary>
    /// The drop-down of a value or range requested from the user: the values or ranges that the variable's dialog
    /// info offers in a list under a button; choosing one closes the list and raises ItemChanged with it.
    /// </summary>
    public class StiRequestFromUserDropDownButton
    {
        #region Fields
        internal readonly ListBox listBox = new ListBox { MinWidth = 250, MaxHeight = 300 };
        #endregion

        #region Properties
        public DropDownButton DropDownButton { get; } = new DropDownButton { Content = new DropDownArrow() };
        #endregion

        #region Events
        public event StiRequestFromUserInfoValueEventHandlers ItemChanged;
        #endregion

        #region Methods
        private void SetItems<T>(List<T> items)
        {
            listBox.Items.Clear();
            foreach (var item in items)
                listBox.Items.Add(item);
        }

        public void SetListValues(List<StiDialogInfoValue> values)
        {
            SetItems(values);
        }

        public void SetListRanges(List<StiDialogInfoRange> ranges)
        {
            SetItems(ranges);
        }
        #endregion

        public StiRequestFromUserDropDownButton()
        {
            DropDownButton.DropDownContent = listBox;
            listBox.SelectionChanged += (sender, e) =>
            {
                DropDownButton.ClosePopup();
                if (listBox.SelectedItem != null)
                    ItemChanged?.Invoke(this, new StiRequestFromUserInfoValueEventArgs(listBox.SelectedItem));
            };
        }
    }
}
