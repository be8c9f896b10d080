/*
 * Shows one application's name, version, icon and two-line description, with either an Install or
 * a Run button depending on whether the file at PathApp exists. Install starts an installer
 * already at PathAppInstall, or downloads it from UrlExe to a sibling "-download" file, then moves
 * it into place and starts it. Clicking Install again during a download cancels it. IsAppLoading
 * and isPreLibLoading track the download and drive the button's text and colour in the progress
 * and mouse handlers. A timer started on Loaded rechecks PathApp every 1.5 seconds so the buttons
 * swap once the app appears.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Accounts.Wpf.GetStarted
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiGetStartedAppControl : UserControl
    {
        #region Properties
        internal StiGetStartedApp App { get; }

        /// <summary>
        /// Raises StateLoadChanged only when the value actually changes, so repeated sets to the
        /// same value fire nothing.
        /// </summary>
        internal bool IsAppLoading
        {
            get
            {
                return this.isAppLoading;
            }
            set
            {
                if (this.isAppLoading != value)
                {
                    this.isAppLoading = value;
                    this.InvokeStateLoadChanged();
                }
            }
        }
        #endregion

        #region Events
        public event EventHandler StateLoadChanged;
        internal void InvokeStateLoadChanged()
        {
            this.StateLoadChanged?.Invoke(null, null);
        }
        #endregion

        #region Fields
        private WebClient webClient;
        /// <summary>
        /// True from the start of a download until the first progress report; while true, the mouse
        /// handlers switch the text between Waiting and Cancel.
        /// </summary>
        private bool isPreLibLoading;
        /// <summary>
        /// Built in the constructor from PathAppInstall, e.g. "C:\x\setup.exe" becomes
        /// "C:\x\setup-download.exe", so an unfinished download never sits at the installer path.
        /// </summary>
        private string pathTempAppInstall;
        private bool isAppLoading;
        #endregion

        #region Methods.Event
        /// <summary>
        /// Exceptions here are swallowed, including those from a cancelled or failed await; cleanup
        /// for those cases happens in DownloadClient_DownloadFileCompleted.
        /// </summary>
        private async void ButtonInstall_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.IsAppLoading)
                {
                    this.CancelDownloadApp();
                    return;
                }

                if (File.Exists(this.App.PathAppInstall))
                {
                    Process.Start(this.App.PathAppInstall);
                    return;
                }
                else
                {
                    // The temporary file lives in the same directory, so creating it here lets
                    // both the download and the later move succeed.
                    var directory = Path.GetDirectoryName(this.App.PathAppInstall);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                }

                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Waiting");
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Waiting");

                // Set before the download starts so a second click during the download takes the
                // cancel branch above.
                this.IsAppLoading = true;
                this.isPreLibLoading = true;

                this.webClient = new WebClient { Proxy = StiProxy.GetProxy() };
                // Asks the server for an uncompressed response body.
                this.webClient.Headers["Accept-Encoding"] = "identity";
                this.webClient.DownloadFileCompleted += DownloadClient_DownloadFileCompleted;
                this.webClient.DownloadProgressChanged += this.WebClient_DownloadProgressChanged;
                await this.webClient.DownloadFileTaskAsync(new Uri(this.App.UrlExe), this.pathTempAppInstall);
            }
            catch
            {
            }
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // After the first progress report the hover handlers stop overwriting the percentage
            // text.
            this.isPreLibLoading = false;

            // E.g. at 42 percent the button reads "42% " followed by the localized Cancel text
            // with any "&" removed.
            this.buttonInstall.Content = e.ProgressPercentage + "% " + StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            if (this.buttonInstall.IsMouseOver)
            {
                this.buttonInstall.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(215, 99, 74));
            }
        }

        /// <summary>
        /// Runs for success, cancel and error alike; the finally block always restores the Install
        /// text and blue background, even after the successful return.
        /// </summary>
        private void DownloadClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            try
            {
                this.IsAppLoading = false;
                this.isPreLibLoading = false;

                if (e.Cancelled || e.Error != null)
                {
                    // On cancel or error the partial temporary file is removed, leaving
                    // PathAppInstall untouched.
                    File.Delete(this.pathTempAppInstall);
                    return;
                }

                if (File.Exists(this.pathTempAppInstall))
                {
                    // Any old installer is removed first because File.Move fails when the
                    // destination already exists.
                    File.Delete(this.App.PathAppInstall);
                    File.Move(this.pathTempAppInstall, this.App.PathAppInstall);

                    Process.Start(this.App.PathAppInstall);

                    // Disabled once the installer has been launched, so it cannot be started a
                    // second time from this control.
                    this.buttonInstall.IsEnabled = false;
                    return;
                }
            }
            catch { }
            finally
            {
                this.buttonInstall.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(33, 133, 208));
                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Install");
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Install");
            }
        }

        private void ButtonRun_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (File.Exists(this.App.PathApp))
                {
                    Process.Start(this.App.PathApp);
                }
            }
            catch { }
        }

        private void ButtonInstall_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the button before the first progress report shows Waiting again.
            if (this.isPreLibLoading)
            {
                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Waiting");
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Waiting");
            }

            this.CheckBackgroundButtonInstall();
        }

        private void ButtonInstall_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hovering before the first progress report shows Cancel, since a click at that point
            // cancels.
            if (this.isPreLibLoading)
            {
                this.buttonInstall.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
                this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            }

            this.CheckBackgroundButtonInstall();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Polls PathApp every 1500 ms so Install is replaced by Run once an installation
            // creates the app file.
            var dispatcherTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1500) };
            dispatcherTimer.Tick += (sender1, e1) =>
            {
                this.CheckStateButtonInstall();
            };
            dispatcherTimer.Start();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.buttonInstall.Content = StiLocalization.Get("Buttons", "Install");
            this.buttonInstall.ToolTip = StiLocalization.Get("Buttons", "Install");

            this.buttonRun.Content = StiLocalization.Get("Cloud", "ButtonRun");
            this.buttonRun.ToolTip = StiLocalization.Get("Cloud", "ButtonRun");
        }

        private void Build()
        {
            this.textBlockAppName.Text = this.App.Name.ToUpper();
            this.textBlockVersion.Text = StiGetStartedProduct.GetVersion();
            StiControlsWpfImages.InitImage(this.App.Icon, this.image, StiScaleImageMode.Default, false);

            // Cleared first so that building again does not append a second copy of the
            // description.
            this.labelDescription.Inlines.Clear();
            this.labelDescription.Inlines.Add(this.App.Description1);
            this.labelDescription.Inlines.Add(new System.Windows.Documents.LineBreak());
            this.labelDescription.Inlines.Add(this.App.Description2);
            this.CheckStateButtonInstall();
        }

        private void CheckBackgroundButtonInstall()
        {
            // The cancel colour is shown only while a download runs and the pointer is over the
            // button; every other case gets the normal blue.
            if (this.IsAppLoading && this.buttonInstall.IsMouseOver)
            {
                this.buttonInstall.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(215, 99, 74));
            }
            else
            {
                this.buttonInstall.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(33, 133, 208));
            }
        }

        private void CheckStateButtonInstall()
        {
            // Exactly one of the two buttons is visible: Run when the app file exists, Install
            // otherwise.
            this.buttonInstall.Visibility = File.Exists(this.App.PathApp) ? Visibility.Collapsed : Visibility.Visible;
            this.buttonRun.Visibility = File.Exists(this.App.PathApp) ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void CancelDownloadApp()
        {
            // Needs a prior download to have been started, because webClient is only assigned in
            // ButtonInstall_Click.
            this.webClient.CancelAsync();
        }
        #endregion

        #region Constructor
        public StiGetStartedAppControl(StiGetStartedApp app)
        {
            InitializeComponent();
            this.App = app;
            this.Localize();
            this.Build();

            // Passing null as the extension strips it, so the "-download" suffix goes before the
            // original extension.
            var path = Path.ChangeExtension(this.App.PathAppInstall, null);
            var ext = Path.GetExtension(this.App.PathAppInstall);
            this.pathTempAppInstall = path + "-download" + ext;
        }
        #endregion
    }
}
