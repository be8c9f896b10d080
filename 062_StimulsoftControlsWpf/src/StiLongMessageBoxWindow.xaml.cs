/*
 * Shows a message box for a long text. It displays the first 250 characters followed by an
 * ellipsis, plus a "click for more details" link that swaps in the full text. The button panel,
 * default Result, icon and sound are chosen from the standard MessageBox arguments. Button
 * handlers set Result and close the window, while Escape or the title bar close leaves the
 * default, and callers read Result afterwards. Ctrl+C or Ctrl+Insert copies a plain-text rendering
 * of what is shown.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// Логика взаимодействия для StiLongMessageBoxWindow.xaml
    /// </summary>
    public partial class StiLongMessageBoxWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Keeps the full text for the link handler, because the text block holds only the
        /// shortened form until the link is clicked.
        /// </summary>
        private string longMessage;
        #endregion

        #region Properties
        /// <summary>
        /// The setter is public, but the constructor always assigns a default, so any value set by
        /// a caller before construction does not apply.
        /// </summary>
        public MessageBoxResult Result { get; set; }
        #endregion

        #region Methods
        public StiLongMessageBoxWindow(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            this.InitializeComponent();

            this.longMessage = messageBoxText;
            // Requires a text of at least 250 characters: Substring throws
            // ArgumentOutOfRangeException on shorter text, and null throws NullReferenceException.
            // For a 1,000-character text the block shows characters 0 to 249 and then "...", 253
            // characters in all.
            this.textBlockMessage.Text = messageBoxText.Substring(0, 250) + "...";
            // The caption becomes the window Title, which GetInformation also uses as its heading.
            this.Title = caption;

            // Sets the default Result for closing without a button: OK for OK, Cancel for OKCancel
            // and YesNoCancel, No for YesNo. For any set but OK, an icon of None becomes Question.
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
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNo:
                    this.Result = MessageBoxResult.No;
                    this.messageButtonYesNo.Visibility = Visibility.Visible;
                    this.buttonYes3.Focus();
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNoCancel:
                    this.Result = MessageBoxResult.Cancel;
                    this.messageButtonYesNoCancel.Visibility = Visibility.Visible;
                    this.buttonYes4.Focus();
                    if (icon == System.Windows.MessageBoxImage.None)
                        icon = System.Windows.MessageBoxImage.Question;
                    break;
            }

            // Because MessageBoxImage aliases share values, Hand and Stop match Error, Asterisk
            // matches Information and Exclamation matches Warning. The sound plays during
            // construction, before the window is shown.
            switch (icon)
            {
                case System.Windows.MessageBoxImage.Error:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Error(StiImageSize.Large), this.imageIcon, StiScaleImageMode.None, false);
                    System.Media.SystemSounds.Beep.Play();
                    break;

                case System.Windows.MessageBoxImage.Information:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Information(StiImageSize.Large), this.imageIcon, StiScaleImageMode.None, false);
                    System.Media.SystemSounds.Asterisk.Play();
                    break;

                case System.Windows.MessageBoxImage.Question:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Question(StiImageSize.Large), this.imageIcon, StiScaleImageMode.None, false);
                    System.Media.SystemSounds.Question.Play();
                    break;

                case System.Windows.MessageBoxImage.Warning:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(StiImageSize.Large), this.imageIcon, StiScaleImageMode.None, false);
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }

            // The margin is 4 on three sides and 36 on the right. Unlike the other message box
            // here, the icon column is never collapsed when no image was set.
            this.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
            this.Localize();
        }

        private void Localize()
        {
            // "&" becomes "_" so WPF shows the localized access key as a mnemonic. The suffixes
            // follow the panels: 1 is OK, 2 is OKCancel, 3 is YesNo and 4 is YesNoCancel.
            this.buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");

            // The link text is not passed through the "&" replacement.
            this.hyperlinkMoreDetails.Content = StiLocalization.Get("Report", "ClickForMoreDetails");
        }

        /// <summary>
        /// Copies whatever the text block currently holds: the 250-character excerpt with its
        /// ellipsis until the link is clicked, and the full text afterwards.
        /// </summary>
        private string GetInformation()
        {
            var builder = new StringBuilder("---------------------------\r\n");
            builder.Append(this.Title + "\r\n");
            builder.AppendLine("---------------------------");
            builder.Append(this.textBlockMessage.Text + "\r\n");
            builder.AppendLine("---------------------------");

            if (this.messageButtonYesNoCancel.Visibility == System.Windows.Visibility.Visible)
                builder.AppendLine("Yes   No   Cancel");
            else if (this.messageButtonOK.Visibility == System.Windows.Visibility.Visible)
                builder.AppendLine("OK");
            else if (this.messageButtonYesNo.Visibility == System.Windows.Visibility.Visible)
                builder.AppendLine("Yes   No");
            else if (this.messageButtonOKCancel.Visibility == System.Windows.Visibility.Visible)
                builder.AppendLine("OK Cancel");
            builder.AppendLine("---------------------------");

            return builder.ToString();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Each button handler stores its answer before Close, which replaces the constructor's
        /// default.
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

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Either Ctrl+C or Ctrl+Insert copies; the test passes whenever Control is held, even
            // together with other modifiers.
            if ((e.Key == Key.C && ((Keyboard.Modifiers & ModifierKeys.Control) > 0)) || (e.Key == Key.Insert && ((Keyboard.Modifiers & ModifierKeys.Control) > 0)))
            {
                e.Handled = true;

                // Clipboard exceptions are swallowed, so a failed copy leaves the window open and
                // shows nothing.
                try
                {
                    System.Windows.Clipboard.SetText(GetInformation());
                }
                catch { }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes without changing Result, so the caller gets the default chosen in
                // the constructor.
                e.Handled = true;
                this.Close();
            }
        }

        private void RibbonToolWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Activating on load brings the window to the foreground and gives it keyboard focus.
            this.Activate();
        }

        private void HyperlinkMoreDetails_Click(object sender, RoutedEventArgs e)
        {
            // The link hides itself, so it can be used only once; the block then shows the stored
            // full text, and later copies include all of it.
            this.hyperlinkMoreDetails.Visibility = Visibility.Collapsed;

            this.textBlockMessage.Text = this.longMessage;
        }
        #endregion
    }
}
