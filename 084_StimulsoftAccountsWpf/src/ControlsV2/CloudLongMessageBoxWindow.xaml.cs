/*
 * Shows a modal message box for long texts. The constructor stores the full message, shows only
 * its first 250 characters followed by "...", and shows the full text when the details hyperlink
 * is clicked. It also chooses the visible button panel, presets the result returned when the
 * window closes without a button click, and picks an icon image with a matching system sound.
 * Button handlers overwrite that preset and close the window, and the caller reads the value
 * through Result after the dialog returns. Key handling copies a plain-text summary of the dialog
 * to the clipboard or closes it on Escape.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public partial class CloudLongMessageBoxWindow : Stimulsoft.Accounts.Wpf.ControlsV2.RibbonToolWindow, Stimulsoft.Accounts.Wpf.ControlsV2.IStiCloudMessageBoxWindow
    {
        #region Constructor
        /// <summary>
        /// messageBoxText needs at least 250 characters or Substring throws. CloudMessageBox.Show
        /// only builds this window for texts longer than 300, so a 301-character text first appears
        /// as 250 characters plus "...", 253 in all.
        /// </summary>
        public CloudLongMessageBoxWindow(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            this.InitializeComponent();

            // The whole text is kept so hyperlinkMoreDetails_Click can swap it in later; until
            // then the text block holds only the shortened preview.
            this.longMessage = messageBoxText;
            this.textBlockMessage.Text = messageBoxText.Substring(0, 250) + "...";
            this.Title = caption;
                        
            this.Owner = owner;
            // The window is centered on the owner only when one is given; with a null owner it
            // keeps its default startup location.
            if (owner != null) this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // Each case presets result to the value returned when the window closes without a
            // button click, such as by Escape: OK for OK, Cancel for OKCancel and YesNoCancel, and
            // No for YesNo. Any other value shows no panel and leaves result at None.
            switch (button)
            {
                case System.Windows.MessageBoxButton.OK:
                    this.result = System.Windows.MessageBoxResult.OK;
                    this.messageButtonOK.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk1.Focus();
                    break;

                case System.Windows.MessageBoxButton.OKCancel:
                    this.result = System.Windows.MessageBoxResult.Cancel;
                    this.messageButtonOKCancel.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk2.Focus();
                    // Dialogs that ask for a choice get the question icon and sound when the
                    // caller passed None; a plain OK box with no icon stays without one.
                    if (icon == System.Windows.MessageBoxImage.None) icon = System.Windows.MessageBoxImage.Question;
                    break;

                case System.Windows.MessageBoxButton.YesNo:
                    this.result = System.Windows.MessageBoxResult.No;
                    this.messageButtonYesNo.Visibility = System.Windows.Visibility.Visible;
                    this.buttonYes3.Focus();
                    if (icon == System.Windows.MessageBoxImage.None) icon = System.Windows.MessageBoxImage.Question;
                    break;

                case System.Windows.MessageBoxButton.YesNoCancel:
                    this.result = System.Windows.MessageBoxResult.Cancel;
                    this.messageButtonYesNoCancel.Visibility = System.Windows.Visibility.Visible;
                    this.buttonYes4.Focus();
                    if (icon == System.Windows.MessageBoxImage.None) icon = System.Windows.MessageBoxImage.Question;
                    break;
            }

            // In MessageBoxImage, Error and Stop have the same value as Hand, Information the same
            // as Asterisk, and Warning the same as Exclamation, so those names reach the matching
            // cases here. None matches no case, so no image is set and no sound plays.
            switch (icon)
            {
                case System.Windows.MessageBoxImage.Hand:
                    Stimulsoft.Accounts.Wpf.Images.StiAccountImages.InitImage(this.imageIcon, Stimulsoft.Accounts.Wpf.Images.StiAccountImages.MessageBox.Error(), false);
                    System.Media.SystemSounds.Beep.Play();
                    break;

                case System.Windows.MessageBoxImage.Asterisk:
                    Stimulsoft.Accounts.Wpf.Images.StiAccountImages.InitImage(this.imageIcon, Stimulsoft.Accounts.Wpf.Images.StiAccountImages.MessageBox.Information(), false);
                    System.Media.SystemSounds.Asterisk.Play();
                    break;

                case System.Windows.MessageBoxImage.Question:
                    Stimulsoft.Accounts.Wpf.Images.StiAccountImages.InitImage(this.imageIcon, Stimulsoft.Accounts.Wpf.Images.StiAccountImages.MessageBox.Question(), false);
                    System.Media.SystemSounds.Question.Play();
                    break;

                case System.Windows.MessageBoxImage.Exclamation:
                    Stimulsoft.Accounts.Wpf.Images.StiAccountImages.InitImage(this.imageIcon, Stimulsoft.Accounts.Wpf.Images.StiAccountImages.MessageBox.Warning(), false);
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }

            // The right margin stays at 36 whether or not an icon was set.
            this.textBlockMessage.Margin = new System.Windows.Thickness(4, 4, 36, 4);

            // Every button in every panel gets its localized label, including buttons in hidden
            // panels.
            this.Localize();
        }
        #endregion

        #region IStiCloudMessageBoxWindow
        /// <summary>
        /// Holds the preset from the constructor until a button handler overwrites it, so it is
        /// meaningful only after ShowDialog returns.
        /// </summary>
        public System.Windows.MessageBoxResult Result { get { return result; } }
        #endregion

        #region Methods
        private void Localize()
        {
            // The localized strings mark access keys with '&', which WPF button content would show
            // as a literal character. Replacing it with '_' turns it into a WPF access key, so
            // "&Yes" becomes "_Yes" and Alt+Y presses the button.
            this.buttonOk1.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonCancel4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");

            this.hyperlinkMoreDetails.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ClickForMoreDetails");
        }

        /// <summary>
        /// Builds the text copied by Ctrl+C or Ctrl+Insert: the title, the message and the button
        /// captions, separated by dashed lines with CRLF line endings. The message part is the text
        /// block's current contents, which is the 250-character preview plus "..." until the
        /// details link is clicked, and the full text after that.
        /// </summary>
        private string GetInformation()
        {
            string info = "---------------------------\r\n";
            info += this.Title + "\r\n";
            info += "---------------------------\r\n";
            info += this.textBlockMessage.Text + "\r\n";
            info += "---------------------------\r\n";

            // The button line uses fixed English captions of the first visible panel, checked in
            // this order, not the localized button texts.
            if (this.messageButtonYesNoCancel.Visibility == System.Windows.Visibility.Visible)
            {
                info += "Yes   No   Cancel\r\n";
            }
            else if (this.messageButtonOK.Visibility == System.Windows.Visibility.Visible)
            {
                info += "OK\r\n";
            }
            else if (this.messageButtonYesNo.Visibility == System.Windows.Visibility.Visible)
            {
                info += "Yes   No\r\n";
            }
            else if (this.messageButtonOKCancel.Visibility == System.Windows.Visibility.Visible)
            {
                info += "OK Cancel\r\n";
            }
            info += "---------------------------\r\n";

            return info;
        }
        #endregion

        #region Events
        /// <summary>
        /// Each click handler replaces the preset result with its own button's value before
        /// closing, so Result reports the choice once ShowDialog returns.
        /// </summary>
        private void buttonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = System.Windows.MessageBoxResult.OK;
            this.Close();
        }

        private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = System.Windows.MessageBoxResult.Cancel;
            this.Close();
        }

        private void buttonYesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = System.Windows.MessageBoxResult.Yes;
            this.Close();
        }

        private void buttonNoClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.result = System.Windows.MessageBoxResult.No;
            this.Close();
        }

        /// <summary>
        /// Control is tested with a bit mask, so Ctrl+Shift+C also copies. Setting Handled stops
        /// the key from going on to other handlers. Escape closes without touching result, so the
        /// caller gets the preset from the constructor.
        /// </summary>
        private void WindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == System.Windows.Input.Key.C) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                System.Windows.Clipboard.SetText(this.GetInformation());
            }
            else if ((e.Key == System.Windows.Input.Key.Insert) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                System.Windows.Clipboard.SetText(this.GetInformation());
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void RibbonToolWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Activates the window so it comes to the front and receives keyboard input, which the
            // key handler depends on.
            this.Activate();
        }

        private void hyperlinkMoreDetails_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The link is collapsed because it can only expand the text once. After the swap,
            // copies made with Ctrl+C include the full text.
            this.hyperlinkMoreDetails.Visibility = System.Windows.Visibility.Collapsed;
            this.textBlockMessage.Text = this.longMessage;
        }
        #endregion

        #region Fields
        private string longMessage;
        private System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.None;
        #endregion
    }
}
