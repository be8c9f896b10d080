/*
 * A WPF dialog that behaves like the standard MessageBox. The constructor shows one of four button
 * panels chosen by the MessageBoxButton value and presets Result to the answer that closing
 * without a button yields. It also picks an icon and system sound, then localizes every button
 * caption. Each button handler overwrites Result and closes the window. Escape closes and keeps
 * the preset, and Ctrl+C or Ctrl+Insert copies a text rendering of the dialog to the clipboard.
 * Callers read Result after the window has closed.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public partial class CloudMessageBoxWindow : StiWindow, IStiCloudMessageBoxWindow
    {
        #region Properties

        /// <summary>
        /// Stays None only when the button value matches none of the four cases; otherwise the
        /// constructor replaces it with the dismiss answer.
        /// </summary>
        public System.Windows.MessageBoxResult Result { get; private set; } = System.Windows.MessageBoxResult.None;

        #endregion

        #region Methods

        public CloudMessageBoxWindow(System.Windows.Window owner, string messageBoxText, string caption,
            System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            this.InitializeComponent();

            this.textBlockMessage.Text = messageBoxText;
            this.Title = caption;

            this.Owner = owner;
            // CenterOwner is set only when an owner is given; a null owner leaves the default
            // startup location.
            if (owner != null) this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            switch (button)
            {
                case System.Windows.MessageBoxButton.OK:
                    // With a single OK button, closing the window any other way still counts as
                    // OK.
                    this.Result = System.Windows.MessageBoxResult.OK;
                    this.messageButtonOK.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk1.Focus();
                    break;

                case System.Windows.MessageBoxButton.OKCancel:
                    this.Result = System.Windows.MessageBoxResult.Cancel;
                    this.messageButtonOKCancel.Visibility = System.Windows.Visibility.Visible;
                    this.buttonOk2.Focus();

                    // Choice dialogs without an icon default to Question; a plain OK dialog keeps
                    // no icon.
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;

                    break;

                case System.Windows.MessageBoxButton.YesNo:
                    // YesNo has no Cancel answer, so dismissing the dialog without a button
                    // reports No.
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

            // MessageBoxImage aliases share values (Error and Stop equal Hand, Information equals
            // Asterisk, Warning equals Exclamation), so these four cases cover every named icon.
            // None shows no image and plays no sound.
            switch (icon)
            {
                case System.Windows.MessageBoxImage.Hand:
                    Images.StiAccountImages.InitImage(this.imageIcon, Images.StiAccountImages.MessageBox.Error());
                    System.Media.SystemSounds.Beep.Play();
                    break;

                case System.Windows.MessageBoxImage.Asterisk:
                    Images.StiAccountImages.InitImage(this.imageIcon, Images.StiAccountImages.MessageBox.Information());
                    System.Media.SystemSounds.Asterisk.Play();
                    break;

                case System.Windows.MessageBoxImage.Question:
                    Images.StiAccountImages.InitImage(this.imageIcon, Images.StiAccountImages.MessageBox.Question());
                    System.Media.SystemSounds.Question.Play();
                    break;

                case System.Windows.MessageBoxImage.Exclamation:
                    Images.StiAccountImages.InitImage(this.imageIcon, Images.StiAccountImages.MessageBox.Warning());
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }

            this.textBlockMessage.Margin = new System.Windows.Thickness(4, 4, 36, 4);

            // Runs last, after InitializeComponent has created the buttons it writes to.
            this.Localize();
        }

        /// <summary>
        /// Captions are set on the buttons of all four panels, hidden ones included. Each "&amp;"
        /// is turned into "_" because WPF marks access keys with an underscore.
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
        }

        /// <summary>
        /// Builds dashed-rule-separated lines for title, message and buttons. The button row is
        /// chosen by checking which panel is visible, YesNoCancel first. If no panel is visible,
        /// the row is left out and two separators end up adjacent.
        /// </summary>
        private string GetInformation()
        {
            var message = "---------------------------\r\n";
            message += this.Title + "\r\n";

            message += "---------------------------\r\n";
            message += this.textBlockMessage.Text + "\r\n";

            message += "---------------------------\r\n";
            if (this.messageButtonYesNoCancel.Visibility == System.Windows.Visibility.Visible)
            {
                message += "Yes   No   Cancel\r\n";
            }
            else if (this.messageButtonOK.Visibility == System.Windows.Visibility.Visible)
            {
                message += "OK\r\n";
            }
            else if (this.messageButtonYesNo.Visibility == System.Windows.Visibility.Visible)
            {
                message += "Yes   No\r\n";
            }
            else if (this.messageButtonOKCancel.Visibility == System.Windows.Visibility.Visible)
            {
                message += "OK Cancel\r\n";
            }

            message += "---------------------------\r\n";

            return message;
        }

        /// <summary>
        /// Result must be set before Close so that a caller reading it after the dialog ends sees
        /// the clicked answer.
        /// </summary>
        private void buttonOkClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Result = System.Windows.MessageBoxResult.OK;
            this.Close();
        }

        private void buttonCancelClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Result = System.Windows.MessageBoxResult.Cancel;
            this.Close();
        }

        private void buttonYesClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Result = System.Windows.MessageBoxResult.Yes;
            this.Close();
        }

        private void buttonNoClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Result = System.Windows.MessageBoxResult.No;
            this.Close();
        }

        private void WindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The bitwise test only checks that Control is held, so combinations such as
            // Ctrl+Shift+C also copy.
            if ((e.Key == System.Windows.Input.Key.C) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) > 0))
            {
                // Marking the key handled stops further routing of the copy shortcut.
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
                // Result is left untouched here, so the preset dismiss answer from the constructor
                // is what the caller gets.
                e.Handled = true;
                this.Close();
            }
        }

        private void RibbonToolWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Brings the dialog to the foreground with keyboard focus once it has loaded.
            this.Activate();
        }

        #endregion
    }
}
