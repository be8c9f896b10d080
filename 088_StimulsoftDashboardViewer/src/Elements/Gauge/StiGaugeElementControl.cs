/*
 * Hosts a dashboard gauge in a Windows Forms control and keeps it sized, animated and redrawn.
 * CreateChild builds a gauge control and a scrollable container. RefreshChild feeds each data
 * table to the gauge, then moves the gauge into the container when there are two or more
 * iterations, or back to filling this control when there is exactly one. Each refresh restarts the
 * shared animation engine and recomputes the room given to the gauge. Dispose tears down the child
 * controls before releasing the engine.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters.Context.Animation;
using StimulsoftDashboardGaugeElement = Stimulsoft.Report.Dashboard.IStiGaugeElement;
using StimulsoftDashboardElement = Stimulsoft.Report.Dashboard.IStiElement;
using IRefreshControlGauge = Stimulsoft.Dashboard.Viewer.Elements.IStiRefreshControl;

namespace Stimulsoft.Dashboard.Viewer.Elements.Gauge
{
    [ToolboxItem(false)]
    public class StiGaugeElementControl : StiElementControl, IRefreshControlGauge
    {
        #region IStiRefreshControl

        /// <summary>
        /// Reacts only to updates raised for this control's own element. Any running animation is
        /// completed, the atom is re-rendered and a repaint is queued, so the gauge shows its final
        /// state at once.
        /// </summary>
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                GaugeControl?.AnimationEngine?.Finish();
                GaugeControl?.Atom.Render();
                GaugeControl?.Invalidate();
            }
        }

        #endregion

        #region Properties

        private StiGaugeControl GaugeControl { get; set; }
        /// <summary>
        /// Backed by the base Child property, so the container is held there even while it is not
        /// in Controls.
        /// </summary>
        private StiScrollableControl Scrollable
        {
            get { return Child as StiScrollableControl; }
            set { Child = value; }
        }

        #endregion

        #region Create Component Control

        public override void CreateChild()
        {
            // Both controls exist from the start, but only the gauge is added here; the container
            // is attached later by SwitchToSingleControl when several iterations appear.
            CreateScrollableContainer();
            CreateSingleControl();

            Controls.Add(GaugeControl);
        }

        public override void DisposeChild()
        {
            base.DisposeChild();

            if (Scrollable != null)
            {
                Scrollable.SizeChanged -= Child_SizeChanged;
                Scrollable.MouseEnter -= Child_RefreshActionButtons;
                Scrollable.MouseLeave -= Child_RefreshActionButtons;
                Scrollable.MouseMove -= Child_RefreshActionButtons;

                Scrollable.Dispose();
                Scrollable = null;
            }

            if (GaugeControl != null)
            {
                GaugeControl.MouseEnter -= Child_RefreshActionButtons;
                GaugeControl.MouseLeave -= Child_RefreshActionButtons;
                GaugeControl.MouseMove -= Child_RefreshActionButtons;
                // The engine reference is detached before disposal, because the engine belongs to
                // this element control and is disposed with it.
                GaugeControl.AnimationEngine = null;

                GaugeControl.Dispose();
                GaugeControl = null;
            }
        }

        private void CreateScrollableContainer()
        {
            Scrollable = new StiScrollableControl(Element) { Dock = DockStyle.Fill };

            Scrollable.SizeChanged += Child_SizeChanged;
            Scrollable.MouseEnter += Child_RefreshActionButtons;
            Scrollable.MouseLeave += Child_RefreshActionButtons;
            Scrollable.MouseMove += Child_RefreshActionButtons;
        }

        private void CreateSingleControl()
        {
            GaugeControl = new StiGaugeControl(Element) { Dock = DockStyle.Fill, AnimationEngine = AnimationEngine };

            GaugeControl.MouseEnter += Child_RefreshActionButtons;
            GaugeControl.MouseLeave += Child_RefreshActionButtons;
            GaugeControl.MouseMove += Child_RefreshActionButtons;
        }

        #endregion

        #region Refresh

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            // The first iteration's previous animation state is copied onto the element before the
            // gauge control refreshes, so it still comes from the iterations of the last refresh.
            if (GaugeControl?.GaugeAtom?.Iterations.Count > 0)
                ((StimulsoftDashboardGaugeElement)Element).PreviousAnimations = GaugeControl.GaugeAtom.Iterations.FirstOrDefault()?.Gauge.PreviousAnimations;

            GaugeControl?.RefreshChild(dataTable);

            // With two or more iterations the gauge is undocked at the origin inside the scroll
            // container. With exactly one it fills this control directly. With none the current
            // layout is left as it is.
            if (GaugeControl.GaugeAtom.Iterations.Count > 1)
                SwitchToSingleControl();

            else if (GaugeControl.GaugeAtom.Iterations.Count > 0)
                SwitchToScrollableContainer();

            AnimationEngine.Start();
            RecalculateSize();
        }

        private void SwitchToSingleControl()
        {
            // Returns early when the gauge already sits in the container, so repeated refreshes do
            // not clear and rebuild the control tree.
            if (GaugeControl.Parent == Scrollable)
                return;

            Controls.Clear();

            GaugeControl.Dock = DockStyle.None;
            GaugeControl.Location = new Point(0, 0);

            Scrollable.Controls.Add(GaugeControl);
            Controls.Add(Scrollable);
        }

        private void SwitchToScrollableContainer()
        {
            if (GaugeControl.Parent != Scrollable)
                return;

            Controls.Clear();
            Scrollable.Controls.Clear();

            GaugeControl.Dock = DockStyle.Fill;
            Controls.Add(GaugeControl);
        }

        #endregion

        #region Recalculate

        private void RecalculateSize()
        {
            // The available size adds the current scroll offsets back in, then subtracts a fixed
            // 18 pixels and any visible scroll bar. For example, a 400 by 300 container at scroll
            // 0, with only a 17 pixel vertical bar shown, gives 400 + 0 - 18 - 17 = 365 by 300.
            var maxSize = new Rectangle(0,
                0,
                Scrollable.Width + Scrollable.HorizontalScroll.Value - 18 - (Scrollable.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0),
                Scrollable.Height + Scrollable.VerticalScroll.Value - (Scrollable.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // Scrolling returns to the origin because the offsets are already folded into the size
            // above.
            Scrollable.HorizontalScroll.Value = 0;
            Scrollable.VerticalScroll.Value = 0;

            GaugeControl?.RecalculateSize(maxSize);
        }

        #endregion

        #region Events

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Child controls go first, so the gauge drops its engine reference before the
                // engine itself is disposed.
                DisposeChild();

                if (AnimationEngine != null)
                {
                    AnimationEngine.Animation -= AnimationEngine_Animation;
                    AnimationEngine.Dispose();
                    AnimationEngine = null;
                }
            }

            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            RecalculateSize();

            // Re-renders after the resize so the atom's drawing matches the new size.
            GaugeControl?.Atom?.Render();
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            RefreshActionButtons();
        }

        private void Child_SizeChanged(object sender, EventArgs e)
        {
            RecalculateSize();

            // Turning AutoScroll off and on again makes the container re-evaluate its scroll range
            // against the resized gauge.
            Scrollable.AutoScroll = false;
            Scrollable.AutoScroll = true;
        }

        private void AnimationEngine_Animation(StiComponent component)
        {
            // The engine may animate other components, so the gauge is repainted only when the
            // animated component belongs to one of its iterations.
            if (GaugeControl.GaugeAtom.Iterations.Any(iteration => iteration.Gauge == component))
                GaugeControl.Invalidate();
        }

        #endregion

        #region Methods

        public StiGaugeElementControl(StimulsoftDashboardElement element)
            : base(element)
        {
            // The handler is subscribed in the constructor and unsubscribed in Dispose, which
            // also disposes the engine.
            AnimationEngine.Animation += AnimationEngine_Animation;
        }

        #endregion
    }
}
