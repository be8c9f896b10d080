/*
 * Provides a progress panel with a bar, a status label and a Cancel button that long-running work
 * can update from any thread. Each setter writes directly when called on the control's dispatcher
 * thread and otherwise marshals the write through a synchronous Dispatcher.Invoke, so the caller
 * waits until the UI has changed. Cancellation is cooperative: Escape, the Cancel button and
 * unloading only set IsBreaked, which the working code must read itself to stop.
 */
namespace Stimulsoft.Report.Wpf {
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;

    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCloudProgressControl : UserControl {
        #region Properties
        /// <summary>
        /// When true, the Maximum, Minimum, Value and ProgressText setters pump pending dispatcher
        /// work after writing on the UI thread, so the change can render while that thread is busy;
        /// the constructor sets it to true.
        /// </summary>
        public bool AllowUseDoEvents { get; set; }

        public int Maximum {
            get {
                // The bar stores doubles and the cast truncates, so a stored 12.9 reads back as
                // 12.
                return (int)progressBarInformation.Maximum;
            }
            set {
                if (progressBarInformation.Dispatcher.CheckAccess()) {
                    progressBarInformation.Maximum = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else {
                    // Invoke blocks the calling thread until the UI thread has applied the value;
                    // the handler's sender and arguments are ignored, and only the captured value
                    // is used.
                    progressBarInformation.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            progressBarInformation.Maximum = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        public int Minimum {
            get {
                return (int)progressBarInformation.Minimum;
            }
            set {
                if (progressBarInformation.Dispatcher.CheckAccess()) {
                    progressBarInformation.Minimum = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else {
                    progressBarInformation.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            progressBarInformation.Minimum = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        public int Value {
            get {
                return (int)progressBarInformation.Value;
            }
            set {
                if (progressBarInformation.Dispatcher.CheckAccess()) {
                    progressBarInformation.Value = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else {
                    progressBarInformation.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            progressBarInformation.Value = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        public string ProgressText {
            get {
                return labelProgress.Text;
            }
            set {
                if (labelProgress.Dispatcher.CheckAccess()) {
                    labelProgress.Text = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else {
                    labelProgress.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            labelProgress.Text = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        /// <summary>
        /// Never reset by this control; once Escape, Cancel or unloading sets it, it stays true.
        /// </summary>
        public bool IsBreaked { get; set; }

        public bool IsIndeterminate {
            get {
                return progressBarInformation.IsIndeterminate;
            }
            set {
                if (progressBarInformation.Dispatcher.CheckAccess()) {
                    // Unlike the numeric and text setters, this setter and the two below do not
                    // pump events.
                    progressBarInformation.IsIndeterminate = value;
                }
                else {
                    progressBarInformation.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            progressBarInformation.IsIndeterminate = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }

        public bool ProgressBarVisible {
            get {
                return progressBarInformation.Visibility == Visibility.Visible;
            }
            set {
                if (progressBarInformation.Dispatcher.CheckAccess()) {
                    // Collapsed rather than Hidden, so the bar also gives up its layout space.
                    progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
                else {
                    progressBarInformation.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                        }), this, new RoutedEventArgs());
                }
            }
        }

        public bool CancelButtonEnabled {
            get {
                return buttonCancel.IsEnabled;
            }
            set {
                if (buttonCancel.Dispatcher.CheckAccess()) {
                    buttonCancel.IsEnabled = value;
                }
                else {
                    buttonCancel.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        new RoutedEventHandler((c, d) => {
                            buttonCancel.IsEnabled = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        #endregion
        #region Methods
        private void Localize() {
            // WPF marks access keys with an underscore, so an ampersand in the localized caption
            // is converted to keep its mnemonic.
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        public void InvalidateProgress() {
            // Forces a re-render of the label only, not of the progress bar.
            this.labelProgress.InvalidateVisual();
        }
        #endregion
        #region Events
        private void ThisKeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Escape) this.IsBreaked = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e) {
            this.IsBreaked = true;
        }

        private void ThisUnloaded(object sender, RoutedEventArgs e) {
            // Unloading is treated as a cancel request, the same as Escape or the Cancel button.
            this.IsBreaked = true;
        }
        #endregion
        public StiCloudProgressControl() {
            // Defaults to true, so setters called on the UI thread pump events unless a caller
            // turns this off.
            this.AllowUseDoEvents = true;
            this.InitializeComponent();
            Localize();
        }
    }
}
