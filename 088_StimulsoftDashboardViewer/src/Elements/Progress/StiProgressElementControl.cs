/*
 * Hosts a progress dashboard element inside a scrollable container and keeps it sized to the
 * visible area. CreateChild builds the container and the progress control, and routes mouse events
 * from both to an action-button refresh. RefreshChild passes new data down and then resizes, and
 * the container's size changes trigger the same recalculation. CreateChild must run before
 * RefreshChild or any resize, because RecalculateSize reads the container directly. Dispose
 * detaches the handlers that CreateChild attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements.Progress
{
    [ToolboxItem(false)]
    public class StiProgressElementControl : StiElementControl
    {
        #region Properties
        private StiProgressControl ProgressControl { get; set; }

        private ScrollableControl Scrollable => Child as ScrollableControl;
        #endregion

        #region Methods

        public override void CreateChild()
        {
            this.Child = new StiScrollableControl(this.Element) { Dock = DockStyle.Fill };
            this.Child.SizeChanged += this.Child_SizeChanged;
            this.Child.MouseEnter += this.Child_RefreshActionButtons;
            this.Child.MouseLeave += this.Child_RefreshActionButtons;
            this.Child.MouseMove += this.Child_RefreshActionButtons;

            // The progress control is placed at the origin, and RecalculateSize resets the scroll
            // offsets to zero so that point stays the visible top-left.
            this.ProgressControl = new StiProgressControl(this.Element) { Location = new Point(0, 0) };
            this.Child.Controls.Add(this.ProgressControl);

            this.ProgressControl.MouseEnter += this.Child_RefreshActionButtons;
            this.ProgressControl.MouseLeave += this.Child_RefreshActionButtons;
            this.ProgressControl.MouseMove += this.Child_RefreshActionButtons;

            this.Controls.Add(this.Child);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table shows the no-result state, and a non-null empty table shows the
            // empty-data state; both are false when rows exist.
            this.IsShowNoResult = dataTable == null;
            this.IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            this.ProgressControl?.RefreshChild(dataTable);
            this.RecalculateSize();
        }

        private void RecalculateSize()
        {
            // The size is the visible extent plus the current scroll offset, minus 18 and any
            // visible scroll bar; e.g. width 300, offset 0, vertical bar 17 wide gives 300 - 18 -
            // 17 = 265.
            var size = new Rectangle(0, 0,
                this.Scrollable.Width + this.Scrollable.HorizontalScroll.Value - 18 - (this.Scrollable.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0),
                this.Scrollable.Height + this.Scrollable.VerticalScroll.Value - (this.Scrollable.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // The offsets are cleared only after they have been added into the size above.
            this.Scrollable.HorizontalScroll.Value = 0;
            this.Scrollable.VerticalScroll.Value = 0;

            this.ProgressControl?.RecalculateSize(size);
        }
        #endregion

        #region Events

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.Child != null)
                {
                    this.Child.SizeChanged -= this.Child_SizeChanged;
                    this.Child.MouseEnter -= this.Child_RefreshActionButtons;
                    this.Child.MouseLeave -= this.Child_RefreshActionButtons;
                    this.Child.MouseMove -= this.Child_RefreshActionButtons;
                }

                if (this.ProgressControl != null)
                {
                    this.ProgressControl.MouseEnter -= this.Child_RefreshActionButtons;
                    this.ProgressControl.MouseLeave -= this.Child_RefreshActionButtons;
                    this.ProgressControl.MouseMove -= this.Child_RefreshActionButtons;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Any mouse enter, leave or move over the container or the progress control refreshes the
        /// action buttons.
        /// </summary>
        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            this.RefreshActionButtons();
        }

        private void Child_SizeChanged(object sender, EventArgs e)
        {
            this.RecalculateSize();

            // Turning AutoScroll off and on makes the container recompute its scroll bars for the
            // resized progress control.
            this.Scrollable.AutoScroll = false;
            this.Scrollable.AutoScroll = true;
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
