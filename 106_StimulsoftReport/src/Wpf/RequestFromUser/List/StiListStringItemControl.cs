/*
 * Edits one string entry of a user-editable list. A single text box holds the value, and Value and
 * ToString both return its text unchanged. The remove button hands this control back to the owning
 * list through btInfo so the list can drop it. The constructor seeds the box from a string dialog
 * item's Key and makes it read-only when editing is disabled.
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
    /// Interaction logic for StiListStringItemControl.xaml
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiListStringItemControl : UserControl, IStiListItemControl
    {
        #region Properties
        public object Value
        {
            get
            {
                return this.textBox.Text;
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.textBox.Focus();
        }

        public override string ToString()
        {
            return this.textBox.Text;
        }
        #endregion

        #region Handlers
        private void btRemove_Click(object sender, RoutedEventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion

        /// <summary>
        /// Link to the owning list; btRemove_Click relies on the constructor having set it.
        /// </summary>
        private ButtonListInfo btInfo;

        public StiListStringItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;
            InitializeComponent();

            this.textBox.IsReadOnly = !isEnabled;

            if (infoItem is StiStringDialogInfoItem)
                this.textBox.Text = ((StiStringDialogInfoItem)infoItem).Key;
        }
    }
}
