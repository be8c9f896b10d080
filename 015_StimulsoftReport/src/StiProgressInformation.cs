/*
 * Drives a single progress window for long report work, creating it on Start and tearing it down
 * on Close; members that touch the window do nothing, or return false, while none exists. Each
 * such call checks InvokeRequired on the form. Calls from other threads are queued to the form's
 * thread with BeginInvoke, or sent with Invoke for the getters that must return a value. Calls
 * already on that thread act directly, and most setters then pump messages with
 * Application.DoEvents so the change can paint during blocking work. An owner form given to the
 * constructor becomes the window's owner, and the explicit IStiProgressInformation members let
 * callers ask for a marquee instead of a measured bar.
 */
using System;

namespace Stimulsoft.Report
{
	/// <summary>
	/// Represents fields and methods for using progress information.
	/// </summary>
	public sealed class StiProgressInformation : IStiProgressInformation
	{
		public class StopProgressException : Exception
		{
			public StopProgressException()
			{
			}
		}

		/// <summary>
		/// Null whenever no progress window is open; Start sets it and CloseMethod disposes and
		/// clears it, so a later Start builds a new window.
		/// </summary>
		internal StiProgressForm progressForm = null;
		/// <summary>
		/// Optional owner set by the constructor; the progress window is added to its owned forms
		/// so it stays above it.
		/// </summary>
		internal System.Windows.Forms.Form ownerForm = null;

		public void Start(string title)
		{
			// -1 is the sentinel for leaving the bar's maximum unchanged.
			Start(title, -1);
		}

		public void Start(string title, int progressMaximum)
		{
			// A second Start while a window is open does nothing, not even retitling it.
			if (this.progressForm == null)
			{	
				this.progressForm = new StiProgressForm();
				// Reading Handle creates the window handle now, on the calling thread, so later
				// InvokeRequired checks from other threads can marshal to it before the form is
				// shown.
				progressForm.Handle.ToString();
				if (this.ownerForm != null) ownerForm.AddOwnedForm(progressForm);

				this.progressForm.Text = title;
				this.progressForm.TopLevel = true;
				this.progressForm.ProgressText = title;
				// Example: Start("Rendering", 50) sets Maximum to 50, while Start(title) keeps the
				// bar's existing maximum.
				if (progressMaximum != -1)
					this.progressForm.progressBar.Maximum = progressMaximum;
                this.progressForm.progressBar.Minimum = 0;
				this.Show();					
			}			
		}

		public void SetProgressBar(int value, int maximum)
		{
			if (this.progressForm != null)
			{
				// From another thread the update is queued and the call returns at once; on the
				// form's thread it runs directly and DoEvents lets the bar repaint.
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new SetProgressBarDelegate(this.SetProgressBarMethod), new object[] {value, maximum});
				}
				else
				{
					this.SetProgressBarMethod(value, maximum);
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void SetProgressBarMethod(int value, int maximum)
		{
			// Maximum is set before Value, so a value above the old maximum fits the new one.
			this.progressForm.progressBar.Maximum = maximum;
			this.progressForm.progressBar.Value = value;
		}

		public void StartMarquee()
		{
			// Any exception while starting the marquee is swallowed, so a failure here never stops
			// the work being reported.
			try
			{
				if (this.progressForm != null)
				{
                    if (progressForm.InvokeRequired)
                    {
                        progressForm.BeginInvoke(new StartMarqueeDelegate(this.StartMarqueeMethod), new object[0]);
                    }
                    else
                    {
                        this.StartMarqueeMethod();
						System.Windows.Forms.Application.DoEvents();
                    }
                }
			}
			catch
			{
			}
		}

		private void StartMarqueeMethod()
		{
			// Rechecks the form because a queued call may run after CloseMethod has cleared it.
			if (this.progressForm != null && this.progressForm.progressBar != null)
			{
                this.progressForm.progressBar.StartMarquee();
			}
		}

		public void Show()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					// Show queues itself; when it runs on the form's thread, InvokeRequired is
					// false and the second branch shows the form.
					progressForm.BeginInvoke(new ShowDelegate(this.Show), new object[0]);		
				}
				else
				{
					this.progressForm.Show();
					this.progressForm.Activate();
					this.progressForm.btCancel.Focus();
				}
			}
		}

		/// <summary>
		/// Gets race is breaked.
		/// </summary>
		public bool IsBreaked
		{
			get
			{
				return this.GetIsBreaked();
			}
		}

		/// <summary>
		/// Getters use the blocking Invoke rather than BeginInvoke because the caller needs the
		/// answer; the method calls itself on the form's thread and takes the direct branch.
		/// </summary>
		private bool GetIsBreaked()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					return (bool)progressForm.Invoke(new GetIsBreakedDelegate(this.GetIsBreaked), new object[0]);		
				}
				else
				{
					return this.progressForm.IsBreaked;
				}
			}
			else
			{
				// With no window there is nothing to cancel, so the answer is false.
				return false;
			}
		}

		/// <summary>
		/// Gets is progress form visible.
		/// </summary>
		public bool IsVisible
		{
			get
			{
				return this.GetIsVisible();
			}
		}

		private bool GetIsVisible()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					return (bool)progressForm.Invoke(new GetIsVisibleDelegate(this.GetIsVisible), new object[0]);		
				}
				else
				{
					return this.progressForm.Visible;
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Hides progress. 
		/// </summary>
		public void Hide()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new HideDelegate(this.HideMethod), new object[0]);		
				}
				else
				{
					this.HideMethod();
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void HideMethod()
		{
			// Only hides the window; the form stays alive, IsVisible then reports false, and other
			// calls still reach it.
			this.progressForm.Visible = false;
		}

		public void HideProgressBar()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new HideProgressBarDelegate(this.HideProgressBarMethod), new object[0]);		
				}
				else
				{
					this.HideProgressBarMethod();
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void HideProgressBarMethod()
		{
			this.progressForm.progressBar.Visible = false;
		}

		public void ShowProgressBar()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new ShowProgressBarDelegate(this.ShowProgressBarMethod), new object[0]);		
				}
				else
				{
					this.ShowProgressBarMethod();
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void ShowProgressBarMethod()
		{
			this.progressForm.progressBar.Visible = true;
		}

		public void Update(string value)
		{
			Update(value, -1);
		}

		public void Update(string value, int progressValue)
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new UpdateDelegate(this.UpdateMethod), new object[] {value, progressValue});		
				}
				else
				{
					UpdateMethod(value, progressValue);
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void UpdateMethod(string value, int progressValue)
		{
			this.progressForm.ProgressText = value;
			// Example: Update("Page 3", -1) changes only the text, while Update("Page 3", 3) also
			// moves the bar to 3, which must lie within the bar's current range.
			if (progressValue != -1)
			{
				this.progressForm.progressBar.Value = progressValue;
			}
		}

		/// <summary>
		/// Ended progress.
		/// </summary>
		public void Close()
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new CloseDelegate(this.CloseMethod), new object[0]);		
				}
				else
				{
					this.CloseMethod();
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void CloseMethod()
		{
			// The marquee is stopped before the form is closed and disposed.
			this.progressForm.progressBar.StopMarquee();
			this.progressForm.Close();
			if (this.ownerForm != null) this.progressForm.RemoveOwnedForm(this.ownerForm);
			this.progressForm.Dispose();
			// Clearing the field lets the next Start create a fresh window and turns other calls
			// into no-ops until then.
			this.progressForm = null;
		}

		public void SetAllowClose(bool allows)
		{
			if (this.progressForm != null)
			{
				if (progressForm.InvokeRequired)
				{
					progressForm.BeginInvoke(new SetAllowCloseDelegate(this.SetAllowCloseMethod), new object[] {allows});		
				}
				else
				{
					SetAllowCloseMethod(allows);
					System.Windows.Forms.Application.DoEvents();
				}
			}
		}

		private void SetAllowCloseMethod(bool allows)
		{
			// A disabled cancel button keeps the user from cancelling the run.
			this.progressForm.btCancel.Enabled = allows;
		}
		#region Delegates
		/// <summary>
		/// Typed delegates for Invoke and BeginInvoke, each matching the signature of the method it
		/// marshals.
		/// </summary>
		private delegate void CloseDelegate();
		private delegate bool GetIsBreakedDelegate();
		private delegate bool GetIsVisibleDelegate();
		private delegate void HideDelegate();
		private delegate void HideProgressBarDelegate();
		private delegate void SetAllowCloseDelegate(bool allows);
		private delegate void SetProgressBarDelegate(int value, int maximum);
		private delegate void ShowDelegate();
		private delegate void ShowProgressBarDelegate();
		private delegate void StartMarqueeDelegate();
		private delegate void UpdateDelegate(string value, int progressValue);
		#endregion

        #region IStiProgressInformation
        /// <summary>
        /// Kept only here; the explicit Start reads it to decide whether to run the marquee.
        /// </summary>
        private bool isMarquee;

        /// <summary>
        /// The viewers' progress: a marquee shows where the length of the work is not known; IsBreaked answers whether
        /// the user cancelled (it is not set from outside).
        /// </summary>
        bool IStiProgressInformation.IsBreaked
        {
            // Reading goes through the public IsBreaked, so it marshals to the form's thread like
            // the other getters.
            get => IsBreaked;
            set { }
        }

        bool IStiProgressInformation.IsMarquee
        {
            get => isMarquee;
            set => isMarquee = value;
        }

        void IStiProgressInformation.Start(string title)
        {
            Start(title);
            // The marquee starts only after Start has created the window, since StartMarquee does
            // nothing without one.
            if (isMarquee) StartMarquee();
        }
        #endregion

        /// <summary>
        /// No owner, so the progress window is shown unowned.
        /// </summary>
        public StiProgressInformation() : this(null)
        {
        }

        public StiProgressInformation(System.Windows.Forms.Form ownerForm)
        {
            this.ownerForm = ownerForm;
        }
    }
}
