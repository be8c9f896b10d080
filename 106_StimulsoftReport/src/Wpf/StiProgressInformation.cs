using System.Windows;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Can show and update information how long some operation has run.
	/// </summary>
	public sealed class StiProgressInformation : IStiProgressInformation
	{
		#region Fields
		StiProgressWindow progressWindow;
        private bool allowUseDoEvents = true;
		#endregion

		#region Properties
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
		/// Returns or sets value indicated that opened operation to be broken.
		/// </summary>
		public bool IsBreaked
		{
			get
			{
                // With no window open there is nothing to cancel, so this reads false, including
                // after Close.
                return progressWindow == null ? false : progressWindow.IsBreaked;
			}
			set
			{
                // Setting the flag when no window exists is dropped silently.
                if (progressWindow != null)
                {
                    progressWindow.IsBreaked = value;
                }
			}
        }

        private bool isMarquee;
        /// <summary>
        /// Specifies that progress bar will run as marquee.
        /// </summary>
        public bool IsMarquee
        {
            get
            {
                return this.isMarquee;
            }
            set
            {
                this.isMarquee = value;
            }
        }

        private bool isDialog;
        /// <summary>
        /// If false, will be showed as non-modal dialog.
        /// </summary>
        public bool IsDialog
        {
            get
            {
                return this.isDialog;
            }
            set
            {
                this.isDialog = value;
            }
        }

        /// <summary>
        /// Returns value which indicates that progress form is showing.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return true;
            }
        }
		#endregion

		#region Methods
		/// <summary>
		/// Starts progress.
		/// </summary>
		/// <param name="title">Title of progress.</param>
		public void Start(string title)
		{
			Start(title, -1);
		}

		/// <summary>
		/// Starts progress.
		/// </summary>
		/// <param name="title">Title of progress.</param>
		/// <param name="progressMaximum">Maximum of progress value.</param>
		public void Start(string title, int progressMaximum)
		{
			// A second Start while a window is open is ignored, so its title and maximum are not
			// applied.
			if (progressWindow == null)
			{
				progressWindow = new StiProgressWindow();
                // This is copied before the setters below run, because each of those setters may
                // pump the dispatcher.
                progressWindow.AllowUseDoEvents = this.AllowUseDoEvents;

                progressWindow.Title = title;
				progressWindow.ProgressText = title;
                // -1 means "no maximum given", and the progress bar keeps its own default Maximum.
                if (progressMaximum != -1)
                {
                    progressWindow.Maximum = progressMaximum;
                }

				progressWindow.Minimum = 0;
				this.Show();
			}
		}

        public void SetProgressBar(int value, int maximum)
        {
            if (progressWindow != null)
            {
                progressWindow.Value = value;
                progressWindow.Maximum = maximum;
            }
        }

		/// <summary>
		/// Shows form with progress.
		/// </summary>
		public void Show()
		{
			if (progressWindow != null)
			{
                if (progressWindow.Dispatcher.CheckAccess())
				{
                    // Focus may not take effect before the button is loaded, so the call is
                    // deferred to its Loaded event.
                    if (progressWindow.buttonCancel.IsLoaded)
                        progressWindow.buttonCancel.Focus();
                    else
                        progressWindow.buttonCancel.Loaded += (sender, args) =>
                        {
                            progressWindow.buttonCancel.Focus();
                        };

					progressWindow.Show();
				}
				else
				{
					// A window can only be touched on its own dispatcher thread. Invoke runs
					// synchronously, and the extra sender and args only satisfy the
					// RoutedEventHandler signature.
					progressWindow.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, 
						new RoutedEventHandler((sender, args) =>
						{
                            if (progressWindow.buttonCancel.IsLoaded)
								progressWindow.buttonCancel.Focus();
							else
							{
                                progressWindow.buttonCancel.Loaded += (sender2, args2) =>
								{
									progressWindow.buttonCancel.Focus();
								};
							}

							progressWindow.Show();
						}), this, new RoutedEventArgs());
				}
			}
		}

        public void Hide()
        {
        }

        /// <summary>
		/// Hides progress bar on form.
		/// </summary>
		public void HideProgressBar()
		{
		}

		/// <summary>
		/// Shows progress bar on form.
		/// </summary>
		public void ShowProgressBar()
		{
		}

		/// <summary>
		/// Updates information in progress.
		/// </summary>
		/// <param name="value">New text.</param>
		public void Update(string value)
		{
			// The -1 passed here leaves the current bar value unchanged and updates only the text.
			Update(value, -1);
		}

		/// <summary>
		/// Updates information in progress.
		/// </summary>
		/// <param name="value">New text.</param>
		/// <param name="progressValue">New value of progress.</param>
		public void Update(string value, int progressValue)
		{
			if (progressWindow != null)
			{
				progressWindow.ProgressText = value;
				if (progressValue != -1)
				{
                    progressWindow.Value = progressValue;
				}
			}
		}

		/// <summary>
        /// Hides form with progress.
        /// </summary>
		public void Close()
		{
            if (progressWindow != null)
			{
                if (progressWindow.Dispatcher.CheckAccess())
                {
                    progressWindow.Close();
                }
				else
				{
                    progressWindow.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
						
						new RoutedEventHandler((sender, args) =>
						{
							progressWindow.Close();
						}), this, new RoutedEventArgs());
				}
                // Cleared only after the window has closed, so a later Start builds a fresh window
                // and later updates become no-ops.
                progressWindow = null;
            }
		}

		/// <summary>
		/// Allows or prohibits to close from by user.
		/// </summary>
		public void SetAllowClose(bool allows)
		{
			if (progressWindow != null)
			{
				progressWindow.CancelButtonEnabled = allows;
			}
		}
		#endregion

		#region .ctor
		public StiProgressInformation() : this(null){}

		public StiProgressInformation(object viewerControl)
		{
		}
		#endregion
	}
}
