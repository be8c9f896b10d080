/*
 * Window that shows a progress bar, a text label and a Cancel button for a running operation.
 * Every setter that touches a control first checks that control's Dispatcher. On the UI thread it
 * writes directly, and for Maximum, Minimum, Value and ProgressText it then pumps pending
 * dispatcher work through StiWpfApplication.DoEvents when AllowUseDoEvents is true, so the change
 * is drawn while that thread stays busy. From any other thread it marshals the write with a
 * blocking Dispatcher.Invoke and skips DoEvents. Cancel and Escape never close the window; they
 * only set IsBreaked for the running code to poll.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Interaction logic for StiProgressWindow.xaml
	/// </summary>
	public partial class StiProgressWindow : StiWindow
	{
		#region Properties

        /// <summary>
        /// Defaults to true, so each direct write to the bar or label pumps the dispatcher unless a
        /// caller turns it off.
        /// </summary>
        private bool allowUseDoEvents = true;
        /// <summary>
        /// Returns or sets indicates will be used DoEvent's method while changing.
        /// </summary>
        public bool AllowUseDoEvents
        {
            get { return this.allowUseDoEvents; }
            set
            {
                if (this.allowUseDoEvents != value) this.allowUseDoEvents = value;
            }
        }

        /// <summary>
		/// Gets or sets maximum progress value.
		/// </summary>
		public int Maximum
		{
			get
			{
                // The bar stores doubles, so this cast drops any fraction: 99.7 reads as 99.
                // Getters read the controls without marshaling, so calling them from another
                // thread throws.
                return (int)this.progressBarInformation.Maximum;
			}
			set
			{
                // CheckAccess is true only on the thread that owns the bar; any other thread must
                // go through Invoke.
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    this.progressBarInformation.Maximum = value;
                    // DoEvents runs a nested dispatcher loop, letting queued rendering and input
                    // run before the setter returns.
                    if (this.AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else this.progressBarInformation.Dispatcher.Invoke(
                   System.Windows.Threading.DispatcherPriority.Normal,
                   new RoutedEventHandler((sender, args) =>
                   {
                       // The RoutedEventHandler type only gives the lambda a delegate shape; the
                       // sender and args passed to Invoke are ignored. The captured value is
                       // written on the UI thread while the calling thread waits.
                       this.progressBarInformation.Maximum = value;
                   }), this, new RoutedEventArgs());
			}
		}

		/// <summary>
		/// Gets or sets minimum progress value.
		/// </summary>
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
                    if (this.AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else this.progressBarInformation.Dispatcher.Invoke(
                   System.Windows.Threading.DispatcherPriority.Normal,
                   new RoutedEventHandler((sender, args) =>
                   {
                       this.progressBarInformation.Minimum = value;
                   }), this, new RoutedEventArgs());
			}
		}

		/// <summary>
		/// Gets or sets current progress value.
		/// </summary>
		public int Value
		{
			get
			{
                return (int)this.progressBarInformation.Value;
			}
			set
			{
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    this.progressBarInformation.Value = value;
                    if (this.AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
                else this.progressBarInformation.Dispatcher.Invoke(
                   System.Windows.Threading.DispatcherPriority.Normal,
                   new RoutedEventHandler((sender, args) =>
                   {
                       this.progressBarInformation.Value = value;
                   }), this, new RoutedEventArgs());
			}
		}

		/// <summary>
		/// Gets or sets progress text.
		/// </summary>
		public string ProgressText
		{
			get
			{
				return this.labelProgress.Text;
			}
			set
			{
				if (this.labelProgress.Dispatcher.CheckAccess())
				{
					labelProgress.Text = value;
                    // Without this pump, a caller doing long work on the UI thread would see the
                    // new text only after that work ends.
                    if (this.AllowUseDoEvents) StiWpfApplication.DoEvents();
                }
				else
				{
                    this.labelProgress.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
						
						new RoutedEventHandler((sender, args) =>
						{
							this.labelProgress.Text = value;
						}), this, new RoutedEventArgs());
				}
			}
		}

        /// <summary>
        /// Set by the Cancel button, Escape or a caller. Nothing in this class clears it back to
        /// false.
        /// </summary>
        private bool isBreaked;
        /// <summary>
		/// Indicates that cancel button of this form has been pressed.
		/// </summary>
		public bool IsBreaked
		{
            get
            {
                return this.isBreaked;
            }
            set
            {
                this.isBreaked = value;
            }
		}

		/// <summary>
        /// Returns value which indicates that acting is marquee bar.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.progressBarInformation.IsIndeterminate;
            }
            set
            {
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    // Indeterminate mode shows continuous motion instead of Value; unlike the
                    // numeric setters, this one does not pump DoEvents.
                    this.progressBarInformation.IsIndeterminate = value;
                }
                else
                {
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,

                        new RoutedEventHandler((sender, args) =>
                        {
                            this.progressBarInformation.IsIndeterminate = value;
                        }), this, new RoutedEventArgs());
                }
            }
        }
        /// <summary>
		/// Specifies that progress bar visible or not.
		/// </summary>
        public bool ProgressBarVisible
        {
            get
            {
                return this.progressBarInformation.Visibility == Visibility.Visible;
            }
            set
            {
                if (this.progressBarInformation.Dispatcher.CheckAccess())
                {
                    // Collapsed, not Hidden, so the hidden bar also gives up its layout space.
                    this.progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    this.progressBarInformation.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,

                        new RoutedEventHandler((sender, args) =>
                        {
                            this.progressBarInformation.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                        }), this, new RoutedEventArgs());
                }
            }
        }

		/// <summary>
		/// Indicates is button "Cancel" enable or not.
		/// </summary>
		public bool CancelButtonEnabled
		{
            get
            {
                return this.buttonCancel.IsEnabled;
            }
            set
            {
                // Window_KeyDown does not check this flag, so Escape still sets IsBreaked while
                // the button is disabled.
                if (this.buttonCancel.Dispatcher.CheckAccess())
                {
                    this.buttonCancel.IsEnabled = value;
                }
                else
                {
                    this.buttonCancel.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,

                        new RoutedEventHandler((sender, args) =>
                        {
                            this.buttonCancel.IsEnabled = value;
                        }), this, new RoutedEventArgs());
                }
            }
		}
		#endregion

		#region Methods
		
		private void Localize()
		{
			// The title uses the report-preparation caption, with the ampersand replaced by WPF's
			// underscore access-key marker.
			this.Title = StiLocalization.Get("Report", "PreparingReport").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
		}

		/// <summary>
		/// Invalidates label showing progress value.
		/// </summary>
		public void InvalidateProgress()
		{
            // Only requests a new render pass of the label; it does not change its text.
            labelProgress.InvalidateVisual();
		}

		#endregion

		#region Handlers
		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			// Only flags cancellation; closing the window is left to the code that polls
			// IsBreaked.
			this.IsBreaked = true;
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
            if (e.Key == Key.Escape) IsBreaked = true;
		}
		#endregion

		#region .ctor
		
		public StiProgressWindow()
		{
            // Name is assigned before InitializeComponent, and Localize must follow it because it
            // writes to controls the XAML creates.
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();
            this.Localize();
		}
		#endregion
	}
}
