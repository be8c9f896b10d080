/*
 * Shows one report page inside a scrollable view of the WPF designer, and keeps the page visual,
 * its content area, the selection outline and the two rulers in step with the page's size, margins
 * and zoom. The constructor points every child visual back at this control, copies the grid
 * settings from the designer, and subscribes to the designer's zoom change, which Dispose removes
 * again. SetNewPage has to give Page a value before SetViewLocation, SetPageVisualLocation or a
 * non-empty SelectedRectangle can work. All geometry is converted to hundredths of an inch, and
 * the content area is the page less its margins. Mouse handlers select the report on an empty
 * click, zoom with Ctrl+wheel, and open report setup on a double-click outside the page.
 */
#region Usings
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
#endregion

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public partial class StiPageViewControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Records whether the rulers are visible; CheckRulers sets it, and the scroll handler
        /// reads it so that hidden rulers are not updated.
        /// </summary>
        internal bool ShowRules = true;
        /// <summary>
        /// Kept in page units, so the equality test in the setter compares unconverted values.
        /// </summary>
        private RectangleD selectedRectangle;

        #endregion

        #region Properties.Internal
        internal StiDesignerControl Designer;
        internal StiPage Page { get; private set; }
        internal StiPage LastPage;
        #endregion

        #region Properties.Public
       
        /// <summary>
        /// The setter ignores a value equal to the current one and hides the outline for an empty
        /// rectangle. Otherwise it converts the rectangle to hundredths of an inch and shifts it by
        /// the left and top margins, because the rectangle is relative to the content area. For
        /// example, a Left of 100 with a left margin of 50 puts the outline at X 150. A non-empty
        /// value needs Page to be set.
        /// </summary>
        public RectangleD SelectedRectangle
        {
            set
            {
                if (value.Equals(this.selectedRectangle))
                    return;

                this.selectedRectangle = value;
                if (value.IsEmpty)
                {
                    this.selectionVisual.Hide();
                }
                else
                {
                    // Converts before use, so Width and Height share units with the translate
                    // values below.
                    value = Page.Unit.ConvertToHInches(value);

                    double left = Page.Unit.ConvertToHInches(Page.Margins.Left);
                    double top = Page.Unit.ConvertToHInches(Page.Margins.Top);

                    this.selectionVisual.TT.X = value.Left + left;
                    this.selectionVisual.TT.Y = value.Top + top;
                    this.selectionVisual.Width = value.Width;
                    this.selectionVisual.Height = value.Height;

                    this.selectionVisual.Show();
                }
            }
            get
            {
                return this.selectedRectangle;
            }
        }
       
        #endregion

        #region Methods
        /// <summary>
        /// Passes the theme change on to the rulers; the null-conditional calls tolerate either
        /// ruler being null.
        /// </summary>
        internal void ThemeChanged()
        {
            this.verRollerLine?.ThemeChanged();
            this.horRollerLine?.ThemeChanged();
        }
     
        /// <summary>
        /// Scrolls over 200 ms so the component's rectangle, scaled by the zoom, reaches the
        /// top-left of the view. Rect.Empty from the content visual means the component was not
        /// located, and then nothing happens.
        /// </summary>
        public void ScrollToSelectionCompoment(StiComponent component)
        {
            Rect rect = this.pageContentVisual.GetRect(component);
            if (rect != Rect.Empty)
            {
                this.ScrollViewer.AnimateTo(rect.X * this.Page.Zoom, rect.Y * this.Page.Zoom, new TimeSpan(0, 0, 0, 0, 200), new TimeSpan(0, 0, 0, 0, 0));

                // Fires at 250 ms, after the 200 ms animation ends, so the rulers read the final
                // scroll offset. It stops itself on its first tick and so runs once.
                var dispatcherTimerGoTo = new DispatcherTimer();
                dispatcherTimerGoTo.Interval = TimeSpan.FromMilliseconds(250);
                dispatcherTimerGoTo.Tick += (a, b) => {
                    this.Designer.PageViewControl.horRollerLine.UpdateRollerPosition();
                    this.Designer.PageViewControl.verRollerLine.UpdateRollerPosition();

                    dispatcherTimerGoTo.Stop();
                };
                dispatcherTimerGoTo.Start();
            }
        }

        /// <summary>
        /// Matches the ruler panels to the report's ShowRulers flag. When they are shown, they are
        /// redrawn and repositioned, because the scroll handler skipped them while ShowRules was
        /// false.
        /// </summary>
        internal void CheckRulers()
        {
            if (this.Designer.Report.Info.ShowRulers)
            {
                this.panelHorRollerLine.Visibility = Visibility.Visible;
                this.panelVerRollerLine.Visibility = Visibility.Visible;
                this.ShowRules = true;

                this.Designer.PageViewControl.horRollerLine.InvalidateVisual();
                this.Designer.PageViewControl.verRollerLine.InvalidateVisual();
                this.Designer.PageViewControl.horRollerLine.UpdateRollerPosition();
                this.Designer.PageViewControl.verRollerLine.UpdateRollerPosition();
            }
            else
            {
                this.panelHorRollerLine.Visibility = Visibility.Collapsed;
                this.panelVerRollerLine.Visibility = Visibility.Collapsed;
                this.ShowRules = false;
            }
        }

        #region SetNewPage
        /// <summary>
        /// Stores the page, its index in the report's page list, a clone of its border and its
        /// snap-to-grid flag for the visuals, then redraws. Sizes and margins are left to
        /// SetPageVisualLocation.
        /// </summary>
        internal void SetNewPage(StiPage newPage)
        {
            this.Page = newPage;
            this.PageVisual.PageIndex = newPage.Report.Pages.IndexOf(newPage);
            this.pageContentVisual.StoredBorder = newPage.Border.Clone() as StiBorder;
            this.pageContentVisual.StoredSnapPageWidthToGrid = newPage.IsSnapPageWidthToGrid();
            this.pageContentVisual.InvalidateVisual();
            this.PageVisual.InvalidateVisual();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unsubscribes from the designer's zoom event so the designer no longer references this
        /// control, then disposes the page visual.
        /// </summary>
        public void Dispose()
        {
            if (this.Designer != null)
                this.Designer.ZoomChanged -= this.OnZoomChanged;

            this.PageVisual.Dispose();
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Sizes the view to the page at the current zoom plus 20, which pairs with the Left and
        /// Top of 10 set in the constructor. For example, a width of 827 at zoom 1.5 gives 1260.5.
        /// </summary>
        public void SetViewLocation()
        {
            Rect pageRect = StiPageViewHelper.GetPageViewLocation(Page, false);            
            if (Page == null) return;

            View.HorizontalAlignment = HorizontalAlignment.Left;
            View.VerticalAlignment = VerticalAlignment.Top;

            View.Width = pageRect.Width * Page.Zoom + 20;
            View.Height = pageRect.Height * Page.Zoom + 20;
        }

        public void SetPageVisualLocation()
        {
            this.SetPageVisualLocation(true);
        }

        /// <summary>
        /// Sizes the page visual to the unscaled page. When setMargins is false it keeps the
        /// margins set earlier. The content rectangle starts at the margins plus the pixel offset,
        /// truncated to whole numbers, and spans the page less the margins.
        /// </summary>
        public void SetPageVisualLocation(bool setMargins)
        {
            if (Page == null) return;

            Rect pageRect = StiPageViewHelper.GetPageViewLocation(Page, false);
            var unit = Page.Unit;
            PageVisual.Width = pageRect.Width;
            PageVisual.Height = pageRect.Height;
            PageVisual.StoredPageWidth = unit.ConvertToHInches(Page.DisplayRectangle.Width);
            PageVisual.StoredPageHeight = unit.ConvertToHInches(Page.DisplayRectangle.Height);

            if (setMargins)
            {
                var margins = Page.Margins;
                double marginLeft = unit.ConvertToHInches(margins.Left);
                double marginRight = unit.ConvertToHInches(margins.Right);
                double marginTop = unit.ConvertToHInches(margins.Top);
                double marginBottom = unit.ConvertToHInches(margins.Bottom);
                PageVisual.MarginLeft = marginLeft;
                PageVisual.MarginRight = marginRight;
                PageVisual.MarginTop = marginTop;
                PageVisual.MarginBottom = marginBottom;
            }

            Point offset = StiPixelOffsetHelper.GetPixelOffset(PageVisual);            
            double w = pageRect.Width - PageVisual.MarginLeft - PageVisual.MarginRight;
            double h = pageRect.Height - PageVisual.MarginTop - PageVisual.MarginBottom;
            // Margins larger than the page give a size of zero, because a WPF Rect rejects a
            // negative width or height.
            if (w < 0) w = 0;
            if (h < 0) h = 0;
            pageContentVisual.Rect = new Rect((int)(PageVisual.MarginLeft + offset.X), (int)(PageVisual.MarginTop + offset.Y), w, h);

            this.pageContentVisual.InvalidateVisual();
        }

        #endregion

        #region Events
        /// <summary>
        /// A click on the empty scroll area clears the selection, selects the report itself and
        /// brings up its properties in the property grid.
        /// </summary>
        private void OnScrollViewerContentMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.Designer.Report == null)
                return;

            this.Designer.Report.ResetSelection();
            this.Designer.Report.Select();
            this.Designer.ActivePanelService = this.Designer.PropertiesPanelService;
            this.Designer.PropertiesPanelService.Activate();
            this.Designer.PropertiesPanelService.SelectPanel();
            this.Designer.AddSelectedToPropertyGrid();

            this.Designer.Refresh();
        }

        private void OnZoomChanged(object sender, EventArgs e)
        {
            this.SetViewLocation();
        }

        /// <summary>
        /// Forwards scrolling to the rulers only while they are shown.
        /// </summary>
        private void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (this.ShowRules)
            {
                this.horRollerLine.OnScroll(sender, e);
                this.verRollerLine.OnScroll(sender, e);
            }
        }

        /// <summary>
        /// Ctrl+wheel changes the zoom by an amount proportional to the current zoom. From zoom
        /// 1.0, a delta of 120 gives 1120/1000 = 1.12; from 2.0 it gives 2240/1000 = 2.24. The
        /// result is rounded to two places, kept between 0.1 and 10, and written to the toolbar
        /// slider as a percentage.
        /// </summary>
        private void OnViewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Designer.PageViewControl != null)
            {
                if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
                {
                    StiPage page = Designer.Report.GetCurrentPage();
                    double zoom = page.Zoom * 1000;
                    zoom += e.Delta * page.Zoom;
                    zoom = Math.Round(zoom / 1000, 2);
                    if (zoom < 0.1) zoom = 0.1;
                    if (zoom > 10) zoom = 10;
                    Designer.ZoomToolbarService.SliderZoom.Value = zoom * 100;
                    e.Handled = true;
                }
            }
        }

        private void OnScrollViewerPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var p = e.GetPosition(this);
            var pageSize = this.View.RenderSize;
            // The position is taken relative to this control, so a point beyond the view's
            // rendered width or height lies outside the page.
            if ((p.X > pageSize.Width) | (p.Y > pageSize.Height))
            {
                StiActions.MainMenu.InvokeReportSetup(this.Designer);
                e.Handled = true;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Returns right after InitializeComponent in the XAML designer, which has no designer
        /// control. The grid settings are copied only here.
        /// </summary>
        public StiPageViewControl(StiDesignerControl designer)
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Designer = designer;
            this.View.designer = designer;

            this.horRollerLine.PageView = this;
            this.verRollerLine.PageView = this;

            this.View.Left = 10;
            this.View.Top = 10;

            this.pageContentVisual.PageView = this;
            this.pageContentVisual.StoredShowGrid = this.Designer.Info.ShowGrid;
            this.pageContentVisual.GridOpacity = this.Designer.Info.ShowGrid ? 1 : 0;
            this.pageContentVisual.StoredGridMode = this.Designer.Info.GridMode;
            this.pageContentVisual.StoredGridSizeCm = this.Designer.Info.GridSizeCentimetres;
            this.pageContentVisual.StoredGridSizeHi = this.Designer.Info.GridSizeHundredthsOfInch;
            this.pageContentVisual.StoredGridSizeIn = this.Designer.Info.GridSizeInch;
            this.pageContentVisual.StoredGridSizeMm = this.Designer.Info.GridSizeMillimeters;
            this.pageContentVisual.StoredGridSizePx = this.Designer.Info.GridSizePixels;

            this.dimensionLocation.PageView = this;
            this.dimensionLeft.PageView = this;
            this.dimensionRight.PageView = this;
            this.dimensionTop.PageView = this;
            this.dimensionBottom.PageView = this;
            this.tableLines.PageView = this;
            this.selectionComponents.PageView = this;

            this.PageVisual.Designer = this.Designer;
            this.watermarkVisual.PageVisual = this.PageVisual;

            this.scrollViewerContent.MouseDown += this.OnScrollViewerContentMouseDown;
            // Removed again in Dispose.
            this.Designer.ZoomChanged += this.OnZoomChanged;
        }
        #endregion
    }
}
