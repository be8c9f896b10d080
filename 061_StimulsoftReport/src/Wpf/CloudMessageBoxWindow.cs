/*
 * Shows a message dialog with the whole text placed in its text block at once. The constructor
 * sets the caption and owner, and makes visible the button panel that matches the button argument,
 * focusing its first button. It also picks a default Result and loads an icon with a paired system
 * sound. Button handlers store their own MessageBoxResult and close the window.
 * CloudMessageBox.Show reads Result through IStiCloudMessageBoxWindow after ShowDialog returns.
 * Ctrl+C copies a dashed-line summary of the dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.Media;
using Stimulsoft.Base.Localization;


namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Interaction logic for CloudMessageBoxWindow.xaml
    /// </summary>
    public partial class CloudMessageBoxWindow : StiWindow, IStiCloudMessageBoxWindow
    {
        #region Methods
        public CloudMessageBoxWindow(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            this.InitializeComponent();
            this.Icon = StiAppIconHelper.Get();
            this.textBlockMessage.Text = messageBoxText;
            this.Title = caption;
            // Owner is assigned even when null, which leaves the dialog unowned. Centering on the
            // owner is requested only when one exists.
            this.Owner = owner;
            if (owner != null)
            {
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // Each case sets the result returned when the dialog closes without a click: OK,
            // Cancel for OKCancel and YesNoCancel, or No for YesNo. A missing icon becomes
            // Question for every choice except plain OK.
            switch (button)
            {
                case MessageBoxButton.OK:
                    this.Result = MessageBoxResult.OK;
                    this.messageButtonOK.Visibility = Visibility.Visible;
                    this.buttonOk1.Focus();
                    break;
                case MessageBoxButton.OKCancel:
                    this.Result = MessageBoxResult.Cancel;
                    this.messageButtonOKCancel.Visibility = Visibility.Visible;
                    this.buttonOk2.Focus();
                    if (icon == MessageBoxImage.None) icon = MessageBoxImage.Question;
                    break;
                case MessageBoxButton.YesNo:
                    this.Result = MessageBoxResult.No;
                    this.messageButtonYesNo.Visibility = Visibility.Visible;
                    this.buttonYes3.Focus();
                    if (icon == MessageBoxImage.None) icon = MessageBoxImage.Question;
                    break;
                case MessageBoxButton.YesNoCancel:
                    this.Result = MessageBoxResult.Cancel;
                    this.messageButtonYesNoCancel.Visibility = Visibility.Visible;
                    this.buttonYes4.Focus();
                    if (icon == MessageBoxImage.None) icon = MessageBoxImage.Question;
                    break;
            }
            // Icons and sounds are paired as follows: Error with Beep, Information with Asterisk,
            // Question with Question, Warning with Exclamation. None leaves the image empty and
            // silent.
            switch (icon)
            {
                case MessageBoxImage.Error:
                    StiReportWpfImages.InitImage(this.imageIcon, StiReportWpfImages.MessageBox.Error(), false);
                    SystemSounds.Beep.Play();
                    break;
                case MessageBoxImage.Information:
                    StiReportWpfImages.InitImage(this.imageIcon, StiReportWpfImages.MessageBox.Information(), false);
                    SystemSounds.Asterisk.Play();
                    break;
                case MessageBoxImage.Question:
                    StiReportWpfImages.InitImage(this.imageIcon, StiReportWpfImages.MessageBox.Question(), false);
                    SystemSounds.Question.Play();
                    break;
                case MessageBoxImage.Warning:
                    StiReportWpfImages.InitImage(this.imageIcon, StiReportWpfImages.MessageBox.Warning(), false);
                    SystemSounds.Exclamation.Play();
                    break;
            }
            this.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
            this.Localize();
        }
        #endregion

        #region Methods
        /// <summary>
		/// Localization of dialog 
		/// </summary>
		private void Localize()
        {
            // Localized captions carry "&" before the access-key letter, while WPF expects "_", so
            // "&Cancel" becomes "_Cancel" and Alt+C activates it.
            this.buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }

        /// <summary>
        /// Stacks the title, the message and a button line between dashed separators. For title
        /// "Save", message "Overwrite?" and YesNo, it yields seven CRLF-ended lines: dashes,
        /// "Save", dashes, "Overwrite?", dashes, "Yes   No", dashes. YesNoCancel is tested first,
        /// and only one button line is added.
        /// </summary>
        private string GetInformation()
        {
            string result = "---------------------------\r\n";
            result += this.Title + "\r\n";
            result += "---------------------------\r\n";
            result += this.textBlockMessage.Text + "\r\n";
            result += "---------------------------\r\n";
            if (this.messageButtonYesNoCancel.Visibility == Visibility.Visible)
                result += "Yes   No   Cancel\r\n";
            else if (this.messageButtonOK.Visibility == Visibility.Visible)
                result += "OK\r\n";
            else if (this.messageButtonYesNo.Visibility == Visibility.Visible)
                result += "Yes   No\r\n";
            else if (this.messageButtonOKCancel.Visibility == Visibility.Visible)
                result += "OK Cancel\r\n";
            result += "---------------------------\r\n";
            return result;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Read by CloudMessageBox.Show after the dialog closes. It holds the constructor's default
        /// until a button handler overwrites it.
        /// </summary>
        public MessageBoxResult Result { get; set; }
        #endregion

        #region Handlers
        /// <summary>
        /// Each of the four click handlers follows this pattern: store the clicked button's result
        /// first, then close, so the value is in place before ShowDialog returns.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.OK;
            this.Close();
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// Modifiers are tested with a bitwise mask, so extra keys held with Ctrl still count.
        /// Enter closes without writing Result, so the caller receives the value Result already
        /// holds.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                e.Handled = true;
                Clipboard.SetText(this.GetInformation());
            }
            else if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) > 0)
            {
                e.Handled = true;
                Clipboard.SetText(this.GetInformation());
            }
            else if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Activate brings the loaded dialog to the foreground so keyboard shortcuts reach it.
        /// </summary>
        private void RibbonToolWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }
        #endregion
    }
}
