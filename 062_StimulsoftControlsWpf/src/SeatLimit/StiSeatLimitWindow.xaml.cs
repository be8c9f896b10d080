/*
 * Shows a seat-limit notice whose image, title and closing behavior depend on a locked flag, and
 * offers a button that opens a store address. The constructor loads the XAML parts and stores both
 * arguments. It then picks the image and localized text from the flag. When the flag is set,
 * closing the window by any route shuts the whole application down.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Themes;

#region StiSeatLimitWindow
namespace Stimulsoft.Controls.Wpf.SeatLimit
{
    /// <summary>
    /// Логика взаимодействия для StiSeatLimitWindow.xaml
    /// </summary>
    public partial class StiSeatLimitWindow : StiWindow
    {
        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window and is marked handled so the key goes no further.
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            // A failure to open the store address is swallowed, so the window still closes below.
            try
            {
                StiProcess.Start(this.storeUrl);
            }
            catch
            { }

            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Every way of closing, including Escape and the upgrade button, ends the application
            // when the window was opened in locked mode.
            if (this.isLocked)
            {
                Application.Current.Shutdown();
            }
        }
        #endregion

        #region Fields
        private bool isLocked;
        private string storeUrl;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Notices", "SubscriptionLimitTitle");
            // Every "&" character is stripped from the localized button caption.
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");

            textBlockTitle.Text = this.isLocked
                ? StiLocalization.Get("Notices", "SubscriptionLimitExceeded")
                : StiLocalization.Get("Notices", "SubscriptionLimitWarning");
        }
        #endregion

        #region Constructor
        public StiSeatLimitWindow(bool isLocked, string storeUrl)
        {
            // This must come first: the image, title and button controls used below exist only
            // after it.
            this.InitializeComponent();

            this.isLocked = isLocked;
            this.storeUrl = storeUrl;

            var image = this.isLocked
                ? StiControlsWpfImages.Trial.Locked()
                : StiControlsWpfImages.Trial.Expired();

            StiControlsWpfImages.InitImage(image, this.imageMessage, StiScaleImageMode.FitImage, false);
            this.Localize();
        }
        #endregion
    }
}
#endregion
