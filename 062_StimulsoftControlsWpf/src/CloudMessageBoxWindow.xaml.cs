/*
 * Modal message box that shows the whole message text. CloudMessageBox uses it for messages of up
 * to 300 characters. The constructor picks the visible button panel, the default Result, and the
 * icon with its system sound from the MessageBoxButton and MessageBoxImage values. Each button
 * handler sets its own Result and closes the window. Ctrl+C or Ctrl+Insert copies a plain-text
 * summary of the title, message and buttons, and Escape closes while keeping the default Result.
 */
namespace Stimulsoft.Controls.Wpf
{
    public partial class CloudMessageBoxWindow : ControlsV3.StiWindow, IStiCloudMessageBoxWindow
    {
        #region Properties
        /// <summary>
        /// Read by CloudMessageBox after ShowDialog returns. The constructor sets a default for the
        /// chosen buttons, and only the button handlers change it.
        /// </summary>
        public System.Windows.MessageBoxResult Result { get; set; }
        #endregion

        #region Constructor
        public CloudMessageBoxWindow(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            InitializeComponent();

            this.Icon = Helpers.StiAppIconHelper.Get();
            this.textBlockMessage.Text = messageBoxText;
            this.Title = caption;
            // Assigned as given. A null owner leaves the dialog unowned at its default start
            // position.
            this.Owner = owner;
            if (owner != null)
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // Each case sets the Result returned when the dialog closes without a button press:
            // OK, Cancel, No or Cancel. It then shows one panel and focuses that panel's first
            // button. All cases except OK replace a missing icon with Question. An unlisted value
            // shows no panel from this code and leaves Result at None.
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

            // Because of MessageBoxImage aliases, Hand also covers Error and Stop, Asterisk covers
            // Information, and Exclamation covers Warning. Each case loads the matching image and
            // plays the matching sound, with Beep for errors. None leaves imageIcon empty and
            // silent.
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

            Localize();
        }
        #endregion

        #region Methods.Localization
        /// <summary>
        /// Fills the captions of all eight buttons across the four panels, whether visible or not.
        /// Each '&amp;' becomes '_', the WPF access-key marker, so "&amp;No" shows as "_No" with N
        /// as the access key.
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
        #endregion

        #region Methods
        /// <summary>
        /// Builds the clipboard text from the title, the message and the first visible button panel
        /// in the order YesNoCancel, OK, YesNo, OKCancel. For example, title "Save" with message
        /// "Save changes?" and YesNoCancel gives dashes, "Save", dashes, "Save changes?", dashes,
        /// "Yes   No   Cancel", dashes, each line ending in CRLF.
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
            // Set before Close, since CloudMessageBox reads Result as soon as ShowDialog returns.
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
        /// The Control test is a bit mask, so extra modifiers such as Shift still allow copying.
        /// Escape closes and leaves the default Result in place.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if ((e.Key == System.Windows.Input.Key.C) && ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) != 0))
            {
                e.Handled = true;

                // Any failure from Clipboard.SetText, for example a clipboard held open elsewhere,
                // is swallowed, and nothing is copied.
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
        /// Brings the dialog to the front once it has loaded.
        /// </summary>
        private void RibbonToolWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Activate();
        }
        #endregion
    }
}
