/*
 * Abstract base for dashboard filter controls. It coalesces rapid filter changes through a 300 ms
 * timer, which calls the subclass's RefreshFilter once input pauses. It runs the base status
 * refresh only once per initialization. When asked, it resets every dependent child filter control
 * down the chain. The tick handler is attached in the constructor, and Dispose stops the timer and
 * sets it to null, which the timer methods check for.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements.ListBox
{
    /// <summary>
    /// Represents the class that is a basis for implementing filters.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class StiFilterElementControl : StiElementControl, IStiRefreshControl
    {
        #region Fields
        /// <summary>
        /// Each StartRefreshingFilter call restarts this 300 ms wait, so a burst of changes leads
        /// to a single RefreshFilter call.
        /// </summary>
        private Timer filterTimer = new Timer { Interval = 300 };
        #endregion

        #region Properties
        protected bool LockRefresh { get; set; }

        public bool IsInitialized { get; set; }

        public bool IsFirstInitialized { get; set; }

        /// <summary>
        /// Gets a value indicating whether buttons are shown on the element.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool ShowActionButtons
        {
            get
            {
                return false;
            }
        }
        #endregion

        public override void RefreshStatus(bool checkProgressStatus)
        {
            // After the first run, later status refreshes are skipped; RefreshAllChilds clears
            // this flag on children so they refresh again.
            if (this.IsInitialized)
                return;

            base.RefreshStatus(checkProgressStatus);

            this.IsInitialized = true;
        }

        #region Methods
        /// <summary>
        /// Occurs when the element refresh.
        /// </summary>
        public abstract void RefreshControl(object sender, StiReportControlUpdateEventArgs e);

        /// <summary>
        /// Refresh filter.
        /// </summary>
        protected abstract void RefreshFilter();

        /// <summary>
        /// Set default filtered values.
        /// </summary>
        public virtual void SetDefaultSelection(bool lockRefresh)
        {
        }

        /// <summary>
        /// Reset filter.
        /// </summary>
        public abstract void ResetFilter();

        protected virtual void RefreshAllChilds()
        {
            var dashboard = (this.Element as StiComponent).Page as StiDashboard;
            if (dashboard == null)
                return;

            var viewer = StiDashboardViewerHelper.FindViewer(this);

            // A cross-linked filter returns here and leaves its children untouched.
            var isCrossLinkedFilter = StiCrossLinkedFilterHelper.IsCrossLinkedFilter(this.Element as IStiFilterElement);
            if (isCrossLinkedFilter)
                return;

            // Children are the filter elements on the same dashboard whose parent key equals this
            // element's key. Their controls come from viewer.ElementToControl and are unwrapped
            // from the holder control. Any entry that is not a holder wrapping a filter control is
            // dropped.
            var childControls = dashboard
                .GetComponents()
                .ToList()
                .Where(c => c is IStiFilterElement)
                .Cast<IStiFilterElement>()
                .Where(l => l.GetParentKey() == this.Element.Key)
                .Select(l => viewer.ElementToControl[l])
                .Select(c => (c as StiHolderElementControl)?.Child as StiFilterElementControl)
                .Where(c => c != null)
                .ToList();

            // Each child first cascades to its own children and then resets its own filter, so the
            // whole descendant chain is reset with its initialization flags cleared.
            childControls.ForEach(c =>
            {
                c.IsFirstInitialized = false;
                c.IsInitialized = false;
                c.IsShowProgress = false;
                c.RefreshAllChilds();
                c.ResetFilter();
            });
        }

        protected void StartRefreshingFilter()
        {
            // Nothing is scheduled before the first initialization or after Dispose has set the
            // timer to null.
            if (this.filterTimer == null || !this.IsFirstInitialized)
                return;

            // Stopping and then starting restarts the interval: three changes 100 ms apart produce
            // one tick, 300 ms after the last change.
            this.filterTimer.Stop();
            this.filterTimer.Start();
        }

        private void CreateFilterTimer()
        {
            if (this.filterTimer == null)
                return;

            this.filterTimer.Tick += (a, b) =>
            {
                // The timer stops inside the tick, so each burst of changes refreshes the filter
                // once and does not repeat every 300 ms.
                this.filterTimer.Stop();
                this.RefreshFilter();
            };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (this.filterTimer != null)
            {
                this.filterTimer.Stop();
                this.filterTimer.Dispose();
                this.filterTimer = null;
            }
        }
        #endregion

        #region Constructors
        public StiFilterElementControl(IStiElement element)
            : base(element)
        {
            CreateFilterTimer();
        }
        #endregion
    }
}
