/*
 * Code-behind for the standard message dialog, which localizes its button captions on
 * construction, records the user's choice in Result and closes. StiMessageBox presets Result and
 * shows one button panel before ShowDialog. The click handlers overwrite Result, while Escape
 * closes and leaves the preset in place. Ctrl+C or Ctrl+Insert copies a plain-text summary of the
 * dialog to the clipboard.
 */
#region Using

using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

#endregion

namespace Stimulsoft.Controls.Wpf
{
    public partial class StiMessageBoxWindow
    {
        #region Fields
        /// <summary>
        /// Read by StiMessageBox after ShowDialog returns, it holds the preset default until a
        /// button handler replaces it.
        /// </summary>
        internal MessageBoxResult Result { get; set; }
        #endregion

        #region Methods
        private void Localize()
        {
            // Each localized caption has '&' turned into '_', the character WPF content uses to
            // mark an access key.
            buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }

        /// <summary>
        /// Builds the title, the message and a button line between dashed separators, with each
        /// line ending in CRLF. Panels are checked in the order YesNoCancel, OK, YesNo, OKCancel,
        /// and the first visible one supplies fixed English labels. If no panel is visible, the
        /// button line is left out.
        /// </summary>
        private string GetInformation()
        {
            string info = "---------------------------\r\n";
            info += this.Title + "\r\n";
            info += "---------------------------\r\n";
            info += this.textBlockMessage.Text + "\r\n";
            info += "---------------------------\r\n";
            if (this.messageButtonYesNoCancel.Visibility == Visibility.Visible)
            {
                info += "Yes   No   Cancel\r\n";
            }
            else if (this.messageButtonOK.Visibility == Visibility.Visible)
            {
                info += "OK\r\n";
            }
            else if (this.messageButtonYesNo.Visibility == Visibility.Visible)
            {
                info += "Yes   No\r\n";
            }
            else if (this.messageButtonOKCancel.Visibility == Visibility.Visible)
            {
                info += "OK Cancel\r\n";
            }
            info += "---------------------------\r\n";
            return info;
        }
        #endregion

        #region Events.Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Control only has to be among the held modifiers, so Ctrl+Shift+C also copies.
            if ((e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) > 0) || (e.Key == Key.Insert && (Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {                
                e.Handled = true;
                // Clipboard errors are swallowed, so a failed copy leaves the dialog open and
                // working.
                try
                {
                    Clipboard.SetText(GetInformation());
                }
                catch { }
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Activate();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.OK;
            this.Close();
        }

        private void ButtBnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Cancel;
            this.Close();
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Yes;
            this.Close();
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.No;
            this.Close();
        }
        #endregion

        #region Ctor
        public StiMessageBoxWindow()
        {
            // InitializeComponent must run first, since it creates the buttons that Localize
            // writes to.
            InitializeComponent();
            Localize();
        }
        #endregion
    }
}
