using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    /// <summary>
    /// The base of the element controls that wait on data: while the data loads it turns a progress arc in its
    /// middle; once loaded, a query without result or with empty data is told in place of the content (through the
    /// element's WPF painter). The WPF side of the WinForms viewer's progress element control.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class StiWpfProgressElementControl : StiWpfBaseElementControl
    {
        #region Fields
        private const double ProgressSize = 100;
        private DispatcherTimer progressTimer;
        private long progressTick;
        private double currentProgressValue;
        private bool isShowProgress;
        private bool isShowNoResult;
        private bool isShowEmptyData;
        #endregion

        #region Properties
        /// <summary>
        /// The data the control shows, as its last refresh got it.
        /// </summary>
        public Stimulsoft.Data.Engine.StiDataTable DataTable { get; set; }

        public bool IsShowProgress
        {
            get
            {
                return this.isShowProgress;
            }
            set
            {
                if (value == this.isShowProgress) return;
                this.isShowProgress = value;

                if (value)
                    StartProgressTimer();
                else
                    StopProgressTimer();

                InvalidateVisualSafe();
            }
        }

        /// <summary>
        /// True while the progress shows and has lasted long enough to be drawn.
        /// </summary>
        public bool IsActiveProgress => IsShowProgress && !StiComponentProgressHelper.IsHidenProgress(this.progressTick);

        public virtual bool IsShowNoResult
        {
            get
            {
                return this.isShowNoResult;
            }
            set
            {
                if (this.isShowNoResult == value) return;
                this.isShowNoResult = value;
                InvalidateVisualSafe();
            }
        }

        public bool IsShowEmptyData
        {
            get
            {
                return this.isShowEmptyData;
            }
            set
            {
                if (this.isShowEmptyData == value) return;
                this.isShowEmptyData = value;
                InvalidateVisualSafe();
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

        private void StartProgressTimer()
        {
            this.progressTick = Environment.TickCount;
            if (this.progressTimer != null) return;

            this.progressTimer = new DispatcherTimer(DispatcherPriority.Background, this.Dispatcher) { Interval = TimeSpan.FromMilliseconds(50) };
            this.progressTimer.Tick += ProgressTimer_Tick;
            this.progressTimer.Start();
        }

        private void StopProgressTimer()
        {
            if (this.progressTimer == null) return;

            this.progressTimer.Stop();
            this.progressTimer.Tick -= ProgressTimer_Tick;
            this.progressTimer = null;
        }

        private void InvalidateVisualSafe()
        {
            if (Dispatcher.CheckAccess())
                InvalidateVisual();
            else
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
        }

        /// <summary>
        /// Draws the turning arc of the progress in the middle of the control: a quarter of a circle, longer once
        /// the progress has lasted long.
        /// </summary>
        public virtual void PaintProgress(DrawingContext dc)
        {
            if (!IsActiveProgress) return;

            var size = Math.Min(Math.Min(ActualWidth, ActualHeight), ProgressSize);
            if (size <= 4) return;

            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            var radius = size / 4;
            var sweep = StiComponentProgressHelper.IsLongProgress(this.progressTick) ? 270d : 90d;

            var start = this.currentProgressValue * Math.PI / 180;
            var end = (this.currentProgressValue + sweep) * Math.PI / 180;

            var figure = new PathFigure { StartPoint = new Point(center.X + radius * Math.Cos(start), center.Y + radius * Math.Sin(start)) };
            figure.Segments.Add(new ArcSegment(new Point(center.X + radius * Math.Cos(end), center.Y + radius * Math.Sin(end)),
                new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true));

            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);

            dc.DrawGeometry(null, new Pen(new SolidColorBrush(Color.FromRgb(0x19, 0x47, 0x8a)), Math.Max(2, size / 25)), geometry);
        }
        #endregion

        #region Methods.override
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            var rect = new RectangleD(0, 0, ActualWidth, ActualHeight);
            if (IsShowNoResult && !IsShowProgress)
                new StiElementWpfPainter().PaintNoResult(dc, rect, Element, 1);

            else if (IsShowEmptyData && !IsShowProgress)
                new StiElementWpfPainter().PaintEmptyData(dc, rect, Element, null);

            else
                PaintProgress(dc);
        }

        public override void Dispose()
        {
            RemoveProgress();
            base.Dispose();
        }

        private void ProgressTimer_Tick(object sender, EventArgs e)
        {
            if (!IsShowProgress) return;

            this.currentProgressValue += 10;
            if (this.currentProgressValue >= 360) this.currentProgressValue = 0;

            InvalidateVisual();
        }
        #endregion

        #region Constructors
        protected StiWpfProgressElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
        #endregion
    }
}
