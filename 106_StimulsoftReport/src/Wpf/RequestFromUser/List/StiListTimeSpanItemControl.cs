/*
 * Edits one time-span entry of a user-editable list through a time picker whose SelectedTime is
 * exposed as Value and, through Value, as text. The remove button passes this control to the
 * owning list's buttonXControl so it can be dropped. The constructor disables the picker when
 * editing is off and preloads it from a time-span dialog item's Key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Wpf.RequestFromUser.List
{
    /// <summary>
    /// Interaction logic for StiListTimeSpanItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiListTimeSpanItemControl : UserControl, IStiListItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                return this.dateTimePicker.SelectedTime;
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.dateTimePicker.Focus();
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, RoutedEventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        private ButtonListInfo btInfo;

        public StiListTimeSpanItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            InitializeComponent();

            this.btInfo = btInfo;

            this.dateTimePicker.IsEnabled = isEnabled;

            // Only a time-span item supplies a starting value; any other item type leaves the
            // picker untouched.
            if (infoItem is StiTimeSpanDialogInfoItem)
                this.dateTimePicker.SelectedTime = ((StiTimeSpanDialogInfoItem)infoItem).Key;
        }
    }
}
