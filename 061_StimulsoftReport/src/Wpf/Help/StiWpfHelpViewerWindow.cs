/*
 * Shows help pages in one WPF window that runs on its own STA thread. Show starts that thread only
 * when no window exists and none is being created, then stores the requested address in the static
 * Url. The window consumes Url once when loaded and afterwards polls it every second, so later
 * Show calls retarget the open window. SetUrl sends an address straight to the browser when a
 * custom-help handler claims the request, otherwise to a local help file for the current culture,
 * falling back to online documentation. Closing saves the window bounds and clears CurrentForm so
 * the next Show opens a new window.
 */
namespace Stimulsoft.Report.Wpf.Help {
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report.Help;
    using Stimulsoft.Report.Wpf.ControlsV2;

    public partial class StiWpfHelpViewerWindow : StiWindow, IStiThreadForm {
        #region Fields
        /// <summary>
        /// Set from the custom-help event before any navigation; when true, SetUrl uses the address
        /// as given.
        /// </summary>
        private bool isCustomHelp;
        private static StiWpfHelpViewerWindow CurrentForm;

        private static readonly object showLock = new object();

        /// <summary>
        /// Covers the gap between starting the thread and the constructor assigning CurrentForm, so
        /// two quick Show calls create only one window; read and written only under showLock.
        /// </summary>
        private static bool isStarting;
        #endregion

        #region Events
        private void ThisLoaded(object sender, RoutedEventArgs e) {
            // Must run before SetUrl so the custom-help choice is already known.
            this.InvokeCustomHelp();

            if (Url != null) {
                var url = Url;
                // Cleared before navigating so the timer below does not load the same address
                // again.
                Url = null;
                SetUrl(url);
            }

            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler((tsender, te) => {
                // Stopped while handling and restarted at the end, so an address set by a later
                // Show is picked up within about a second and the window is brought to the front.
                timer.Stop();

                if (Url != null) {
                    var url = Url;
                    Url = null;
                    SetUrl(url);
                    Activate();
                }

                timer.Start();
            });

            timer.Start();
        }

        private void ThisClosed(object sender, EventArgs e) {
            SavePosition();
            // Clearing this lets the next Show start a fresh thread and window.
            CurrentForm = null;
        }
        #endregion

        #region Methods.Localize
        private void Localize() {
            this.Title = StiLocalization.Get("Buttons", "Help");
        }
        #endregion

        #region Methods
        public void InvokeCustomHelp() {
            isCustomHelp = StiOptions.Engine.GlobalEvents.InvokeOpenCustomHelp(null);
        }

        private void LoadPosition() {
            StiSettings.Load();
            // Without a stored DeviceID entry there is no saved state to restore, so the default
            // bounds are used.
            if (StiSettings.GetStr("StiWpfHelpViewerWindow", "DeviceID", "null") == "null") {
                var rect = GetDefaultLocation();
                this.Left = rect.Left;
                this.Top = rect.Top;
                this.Width = rect.Width;
                this.Height = rect.Height;
            }
            else
                StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, true);
        }

        private void SavePosition() {
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }

        private static Rect GetDefaultLocation() {
            // Example on a 1920x1080 virtual screen: left 1350, top 129.6, width 550, height 810,
            // leaving 20 pixels free at the right edge.
            return new Rect(SystemParameters.VirtualScreenWidth - 570, SystemParameters.VirtualScreenHeight * 0.12, 550, SystemParameters.VirtualScreenHeight * 0.75);
        }

        private void SetUrl(string url) {
            if (isCustomHelp) {
                // Here url must already be absolute, because new Uri(string) rejects relative
                // strings.
                CurrentForm.webBrowser.Source = new Uri(url);
            }
            else {
                // Example: url "a.htm" with culture "de" becomes
                // ApplicationDirectory\Help\de\a.htm; if that file is missing, the online page is
                // used, in Russian only for "ru" and in English for every other culture.
                var fileUrl = $"{StiOptions.Configuration.ApplicationDirectory}\\Help\\{StiLocalization.CultureName}\\{url}";
                if (File.Exists(fileUrl)) {
                    CurrentForm.webBrowser.Source = new Uri(fileUrl, UriKind.Absolute);
                }
                else {
                    var languageId = StiLocalization.CultureName == "ru" ? "ru" : "en";
                    url = $"https://www.stimulsoft.com/{languageId}/documentation/online/{url}";
                    CurrentForm.webBrowser.Source = new Uri(url);
                }
            }
        }

        public static void Show(string url) {
            lock (showLock) {
                if (CurrentForm == null && !isStarting) {
                    isStarting = true;
                    var thread = new Thread(RunHelp);
                    // WPF windows need a single-threaded apartment thread.
                    thread.TrySetApartmentState(ApartmentState.STA);
                    thread.Name = "StiHelp";
                    thread.Start();
                }
            }

            // The new window reads this when loaded, and an open window reads it on its next timer
            // tick.
            Url = url;
        }

        private static void RunHelp() {
            StiWpfHelpViewerWindow form;
            try {
                form = new StiWpfHelpViewerWindow();
            }
            finally {
                lock (showLock) {
                    isStarting = false;
                }
            }
            // ShowDialog runs the window's message loop and blocks this thread until the window
            // closes.
            form.ShowDialog();
        }
        #endregion

        #region Properties
        internal string HeaderText { get; set; }

        internal static string Url { get; set; }
        #endregion

        #region Override methods
        protected override void OnSourceInitialized(EventArgs e) {
            IconHelper.RemoveIcon(this);
        }
        #endregion

        #region Constructor
        private StiWpfHelpViewerWindow() {
            this.InitializeComponent();

            // Assigned early because SetUrl navigates through CurrentForm rather than this.
            CurrentForm = this;

            LoadPosition();

            this.HeaderText = StiLocalization.Get("HelpDesigner", "StimulsoftHelp");
            
            this.Localize();
        }
        #endregion
    }
}
