/*
 * Shows a modal message box whose caller can also read whether the "do not show again" checkbox
 * was ticked. The constructor puts the message and caption into the layout and chooses one button
 * panel. It also presets the result for a close without a click, and picks an icon and sound,
 * hiding the icon area when no image was set. Button handlers overwrite the preset result and
 * close the window. Callers read Result and DoNotShowAgain after ShowDialog returns. Key handling
 * copies a text summary to the clipboard or closes on Escape.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public partial class CloudMessageBoxDoNotShowAggainWindow : Stimulsoft.Accounts.Wpf.ControlsV2.RibbonToolWindow, Stimulsoft.Accounts.Wpf.ControlsV2.IStiCloudMessageBoxWindow
    {
        #region Properties
        /// <summary>
        /// Starts as None. The constructor replaces it with the preset for the chosen button set,
        /// and a click handler then replaces that with the pressed button's value.
        /// </summary>
        private System.Windows.MessageBoxResult result = System.Windows.MessageBoxResult.None;
        public System.Windows.MessageBoxResult Result { get { return result; } }

        /// <summary>
        /// Stays false unless the checkbox handler runs, and it keeps its value after the window
        /// closes so the caller can read it.
        /// </summary>
        public bool DoNotShowAgain { get; private set; } = false;
        #endregion

        #region Constructor
        public CloudMessageBoxDoNotShowAggainWindow(System.Windows.Window owner, string messageBoxText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon)
        {
            this.InitializeComponent();

            this.textBlockMessage.Text = messageBoxText;
            // The caption goes into labelTitle rather than the window Title, while GetInformation
            // copies this.Title.
            this.labelTitle.Text = caption;
            
            this.Owner = owner;
            if (owner != null) this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // Presets for a close without a click: OK for OK, Cancel for OKCancel and YesNoCancel,
            // and No for YesNo. Any other value shows no panel and leaves result at None.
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
                    // Choice dialogs get the question icon and sound when the caller passed None;
                    // a plain OK box with None stays without an icon.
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

            // Error and Stop have the same value as Hand, Information the same as Asterisk, and
            // Warning the same as Exclamation, so they reach these cases. None sets no image and
            // plays no sound.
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

            // When no image source is set at this point, the icon is collapsed and the text gets
            // even 10-pixel side margins instead of keeping a 36-pixel right margin.
            if (this.imageIcon.Source != null)
            {
                this.textBlockMessage.Margin = new System.Windows.Thickness(4, 4, 36, 4);
            }
            else
            {
                this.imageIcon.Visibility = System.Windows.Visibility.Collapsed;
                this.textBlockMessage.Margin = new System.Windows.Thickness(10, 4, 10, 4);
            }

            this.Localize();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Replacing '&' with '_' turns the strings' access-key marker into the one WPF uses,
            // so "&No" becomes "_No" and Alt+N presses the button.
            this.buttonOk1.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonCancel4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }

        /// <summary>
        /// Builds the clipboard text: the window Title, the full message and the English captions
        /// of the first visible panel, checked in order. Blocks are separated by dashed lines with
        /// CRLF endings, and no button line is written if no panel is visible.
        /// </summary>
        private string GetInformation()
        {
            string info = "---------------------------\r\n";
            info += this.Title + "\r\n";
            info += "---------------------------\r\n";
            info += this.textBlockMessage.Text + "\r\n";
            info += "---------------------------\r\n";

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
        /// Each handler stores its button's result before closing, so a click always overrides the
        /// constructor's preset.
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
        /// Ctrl+C and Ctrl+Insert both copy. The Control test is a bit mask, so extra modifiers
        /// such as Shift still match. Escape closes and leaves the preset result, which matches
        /// what the dialog treats as the cancel-like answer.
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
            // Activates the window so it comes to the front and its key handler receives input.
            this.Activate();
        }

        private void CheckBoxNoShow_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The flag is recomputed from IsChecked each time this handler runs, and a null
            // IsChecked from an indeterminate checkbox counts as false.
            this.DoNotShowAgain = this.checkBoxNoShow.IsChecked == true;
        }
        #endregion
    }
}
