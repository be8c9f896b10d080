/*
 * Shows a trial notice whose wording depends on the day count passed to the constructor: more than
 * 120 days selects the expired message, anything else the in-use message. Pressing Enter or
 * clicking Upgrade closes the window, and Upgrade first opens the store page through the shell.
 * Closing the window after an expired count shuts down the whole application.
 */
using System.Windows;
using System.Diagnostics;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Trial
{
    internal partial class StiUsingTrialVersionWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor and compared with 120 in both Localize and Window_Closed.
        /// </summary>
        int days;
        #endregion
        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "title");
            // Ampersands are removed from the localized button caption.
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");

            // Exactly 120 still counts as in use; 121 shows the expired text.
            this.textBlockTitle.Text = this.days > 120
                ? StiLocalization.Get("Notices", "YourTrialHasExpired")
                : StiLocalization.Get("Notices", "YouUsingTrialVersion");
        }

        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                this.Close();
                e.Handled = true;
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // UseShellExecute lets the system open the URL with its default handler. Launch
                // errors are swallowed, so the window still closes.
                Process.Start(new ProcessStartInfo("https://store.vendor.example/en/online-store#embedded/dashboards/ultimate")
                {
                    UseShellExecute = true
                });
            }
            catch
            {
            }

            this.Close();
        }
        #endregion

        #region Handlers
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Uses the same threshold as the title, so closing an expired notice ends the
            // application.
            if (this.days > 120)
            {
                System.Windows.Application.Current.Shutdown();
            }
        }
        #endregion

        #region Constructors
        public StiUsingTrialVersionWindow(int days)
        {
            InitializeComponent();

            this.days = days;

            // In the designer the image and localized texts are skipped, but days is still stored.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.imageMessage.Source = StiControlsWpfImages.Trial.Expired().ToBitmapImage();
            this.Localize();
        }
        #endregion
    }
}
