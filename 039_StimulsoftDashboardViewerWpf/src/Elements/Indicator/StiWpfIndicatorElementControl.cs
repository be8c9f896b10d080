/*
 * Hosts an indicator control and keeps it sized to the space it fills. CreateChild has to run
 * first to create the control and the StiScrollViewer. RefreshChild sets the placeholder flags,
 * rebuilds the indicator from the data table, picks the container and then recalculates the size.
 * The SizeChanged handler, hooked in the constructor, recalculates on every resize. RefreshControl
 * only repaints, and only when the sender is this element.
 */
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Engine;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Base.Drawing;
using System.Windows.Media;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dashboard.Styles;

#pragma warning disable

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Indicator
{
    /// <summary>
    /// Hosts an indicator control, placed inside a scroll viewer when the atom has several
    /// iterations and directly when it has exactly one.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfIndicatorElementControl : StiWpfElementControl, IStiRefreshControl
    {
        #region IStiRefreshControl

        public virtual void RefreshControl(object sender, Stimulsoft.Report.Events.StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                this.InvalidateVisual();
            }
        }

        #endregion

        #region Properties

        private StiWpfIndicatorControl IndicatorControl { get; set; }

        private StiScrollViewer Scrollable { get; set; }

        #endregion

        #region Methods

        public override void CreateChild()
        {
            IndicatorControl = new StiWpfIndicatorControl(Viewer, this, Element);

            Scrollable = new StiScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                Tag = Element,
            };

            IndicatorControl.MouseEnter += (a, b) => RefreshActionButtons();
            IndicatorControl.MouseLeave += (a, b) => RefreshActionButtons();
        }

        /// <summary>
        /// The flags follow the same rule as the other element controls: a null table means no
        /// result, and an empty table means empty data.
        /// </summary>
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            IndicatorControl?.RefreshChild(dataTable);

            // Several iterations wrap the control in the scroll viewer; exactly one places it
            // directly; zero keeps whatever content was there before.
            if (IndicatorControl.IndicatorAtom.Iterations.Count > 1)
            {
                SwitchToScrollableContainer();
            }
            else if (IndicatorControl.IndicatorAtom.Iterations.Count > 0)
            {
                SwitchToSingleControl();
            }

            // Runs after the container choice, because RecalculateSize measures either the scroll
            // viewer or this control, depending on what is now the content.
            RecalculateSize();
        }

        /// <summary>
        /// Content is cleared and the control is then taken out of the scroll viewer, so it has
        /// only one parent when it goes back into Content.
        /// </summary>
        private void SwitchToSingleControl()
        {
            Content = null;
            Scrollable.Content = null;
            Content = IndicatorControl;
        }

        private void SwitchToScrollableContainer()
        {
            Content = null;
            Scrollable.Content = IndicatorControl;
            Content = Scrollable;
        }

        /// <summary>
        /// Passes the indicator the rectangle it may fill; the size depends on whether the scroll
        /// viewer is the current content.
        /// </summary>
        private void RecalculateSize()
        {
            if (Content == Scrollable)
            {
                // The scroll offsets are added, then 18 is subtracted from the width, along with
                // the system scroll bar width or height when that bar is visible. For example, a
                // width of 400 at offset 0 with a 17-pixel vertical bar gives 400 - 18 - 17 = 365.
                var rectangle = new System.Drawing.Rectangle(
                   0,
                   0,
                   (int)Scrollable.ActualWidth + (int)Scrollable.HorizontalOffset - 18 - (Scrollable.ComputedVerticalScrollBarVisibility == Visibility.Visible ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0),
                   (int)Scrollable.ActualHeight + (int)Scrollable.VerticalOffset - (Scrollable.ComputedHorizontalScrollBarVisibility == Visibility.Visible ? System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight : 0));

                // The scroll position goes back to the top-left after the offsets have been read.
                Scrollable.ScrollToVerticalOffset(0);
                Scrollable.ScrollToHorizontalOffset(0);

                // A width or height of zero or less skips the resize and keeps the indicator's
                // earlier size.
                if (rectangle.Width <= 0 || rectangle.Height <= 0) { return; }

                IndicatorControl?.RecalculateSize(rectangle);
            }
            else
            {
                // When the control is placed directly, it gets this control's rendered size, with
                // fractions cut off.
                var rectangle = new System.Drawing.Rectangle(
                   0,
                   0,
                   (int)ActualWidth,
                   (int)ActualHeight);
                IndicatorControl?.RecalculateSize(rectangle);
            }
        }
        #endregion


        private void StiWpfIndicatorElementControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            RecalculateSize();
        }

        public StiWpfIndicatorElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
            // Resizing runs RecalculateSize, so the indicator follows every layout change and not
            // only data refreshes.
            this.SizeChanged += StiWpfIndicatorElementControl_SizeChanged;
        }
    }
}
