/*
 * Shows a prompt telling the user to log in before using the software, with login, sign-up and
 * close choices. The window loads its warning icon and localized texts when built. The caller
 * reads ShowLogin or ShowSignUp after it closes; each is set by its own button along with
 * DialogResult true.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Accounts.Wpf.Authorization
{
    public partial class StiLoginFirstStartSoftwareMessageWindow : StiWindow
    {
        #region Properties

        /// <summary>
        /// Set only by the login button, so the caller can tell which choice closed the window.
        /// </summary>
        internal bool ShowLogin { get; private set; }

        internal bool ShowSignUp { get; private set; }

        #endregion

        #region Methods

        public StiLoginFirstStartSoftwareMessageWindow()
        {
            InitializeComponent();
            InitImages();
            Localize();
        }

        public void Localize()
        {
            this.textBlockMessage.Text = StiLocalization.Get("Messages", "YouNeedToLoginFirstToStartUsingTheSoftware");

            this.buttonLogin.Content = StiLocalization.Get("Cloud", "Login");
            this.buttonSignUp.Content = StiLocalization.Get("Cloud", "ButtonSignUp");
            this.buttonQuit.Content = StiLocalization.Get("Buttons", "Close");
        }

        private void InitImages()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(StiImageSize.Small), imageIcon, StiScaleImageMode.Default, false);
            this.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
        }

        #endregion

        #region Handlers

        private void ButtonLogin_Click(object sender, RoutedEventArgs e)
        {
            this.ShowLogin = true;
            // The flag is set before this line so it is already true when the dialog returns.
            this.DialogResult = true;
            this.Close();
        }

        private void ButtonSignUp_Click(object sender, RoutedEventArgs e)
        {
            this.ShowSignUp = true;
            this.DialogResult = true;
            this.Close();
        }

        private void ButtonQuit_Click(object sender, RoutedEventArgs e)
        {
            // No DialogResult or flag is set, so ShowDialog returns false and both flags stay
            // false.
            this.Close();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape behaves like the close button.
                e.Handled = true;
                this.Close();
            }
        }

        #endregion
    }
}
