/*
 * Drives a WPF progress control for long operations that may report from any thread, and moves
 * every change onto the dispatcher of the window that hosts the control. Each public member first
 * checks Allow. It then either touches the control directly when already on that dispatcher
 * thread, or runs the same steps through a synchronous Dispatcher.Invoke. A typical run is Start,
 * then SetProgressBar or Update repeatedly, then Hide or Close. Close drops both references, after
 * which every call becomes a no-op.
 */
using System.Windows;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf
{
    public sealed class StiCloudProgressInformation : IStiProgressInformation
    {
        /// <summary>
        /// Both the control and its owning window are cleared by Close, and all UI work is gated on
        /// them being non-null.
        /// </summary>
        internal StiProgressControl control;
        internal Window owner;
        /// <summary>
        /// Backing value for IsMarquee; it is kept even while Allow is false, so a later Show can
        /// apply it.
        /// </summary>
        private bool isMarquee;

        /// <summary>
        /// False when construction found no window, after Close, or if the window has no
        /// dispatcher; every UI member returns silently in that case.
        /// </summary>
        public bool Allow
        {
            get
            {
                return
                    this.control != null &&
                    this.owner != null &&
                    this.owner.Dispatcher != null;
            }
        }

        private System.Windows.Threading.Dispatcher Dispatcher
        {
            get
            {
                if (owner == null)
                    return null;

                return this.owner.Dispatcher;
            }
        }

        #region IStiProgressInformation
        /// <summary>
        /// Passes -1, which Start treats as keeping the control's current Maximum.
        /// </summary>
        public void Start(string title)
        {
            this.Start(title, -1);
        }

        /// <summary>
        /// Resets the control to Minimum 0 and Value 0, sets the title text and copies
        /// AllowUseDoEvents, then calls Show so the marquee mode and visibility are applied in the
        /// same step.
        /// </summary>
        public void Start(string title, int progressMaximum)
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.AllowUseDoEvents = AllowUseDoEvents;
                this.control.ProgressText = title;
                this.control.Minimum = 0;
                this.control.Value = 0;
                if (progressMaximum != -1)
                    this.control.Maximum = progressMaximum;

                this.Show();
            }
            else
            {
                // Off the UI thread, the same assignments run synchronously on the owner's
                // dispatcher, so the caller resumes only after the control is updated.
                Dispatcher.Invoke((RoutedEventHandler)((a, c) =>
                {
                    this.control.AllowUseDoEvents = AllowUseDoEvents;
                    this.control.ProgressText = title;
                    this.control.Minimum = 0;
                    this.control.Value = 0;
                    if (progressMaximum != -1)
                        this.control.Maximum = progressMaximum;

                    this.Show();
                }), null);
            }
        }

        /// <summary>
        /// Progress only moves forward: with Value at 40, a call with 30 returns without touching
        /// Value or Maximum, while a call with 50 and maximum 100 sets both.
        /// </summary>
        public void SetProgressBar(int value, int maximum)
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                if (this.control.Value > value)
                    return;

                this.control.Value = value;
                this.control.Maximum = maximum;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((a, c) =>
                {
                    if (this.control.Value > value)
                        return;

                    this.control.Value = value;
                    this.control.Maximum = maximum;
                }), null);
            }
        }

        /// <summary>
        /// Applies the current IsMarquee as indeterminate mode before making the control visible,
        /// so it does not appear in the wrong mode first.
        /// </summary>
        public void Show()
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.IsIndeterminate = IsMarquee;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((a, c) =>
                {
                    this.control.IsIndeterminate = IsMarquee;
                }), null);
            }

            if (Dispatcher.CheckAccess())
            {
                this.control.Visibility = Visibility.Visible;

                // Focus on an element that is not yet loaded would have no effect, so the focus
                // call is deferred to the cancel button's Loaded event instead.
                if (this.control.buttonCancel.IsLoaded)
                    this.control.buttonCancel.Focus();
                else
                    this.control.buttonCancel.Loaded += (a, c) => this.control.buttonCancel.Focus();
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.Visibility = Visibility.Visible;

                    if (this.control.buttonCancel.IsLoaded)
                        this.control.buttonCancel.Focus();
                    else
                        this.control.buttonCancel.Loaded += (a, c) => this.control.buttonCancel.Focus();
                }), null);
            }
        }

        /// <summary>
        /// Uses Collapsed rather than Hidden, so the control also gives up its layout space.
        /// </summary>
        public void Hide()
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.Visibility = Visibility.Collapsed;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.Visibility = Visibility.Collapsed;
                }), null);
            }
        }

        public void HideProgressBar()
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.ProgressBarVisible = false;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.ProgressBarVisible = false;
                }), null);
            }
        }

        public void ShowProgressBar()
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.ProgressBarVisible = true;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.ProgressBarVisible = true;
                }), null);
            }
        }

        /// <summary>
        /// Passing -1 leaves the control's Value unchanged and only replaces the text.
        /// </summary>
        public void Update(string value)
        {
            this.Update(value, -1);
        }

        /// <summary>
        /// Unlike SetProgressBar, a progressValue other than -1 is assigned even when it is lower
        /// than the current Value.
        /// </summary>
        public void Update(string value, int progressValue)
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.ProgressText = value;
                if (progressValue != -1)
                    this.control.Value = progressValue;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.ProgressText = value;
                    if (progressValue != -1)
                        this.control.Value = progressValue;
                }), null);
            }
        }

        /// <summary>
        /// Hides first while the references are still valid; once the fields are cleared Allow is
        /// false, so a second Close and all later calls do nothing.
        /// </summary>
        public void Close()
        {
            if (!Allow)
                return;

            this.Hide();
            this.control = null;
            this.owner = null;
        }

        public void SetAllowClose(bool allows)
        {
            if (!Allow)
                return;

            if (Dispatcher.CheckAccess())
            {
                this.control.CancelButtonEnabled = allows;
            }
            else
            {
                Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                {
                    this.control.CancelButtonEnabled = allows;
                }), null);
            }
        }

        /// <summary>
        /// Copied into the control only by Start, so a change takes effect at the next Start; the
        /// constructor sets it to true.
        /// </summary>
        public bool AllowUseDoEvents
        {
            get; set;
        }

        /// <summary>
        /// Reads and writes the control's flag directly, without the dispatcher; once the control
        /// is gone, reads return false and writes are ignored.
        /// </summary>
        public bool IsBreaked
        {
            get { return this.control != null && this.control.IsBreaked; }
            set
            {
                if (this.control != null)
                    this.control.IsBreaked = value;
            }
        }

        /// <summary>
        /// Setting the same value again does nothing; a changed value is stored first and pushed to
        /// the control only when Allow is true.
        /// </summary>
        public bool IsMarquee
        {
            get
            {
                return isMarquee;
            }
            set
            {
                if (isMarquee != value)
                {
                    isMarquee = value;

                    if (!Allow)
                        return;

                    if (Dispatcher.CheckAccess())
                    {
                        this.control.IsIndeterminate = IsMarquee;
                    }
                    else
                    {
                        Dispatcher.Invoke((RoutedEventHandler)((sender, args) =>
                        {
                            this.control.IsIndeterminate = IsMarquee;
                        }), null);
                    }
                }
            }
        }

        /// <summary>
        /// False once Close has cleared the control, whatever its last visibility was.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this.control != null && this.control.Visibility == Visibility.Visible;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The owner window is resolved once through StiWindowHelper.FindWindow; if that yields
        /// null, Allow stays false and no UI call reaches the control.
        /// </summary>
        public StiCloudProgressInformation(StiProgressControl control)
        {
            this.AllowUseDoEvents = true;
            this.control = control;
            this.owner = StiWindowHelper.FindWindow(control);
        }
        #endregion
    }
}
