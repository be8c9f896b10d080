/*
 * Dashboard control for a cards element. It hosts a StiCardsControl inside a scrollable child,
 * passes each new data table to it and sizes it to the visible client area. Mouse enter, leave and
 * move on both the scroll host and the cards control refresh the action buttons, and Dispose
 * detaches those handlers. A size change of the host recalculates the layout and resets
 * AutoScroll.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements.Cards
{
    [ToolboxItem(false)]
    public class StiCardsElementControl : StiElementControl, IStiRefreshControl
    {
        #region IStiRefreshControl
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                // Refresh repaints at once instead of only invalidating.
                Refresh();
            }
        }
        #endregion

        #region Properties
        private StiCardsControl CardsControl { get; set; }

        private ScrollableControl Scrollable
        {
            get
            {
                return Child as ScrollableControl;
            }
        }
        #endregion

        #region Methods
        public override void CreateChild()
        {
            // Scrollable is read without a null check in RecalculateSize, so this child has to
            // exist before data or size updates arrive.
            Child = new StiScrollableControl(Element) { Dock = DockStyle.Fill };
            Child.SizeChanged += Child_SizeChanged;
            Child.MouseEnter += Child_RefreshActionButtons;
            Child.MouseLeave += Child_RefreshActionButtons;
            Child.MouseMove += Child_RefreshActionButtons;

            CardsControl = new StiCardsControl(Element) { Location = new Point(0, 0) };
            Child.Controls.Add(CardsControl);
            CardsControl.MouseEnter += Child_RefreshActionButtons;
            CardsControl.MouseLeave += Child_RefreshActionButtons;
            CardsControl.MouseMove += Child_RefreshActionButtons;

            Controls.Add(Child);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // Null data shows the no-result state, and a table without rows shows the empty-data
            // state; the two are never set together.
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            CardsControl?.RefreshChild(dataTable);
            RecalculateSize();
        }

        private void RecalculateSize()
        {
            // Visible area in content coordinates: the host's size plus its scroll offset, minus
            // the thickness of any visible scrollbar. For example, 300 wide, scrolled by 40, with
            // a 17-pixel vertical bar gives 300 + 40 - 17 = 323.
            var clientRect = new Rectangle(0, 0,
                Scrollable.Width + Scrollable.HorizontalScroll.Value - (Scrollable.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0),
                Scrollable.Height + Scrollable.VerticalScroll.Value - (Scrollable.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // The scroll position is reset to the top left before the cards are laid out again.
            Scrollable.HorizontalScroll.Value = 0;
            Scrollable.VerticalScroll.Value = 0;

            CardsControl?.RecalculateSize(clientRect);
        }
        #endregion

        #region Events
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Child != null)
                {
                    Child.SizeChanged -= Child_SizeChanged;
                    Child.MouseEnter -= Child_RefreshActionButtons;
                    Child.MouseLeave -= Child_RefreshActionButtons;
                    Child.MouseMove -= Child_RefreshActionButtons;                    
                }

                if (CardsControl != null)
                {
                    CardsControl.MouseEnter -= Child_RefreshActionButtons;
                    CardsControl.MouseLeave -= Child_RefreshActionButtons;
                    CardsControl.MouseMove -= Child_RefreshActionButtons;
                }
            }

            base.Dispose(disposing);
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            RefreshActionButtons();
        }

        private void Child_SizeChanged(object sender, EventArgs e)
        {
            RecalculateSize();

            // Turning AutoScroll off and back on makes the host recompute its scroll range for the
            // new content size.
            Scrollable.AutoScroll = false;
            Scrollable.AutoScroll = true;
        }
        #endregion

        #region  Constructors
        public StiCardsElementControl(IStiElement element)
            : base(element)
        {
        }
        #endregion
    }
}
