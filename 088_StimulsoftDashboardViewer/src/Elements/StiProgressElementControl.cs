/*
 * Draws a spinning progress indicator, and the no-result and empty-data placeholders, over
 * dashboard element controls. Setting IsShowProgress starts or stops a 50 ms Windows Forms timer.
 * Each tick advances an angle by 10 degrees, wrapping at 360, and invalidates the control, so
 * OnPaint redraws the indicator at the new angle. The tick count recorded when progress is shown
 * is what the helper uses to decide whether the indicator is drawn yet and whether it counts as
 * long or short. Disposing turns progress off, which stops and releases the timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Options;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    [ToolboxItem(false)]
    public abstract class StiProgressElementControl : StiBaseElementControl
    {
        #region Fields
        /// <summary>
        /// Static, so one lock is shared by every instance of every derived control; it guards
        /// creating and tearing down the timer.
        /// </summary>
        private static object lockObject = new object();

        /// <summary>
        /// Upper bound, in pixels, for the side of the square the indicator is drawn in.
        /// </summary>
        private const int ProgressSize = 100;
        private Timer progressTimer;
        /// <summary>
        /// Environment.TickCount taken when progress is shown; it is read by IsActiveProgress and
        /// PaintProgress.
        /// </summary>
        private long progressTick;

        /// <summary>
        /// Angle in degrees passed to the painter, stepping 0, 10, … 350.
        /// </summary>
        private float currentProgressValue;

        private bool isShowProgress;
        private bool isShowNoResult;
        private bool isShowEmptyData;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Data.Engine.StiDataTable DataTable { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowProgress
        {
            get
            {
                return this.isShowProgress;
            }
            set
            {
                // Setting the same value does nothing, so a repeated ShowProgress keeps the
                // original start tick and the running timer.
                if (value == this.isShowProgress)
                    return;

                this.isShowProgress = value;

                if (value)
                    StartProgressTimer();
                else
                    StopProgressTimer();

                // The global option decides between queueing a repaint and pumping the message
                // loop so the change shows at once; DoEvents is called only while at least one
                // form is open.
                if (StiDashboardOptions.Data.ProgressRefreshType == StiDashboardProgressRefreshType.Invalidate)
                    Invalidate();
                else if (Application.OpenForms.Count > 0)
                    Application.DoEvents();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActiveProgress
        {
            get
            {
                // Progress can be shown yet not active: nothing is drawn until the helper's check
                // on the start tick reports that the indicator is no longer hidden.
                return IsShowProgress && !StiComponentProgressHelper.IsHidenProgress(this.progressTick);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsShowNoResult
        {
            get
            {
                return this.isShowNoResult;
            }
            set
            {
                if (this.isShowNoResult != value)
                {
                    this.isShowNoResult = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsShowEmptyData
        {
            get
            {
                return this.isShowEmptyData;
            }
            set
            {
                if (this.isShowEmptyData != value)
                {
                    this.isShowEmptyData = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        public virtual void ShowProgress()
        {
            IsShowProgress = true;
        }

        public virtual void RemoveProgress()
        {
            IsShowProgress = false;
        }

        private void StopProgressTimer()
        {
            lock (lockObject)
            {
                if (this.progressTimer == null) return;

                this.progressTimer.Stop();
                this.progressTimer.Tick -= ProgressTimer_Tick;
                this.progressTimer.Dispose();
                this.progressTimer = null;
            }
        }

        private void StartProgressTimer()
        {
            lock (lockObject)
            {
                // The start tick is reset before the existing-timer check, so it is refreshed even
                // when a timer is already running.
                this.progressTick = Environment.TickCount;

                if (this.progressTimer != null) return;

                this.progressTimer = new Timer();
                // With 10-degree steps, a full turn takes 36 ticks, about 1.8 seconds.
                this.progressTimer.Interval = 50;
                this.progressTimer.Tick += ProgressTimer_Tick;
                this.progressTimer.Start();
            }
        }

        public virtual void PaintProgress(Graphics g)
        {
            if (!IsActiveProgress) return;

            // The elapsed time since the start tick selects the long or short style of the
            // indicator.
            var status = StiComponentProgressHelper.IsLongProgress(this.progressTick) ? StiProgressStatus.Long : StiProgressStatus.Short;
            StiComponentGdiPainter.PaintProgress(g, RectangleD.CreateFromRectangle(GetProgressRect()), status, this.currentProgressValue);
        }

        private Rectangle GetProgressRect()
        {
            // Example: a 300×80 control gives min(300, 80) = 80, then min(100, 80) = 80, so the
            // square is (110, 0, 80, 80), centred.
            int size = Math.Min(Width, Height);
            size = Math.Min(ProgressSize, size);
            return new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
        }
        #endregion

        #region Methods.Paint
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Going through RemoveProgress stops and disposes the timer before the base
                // control is disposed.
                RemoveProgress();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var rect = new RectangleD(0, 0, Width, Height);

            // The placeholders win only while progress is off; with progress on, PaintProgress
            // runs, and it draws nothing until progress is active.
            if (IsShowNoResult && !IsShowProgress)
            {
                var painter = StiPainter.GetPainter(Element.GetType(), StiGuiMode.Gdi) as StiElementGdiPainter;
                painter.PaintNoResult(e.Graphics, rect, Element, 1);
            }
            else if (IsShowEmptyData && !IsShowProgress)
            {
                var painter = StiPainter.GetPainter(Element.GetType(), StiGuiMode.Gdi) as StiElementGdiPainter;
                painter.PaintEmptyData(e.Graphics, rect, Element, null);
            }
            else PaintProgress(e.Graphics);
        }

        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            // Skips a tick that was already queued after progress was turned off.
            if (!IsShowProgress) return;

            this.currentProgressValue += 10;
            if (this.currentProgressValue >= 360) this.currentProgressValue = 0;

            Invalidate();
        }
        #endregion

        #region Constructors
        public StiProgressElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
