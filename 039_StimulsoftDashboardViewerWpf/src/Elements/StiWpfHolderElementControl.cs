using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    /// <summary>
    /// The frame of one element on the dashboard: it paints the element's background, border and title, places the
    /// element's control (Child) in the content rectangle below the title, and shows the element's action buttons
    /// (sort, columns, view states, filters, full screen, drill, view data, save) at its top right while the mouse is
    /// over it. The WPF side of the WinForms viewer's holder element control.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWpfHolderElementControl : StiWpfBaseElementControl, IStiActionButtons, IStiRefreshControl
    {
        #region Properties.IStiActionButtons
        public Menu SaveButton { get; set; }

        public StiActionMenuItem MenuItemButton { get; set; }

        public StiActionButton ViewDataButton { get; set; }

        public Menu SortButton { get; set; }

        public StiActionMenuItem SortMenuItemButton { get; set; }

        public StiActionButton OpenFullScreenButton { get; set; }

        public StiActionButton DrillUpButton { get; set; }

        public StiActionButton DrillDownButton { get; set; }

        public StiActionButton DrillDownCancelButton { get; set; }

        public StiActionButton DrillDownSelectedButton { get; set; }

        public StiActionButton RemoveFilterButton { get; set; }

        public StiActionCheckBox FilterMultiOptionButton { get; set; }

        public StiActionButton CloseFullScreenButton { get; set; }

        public Menu SelectColumnsMenu { get; set; }

        public StiActionMenuItem SelectColumnsButton { get; set; }

        public List<StiActionButton> ViewStateButtons { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// The panel at the top right that holds the action buttons.
        /// </summary>
        public StackPanel StackPanelActions { get; }

        /// <summary>
        /// The control of the element.
        /// </summary>
        public FrameworkElement Child { get; }

        public StiWpfElementControl ElementChild => Child as StiWpfElementControl;

        public bool IsDrillSelectionActivated { get; set; }

        public StiTitle Title => (Element as IStiTitleElement)?.Title as StiTitle;

        private Grid grid;
        #endregion

        #region IStiRefreshControl
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender != Element) return;

            RefreshChildLocation();

            (Child as IStiRefreshControl)?.RefreshControl(sender, e);
            InvalidateVisual();
        }
        #endregion

        #region Methods
        public void RefreshActionButtons()
        {
            StiWpfActionButtonsHelper.RefreshButtonsVisibility(Viewer, this, Element, IsMouseOver);
        }

        public void RefreshStatus(bool checkProgressStatus)
        {
            ElementChild?.RefreshStatus(checkProgressStatus);
        }

        public void RemoveFilter()
        {
            ElementChild?.RemoveFilter();
        }

        public void SwitchFilterMultiOption()
        {
            ElementChild?.SwitchFilterMultiOption();
        }

        /// <summary>
        /// Places the child in the content rectangle: inside the border and below the title.
        /// </summary>
        private void RefreshChildLocation()
        {
            if (Child == null || ActualWidth <= 0 || ActualHeight <= 0) return;

            var width = (int)ActualWidth;
            var height = (int)ActualHeight;
            var contentRect = StiWpfElementControlPainter.GetContentRect(Element, new System.Drawing.Rectangle(0, 0, width, height));

            Child.Margin = new Thickness(contentRect.X, contentRect.Y,
                System.Math.Max(0, width - contentRect.Right), System.Math.Max(0, height - contentRect.Bottom));
        }
        #endregion

        #region Methods.override
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            if (Title == null || !(Element is StiElement element)) return;

            var rect = new System.Drawing.Rectangle(0, 0, (int)ActualWidth, (int)ActualHeight);
            StiWpfElementControlPainter.PaintTitle(drawingContext, element, rect, Title);
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            RefreshChildLocation();
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            RefreshActionButtons();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshActionButtons();
        }
        #endregion

        #region Constructors
        public StiWpfHolderElementControl(StiWpfDashboardViewerControl viewer, IStiElement element, FrameworkElement child,
            bool showActionButtons = true) : base(viewer, element)
        {
            Child = child;

            StackPanelActions = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top
            };

            grid = new Grid();
            if (child != null)
                grid.Children.Add(child);
            grid.Children.Add(StackPanelActions);

            Content = grid;

            if (showActionButtons)
                StiWpfActionButtonsHelper.CreateActionButtons(this, element);

            RefreshActionButtons();
        }
        #endregion
    }
}
