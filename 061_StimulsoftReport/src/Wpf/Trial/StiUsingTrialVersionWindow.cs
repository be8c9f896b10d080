/*
 * Shows a trial notice whose heading says either that the trial has expired or that a trial
 * version is in use, depending on the phase passed in. The Upgrade button tries to open the online
 * store page and then closes the window, and Escape also closes it. When the phase is Expired,
 * closing the window by any route shuts the whole application down.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.Trial
{
    /// <summary>
    /// Interaction logic for StiUsingTrialVersionWindow.xaml
    /// </summary>
    internal partial class StiUsingTrialVersionWindow : StiWindow
    {
        #region Fields
        private StiTrialPhase phase;
        #endregion

        #region Methods
        public StiUsingTrialVersionWindow(StiTrialPhase phase)
        {
            InitializeComponent();

            // In the designer the constructor stops here, so phase, image and localized texts stay
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.phase = phase;

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Trial.Expired(), imageMessage, StiScaleImageMode.Fit, false);

            Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "title");
            // Any "&" characters are removed from the localized caption before it is shown on the
            // button.
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");
            this.textBlockTitle.Text = phase == StiTrialPhase.Expired ? StiLocalization.Get("Notices", "YourTrialHasExpired") : StiLocalization.Get("Notices", "YouUsingTrialVersion");
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
                e.Handled = true;
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from starting the process is swallowed, so the window still closes.
            try
            {
                StiProcess.Start("https://www.vendor.example/en/online-store#embedded/reports/ultimate");            
            }
            catch
            {
            }
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Because this runs on Closed, an expired trial ends the application whether the
            // window was closed by Upgrade, by Escape or by the title bar.
            if (phase == StiTrialPhase.Expired)
                Application.Current.Shutdown();
        }
        #endregion
    }
}
