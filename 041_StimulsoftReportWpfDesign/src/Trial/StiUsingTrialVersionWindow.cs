/*
 * Shows a trial-version notice whose title depends on the phase given to the constructor. The
 * phase is read again when the window closes, so closing a notice for an expired trial shuts the
 * whole application down.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign.Trial
{
    /// <summary>
    /// Interaction logic for StiUsingTrialVersionWindow.xaml
    /// </summary>
    internal partial class StiUsingTrialVersionWindow : StiWindow
    {
        private readonly StiTrialPhase phase;

        #region Constructor
        public StiUsingTrialVersionWindow(StiTrialPhase phase)
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.phase = phase;

            // The expired-trial image is shown for every phase.
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Trial.Expired(), this.imageMessage);

            this.Localize();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "title");
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");

            // Only Expired gets the expired text; any other phase gets the using-trial text.
            this.textBlockTitle.Text = (this.phase == StiTrialPhase.Expired) ?
                StiLocalization.Get("Notices", "YourTrialHasExpired") : StiLocalization.Get("Notices", "YouUsingTrialVersion");
        }
        #endregion

        #region Event handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the upgrade page; any failure to start it is ignored so that the window
                // still closes.
                StiProcess.Start("https://www.shop.example/en/online-store#embedded/reports/ultimate");
            }
            catch
            {
            }
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Runs however the window was closed, by Escape, by Upgrade or otherwise, so an
            // expired trial always ends the application.
            if (this.phase == StiTrialPhase.Expired)
            {
                Application.Current.Shutdown();
            }
        }
        #endregion
    }

}
