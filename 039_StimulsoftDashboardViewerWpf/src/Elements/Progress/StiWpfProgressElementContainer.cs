/*
 * Hosts the progress control and decides after each data refresh whether to show it directly or
 * inside an auto-scrolling viewer. CreateChild must run before RefreshChild, since it builds both
 * the progress control and the scroll viewer that the switch methods rely on. RefreshChild
 * rebuilds the child's atom from the new table and then picks the layout from the atom's iteration
 * count. Mouse enter and leave on the child both refresh the action buttons.
 */
using System;
using System.Windows;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Progress
{
    public class StiWpfProgressElementContainer : StiWpfElementControl, IStiRefreshControl
    {
        #region IStiRefreshControl
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Updates raised for any other sender are ignored, so only this container's own
            // element causes a redraw.
            if (sender == this.Element)
            {
                InvalidateVisual();
            }
        }
        #endregion

        #region Properties
        private StiWpfProgressControl ProgressControl { get; set; }

        private StiScrollViewer Scrollable { get; set; }
        #endregion

        #region CreateChild
        public override void CreateChild()
        {
            this.ProgressControl = new StiWpfProgressControl(this.Viewer, this.Element);
            this.Scrollable = new StiScrollViewer()
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Tag = this.Element
            };

            // Both handlers call the same refresh, so the action buttons are recomputed whenever
            // the pointer enters or leaves the progress control.
            this.ProgressControl.MouseEnter += (a, b) => RefreshActionButtons();
            this.ProgressControl.MouseLeave += (a, b) => RefreshActionButtons();
        }
        #endregion

        #region Methods.override
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table sets the no-result flag before the child rebuilds its atom.
            this.IsShowNoResult = dataTable == null;

            this.ProgressControl?.RefreshChild(dataTable);

            // More than one iteration wraps the control in the scroll viewer. Exactly one
            // iteration shows it directly. Zero iterations keep the current content.
            if (this.ProgressControl.Atom.Iterations.Count > 1)
            {
                SwitchToScrollableContainer();
            }
            else if (this.ProgressControl.Atom.Iterations.Count > 0)
            {
                SwitchToSingleControl();
            }
        }

        private void SwitchToSingleControl()
        {
            // Content is cleared first and the scroll viewer is emptied next, so the progress
            // control has no parent when it becomes the direct content. A WPF element can have
            // only one logical parent at a time.
            this.Content = null;
            this.Scrollable.Content = null;
            this.Content = this.ProgressControl;
        }

        private void SwitchToScrollableContainer()
        {
            // Clearing Content first detaches the progress control when it was the direct content,
            // so it can be placed inside the scroll viewer.
            this.Content = null;
            this.Scrollable.Content = this.ProgressControl;
            this.Content = this.Scrollable;
        }
        #endregion

        #region Constructors
        public StiWpfProgressElementContainer(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {

        }
        #endregion
    }
}
