/*
 * Shows a dialog telling the user they are using a trial version, or that the trial has expired,
 * depending on the phase passed to the constructor. The phase chooses the title text. The upgrade
 * button opens the store page and closes the window. Closing the window in the expired phase shuts
 * down the whole application.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace ObtaFen.Trial
{
    /// <summary>
    /// Логика взаимодействия для StiUsingTrialVersionWindow.xaml
    /// </summary>
    internal partial class StiUsingTrialVersionWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        StiTrialPhase phase;
        #endregion

        #region Constructors
        public StiUsingTrialVersionWindow(StiTrialPhase phase)
        {
            InitializeComponent();

            // In design mode, setup stops after InitializeComponent, so the phase, icon and texts
            // stay unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();

            this.phase = phase;

            Localize();
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Trial.Expired(), this.imageMessage);
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "title");
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade");
            // The expired phase gets the expired notice; any other phase gets the trial-in-use
            // notice.
            this.textBlockTitle.Text = this.phase == StiTrialPhase.Expired ?
                StiLocalization.Get("Notices", "YourTrialHasExpired") :
                StiLocalization.Get("Notices", "YouUsingTrialVersion");
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marked handled before closing so the Escape key is not processed further.
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to start the process is swallowed, so the window still closes.
                StiProcess.Start("https://www.shop.example/en/online-store#embedded/reports/ultimate");
            }
            catch { }

            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Closed is raised however the window is closed, so in the expired phase every way out
            // ends the application.
            if (this.phase == StiTrialPhase.Expired)
                Application.Current.Shutdown();
        }
        #endregion
    }
}
