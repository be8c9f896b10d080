/*
 * Hosts a dashboard indicator in a Windows Forms control and switches its layout by how many
 * iterations the latest data produced. CreateChild builds an indicator control and a scrollable
 * container but docks only the indicator. RefreshChild passes the data table on, then moves the
 * indicator into the container for two or more iterations, or back to filling this control for
 * exactly one. RecalculateSize then tells the indicator how much room it has and shows scroll bars
 * where it overflows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using IRefreshControlIndicator = Stimulsoft.Dashboard.Viewer.Elements.IStiRefreshControl;

namespace Stimulsoft.Dashboard.Viewer.Elements.Indicator
{
    [ToolboxItem(false)]
    public class StiIndicatorElementControl : StiElementControl, IRefreshControlIndicator
    {
        #region IStiRefreshControl

        /// <summary>
        /// Only updates raised for this control's own element trigger a full redraw.
        /// </summary>
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
                Refresh();
        }

        #endregion

        #region Properties

        private StiIndicatorControl IndicatorControl { get; set; }

        /// <summary>
        /// Backed by the base Child property, so the container is held there even before it is
        /// added to Controls.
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
            CreateScrollableContainer();
            CreateSingleControl();

            Controls.Add(IndicatorControl);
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

            if (IndicatorControl != null)
            {
                IndicatorControl.MouseEnter -= Child_RefreshActionButtons;
                IndicatorControl.MouseLeave -= Child_RefreshActionButtons;
                IndicatorControl.MouseMove -= Child_RefreshActionButtons;

                IndicatorControl.Dispose();
                IndicatorControl = null;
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
            IndicatorControl = new StiIndicatorControl(Element) { Dock = DockStyle.Fill };

            IndicatorControl.MouseEnter += Child_RefreshActionButtons;
            IndicatorControl.MouseLeave += Child_RefreshActionButtons;
            IndicatorControl.MouseMove += Child_RefreshActionButtons;
        }

        #endregion

        #region Refresh

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table selects the no-result state, while a non-null but empty table selects
            // the empty-data state.
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            IndicatorControl?.RefreshChild(dataTable);

            // With no iterations, neither switch runs and the current arrangement stays.
            if (IndicatorControl.IndicatorAtom.Iterations.Count > 1)
                SwitchToSingleControl();

            else if (IndicatorControl.IndicatorAtom.Iterations.Count > 0)
                SwitchToScrollableContainer();

            RecalculateSize();
        }

        private void SwitchToSingleControl()
        {
            // If the indicator is already inside the container, the tree is left alone so
            // refreshes do not rebuild it.
            if (IndicatorControl.Parent == Scrollable)
                return;

            Controls.Clear();

            // Docking is turned off and the control is placed at the origin so it can grow past
            // the container and be scrolled.
            IndicatorControl.Dock = DockStyle.None;
            IndicatorControl.Location = new Point(0, 0);

            Scrollable.Controls.Add(IndicatorControl);
            Controls.Add(Scrollable);
        }

        private void SwitchToScrollableContainer()
        {
            if (IndicatorControl.Parent != Scrollable)
                return;

            Controls.Clear();
            Scrollable.Controls.Clear();

            IndicatorControl.Dock = DockStyle.Fill;
            Controls.Add(IndicatorControl);
        }

        #endregion

        #region Recalculate

        private void RecalculateSize()
        {
            // The size offered adds back the current scroll offsets and subtracts any visible
            // scroll bar. For example, a 300 by 200 container scrolled down 40, with only a 17
            // pixel vertical bar shown, gives 283 by 240.
            var maxSize = new Rectangle(0,
                0,
                Scrollable.Width + Scrollable.HorizontalScroll.Value - (Scrollable.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0),
                Scrollable.Height + Scrollable.VerticalScroll.Value - (Scrollable.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0));

            // Scroll offsets are reset because they were folded into the size above; this runs
            // even when no indicator exists.
            Scrollable.HorizontalScroll.Value = 0;
            Scrollable.VerticalScroll.Value = 0;

            if (IndicatorControl == null)
                return;

            IndicatorControl.RecalculateSize(maxSize);

            // After the indicator resizes itself, scroll bars are forced on for any dimension
            // where it is larger than the container.
            if (IndicatorControl.Height > Scrollable.Height)
                Scrollable.VerticalScroll.Visible = true;

            if (IndicatorControl.Width > Scrollable.Width)
                Scrollable.HorizontalScroll.Visible = true;
        }

        #endregion

        #region Events

        protected override void Dispose(bool disposing)
        {
            // Child controls and their handlers are released before the base disposal.
            if (disposing)
                DisposeChild();

            base.Dispose(disposing);
        }

        private void Child_RefreshActionButtons(object sender, EventArgs e)
        {
            RefreshActionButtons();
        }

        private void Child_SizeChanged(object sender, EventArgs e)
        {
            RecalculateSize();

            // Turning AutoScroll off and on again makes the container re-evaluate its scroll range
            // for the new size.
            Scrollable.AutoScroll = false;
            Scrollable.AutoScroll = true;
        }

        #endregion

        #region Methods

        public StiIndicatorElementControl(IStiElement element)
            : base(element)
        {
        }

        #endregion
    }
}
