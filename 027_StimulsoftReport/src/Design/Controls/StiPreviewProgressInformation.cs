/*
 * Adapts a ProgressBarItem to the IStiProgressInformation interface. The constructor stores the
 * item, and Allow is true only when that item is non-null. Show, Hide and Close check Allow before
 * they change visibility, while Start, Update and SetProgressBar write to the item directly. Start
 * sets the title and an optional maximum, then shows the item. Update limits text changes to one
 * every half second but always applies a progress value.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using System;

namespace Stimulsoft.Report.Design.Controls
{
    public class StiPreviewProgressInformation : IStiProgressInformation
    {
        #region Fields
        private ProgressBarItem progress = null;
        /// <summary>
        /// Holds the time of the last text change; it stays null until the first Update, which
        /// always writes the text.
        /// </summary>
        private DateTime? lastTimeUpdated = null;
        #endregion

        #region Properties
        public bool IsBreaked { get; set; }

        public bool IsMarquee { get; set; }

        public bool IsVisible
        {
            get
            {
                return this.progress != null && this.progress.Visible;
            }
        }

        public bool Allow
        {
            get
            {
                return this.progress != null;
            }
        }

        public bool AllowUseDoEvents { get; set; }
        #endregion

        #region Methods
        public StiPreviewProgressInformation(ProgressBarItem progress)
        {
            this.progress = progress;
        }

        /// <summary>
        /// Closes the information window.
        /// </summary>
        public void Close()
        {
            // Close only hides the item, exactly as Hide does.
            if (!this.Allow) return;
            this.Hide();
        }

        /// <summary>
        /// Hide the information window.
        /// </summary>
        public void Hide()
        {
            if (!this.Allow) return;
            this.HideProgressBar();
        }

        public void HideProgressBar()
        {
            this.progress.Visible = false;
        }

        public void SetAllowClose(bool allows)
        {
        }

        public void SetProgressBar(int value, int maximum)
        {
            // A value lower than the current one is ignored, so the bar never moves backward here.
            // For example, if the bar is at 40, a call with 30 returns without changing the
            // maximum or showing the item.
            if (this.progress.Value > value) return;

            progress.Maximum = maximum;
            progress.Value = value;
            this.Show();
        }

        /// <summary>
        /// Show the information window.
        /// </summary>
        public void Show()
        {
            if (!this.Allow) return;

            this.ShowProgressBar();
        }

        public void ShowProgressBar()
        {
            this.progress.Visible = true;
            // The containing Bar is repainted so the newly visible item appears; this step is
            // skipped when the container is not a Bar.
            var bar = this.progress.ContainerControl as Bar;
            bar?.Invalidate();
        }

        /// <summary>
        /// Starts the information timer and shows the information window box.
        /// </summary>
        public void Start(string title)
        {
            this.Start(title, -1);
        }

        /// <summary>
        ///  Starts the information timer and shows the information window box.
        /// </summary>
        public void Start(string title, int progressMaximum)
        {
            this.progress.Text = title;
            // A maximum of -1 keeps the existing maximum.
            if (progressMaximum != -1)
            {
                this.progress.Maximum = progressMaximum;
            }
            this.Show();
        }

        /// <summary>
        /// Sets the title text in the information window.
        /// </summary>
        public void Update(string value)
        {
            this.Update(value, -1);
        }

        /// <summary>
        /// Sets the title text in the information window.
        /// </summary>
        public void Update(string value, int progressValue)
        {
            // The text changes at most once per 0.5 s. For example, calls at 0.0, 0.2 and 0.6 s
            // write the text only at 0.0 and 0.6 s, yet any progress value other than -1 is
            // written on every call.
            if (!lastTimeUpdated.HasValue || DateTime.Now - lastTimeUpdated.Value > TimeSpan.FromSeconds(0.5))
            {
                lastTimeUpdated = DateTime.Now;
                this.progress.Text = value;
            }
            if (progressValue != -1)
            {
                this.progress.Value = progressValue;
            }
        }
        #endregion
    }
}
