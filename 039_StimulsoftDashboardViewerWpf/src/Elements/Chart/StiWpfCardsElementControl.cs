/*
 * Shows a dashboard element's cards inside an auto-scrolling WPF ScrollViewer and keeps them sized
 * to this host. CreateChild builds the cards control and its scroller. RefreshChild passes the
 * data table down, sets the no-result and empty-data flags, then recomputes the size. Each
 * SizeChanged also recomputes the size. Refresh and resize have no effect on the cards until
 * CreateChild has run, because both skip a null cards control.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements;
using Stimulsoft.Report.Dashboard;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Report.Dashboard.Helpers;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Dashboard.Viewer;
using System.Windows.Media;
using Stimulsoft.Dashboard.Viewer.Wpf;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Chart
{
    public class StiWpfCardsElementControl : StiWpfElementControl, IStiRefreshControl
    {
        public virtual void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            // Repaints only for updates raised by this control's own element; other senders are
            // ignored.
            if (sender == this.Element)
            {
                InvalidateVisual();
            }
        }

        private StiWpfCardsControl CardsControl { get; set; }
        
        private ScrollViewer Scrollable { get; set; }

        public override void CreateChild()
        {
            CardsControl = new StiWpfCardsControl(Viewer, Element);
            
            this.Scrollable = new ScrollViewer
            {
                Content = CardsControl,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Tag = Element
            };
            
            // Entering or leaving the cards area re-evaluates the action buttons.
            CardsControl.MouseEnter += (a, b) => RefreshActionButtons();
            CardsControl.MouseLeave += (a, b) => RefreshActionButtons();

            this.Content = Scrollable;
        }
        
        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table sets the no-result flag, and a non-null empty table sets the empty-data
            // flag, so at most one of the two is true.
            IsShowNoResult = dataTable == null;
            IsShowEmptyData = dataTable != null && dataTable.IsEmpty;

            CardsControl?.RefreshChild(dataTable);
            RecalculateSize();
        }

        private void This_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RecalculateSize();
        }

        private void RecalculateSize()
        {
            // Actual sizes are truncated to whole pixels, for example 300.7 becomes 300.
            var graphicsPosition = new Rectangle(0, 0, (int)this.ActualWidth, (int)this.ActualHeight);
            
            // Takes 16 pixels off the width only, so 300 becomes 284; widths of 16 or less are
            // passed unchanged.
            if (graphicsPosition.Width > 16)
                graphicsPosition.Width -= 16;

            CardsControl?.RecalculateSize(graphicsPosition);
        }
        public StiWpfCardsElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
            this.SizeChanged += This_SizeChanged;
        }
    }
}
