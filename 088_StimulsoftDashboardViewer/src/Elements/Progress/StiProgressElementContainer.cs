/*
 * Hosts a StiProgressControl and switches where it lives according to the atom's iteration count.
 * With more than one iteration, the control sits undocked inside a scrollable panel. With exactly
 * one, it fills this container directly. On each data refresh and on each size change of the
 * scrollable panel, the visible area is measured and passed to the control's RecalculateSize.
 * Mouse events from both children refresh the element's action buttons, and DisposeChild detaches
 * every handler attached at creation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Elements.Progress
{
    [ToolboxItem(false)]
    public class StiProgressElementContainer : StiElementControl, IStiRefreshControl
    {
        #region Properties
        /// <summary>
        /// Repaints only when the update event comes from this container's own element.
        /// </summary>
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == this.Element)
            {
                this.Refresh();
            }
        }

        private StiProgressControl ProgressControl { get; set; }

        private StiScrollableControl Scrollable
        {
            get
            {
                return this.Child as StiScrollableControl;
            }
            set
            {
                this.Child = value;
            }
        }
        #endregion

        #region Methods
        public override void CreateChild()
        {
            // Both children are built, but only the progress control is added at first. The
            // scrollable panel is kept as Child until a refresh moves the control into it.
            this.CreateScrollableContainer();
            this.CreateSingleControl();

            this.Controls.Add(this.ProgressControl);
        }

        public override void DisposeChild()
        {
            // Handlers are detached before each child is disposed, and the references are nulled
            // so a later call skips them.
            base.DisposeChild();

            if (this.Scrollable != null)
            {
                this.Scrollable.SizeChanged -= this.Child_SizeChanged;
                this.Scrollable.MouseEnter -= this.Child_RefreshActionButtons;
                this.Scrollable.MouseLeave -= this.Child_RefreshActionButtons;
                this.Scrollable.MouseMove -= this.Child_RefreshActionButtons;
                this.Scrollable.Dispose();
                this.Scrollable = null;
            }

            if (this.ProgressControl != null)
            {
                this.ProgressControl.MouseEnter -= this.Child_RefreshActionButtons;
                this.ProgressControl.MouseLeave -= this.Child_RefreshActionButtons;
                this.ProgressControl.MouseMove -= this.Child_RefreshActionButtons;
                this.ProgressControl.Dispose();
                this.ProgressControl = null;
            }
        }

        private void CreateScrollableContainer()
        {
            this.Scrollable = new StiScrollableControl(Element) { Dock = DockStyle.Fill };
            this.Scrollable.SizeChanged += this.Child_SizeChanged;
            this.Scrollable.MouseEnter += this.Child_RefreshActionButtons;
            this.Scrollable.MouseLeave += this.Child_RefreshActionButtons;
            this.Scrollable.MouseMove += this.Child_RefreshActionButtons;
        }

        private void CreateSingleControl()
        {
            this.ProgressControl = new StiProgressControl(Element) { Dock = DockStyle.Fill };
            this.ProgressControl.MouseEnter += this.Child_RefreshActionButtons;
            this.ProgressControl.MouseLeave += this.Child_RefreshActionButtons;
            this.ProgressControl.MouseMove += this.Child_RefreshActionButtons;
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table sets the no-result state and an empty table sets the empty-data state;
            // these two flags never both hold.
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            this.ProgressControl?.RefreshChild(dataTable);

            // More than one iteration puts the control inside the scrollable panel; exactly one
            // puts it back to fill this container; zero leaves the layout as it is.
            if (this.ProgressControl.ProgressAtom.Iterations.Count > 1)
            {
                this.SwitchToSingleControl();
            }
            else if (this.ProgressControl.ProgressAtom.Iterations.Count > 0)
            {
                this.SwitchToScrollableContainer();
            }

            this.RecalculateSize();
        }

        private void SwitchToSingleControl()
        {
            // Does nothing if already nested. Otherwise the control is undocked at the origin so
            // its own size, set by RecalculateSize, can exceed the panel and scroll.
            if (this.ProgressControl.Parent == this.Scrollable) return;

            this.Controls.Clear();
            this.ProgressControl.Dock = DockStyle.None;
            this.ProgressControl.Location = new Point(0, 0);
            this.Scrollable.Controls.Add(this.ProgressControl);
            this.Controls.Add(this.Scrollable);
        }

        private void SwitchToScrollableContainer()
        {
            // Does nothing unless the control is nested; otherwise both control lists are cleared
            // and the control is docked to fill this container.
            if (this.ProgressControl.Parent != this.Scrollable) return;

            this.Controls.Clear();
            this.Scrollable.Controls.Clear();
            this.ProgressControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.ProgressControl);
        }

        private void RecalculateSize()
        {
            // The current scroll offsets are added back so the size stays the same whatever the
            // scroll position. A fixed 18 pixels is removed from the width, plus the width of any
            // visible vertical bar and the height of any visible horizontal bar. For example, a
            // 300×200 panel, unscrolled, with a 17-pixel vertical bar gives 265×200.
            var rect = new Rectangle(0, 0, this.Scrollable.Width + this.Scrollable.HorizontalScroll.Value - 18 - (this.Scrollable.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0), this.Scrollable.Height + this.Scrollable.VerticalScroll.Value - (this.Scrollable.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // The scroll position goes back to the start once the size has been measured.
            this.Scrollable.HorizontalScroll.Value = 0;
            this.Scrollable.VerticalScroll.Value = 0;

            this.ProgressControl?.RecalculateSize(rect);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeChild();
            }

            base.Dispose(disposing);
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            this.RefreshActionButtons();
        }

        private void Child_SizeChanged(object sender, EventArgs e)
        {
            this.RecalculateSize();
            // Toggling AutoScroll off and on makes the panel lay out its scroll bars again for the
            // new child size.
            this.Scrollable.AutoScroll = false;
            this.Scrollable.AutoScroll = true;
        }
        #endregion

        public StiProgressElementContainer(IStiElement element) : base(element)
        {
        }
    }
}
