/*
 * A list row for editing one character value in a request-from-user dialog: the text box shows an
 * existing char item's key, Value returns its first character, and the remove button asks the
 * owning list control to drop this row. The constructor also raises a global event that lets
 * handlers change the text box width.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SL.RequestFromUser.List
{
	#region StiListCharItemControl
	public partial class StiListCharItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region Properties
        public object Value
        {
            get
            {
                // Empty text returns an empty char array instead of a char, so callers receive an
                // object of a different type.
                if (textBox.Text.Length == 0) return new char[] { };
                // Only the first character counts, so "xyz" gives 'x'.
                return textBox.Text[0];
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.textBox.Focus();
        }

        private void btRemove_Click(object sender, RoutedEventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }
        #endregion
        
		#region Constructors
        public StiListCharItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem)
        {
            this.btInfo = btInfo;
            // This must run before textBox is touched, because it creates that control.
            this.InitializeComponent();

            if (infoItem is StiCharDialogInfoItem)
                this.textBox.Text = ((StiCharDialogInfoItem)infoItem).Key.ToString();
            else
                this.textBox.Text = string.Empty;

            // The current width goes into the event args and is read back after the event fires,
            // so a handler can replace it. The int cast drops any fractional part.
            StiNewRequestFromUserDialogCreatingEventArgs stiNewRequestFromUserDialogCreatingEventArgs = new StiNewRequestFromUserDialogCreatingEventArgs(btInfo.variable, (int)this.textBox.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(stiNewRequestFromUserDialogCreatingEventArgs);
            this.textBox.Width = stiNewRequestFromUserDialogCreatingEventArgs.Width;
        }
		#endregion
    }

    #endregion
}
