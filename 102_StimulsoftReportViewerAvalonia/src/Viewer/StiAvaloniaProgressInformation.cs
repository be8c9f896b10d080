/*
 * Implements IStiProgressInformation on top of a StiProgressControl. Every visual change is posted
 * to the Avalonia UI thread at Background priority, so report code on any thread can drive the
 * control. Because the calls only post work, they return before the control changes. IsBreaked
 * reads and writes the control's cancel flag directly. IsMarquee is stored locally and mirrored to
 * the control's IsIndeterminate, both when it changes and on each Show.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer;

    public sealed class StiAvaloniaProgressInformation : Stimulsoft.Report.IStiProgressInformation
    {
        #region Injection
        public StiAvaloniaProgressInformation(StiProgressControl control)
        {
            this.AllowUseDoEvents = true;
            this.control = control;
        }
        #endregion

        #region Fields
        internal StiProgressControl control;
        private bool isMarquee;
        #endregion

        #region Methods
        public void Start(string title)
        {
            // -1 tells the overload to keep the control's current Maximum.
            Start(title, -1);
        }

        public void Start(string title, int progressMaximum)
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.ProgressText = title;
                this.control.Minimum = 0;
                this.control.Value = 0;

                if (progressMaximum != -1)
                    this.control.Maximum = progressMaximum;

                // Show posts its own work item, so the control becomes visible only after this
                // item finishes.
                Show();
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void SetProgressBar(int value, int maximum)
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                // Progress only moves forward: when the control is at 50, a call with 30 is
                // ignored, and its maximum is ignored with it.
                if(this.control.Value <= value)
                {
                    this.control.Value = value;
                    this.control.Maximum = maximum;
                }

            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void Show()
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                // The marquee state is applied again on every Show, so a value set while hidden
                // takes effect on display.
                this.control.IsIndeterminate = this.IsMarquee;
                this.control.IsVisible = true;
                // Focus goes to the cancel button so that keyboard input can reach it while the
                // control is showing.
                this.control.buttonCancel.Focus();
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void Hide()
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.IsVisible = false;
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void HideProgressBar()
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.ProgressBarVisible = false;
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void ShowProgressBar()
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.ProgressBarVisible = true;
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void Update(string value)
        {
            // -1 updates only the text and leaves the bar value as it is.
            Update(value, -1);
        }

        public void Update(string value, int progressValue)
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.ProgressText = value;

                if (progressValue != -1)
                {
                    this.control.Value = progressValue;
                }
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void Close()
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                // Hide posts again, so the control disappears two dispatcher passes after Close.
                Hide();
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }

        public void SetAllowClose(bool allows)
        {
            global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
            {
                this.control.CancelButtonEnabled = allows;
            }, global::Avalonia.Threading.DispatcherPriority.Background);
        }
        #endregion

        #region Properties
        public bool AllowUseDoEvents
        {
            get;
            set;
        }

        public bool IsBreaked
        {
            get
            {
                // Without a control the flag reads false, and setting it does nothing.
                return control is not null && control.IsBreaked; 
            }
            set
            {
                if (control is not null)
                    control.IsBreaked = value;
            }
        }

        public bool IsMarquee
        {
            get
            {
                return this.isMarquee;
            }
            set
            {
                // Posts to the UI thread only when the value actually changes. The local field is
                // updated even when no control is attached.
                if (isMarquee != value)
                {
                    isMarquee = value;

                    if (this.control is null)
                        return;

                    global::Avalonia.Threading.Dispatcher.UIThread.Post(() =>
                    {
                        this.control.IsIndeterminate = this.IsMarquee;
                    }, global::Avalonia.Threading.DispatcherPriority.Background);
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                // Reads the control directly rather than through the dispatcher, so a Show or Hide
                // that is still queued isn't reflected yet.
                return control is not null && control.IsVisible;
            }
        }
        #endregion
    }
