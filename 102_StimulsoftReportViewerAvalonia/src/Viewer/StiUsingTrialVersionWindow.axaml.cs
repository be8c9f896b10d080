/*
 * Shows a trial-license notice window whose title text depends on the given trial phase. The
 * constructor loads the XAML, binds the named controls, sets the icon and image, applies theme
 * colors and then localized text, and subscribes to Closed. Escape closes the window, and the
 * upgrade button launches a store page before closing. Closing the window in the Expired phase
 * shuts down a classic desktop application.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public class StiUsingTrialVersionWindow : Window
    {
        #region Fields
        private StiTrialPhase phase;
        internal Image imageMessage;
        internal TextBlock textBlockTitle;
        internal Button buttonUpgrade;
        #endregion

        #region Methods
        public StiUsingTrialVersionWindow(StiTrialPhase phase)
        {
            // Must run before DoTheming and Localize, which dereference the control fields; if the
            // name scope is missing they stay null and those calls throw.
            InitializeComponent();
            this.Icon = StiWindowIconHelper.Get();
            this.phase = phase;
            StiScaleImagesHelper.InitImage(StiReportViewerImages.Trial.Expired(), this.imageMessage, StiScaleImageMode.Auto, false);
            this.DoTheming();
            this.Localize();
            this.Closed += this.Window_Closed;
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                textBlockTitle = nameScope.Find<TextBlock>("textBlockTitle");
                imageMessage = nameScope.Find<Image>("imageMessage");
                buttonUpgrade = nameScope.Find<Button>("buttonUpgrade");
            }
        }

        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);
            imageMessage = this.FindControl<Image>("imageMessage");
            textBlockTitle = this.FindControl<TextBlock>("textBlockTitle");
            buttonUpgrade = this.FindControl<Button>("buttonUpgrade");
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "title");
            // Removes the ampersand, which is otherwise shown literally in the button caption.
            this.buttonUpgrade.Content = StiLocalization.Get("Buttons", "Upgrade").Replace("&", "");

            // Only Expired gets the expired notice; every other phase shows the using-trial text.
            this.textBlockTitle.Text = this.phase == StiTrialPhase.Expired
                ? StiLocalization.Get("Notices", "YourTrialHasExpired")
                : StiLocalization.Get("Notices", "YouUsingTrialVersion");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
            this.buttonUpgrade.Background = StiAvaloniaTheme.Current.AccentBrush;
            this.textBlockTitle.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        private void InputElement_KeyDown(object sender, global::Avalonia.Input.KeyEventArgs e)
        {
            if (e.Key == global::Avalonia.Input.Key.Escape)
            {
                // Marking the key handled before closing stops the Escape press from routing
                // further.
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonUpgrade_Click(object sender, RoutedEventArgs e)
        {
            // A failure to start the process is swallowed, so the window closes either way.
            try
            {
                StiProcess.Start("https://www.store.example/en/online-store#embedded/reports/ultimate");
            }
            catch
            {
            }
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                if (this.phase == StiTrialPhase.Expired)
                {
                    // Under any other lifetime the cast yields null, and nothing shuts down.
                    var desktop = global::Avalonia.Application.Current?.ApplicationLifetime
                        as global::Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime;
                    desktop?.Shutdown();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
