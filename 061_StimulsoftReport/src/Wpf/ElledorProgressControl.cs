/*
 * Shows the progress of a long operation in a WPF user control with a progress bar, a text label
 * and a cancel button. Each setter that changes the UI first checks whether the caller is on the
 * element's dispatcher thread. If so, it assigns directly. Otherwise it sends the same assignment
 * through Dispatcher.Invoke at Send priority, which blocks until the UI thread has applied it.
 * Cancellation is cooperative: the Enter key, the cancel button and unloading all set IsBreaked,
 * which code driving the operation can read and which nothing here resets.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiProgressControl : System.Windows.Controls.UserControl
    {
        #region Properties
        /// <summary>
        /// When false, same-thread updates of Maximum, Minimum, Value and ProgressText skip the
        /// DoEvents call; cross-thread updates never make that call either way.
        /// </summary>
        public bool AllowUseDoEvents { get; set; } = true;

        public int Maximum
        {
            get
            {
                // The bar stores a double, and the cast truncates, so a stored 10.9 reads back as
                // 10.
                return (int)this.progressBarInformation.Maximum;
            }
            set
            {
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    this.progressBarInformation.Maximum = value;
                    // DoEvents runs only on the same-thread branch, and only after the new value
                    // is assigned.
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.progressBarInformation.Maximum = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        public int Minimum
        {
            get
            {
                return (int)this.progressBarInformation.Minimum;
            }
            set
            {
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    this.progressBarInformation.Minimum = value;
                    // Assigning Minimum alone does not touch Maximum or Value; keeping Minimum no
                    // larger than Maximum is left to the caller.
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.progressBarInformation.Minimum = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        /// <summary>
        /// Gets or sets value of a progress control bar.
        /// </summary>
		public int Value
        {
            get
            {
                return (int)this.progressBarInformation.Value;
            }
            set
            {		
			    // As with Maximum, off the UI thread the assignment is queued at Send priority and
			    // Invoke returns only after the bar holds the new value.
			    if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    this.progressBarInformation.Value = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.progressBarInformation.Value = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        public string ProgressText
        {
            get
            {
                return this.labelProgress.Text;
            }
            set
            {
                // Uses the label's own dispatcher, since the label is the element being changed.
                if (this.labelProgress.Dispatcher.CheckAccess())
                {
                    this.labelProgress.Text = value;
                    if (AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else
                    this.labelProgress.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.labelProgress.Text = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        /// <summary>
        /// Gets or sets that operation is breaked.
        /// </summary>
        public bool IsBreaked { get; set; }

        /// <summary>
        /// Gets or sets that progress presentation is indefinite.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.progressBarInformation.IsIndeterminate;
            }
            set
            {
                // Unlike the numeric and text setters, this setter and the next two never call
                // DoEvents on either branch.
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                    this.progressBarInformation.IsIndeterminate = value;
                else
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.progressBarInformation.IsIndeterminate = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        /// <summary>
        /// Gets or sets that progress bar is visible.
        /// </summary>
        public bool ProgressBarVisible
        {
            get
            {
                return (this.progressBarInformation.Visibility == Visibility.Visible);
            }
            set
            {
                // False maps to Collapsed rather than Hidden, so the bar also gives up its layout
                // space; the getter treats any state other than Visible as not visible.
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                    this.progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                else
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }

        /// <summary>
        /// Gets or sets that cancel button is enabled.
        /// </summary>
        public bool CancelButtonEnabled
        {
            get
            {
                return (this.buttonCancel.IsEnabled);
            }
            set
            {
                if (this.buttonCancel.Dispatcher.CheckAccess())
                    this.buttonCancel.IsEnabled = value;
                else
                    this.buttonCancel.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new System.Windows.RoutedEventHandler(delegate(object sender, System.Windows.RoutedEventArgs e) { this.buttonCancel.IsEnabled = value; }), this, new object[] { new System.Windows.RoutedEventArgs() });
            }
        }
        #endregion

        public StiProgressControl()
        {
            this.InitializeComponent();
            // Localize must run after InitializeComponent because it writes to buttonCancel, which
            // exists only once the markup has been loaded.
            this.Localize();
        }

        private void Localize()
        {
            // Swaps each '&' for '_', the WPF access-key marker, so a caption of '&Cancel' would
            // become '_Cancel'.
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Invalidates progress label.
        /// </summary>
        public void InvalidateProgress()
        {
            // Requests a new render pass for the label only; the progress bar is not invalidated
            // here.
            this.labelProgress.InvalidateVisual();
        }

        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marking the event handled stops Enter from reaching later handlers on the route;
                // other keys pass through untouched and do not break the operation.
                e.Handled = true;
                this.IsBreaked = true;
            }
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only raises the flag; the operation keeps running until its own code checks
            // IsBreaked.
            this.IsBreaked = true;
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloading counts as a break too, so an operation whose progress control leaves the
            // visual tree sees IsBreaked become true.
            this.IsBreaked = true;
        }
    }
}
