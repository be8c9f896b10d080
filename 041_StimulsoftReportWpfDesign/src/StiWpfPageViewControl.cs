/*
 * Hosts one report page in the designer as a scrollable view. The view holds the page visual, its
 * content area, rulers, dimension markers, table lines, the selection frame and quick buttons. The
 * constructor links every child back to this control, copies grid settings from the designer, and
 * subscribes to designer zoom changes; Dispose unsubscribes. SetViewLocation sizes the outer view
 * from page size times zoom plus fixed borders. SetPageVisualLocation sizes the page visual and
 * its margin-inset content area in hundredths of an inch. Page is resolved through the designer's
 * report by PageIndex, so most members need a designer and an index in range.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Context;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Data;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Логика взаимодействия для StiWpfPageViewControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiWpfPageViewControl : UserControl, IStiThemeCustom
    {
        #region Fields
        /// <summary>
        /// Owning designer; null when the control is created through the parameterless
        /// constructor.
        /// </summary>
        private StiWpfDesignerControl designer;
        /// <summary>
        /// Kept in page units before any conversion; it is compared against new values so that an
        /// unchanged selection does not move the frame.
        /// </summary>
        private RectangleD selectedRectangle;
        #endregion

        #region Properties
        public int PageIndex
        {
            get
            {
                // The index is stored on the page visual, not in this control.
                return this.PageVisual.PageIndex;
            }
            set
            {
                this.PageVisual.PageIndex = value;
            }
        }

        public StiPage Page
        {
            get
            {
                // Null when there is no designer, no report, or the index is past the last page.
                if (this.designer == null || this.designer.Report == null || this.designer.Report.Pages.Count <= this.PageIndex) return null;
                return this.designer.Report.Pages[this.PageIndex];
            }
        }

        public StiWpfDesignerControl Designer
        {
            get
            {
                return this.designer;
            }
            set
            {
                this.designer = value;
            }
        }

        public StiWpfPageVisual PageVisual
        {
            get
            {
                return this.pageVisual;
            }
        }

        public StiView View
        {
            get
            {
                return this.view;
            }
        }

        public Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer ScrollViewer
        {
            get
            {
                return this.scrollViewer;
            }
        }

        public RectangleD SelectedRectangle
        {
            get
            {
                return this.selectedRectangle;
            }
            set
            {
                if (value.Equals(this.selectedRectangle)) return;
                this.selectedRectangle = value;
                if (value.IsEmpty)
                {
                    this.selectionVisual.Hide();
                }
                else
                {
                    // A non-empty value needs Page to resolve. The rectangle is converted to
                    // hundredths of an inch and shifted by the left and top margins, because it is
                    // relative to the area inside the margins. Example: Left 50 with a left margin
                    // of 40 (both already in hundredths of an inch) puts the frame at 90.
                    value = this.Page.Unit.ConvertToHInches(value);
                    double marginLeft = this.Page.Unit.ConvertToHInches(this.Page.Margins.Left);
                    double marginTop = this.Page.Unit.ConvertToHInches(this.Page.Margins.Top);

                    this.selectionVisual.Left = value.Left + marginLeft;
                    this.selectionVisual.Top = value.Top + marginTop;
                    this.selectionVisual.Width = value.Width;
                    this.selectionVisual.Height = value.Height;

                    this.selectionVisual.Show();
                }
            }
        }
        #endregion

        #region Event handlers
        private void OnZoomChanged(object sender, EventArgs e)
        {
            // A zoom change resizes only the outer view; the page visual's own size is not
            // recomputed here.
            this.SetViewLocation();
        }

        private void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Both rulers rebuild from the new scroll offsets.
            this.horRollerLine.OnScroll(sender, e);
            this.verRollerLine.OnScroll(sender, e);
        }

        private void view_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel zoom applies only when a page tab is active (its index is below the code tab),
            // a current view exists and Ctrl is held. The Ctrl state is read through WinForms
            // ModifierKeys.
            if (this.designer.tabControlDesigner.SelectedIndex < this.designer.PageCodeIndex &&
                this.designer.PageView.GetCurrentPageView().view != null &&
                ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) > 0))
            {//Ctrl pressed
                // The step is proportional to the current zoom. Example: zoom 1.0 with delta 120
                // gives 1000 + 120 = 1120, then 1.12. Zoom 0.5 with delta -120 gives 500 - 60 =
                // 440, then 0.44. The result is clamped to 0.1..10.
                var zoom = designer.Report.GetCurrentPage().Zoom*1000;
                zoom += e.Delta*designer.Report.GetCurrentPage().Zoom;
                zoom = Math.Round(zoom/1000, 2);
                if (zoom < 0.1)
                    zoom = 0.1;
                if (zoom > 10.0)
                    zoom = 10.0;

                // Zoom is applied through the toolbar slider in percent, not set on the page
                // directly. Without the zoom service nothing changes, but the wheel event is still
                // marked handled.
                var service =
                    designer.Services.ToList()
                        .FirstOrDefault(x => x is StiWpfZoomToolbarService) as StiWpfZoomToolbarService;
                if (service != null)
                    service.sliderZoom.Value = zoom*100;

                // Marking the event handled keeps the scroll viewer from scrolling on the same
                // wheel turn.
                e.Handled = true;
            }
        }

        private void scrollViewer_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click to the right of or below the view's rendered size, outside the page
            // area, opens report setup.
            var p = e.GetPosition(this);
            var size = this.view.RenderSize;
            if ((p.X > size.Width) || (p.Y > size.Height))
            {
                StiActions.MainMenu.InvokeReportSetup(this.designer);
                e.Handled = true;
            }
        }
        #endregion

        #region Methods
        public void ScrollToSelectionCompoment(StiComponent component)
        {
            // Rect.Empty means the component has no rectangle in the content visual, and nothing
            // scrolls. Otherwise the scroll viewer animates to the component's position scaled by
            // zoom over 200 ms.
            var rect = this.pageContentVisual.GetRect(component);
            if (rect != Rect.Empty)
            {
                this.ScrollViewer.AnimateTo(
                    rect.X * this.Page.Zoom,
                    rect.Y * this.Page.Zoom,
                    new TimeSpan(0, 0, 0, 0, 200),
                    TimeSpan.Zero);

                // The timer fires once, 250 ms later, just after the 200 ms scroll animation. It
                // moves the ruler highlights and stops itself. It acts on the designer's current
                // page view, which is not necessarily this control.
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
                timer.Tick += (a, b) =>
                {
                    this.Designer.PageView.GetCurrentPageView().horRollerLine.UpdateRollerPosition();
                    this.Designer.PageView.GetCurrentPageView().verRollerLine.UpdateRollerPosition();
                    timer.Stop();
                };
                timer.Start();
            }
        }

        /// <summary>
        /// Удаляет внутренние ресурсы, используемые в объекте.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribing stops the designer from calling back into a disposed control.
            if (designer != null)
                designer.ZoomChanged -= this.OnZoomChanged;

            this.PageVisual.Dispose();
        }

        public void SetViewLocation()
        {
            var loc = StiPageViewHelper.GetPageViewLocation(this.Page);
            if (this.Page == null) return;

            // Forms get a fixed 2000 by 2000 view. Other pages get the page size at zoom plus a
            // distance on each side. Example: width 827 at zoom 1.5 gives 1240.5 plus twice
            // PageViewHorDistance.
            if (this.Page is StiForm)
            {
                view.Width = 2000d;
                view.Height = 2000d;
            }
            else
            {
                // Anchoring to the top-left makes the size set below grow to the right and
                // downward.
                view.HorizontalAlignment = HorizontalAlignment.Left;
                view.VerticalAlignment = VerticalAlignment.Top;

                this.View.Width = loc.Width * this.Page.Zoom + StiPageViewHelper.PageViewHorDistance * 2;
                this.View.Height = loc.Height * this.Page.Zoom + StiPageViewHelper.PageViewVerDistance * 2;
            }
        }

        public void SetPageVisualLocation()
        {
            // This overload always recomputes the margins.
            this.SetPageVisualLocation(true);
        }

        public void SetPageVisualLocation(bool setMargins)
        {
            if (this.Page == null) return;

            var loc = StiPageViewHelper.GetPageViewLocation(this.Page);

            this.PageVisual.Width = loc.Width;
            this.PageVisual.Height = loc.Height;
            // Stored values hold page size and margins in hundredths of an inch. With setMargins
            // false, the current Margin values are kept and used for the content area below.
            this.PageVisual.StoredPageWidth = this.Page.Unit.ConvertToHInches(this.Page.DisplayRectangle.Width);
            this.PageVisual.StoredPageHeight = this.Page.Unit.ConvertToHInches(this.Page.DisplayRectangle.Height);

            if (setMargins)
            {
                this.PageVisual.StoredPageMarginLeft = this.Page.Unit.ConvertToHInches(this.Page.Margins.Left);
                this.PageVisual.StoredPageMarginRight = this.Page.Unit.ConvertToHInches(this.Page.Margins.Right);
                this.PageVisual.StoredPageMarginTop = this.Page.Unit.ConvertToHInches(this.Page.Margins.Top);
                this.PageVisual.StoredPageMarginBottom = this.Page.Unit.ConvertToHInches(this.Page.Margins.Bottom);

                this.PageVisual.MarginLeft = this.Page.Unit.ConvertToHInches(this.Page.Margins.Left);
                this.PageVisual.MarginRight = this.Page.Unit.ConvertToHInches(this.Page.Margins.Right);
                this.PageVisual.MarginTop = this.Page.Unit.ConvertToHInches(this.Page.Margins.Top);
                this.PageVisual.MarginBottom = this.Page.Unit.ConvertToHInches(this.Page.Margins.Bottom);
            }

            // The content area starts at the left and top margins, plus an offset taken from
            // StiPixelOffsetHelper for the page visual.
            Point pixelOffset = StiPixelOffsetHelper.GetPixelOffset(this.pageVisual);
            this.pageContentVisual.Left = this.PageVisual.MarginLeft + pixelOffset.X;
            this.pageContentVisual.Top = this.PageVisual.MarginTop + pixelOffset.Y;
            
            // Example: width 827 with margins of 39 and 39 gives 749. If the margins exceed the
            // page, the value is clamped to 0 instead of going negative.
            double width = loc.Width - this.PageVisual.MarginLeft - this.PageVisual.MarginRight;
            if (width < 0)  width = 0;
            this.pageContentVisual.Width = width;
            double height = loc.Height - this.PageVisual.MarginTop - this.PageVisual.MarginBottom;
            if (height < 0) height = 0;
            this.pageContentVisual.Height = height;

            this.PageVisual.StoredPageOrientation = this.Page.Orientation;
        }

        /// <summary>
        /// The outer view is sized first, then the page visual inside it.
        /// </summary>
        public void SetPageViewLocationAtFirst()
        {
            this.SetViewLocation();
            this.SetPageVisualLocation();
        }
        #endregion

        #region IStiThemeCustom
        public void ApplyCurrentTheme()
        {
        }
        #endregion

        /// <summary>
        /// Passing null means no grid settings, no zoom subscription, and Page stays null.
        /// </summary>
        public StiWpfPageViewControl()
            : this(null)
        {
        }

        /// <summary>
        /// When designer is not null its Info is read right away for the grid settings.
        /// </summary>
        public StiWpfPageViewControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();

            this.view.Left = StiWpfConstants.DistanceFromLeft;
            this.view.Top = StiWpfConstants.DistanceFromTop;

            // Setting PageView on a ruler runs CreateRoller right away. At this point Designer is
            // not yet assigned, so Page is null and the rulers return without building.
            this.horRollerLine.PageView = this;
            this.verRollerLine.PageView = this;
            this.pageContentVisual.PageView = this;
            if (designer != null)
            {
                this.pageContentVisual.StoredShowGrid = designer.Info.ShowGrid;
                // The grid is shown or hidden through opacity: 1 when ShowGrid is on, 0 when off.
                this.pageContentVisual.GridOpacity = designer.Info.ShowGrid ? 1 : 0;
                this.pageContentVisual.StoredGridMode = designer.Info.GridMode;
                this.pageContentVisual.StoredGridSizeCm = designer.Info.GridSizeCentimetres;
                this.pageContentVisual.StoredGridSizeHi = designer.Info.GridSizeHundredthsOfInch;
                this.pageContentVisual.StoredGridSizeIn = designer.Info.GridSizeInch;
                this.pageContentVisual.StoredGridSizeMm = designer.Info.GridSizeMillimeters;
                this.pageContentVisual.StoredGridSizePx = designer.Info.GridSizePixels;
            }

            this.dimensionLocation.PageView = this;
            this.dimensionLeft.PageView = this;
            this.dimensionRight.PageView = this;
            this.dimensionTop.PageView = this;
            this.dimensionBottom.PageView = this;
            this.tableLines.PageView = this;
            this.selectionComponents.PageView = this;
            this.quickButtons.PageView = this;


            // The transforms are registered in the view's name scope so they can be found by name
            // within it.
            this.View.RegisterName(this.PageVisual.TranslateTransformName, this.PageVisual.TranslateTransform);
            this.View.RegisterName(this.PageVisual.RotateTransformName, this.PageVisual.RotateTransform);
            this.View.RegisterName(this.pageContentVisual.TranslateTransformName, this.pageContentVisual.TranslateTransform);
            this.View.RegisterName(this.dimensionLocation.TranslateTransformName, this.dimensionLocation.TranslateTransform);
            this.View.RegisterName(this.dimensionLeft.TranslateTransformName, this.dimensionLeft.TranslateTransform);
            this.View.RegisterName(this.dimensionRight.TranslateTransformName, this.dimensionRight.TranslateTransform);
            this.View.RegisterName(this.dimensionTop.TranslateTransformName, this.dimensionTop.TranslateTransform);
            this.View.RegisterName(this.dimensionBottom.TranslateTransformName, this.dimensionBottom.TranslateTransform);
            this.View.RegisterName(this.tableLines.TranslateTransformName, this.tableLines.TranslateTransform);

            this.Designer = designer;
            this.pageVisual.Designer = designer;
            this.watermarkVisual.PageVisual = this.pageVisual;

            this.ApplyCurrentTheme();

            // A click on empty scroll content clears the selection and selects the report itself.
            // It then shows the properties panel and refreshes the designer. This handler uses
            // Designer without checking it, so it needs a designer.
            this.scrollViewerContent.MouseDown += (sender, e) =>
            {
                this.Designer.Report.ResetSelection();
                this.Designer.Report.Select();

                var mainMenu = StiWpfMainMenuService.GetService(this.Designer);
                var propertiesPanel = StiWpfPropertiesPanelService.GetService(this.Designer);
                mainMenu.PanelSelect(propertiesPanel, true);

                this.Designer.AddSelectedToPropertyGrid();
                this.Designer.Refresh();
            };

            // Pairs with the unsubscribe in Dispose.
            if (designer != null)
                designer.ZoomChanged += this.OnZoomChanged;
        }
    }
}
