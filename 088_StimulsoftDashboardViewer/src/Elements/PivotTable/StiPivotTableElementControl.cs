/*
 * Shows a pivot-table dashboard element in the viewer. CreateChild builds an auto-scrolling panel
 * holding a StiPivotTableContainerControl and wires hover, leave and tooltip events on both.
 * DisposeChild removes those handlers and the constructor's mouse handlers. RefreshChild clears
 * the grid when data is missing or empty. Otherwise it takes the cross-tab from the pivot cache,
 * building it on a miss, and rebuilds the grid between SaveState and RestoreState. Mouse positions
 * on this control get the panel's scroll offsets added before reaching the container, and cell
 * tooltips use one of two lazily created tooltip windows.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Drawing.Painters.PivotTable;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dashboard.Styles;

#endregion

namespace Stimulsoft.Dashboard.Viewer.Elements.PivotTable
{
    [ToolboxItem(false)]
    public class StiPivotTableElementControl : StiElementControl, IStiRefreshControl
    {
        private StiPivotTableContainerControl ContainerControl { get; set; }
        
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                Refresh();
        }

        /// <summary>
        /// First builds the pivot with sorting and filters. If that yields nothing the result is
        /// null; otherwise it returns the cached data table for the same options.
        /// </summary>
        public override StiDataTable GetOrCreateData()
        {
            var pivot = StiElementDataCache.GetOrCreatePivot(Element as IStiPivotTableElement, new StiPivotTableCreator(), StiDataRequestOption.WithSorting | StiDataRequestOption.WithFilters);
            return pivot == null ? null : StiElementDataCache.GetOrCreate(Element, StiDataRequestOption.WithSorting | StiDataRequestOption.WithFilters);
        }

        public override void CreateChild()
        {
            // The panel fills the element; the container inside is not docked, so it can be larger
            // than the panel and AutoScroll can scroll it.
            Child = new StiScrollableControl(Element)
            {
                AutoScroll = true,
                Dock = DockStyle.Fill,
                Size = new Size(500, 500),
            };
            // Hovering or moving over the panel refreshes the action buttons; leaving also hides
            // tooltips.
            Child.MouseEnter += Child_RefreshActionButtons;
            Child.MouseLeave += MouseLeave;
            Child.MouseMove += Child_RefreshActionButtons;
            
            // This control is passed as the container's grid, so the container's GetPanel finds
            // Child among this control's children.
            ContainerControl = new StiPivotTableContainerControl(this, Element as StiPivotTableElement)
            {
                Location = new Point(0, 0),
            };
            Child.Controls.Add(ContainerControl);
            
            ContainerControl.MouseEnter += Child_RefreshActionButtons;
            ContainerControl.MouseLeave += MouseLeave;
            ContainerControl.MouseMove += Child_RefreshActionButtons;
            // Container tooltip events carry the cell as sender, or null to hide.
            ContainerControl.pivotTableContainer.TooltipHandler += TooltipHandler;
            
            Controls.Add(Child);
        }

        private StiHyperlinkToolTip _tooltipHyperlink;

        /// <summary>
        /// Created on first use, then reused. It shows with no delay and even when the form is
        /// inactive, is owner-drawn, and has no animation or fade.
        /// </summary>
        private StiHyperlinkToolTip tooltipHyperlink
        {
            get
            {
                if (_tooltipHyperlink == null)
                {
                    _tooltipHyperlink = new StiHyperlinkToolTip()
                    {
                        AutomaticDelay = 0,
                        OwnerDraw = true,
                        ShowAlways = true,
                        UseAnimation = false,
                        UseFading = false,
                    };
                }
                return _tooltipHyperlink;
            }
        }

        private StiHtmlToolTip _tooltipHtml;

        private StiHtmlToolTip tooltipHtml
        {
            get
            {
                if (_tooltipHtml == null)
                {
                    _tooltipHtml = new StiHtmlToolTip()
                    {
                        AutomaticDelay = 0,
                        OwnerDraw = true,
                        ShowAlways = true,
                        UseAnimation = false,
                        UseFading = false,
                    };
                }
                return _tooltipHtml;
            }
        }

        #region Events
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var style = StiDashboardStyleHelper.GetPivotTableStyle(Element as StiPivotTableElement);
            // GetPanel(this) returns Child; offsets fall back to 0 when no panel is found.
            var scroll = ContainerControl.GetPanel(this);
            ContainerControl.pivotTableContainer.GridPaint(e, style, scroll?.HorizontalScroll.Value ?? 0, scroll?.VerticalScroll.Value ?? 0);
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (Child != null)
            {
                Child.MouseEnter -= Child_RefreshActionButtons;
                Child.MouseLeave -= MouseLeave;
                Child.MouseMove -= Child_RefreshActionButtons;
            }

            if (ContainerControl != null)
            {
                ContainerControl.MouseEnter -= Child_RefreshActionButtons;
                ContainerControl.MouseLeave -= MouseLeave;
                ContainerControl.MouseMove -= Child_RefreshActionButtons;
                ContainerControl.pivotTableContainer.TooltipHandler -= TooltipHandler;
            }
                
            // The handlers added in the constructor are also removed here, so after DisposeChild
            // clicks and moves are no longer forwarded.
            MouseMove -= StiPivotTableElementControl_MouseMove;
            MouseClick -= StiPivotTableElementControl_MouseClick;
        }
        
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table shows the no-result state and an empty table shows the empty-data
            // state; both clear the grid and stop.
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            if (IsShowNoResult || IsShowEmptyData)
            {
                ContainerControl?.Clear();
                return;
            }
            
            var pivot = Element as StiPivotTableElement;
            var crossTab = StiPivotTableToCrossTabCache.Get(pivot);

            // On a cache miss, building the pivot fills the cache, which is then read again.
            if (crossTab == null)
            {
                StiElementDataCache.GetOrCreatePivot(pivot, new StiPivotTableCreator(), StiDataRequestOption.WithSorting | StiDataRequestOption.WithFilters);
                crossTab = StiPivotTableToCrossTabCache.Get(pivot);
            }

            // State is saved before the grid is rebuilt from the cross-tab and restored
            // afterwards.
            ContainerControl?.SaveState();
            ContainerControl?.MakeGrid(crossTab.CrossTabInfo.Cross, pivot);
            ContainerControl?.RestoreState();

            // Writes the cross-tab back into the cache and stores a false converted state for this
            // pivot.
            StiPivotTableToCrossTabCache.Put(pivot, crossTab);
            StiPivotToConvertedStateCache.PutFalse(pivot);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeChild();
            
            base.Dispose(disposing);
        }

        private void TooltipHandler(object sender, StiPivotTableElementTooltipEventArgs e)
        {
            // A null sender means hide all tooltips.
            if (sender == null)
            {
                HideToolTips();
                return;
            }
            var point = e.Point;
            // The point is shifted by the container's position so the tooltip is placed relative
            // to this control.
            point.Offset(ContainerControl.Left, ContainerControl.Top);
            ShowToolTip(sender, point);
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            RefreshActionButtons();
        }

        private void MouseLeave(object sender, EventArgs e)
        {
            HideToolTips();
            RefreshActionButtons();
        }

        public void ExpandCollapse(bool expand)
        {
            ContainerControl.ExpandCollapse(expand);
        }

        private void StiPivotTableElementControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Points left of or above Child pass unchanged; others get the scroll value added. A
            // click at X=120 with Child.Left 0 and horizontal scroll 300 reaches the container as
            // 420.
            ContainerControl?.MouseClickInternal(e.X + (e.X < Child.Left ? 0 : (Child as StiScrollableControl).HorizontalScroll.Value),
                e.Y + (e.Y < Child.Top ? 0 : (Child as StiScrollableControl).VerticalScroll.Value));
            Invalidate();
        }

        private void StiPivotTableElementControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Reads the live cursor position rather than the event's. A negative coordinate means
            // the cursor is outside to the left or top, which is treated as leaving.
            var point = PointToClient(Cursor.Position);
            if (point.X >= 0 && point.Y >= 0)
            {
                ContainerControl?.pivotTableContainer.OnMouseMove(point.X + (point.X < Child.Left ? 0 : (Child as StiScrollableControl).HorizontalScroll.Value),
                    point.Y + (point.Y < Child.Top ? 0 : (Child as StiScrollableControl).VerticalScroll.Value));
            }
            else ContainerControl?.OnMouseLeave();
        }
        #endregion

        #region ToolTips
        private void ShowToolTip(object sender, Point point)
        {
            try
            {
                var contr = sender as StiPivotTableCell;
                // An empty tooltip shows nothing. The two kinds are exclusive: showing one hides
                // the other first.
                if (!string.IsNullOrEmpty(contr.Tooltip))
                {
                    if (contr.TooltipAsHyperlink)
                    {
                        tooltipHtml.Hide(this);
                        tooltipHyperlink.Show(contr.Tooltip, this, point);
                    }
                    else
                    {
                        tooltipHyperlink.Hide(this);
                        tooltipHtml.ShowHtml(contr.Tooltip, this, point);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors while showing are reported through the exception provider instead of
                // propagating.
                StiExceptionProvider.Show(e);
            }
        }

        private void HideToolTips()
        {
            tooltipHtml?.Hide(this);
            tooltipHyperlink?.Hide(this);
        }
        #endregion

        #region Constructor
        public StiPivotTableElementControl(IStiElement element)
            : base(element)
        {
            // These are removed in DisposeChild, not in Dispose directly.
            MouseMove += StiPivotTableElementControl_MouseMove;
            MouseClick += StiPivotTableElementControl_MouseClick;
        }
        #endregion
    }
}
