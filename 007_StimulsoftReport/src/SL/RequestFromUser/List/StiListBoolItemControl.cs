/*
 * Provides a list row for entering one boolean value in a user request form. The row's combo box
 * stands for true at index 0 and false at index 1. Value turns the current selection back into a
 * bool. The constructor sets the starting selection from a bool dialog item, or false for any
 * other item. The remove button hands the row to the owning button control to take it out.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SL.RequestFromUser.List
{
    /// <summary>
    /// Groups the variable, the list type and the owning button control; this row uses only the
    /// button control.
    /// </summary>
    public sealed class ButtonListInfo
    {
        public StiVariable variable;
        public StiListType type;
        public StiListButtonXControl buttonXControl;
    }

    public partial class StiListBoolItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // Any index other than 0, including -1 for no selection, reads as false.
                return this.comboBox.SelectedIndex == 0;
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.comboBox.Focus();
        }
        #endregion

        #region Handler
        private void btRemove_Click(object sender, RoutedEventArgs e)
        {
            // The owning control does the removal; this row never detaches itself.
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        public StiListBoolItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem)
        {
            this.btInfo = btInfo;

            this.InitializeComponent();

            if (infoItem is StiBoolDialogInfoItem)
                this.comboBox.SelectedIndex = ((StiBoolDialogInfoItem)infoItem).Key ? 0 : 1;
            else
                this.comboBox.SelectedIndex = 1;
        }
    }
}
