/*
 * Hosts a gauge control in an element control and places it either directly or inside an
 * auto-scrolling ScrollViewer, depending on the atom's iteration count. CreateChild has to run
 * before RefreshChild, because the refresh and switch methods use the control and scroll viewer it
 * creates. On refresh, the first iteration's PreviousAnimations are saved onto the element before
 * the child atom is rebuilt from the new table. RefreshControl re-renders the atom and repaints
 * when the update is for this element.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Gauge
{
    using Stimulsoft.Dashboard.Drawing;
    using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
    using Stimulsoft.Report.Dashboard;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Gauge;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Controls;

    [ToolboxItem(false)]
    public class StiWpfGaugeElementControl : StiWpfElementControl, IStiRefreshControl
    {
        #region Properties
        private StiWpfGaugeControl GaugeControl { get; set; }

        private ScrollViewer Scrollable { get; set; }

        #endregion

        #region Methods

        public override void CreateChild()
        {
            this.GaugeControl = new StiWpfGaugeControl(this.Viewer, this.Element);

            this.Scrollable = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Tag = Element,
            };

            this.GaugeControl.MouseEnter += (a, b) => this.RefreshActionButtons();
            this.GaugeControl.MouseLeave += (a, b) => this.RefreshActionButtons();
        }

        public override void RefreshChild(Stimulsoft.Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table means no result. A non-null empty table means empty data. Any other
            // table clears both flags.
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            // If the control or the atom is missing, the lifted comparison is false and the copy
            // is skipped.
            if (this.GaugeControl?.Atom?.Iterations.Count > 0)
            {
                ((IStiGaugeElement)this.Element).PreviousAnimations = this.GaugeControl.Atom.Iterations.FirstOrDefault().Gauge.PreviousAnimations;
            }

            this.GaugeControl?.RefreshChild(dataTable);

            // Several iterations wrap the control in the scroll viewer; exactly one places it
            // directly; zero keeps the current layout.
            if (this.GaugeControl.Atom.Iterations.Count > 1)
            {
                SwitchToScrollableContainer();
            }
            else if (this.GaugeControl.Atom.Iterations.Count > 0)
            {
                SwitchToSingleControl();
            }
        }

        /// <summary>
        /// The control is removed from the scroll viewer first, because a WPF element can have only
        /// one logical parent.
        /// </summary>
        private void SwitchToSingleControl()
        {
            this.Scrollable.Content = null;
            Content = this.GaugeControl;
        }

        private void SwitchToScrollableContainer()
        {
            // Content is cleared before the control goes into the scroll viewer, so it leaves this
            // control first.
            Content = null;
            this.Scrollable.Content = this.GaugeControl;
            Content = this.Scrollable;
        }

        /// <summary>
        /// Only updates whose sender is this very element instance trigger a re-render.
        /// </summary>
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && this.GaugeControl != null)
            {
                this.GaugeControl.Atom.Render();
                this.GaugeControl?.InvalidateVisual();
            }
        }

        #endregion

        public StiWpfGaugeElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {

        }
    }
}
