using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Viewer.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    /// <summary>
    /// The base of the filter elements' controls (list box, combo box, tree view, date picker, number box, range
    /// selector): a change of the selection starts a short timer, after which RefreshFilter applies the filter to
    /// the element and the viewer renders the other elements' data again; the filters that depend on this one
    /// (their parent key is its key) are reset. The WPF side of the WinForms viewer's filter element control.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class StiWpfFilterElementControl : StiWpfElementControl, IStiRefreshControl
    {
        #region IStiRefreshControl
        public abstract void RefreshControl(object sender, StiReportControlUpdateEventArgs e);
        #endregion

        #region Fields
        private DispatcherTimer filterTimer;
        #endregion

        #region Properties
        protected bool LockRefresh { get; set; }

        protected bool IsDefaultStateInit { get; set; }

        public bool IsInitialized { get; set; }

        public bool IsFirstInitialized { get; set; }

        public override bool ShowActionButtons => false;

        protected StiFilterDashboardInteraction Interaction => (Element as IStiElementInteraction)?.DashboardInteraction as StiFilterDashboardInteraction;

        protected string ToolTipString { get; set; }

        protected virtual bool AllowApplyFilter => !(Element is IStiElementInteraction) ||
            (Interaction != null && Interaction.OnClick == StiInteractionOnClick.ApplyFilter);

        public override bool IsShowNoResult
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
        #endregion

        #region Methods.abstract
        protected abstract void RefreshFilter();

        protected abstract void ResetFilter();
        #endregion

        #region Methods
        public override void RefreshStatus(bool checkProgressStatus)
        {
            // A filter loads its items once; later refreshes of the viewer keep its selection.
            if (IsInitialized) return;

            base.RefreshStatus(checkProgressStatus);
            IsInitialized = true;
        }

        public virtual void SetDefaultSelection(bool lockRefresh)
        {
        }

        /// <summary>
        /// Resets the filters whose parent is this one: they load their items again under the new selection.
        /// </summary>
        protected virtual void RefreshAllChilds()
        {
            var dashboard = (Element as StiComponent)?.Page;
            if (dashboard == null || Viewer == null) return;

            dashboard.GetComponents().ToList()
                .OfType<IStiFilterElement>()
                .Where(l => l.GetParentKey() == Element.Key)
                .Select(l => Viewer.ElementToControl[l])
                .Select(c => (c as StiWpfHolderElementControl)?.Child as StiWpfFilterElementControl)
                .Where(c => c != null)
                .ToList()
                .ForEach(c =>
                {
                    c.IsFirstInitialized = false;
                    c.IsInitialized = false;
                    c.IsShowProgress = false;
                    c.RefreshAllChilds();
                    c.ResetFilter();
                });
        }

        /// <summary>
        /// Applies the filter after a pause of 300 ms, so a run of changes applies once.
        /// </summary>
        protected void StartRefreshingFilter()
        {
            if (!AllowApplyFilter) return;

            if (!IsDefaultStateInit && Interaction != null)
                StiApplyFilterParametersHelper.Init(Element, Interaction.DrillDownParameters, GetConstants());

            if (this.filterTimer == null || !IsFirstInitialized) return;

            this.filterTimer.Stop();
            this.filterTimer.Start();
        }

        protected virtual Dictionary<string, object> GetConstants()
        {
            return new Dictionary<string, object>();
        }

        protected string GetToolTip()
        {
            if (string.IsNullOrWhiteSpace(Interaction?.ToolTip)) return null;

            var parameters = GetConstants();
            if (parameters == null) return null;

            return StiReportParser.Parse(Interaction.ToolTip, Element, false, parameters, true, false);
        }

        protected void ShowToolTip()
        {
            if (Interaction == null) return;

            this.ToolTipString = GetToolTip();
            if (Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
                this.ToolTip = string.IsNullOrEmpty(this.ToolTipString) ? null : this.ToolTipString;
        }

        protected void HideToolTip()
        {
            this.ToolTip = null;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (this.filterTimer != null)
            {
                this.filterTimer.Stop();
                this.filterTimer = null;
            }
        }
        #endregion

        #region Constructors
        protected StiWpfFilterElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
            this.filterTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
            this.filterTimer.Tick += (a, b) =>
            {
                this.filterTimer.Stop();
                RefreshFilter();
            };
        }
        #endregion
    }
}
