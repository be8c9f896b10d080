/*
 * Provides the shared base for dashboard filter element controls: a debounce timer that defers
 * filter refreshes, flags that track first-time setup, a cascading reset of dependent filters, and
 * hover tooltips built from the element's interaction. Subclasses call StartRefreshingFilter when
 * the user changes the filter. If filtering is allowed and the control is first-initialized, the
 * 300 ms timer restarts, and its tick stops the timer and calls the subclass's RefreshFilter.
 * RefreshAllChilds finds filter elements whose parent key is this element's key, clears their
 * flags and resets them level by level. Tooltip text is parsed with values from GetConstants and
 * shown in an HTML tooltip styled from the element's control style.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Helpers;

using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using StiDashboard = Stimulsoft.Dashboard.Components.StiDashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    [ToolboxItem(false)]
    public abstract class StiFilterElementControl : StiElementControl, IStiRefreshControl
    {
        #region IStiRefreshControl
        public abstract void RefreshControl(object sender, StiReportControlUpdateEventArgs e);
        #endregion

        #region IStiAllowFilter
        public abstract void RefreshFilter();

        public abstract void ResetFilter();
        #endregion

        #region Fields
        /// <summary>
        /// StartRefreshingFilter restarts this timer on every call, so changes less than 300 ms
        /// apart lead to a single RefreshFilter. It is set to null on disposal, and both
        /// StartRefreshingFilter and CreateFilterTimer check for that.
        /// </summary>
        private Timer filterTimer = new Timer { Interval = 300 };
        protected bool LockRefresh { get; set; }

        protected bool IsDefaultStateInit { get; set; }

        private StiInteractiveHtmlToolTip toolTipHtml;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInitialized { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFirstInitialized { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override bool ShowActionButtons => false;

        protected StiFilterDashboardInteraction Interaction => (Element as IStiElementInteraction)?.DashboardInteraction as StiFilterDashboardInteraction;

        protected string ToolTipString { get; set; }

        /// <summary>
        /// An element without interaction support always allows filtering. Otherwise filtering
        /// needs a filter interaction whose OnClick is ApplyFilter.
        /// </summary>
        protected virtual bool AllowApplyFilter => (!(Element is IStiElementInteraction)) || (Interaction != null && Interaction.OnClick == StiInteractionOnClick.ApplyFilter);

        /// <summary>
        /// The getter always returns false and the setter ignores its value, so filter controls
        /// never enter the no-result state.
        /// </summary>
        public override bool IsShowNoResult
        {
            get
            {
                return false;
            }

            set
            {
                // nothing
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base status refresh runs only once. Later calls do nothing until IsInitialized is
        /// cleared, as RefreshAllChilds does for dependent filters.
        /// </summary>
        public override void RefreshStatus(bool checkProgressStatus)
        {
            if (IsInitialized)
                return;

            base.RefreshStatus(checkProgressStatus);
            IsInitialized = true;
        }

        public virtual void SetDefaultSelection(bool lockRefresh = false)
        {
        }

        /// <summary>
        /// Cross-linked filters return before any children are visited.
        /// </summary>
        protected virtual void RefreshAllChilds()
        {
            var dashboard = (Element as StiComponent)?.Page as StiDashboard;
            if (dashboard == null)
                return;
            var viewer = StiDashboardViewerHelper.FindViewer(this);
            if (StiCrossLinkedFilterHelper.IsCrossLinkedFilter(Element as IStiFilterElement))
                return;

            // Selects filter elements whose parent key equals this element's key, looks up each
            // one's holder control in the viewer, and keeps the holder's child when it is a filter
            // control.
            dashboard.GetComponents().ToList()
                .Where(c => c is IStiFilterElement)
                .Cast<IStiFilterElement>()
                .Where(l => l.GetParentKey() == Element.Key)
                .Select(l => viewer.ElementToControl[l])
                .Select(c => (c as StiHolderElementControl)?.Child as StiFilterElementControl)
                .Where(c => c != null)
                .ToList()
                .ForEach(c =>
                {
                    // Clearing both flags lets RefreshStatus run again and stops
                    // StartRefreshingFilter from starting the timer until the child is initialized
                    // again. The child's own dependents are reset before its ResetFilter, so a
                    // chain of dependent filters clears at every level.
                    c.IsFirstInitialized = false;
                    c.IsInitialized = false;
                    c.IsShowProgress = false;
                    c.RefreshAllChilds();
                    c.ResetFilter();
                });
        }

        protected void StartRefreshingFilter()
        {
            if (AllowApplyFilter)
            {
                // Until the default state is set, drill-down parameters are initialized with this
                // control's constants before the refresh is scheduled.
                if (!IsDefaultStateInit)
                {
                    if (Interaction != null)
                        StiApplyFilterParametersHelper.Init(Element, Interaction.DrillDownParameters, GetConstants());
                }
                // The timer does not start before first initialization, so default selections made
                // during setup trigger no refresh. Stopping before starting restarts the full 300
                // ms interval.
                if (this.filterTimer == null || !IsFirstInitialized)
                    return;
                this.filterTimer.Stop();
                this.filterTimer.Start();
            }
        }

        /// <summary>
        /// The constructor calls this once. The tick handler stops the timer first, so
        /// RefreshFilter runs once per burst of changes instead of every 300 ms.
        /// </summary>
        private void CreateFilterTimer()
        {
            if (this.filterTimer == null)
                return;
            this.filterTimer.Tick += (a, b) =>
            {
                this.filterTimer.Stop();
                RefreshFilter();
            };
        }

        /// <summary>
        /// The base returns an empty dictionary. Subclasses supply named values that GetToolTip
        /// passes to the parser.
        /// </summary>
        protected virtual Dictionary<string, object> GetConstants()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns null when the interaction has no tooltip text or no constants are available.
        /// Otherwise it parses the tooltip expression against the element. Interaction must not be
        /// null here.
        /// </summary>
        protected string GetToolTip()
        {
            if (string.IsNullOrWhiteSpace(Interaction.ToolTip))
                return null;

            var parameters = GetConstants();
            if (parameters == null)
                return null;

            return StiReportParser.Parse(Interaction.ToolTip, Element, false, parameters, true, false);
        }

        /// <summary>
        /// ToolTipString is updated whatever the hover mode is. In ShowToolTip mode, empty parsed
        /// text hides any visible tooltip. Otherwise the tooltip is restyled on every call from the
        /// element's control style, with a 3-unit corner radius and a border in the glyph color.
        /// </summary>
        protected void ShowToolTip()
        {
            this.ToolTipString = GetToolTip();

            if (Interaction.OnHover == StiInteractionOnHover.ShowToolTip)
            {
                var toolTip = this.ToolTipString;
                if (!string.IsNullOrEmpty(toolTip))
                {
                    if (!string.IsNullOrWhiteSpace(this.Interaction.ToolTip))
                    {
                        if (this.toolTipHtml == null)
                            this.toolTipHtml = new StiInteractiveHtmlToolTip();

                        // A tooltip whose HTML text differs from the new text is disposed and
                        // replaced before the new text is set.
                        if (this.toolTipHtml.HtmlText != toolTip)
                        {
                            this.toolTipHtml.Dispose();
                            this.toolTipHtml = new StiInteractiveHtmlToolTip();
                        }

                        this.toolTipHtml.SetHtmlToolTip(this, toolTip);
                        var style = StiDashboardStyleHelper.GetControlStyle(this.Element);
                        this.toolTipHtml.Brush = new StiSolidBrush(style.BackColor);
                        this.toolTipHtml.TextBrush = new StiSolidBrush(style.ForeColor);
                        this.toolTipHtml.CornerRadius = new StiCornerRadius(3);
                        this.toolTipHtml.Border.Color = style.GlyphColor;
                    }
                }
                else
                    this.toolTipHtml?.Hide(this);
            }
        }

        protected void HideToolTip()
        {
            this.toolTipHtml?.Hide(this);
        }

        /// <summary>
        /// The tooltip is disposed inside the filterTimer null check, so this happens only on the
        /// first disposing call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && this.filterTimer != null)
            {
                this.filterTimer.Stop();
                this.filterTimer.Dispose();
                this.filterTimer = null;

                this.toolTipHtml?.Dispose();
            }
        }

        protected void Interaction_MouseLeave(object sender, EventArgs e)
        {
            HideToolTip();
        }

        protected void Interaction_MouseEnter(object sender, EventArgs e)
        {
            ShowToolTip();
        }
        #endregion

        /// <summary>
        /// Wires the timer's tick handler once, at construction.
        /// </summary>
        public StiFilterElementControl(IStiElement element) : base(element)
        {
            CreateFilterTimer();
        }
    }
}
