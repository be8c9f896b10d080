/*
 * Shows a modal message box for long texts. The constructor puts a 250-character preview of the
 * message on screen, keeps the full text in longMessage, picks the button panel and default Result
 * from the MessageBoxButton value, and picks the icon and system sound from the MessageBoxImage
 * value. The more-details link swaps the preview for the full text. Each button handler writes its
 * own Result and closes the window. Closing any other way, such as Escape or the title bar, keeps
 * the constructor's default. Ctrl+C or Ctrl+Insert copies a plain-text summary of the title, the
 * shown text and the visible buttons.
 */
namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CloudLongMessageBoxWindow.xaml
    /// </summary>
    public partial class CloudLongMessageBoxWindow : ControlsV3.StiWindow, IStiCloudMessageBoxWindow
    {
        #region Fields
        /// <summary>
        /// Full message text. The text block shows only the truncated preview until the
        /// more-details link is clicked.
        /// </summary>
        private string longMessage;
        #endregion

        #region Properties
        /// <summary>
        /// Read by CloudMessageBox after ShowDialog returns. The constructor gives it a default
        /// that depends on the buttons, and only the button handlers overwrite it.
        /// </summary>
        public System.Windows.MessageBoxResult Result { get; set; }
        #endregion

        #region Methods.Localization
        /// <summary>
        /// Fills the captions of the buttons in all four panels, hidden ones included, from the
        /// localization tables, and sets the link text. Each '&amp;' becomes '_' because WPF marks
        /// access keys with '_', so "&amp;Yes" turns into "_Yes".
        /// </summary>
        private void Localize()
        {
            this.buttonOk1.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonCancel4.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.hyperlinkMoreDetails.Content = Base.Localization.StiLocalization.Get("Report", "ClickForMoreDetails");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the clipboard text: the title, the text shown now and the labels of the visible
        /// button panel, separated by dashed lines, with every line ending in CRLF. The panels are
        /// tested in a fixed order and only the first visible one is written. If none is visible,
        /// the labels line is left out. Before the link is clicked, the message line is the
        /// 250-character preview ending in "...". After the click it is the full text.
        /// </summary>
        private string GetInformation()
        {
            string text = "---------------------------\r\n";
            text += Title + "\r\n";
            text += "---------------------------\r\n";
            text += this.textBlockMessage.Text + "\r\n";
            text += "---------------------------\r\n";
            if (this.messageButtonYesNoCancel.Visibility == System.Windows.Visibility.Visible)
                text += "Yes   No   Cancel\r\n";
            else if (this.messageButtonOK.Visibility == System.Windows.Visibility.Visible)
                text += "OK\r\n";
            else if (this.messageButtonYesNo.Visibility == System.Windows.Visibility.Visible)
                text += "Yes   No\r\n";
            else if (this.messageButtonOKCancel.Visibility == System.Windows.Visibility.Visible)
                text += "OK Cancel\r\n";

            text += "---------------------------\r\n";
            return text;
        }

        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Result must be set before Close, because Close ends ShowDialog in CloudMessageBox,
            // which then reads Result.
            Result = System.Windows.MessageBoxResult.OK;
            Close();
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Result = System.Windows.MessageBoxResult.Cancel;
            Close();
        }

        private void ButtonYes_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Result = System.Windows.MessageBoxResult.Yes;
            Close();
        }

        private void ButtonNo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Result = System.Windows.MessageBoxResult.No;
            Close();
        }

        /// <summary>
        /// Ctrl+C and Ctrl+Insert both copy GetInformation() to the clipboard. The modifier test is
        /// a bit mask, so Ctrl held together with Shift or Alt still counts. Escape closes the
        /// window without touching Result.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == System.Windows.Input.Key.C) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) != 0))
            {
                e.Handled = true;

                // Clipboard.SetText can throw when the clipboard cannot be opened. The empty catch
                // drops the failure, so the key press simply copies nothing.
                try
                {
                    System.Windows.Clipboard.SetText(GetInformation());
                }
                catch
                {
                }
            }
            else if ((e.Key == System.Windows.Input.Key.Insert) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) != 0))
            {
                e.Handled = true;

                try
                {
                    System.Windows.Clipboard.SetText(GetInformation());
                }
                catch
                {
                }
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Brings the dialog to the foreground once it has loaded.
        /// </summary>
        private void RibbonToolWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Hidden keeps the link's layout space. After the swap, GetInformation also copies the
        /// full message.
        /// </summary>
        private void HyperlinkMoreDetails_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.hyperlinkMoreDetails.Visibility = System.Windows.Visibility.Hidden;
            this.textBlockMessage.Text = this.longMessage;
        }
        #endregion

        #region Constructor
        public CloudLongMessageBoxWindow(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            InitializeComponent();

            this.Icon = Helpers.StiAppIconHelper.Get();
            this.longMessage = messageBoxText;
            // Substring needs at least 250 characters or it throws. CloudMessageBox creates this
            // window only for texts longer than 300. For example, a 400-character message shows
            // its first 250 characters followed by "...".
            this.textBlockMessage.Text  = messageBoxText.Substring(0, 250) + "...";
            this.Title = caption;

            // WPF refuses, as Owner, a window that has never been shown. An owner without a
            // presentation source is therefore skipped, and the dialog opens unowned at its
            // default position.
            if (owner != null && System.Windows.PresentationSource.FromVisual(owner) != null)
            {
                this.Owner = owner;
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            }

            // Each case sets the Result that a close without a button returns: OK, Cancel, No or
            // Cancel. It then shows one panel and focuses that panel's first button. Every case
            // except OK turns a missing icon into Question. Any other value shows no panel from
            // this code and leaves Result at None.
            switch (button)
            {
                case System.Windows.MessageBoxButton.OK:
                    this.Result = System.Windows.MessageBoxResult.OK;
                    this.messageButtonOK.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk1.Focus();
                    break;

                case System.Windows.MessageBoxButton.OKCancel:
                    this.Result = System.Windows.MessageBoxResult.Cancel;
                    this.messageButtonOKCancel.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk2.Focus();
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;

                case System.Windows.MessageBoxButton.YesNo:
                    this.Result = System.Windows.MessageBoxResult.No;
                    this.messageButtonYesNo.Visibility = System.Windows.Visibility.Visible;
                    this.buttonYes3.Focus();
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;

                case System.Windows.MessageBoxButton.YesNoCancel:
                    this.Result = System.Windows.MessageBoxResult.Cancel;
                    this.messageButtonYesNoCancel.Visibility = System.Windows.Visibility.Visible;
                    this.buttonYes4.Focus();
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;
            }

            // MessageBoxImage aliases share values: Error and Stop equal Hand, Information equals
            // Asterisk, and Warning equals Exclamation. These four cases therefore cover every
            // named icon. Hand pairs the error image with the Beep sound. None shows no image and
            // plays no sound.
            switch (icon)
            {
                case System.Windows.MessageBoxImage.Hand:
                    Images.StiControlsWpfImages.InitImage(Images.StiControlsWpfImages.MessageBox.Error(), this.imageIcon, Base.StiScaleImageMode.Normal, false);
                    System.Media.SystemSounds.Beep.Play();
                    break;

                case System.Windows.MessageBoxImage.Asterisk:
                    Images.StiControlsWpfImages.InitImage(Images.StiControlsWpfImages.MessageBox.Information(), this.imageIcon, Base.StiScaleImageMode.Normal, false);
                    System.Media.SystemSounds.Asterisk.Play();
                    break;

                case System.Windows.MessageBoxImage.Question:
                    Images.StiControlsWpfImages.InitImage(Images.StiControlsWpfImages.MessageBox.Question(), this.imageIcon, Base.StiScaleImageMode.Normal, false);
                    System.Media.SystemSounds.Question.Play();
                    break;

                case System.Windows.MessageBoxImage.Exclamation:
                    Images.StiControlsWpfImages.InitImage(Images.StiControlsWpfImages.MessageBox.Warning(), this.imageIcon, Base.StiScaleImageMode.Normal, false);
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }

            this.textBlockMessage.Margin = new System.Windows.Thickness(4, 4, 36, 4);

            // Runs after InitializeComponent, which has created the buttons and the link it fills.
            Localize();
        }
        #endregion
    }
}
