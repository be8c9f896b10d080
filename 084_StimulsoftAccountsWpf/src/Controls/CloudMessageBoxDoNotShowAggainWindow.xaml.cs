/*
 * Shows a themed modal message box with a "do not show again" check box, taking the same arguments
 * as the standard MessageBox. The constructor sets the text and caption, reveals one of four
 * prebuilt button panels, and presets the result for a close without a button click. It then picks
 * an icon image and system sound, and localizes the button captions. Each button handler stores
 * its result and closes; the caller reads Result and DoNotShowAgain afterwards, and Ctrl+C or
 * Ctrl+Insert copies a text summary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for CloudMessageBoxDoNotShowAggainWindow.xaml
    /// </summary>
    public partial class CloudMessageBoxDoNotShowAggainWindow : RibbonToolWindow, IStiCloudMessageBoxWindow
    {
        #region Methods
        public CloudMessageBoxDoNotShowAggainWindow(Window owner, string messageBoxText, string caption,
            MessageBoxButton button, MessageBoxImage icon)
        {
            StiThemesHelper.LoadTheme(this);

            InitializeComponent();

            textBlockMessage.Text = messageBoxText;
            labelTitle.Text = caption;

            this.Owner = owner;
            // The box is centered on the owner only when one is given; otherwise the startup
            // location is left as it was.
            if (owner != null)
                WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // The preset is what Result reports if the box closes without a button click: OK for
            // OK, No for YesNo, and Cancel for the other two. A button value outside these four
            // leaves result at None and shows no panel.
            switch (button)
            {
                case MessageBoxButton.OK:
                    result = MessageBoxResult.OK;
                    messageButtonOK.Visibility = Visibility.Visible;
                    buttonOk1.Focus();
                    break;

                case MessageBoxButton.OKCancel:
                    result = MessageBoxResult.Cancel;
                    messageButtonOKCancel.Visibility = Visibility.Visible;
                    buttonOk2.Focus();
                    // Boxes that offer a choice fall back to the question icon when no icon is
                    // requested; an OK-only box stays without an icon.
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNo:
                    result = MessageBoxResult.No;
                    messageButtonYesNo.Visibility = Visibility.Visible;
                    buttonYes3.Focus();
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNoCancel:
                    result = MessageBoxResult.Cancel;
                    messageButtonYesNoCancel.Visibility = Visibility.Visible;
                    buttonYes4.Focus();
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;
            }

            string fileName = null;
            // Hand, Asterisk and Exclamation share their values with Error/Stop, Information and
            // Warning, so those aliases land here too. None, or any other value, leaves fileName
            // null and plays no sound.
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    fileName = "Error.png";
                    SystemSounds.Beep.Play();
                    break;

                case MessageBoxImage.Asterisk:
                    fileName = "Information.png";
                    SystemSounds.Asterisk.Play();
                    break;

                case MessageBoxImage.Question:
                    fileName = "Question.png";
                    SystemSounds.Question.Play();
                    break;

                case MessageBoxImage.Exclamation:
                    fileName = "Warning.png";
                    SystemSounds.Exclamation.Play();
                    break;
            }

            if (fileName != null)
            {
                // A pack-style relative URI that points into this assembly's resources.
                string urlString = "/Stimulsoft.Accounts.Wpf;component/Images/MessageBox/" + fileName;
                imageIcon.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(urlString, UriKind.RelativeOrAbsolute));
                textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
            }
            else
            {
                // Hidden, unlike Collapsed, keeps the image's layout slot. The message margins
                // become 10 on both sides instead of 4 on the left and 36 on the right.
                imageIcon.Visibility = Visibility.Hidden;
                textBlockMessage.Margin = new Thickness(10, 4, 10, 4);
            }            

            // Captions are set on all eight buttons, not only on those in the visible panel.
            Localize();
        }
        private void Localize()
        {
            // WPF marks access keys with an underscore, so any ampersand accelerator in the
            // localized text is converted to one.
            buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }
        private string GetInformation()
        {
            // Builds a text copy framed by dashed lines: the window Title, the message, then one
            // button row. The row comes from the first visible panel, checked in the order
            // YesNoCancel, OK, YesNo, OKCancel; if none is visible, the row is omitted. For
            // example, an OK box with title T and message M gives dashes, T, dashes, M, dashes,
            // OK, dashes.
            string information = "---------------------------\r\n";
            information += Title + "\r\n";
            information += "---------------------------\r\n";
            information += textBlockMessage.Text + "\r\n";
            information += "---------------------------\r\n";
            if (this.messageButtonYesNoCancel.Visibility == System.Windows.Visibility.Visible)
            {
                information += "Yes   No   Cancel\r\n";
            }
            else if (this.messageButtonOK.Visibility == System.Windows.Visibility.Visible)
            {
                information += "OK\r\n";
            }
            else if (this.messageButtonYesNo.Visibility == System.Windows.Visibility.Visible)
            {
                information += "Yes   No\r\n";
            }
            else if (this.messageButtonOKCancel.Visibility == System.Windows.Visibility.Visible)
            {
                information += "OK Cancel\r\n";
            }
            information += "---------------------------\r\n";
            return information;
        }

        #endregion

        #region IStiCloudMessageBoxWindow

        public MessageBoxResult Result
        {
            get
            {
                return result;
            }
        }

        /// <summary>
        /// Set only by the check box handler, so it is false unless the box was checked.
        /// </summary>
        public bool DoNotShowAgain { get; private set; }

        #endregion

        #region Handlers
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Each handler replaces the preset result before closing, so Result reflects the
            // button that was clicked.
            result = MessageBoxResult.OK;
            Close();
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.Cancel;
            Close();
        }

        private void buttonYesClick(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.Yes;
            Close();
        }

        private void buttonNoClick(object sender, RoutedEventArgs e)
        {
            result = MessageBoxResult.No;
            Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // Masking with Control counts any key combination that includes Ctrl, so Ctrl+Shift+C
            // also copies.
            if (e.Key == Key.C && ((Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                Clipboard.SetText(GetInformation());
            }

            else if (e.Key == Key.Insert && ((Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                Clipboard.SetText(GetInformation());
            }

            else if (e.Key == Key.Escape)
            {
                // Escape closes the box without changing result, leaving the preset from the
                // constructor.
                e.Handled = true;
                Close();
            }
        }
        #endregion

        private void RibbonToolWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Activate brings the newly loaded box to the foreground.
            Activate();
        }

        private void CheckBoxNoShow_Checked(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) check state is read as false.
            this.DoNotShowAgain = this.checkBoxNoShow.IsChecked.GetValueOrDefault();
        }
        #region Fields
        /// <summary>
        /// Remains None only when the constructor received an unknown button value.
        /// </summary>
        private MessageBoxResult result = MessageBoxResult.None;
        #endregion                
    }
}
