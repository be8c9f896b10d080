/*
 * Shows a message box that takes the same arguments as the standard WPF MessageBox and adds a "do
 * not show again" check box. The constructor fills in the message and caption and shows one of
 * four button panels. It also picks a default Result for closing without a button, sets the icon
 * and sound, and then localizes the captions. Button handlers overwrite Result and close the
 * window, and the check box handler records DoNotShowAgain; callers read both properties after the
 * window closes. Ctrl+C or Ctrl+Insert copies a plain-text rendering of the box, and Escape closes
 * it with the default Result.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// Логика взаимодействия для AccountMessageBoxDoNotShowAggainWindow.xaml
    /// </summary>
    public partial class AccountMessageBoxDoNotShowAggainWindow : Stimulsoft.Controls.Wpf.ControlsV3.RibbonToolWindow
    {
        #region Test
        /// <summary>
        /// Builds the clipboard text: the title, the message and a line naming the buttons, with
        /// dashed rules between them. The checks start at YesNoCancel and only the first visible
        /// panel is written, so if no panel is visible the buttons line is left out.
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

        #region Properties
        /// <summary>
        /// The new modifier hides the Result member inherited from RibbonToolWindow, so code that
        /// holds the window through the base type reads that member, not this one. Only the
        /// constructor and the button handlers set it.
        /// </summary>
        public new MessageBoxResult Result { get; private set; }

        /// <summary>
        /// False unless the check box handler has run; callers read it after the window closes.
        /// </summary>
        public bool DoNotShowAgain { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Owner may be null, and then the window keeps its default startup location instead of
        /// centring on the owner.
        /// </summary>
        public AccountMessageBoxDoNotShowAggainWindow(System.Windows.Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            this.InitializeComponent();

            this.textBlockMessage.Text = messageBoxText;
            this.labelTitle.Text = caption;
            this.Owner = owner;
            if (owner != null)
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            // Each case stores the answer that closing without a button gives: OK for OK, Cancel
            // for OKCancel and YesNoCancel, and No for YesNo. It then shows the matching panel and
            // focuses its first button. For every set except OK, an icon of None becomes Question;
            // for example, YesNo with None shows the question image and plays the question sound.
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

            // MessageBoxImage aliases share values (Hand and Stop equal Error, Asterisk equals
            // Information, Exclamation equals Warning), so these four cases also cover them. The
            // sound plays during construction, before the window is shown.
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

            // No image was set (for example OK with icon None). The icon is hidden and the message
            // moves to column 0, spanning three columns, so it takes the icon's space.
            if (this.imageIcon.Source == null)
            {
                this.imageIcon.Visibility = Visibility.Collapsed;
                this.textBlockMessage.SetValue(Grid.ColumnProperty, 0);
                this.textBlockMessage.SetValue(Grid.ColumnSpanProperty, 3);
            }

            // Runs last, so the localized captions replace whatever the XAML set on these
            // controls.
            this.Localize();
        }

        private void Localize()
        {
            // Localized captions mark the access key with "&", but WPF uses "_", so the
            // replacement keeps the mnemonic instead of showing a literal ampersand. The suffixes
            // follow the panels: 1 is OK, 2 is OKCancel, 3 is YesNo and 4 is YesNoCancel.
            this.buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            this.buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");

            // This text is not passed through the "&" replacement.
            this.checkBoxNoShow.Content = StiLocalization.Get("Messages", "DoNotShowAgain");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Each button handler stores its answer in Result before Close, which replaces the default
        /// chosen in the constructor.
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

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Either Ctrl+C or Ctrl+Insert copies. The test passes whenever Control is among the
            // held modifiers, so Ctrl+Shift+C also counts.
            if ((e.Key == Key.C && ((Keyboard.Modifiers & ModifierKeys.Control) > 0)) || (e.Key == Key.Insert && ((Keyboard.Modifiers & ModifierKeys.Control) > 0)))
            {
                e.Handled = true;

                // Any exception from the clipboard is swallowed, so a failed copy leaves the
                // window open and shows nothing to the user.
                try
                {
                    System.Windows.Clipboard.SetText(GetInformation());
                }
                catch { }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes without touching Result, so the caller sees the default set for
                // the button set.
                e.Handled = true;
                this.Close();
            }
        }
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Activating on load brings the window to the foreground and gives it keyboard focus.
            this.Activate();
        }
        private void CheckBoxNoShow_Checked(object sender, RoutedEventArgs e)
        {
            // Reads the box state each time the handler runs; GetValueOrDefault turns an
            // indeterminate (null) state into false.
            this.DoNotShowAgain = this.checkBoxNoShow.IsChecked.GetValueOrDefault();
        }
        #endregion
    }
}
