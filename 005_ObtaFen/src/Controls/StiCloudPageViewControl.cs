/*
 * A WPF control that shows one report page inside a scroll viewer, with rulers, a grid, dimension
 * and selection overlays, and a watermark. The constructor points each child visual back at this
 * control and copies the grid settings from the designer. SetNewPage sets the page that the layout
 * methods and SelectedRectangle read. SetPageVisualLocation sizes the page visual from the page's
 * size and margins, converted to hundredths of an inch, then places the content visual inside the
 * margins. Zoom changes resize the view, and mouse handlers select the report, zoom with
 * Ctrl+wheel or open report setup.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using ObtaFen.Visuals;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

#endregion

namespace ObtaFen.Controls
{
	[DesignTimeVisible(false)]
	public partial class StiCloudPageViewControl : UserControl
	{
		#region Fields

		internal StiDesignerControl Designer;
		internal StiPage LastPage = null;
		private StiPage page;
		/// <summary>
		/// Stored in the page's own units, before conversion, so the equality check compares values
		/// in the same units the caller supplies.
		/// </summary>
		private RectangleD selectedRectangle;

		/// <summary>
		/// Set by CheckRulers; while false, scroll events are not forwarded to the rulers.
		/// </summary>
		internal bool ShowRules = true;

		#endregion

		#region Properties

		internal StiPage Page => this.page;

		public RectangleD SelectedRectangle
		{
			get
			{
				return this.selectedRectangle;
			}
			set
			{
				// An unchanged rectangle returns early, so the overlay is not laid out again.
				if (value.Equals(this.selectedRectangle))
					return;

				this.selectedRectangle = value;

				// An empty rectangle only hides the overlay, so its old position and size stay on
				// the visual.
				if (value.IsEmpty)
				{
					this.selectionVisual.Hide();
					return;
				}

				// The selection is relative to the content area, so the converted left and top
				// margins are added; for example, a left of 50 and a left margin of 20 give an X
				// of 70.
				value = this.Page.Unit.ConvertToHInches(value);
				double dX = this.Page.Unit.ConvertToHInches(this.Page.Margins.Left);
				double dY = this.Page.Unit.ConvertToHInches(this.Page.Margins.Top);

				this.selectionVisual.TT.X = value.Left + dX;
				this.selectionVisual.TT.Y = value.Top + dY;

				this.selectionVisual.Width = value.Width;
				this.selectionVisual.Height = value.Height;
				this.selectionVisual.Show();
			}
		}

		#endregion

		#region Methods.Public

		public StiCloudPageViewControl(StiDesignerControl designer)
		{
			InitializeComponent();

			// In design mode nothing is wired, so Designer stays null.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

			this.Designer = designer;
			this.View.designer = designer;
			this.horRollerLine.PageView = this;
			this.verRollerLine.PageView = this;
            this.View.Left = 10;
            this.View.Top = 10;

			#region pageContentVisual

			this.pageContentVisual.PageView = this;
			this.pageContentVisual.StoredShowGrid = this.Designer.Info.ShowGrid;
			// The grid is either fully visible or fully transparent, depending on the designer's
			// ShowGrid setting.
			this.pageContentVisual.GridOpacity = this.Designer.Info.ShowGrid ? 1 : 0;
			this.pageContentVisual.StoredGridMode = this.Designer.Info.GridMode;

            this.pageContentVisual.StoredGridSizeCm = this.Designer.Info.GridSizeCentimetres;
			this.pageContentVisual.StoredGridSizeHi = this.Designer.Info.GridSizeHundredthsOfInch;
			this.pageContentVisual.StoredGridSizeIn = this.Designer.Info.GridSizeInch;
			this.pageContentVisual.StoredGridSizeMm = this.Designer.Info.GridSizeMillimeters;
			this.pageContentVisual.StoredGridSizePx = this.Designer.Info.GridSizePixels;

			#endregion

			#region Visuals

			this.dimensionLocation.PageView = this;
			this.dimensionLeft.PageView = this;
			this.dimensionRight.PageView = this;
			this.dimensionTop.PageView = this;
			this.dimensionBottom.PageView = this;
			this.tableLines.PageView = this;
			this.selectionComponents.PageView = this;

			#endregion

			this.PageVisual.Designer = this.Designer;
			this.watermarkVisual.PageVisual = this.PageVisual;

			this.scrollViewerContent.MouseDown += OnScrollViewerContentMouseDown;
			// Dispose removes this handler.
			this.Designer.ZoomChanged += OnZoomChanged;
		}

		public void ScrollToSelectionCompoment(StiComponent component)
		{
			var rect = this.pageContentVisual.GetRect(component);

			// An empty rect means no area was found for the component, so nothing scrolls.
			if (rect != System.Windows.Rect.Empty)
			{
                // Dividing the offsets by zoom would undo the scaling; multiplying turns the
                // page-space rect into scroll offsets at the current zoom, animated over 200 ms.
                this.ScrollViewer.AnimateTo(rect.X * this.Page.Zoom, rect.Y * this.Page.Zoom, new TimeSpan(0, 0, 0, 0, 200), TimeSpan.Zero);

                // The 250 ms timer fires once after the 200 ms animation, updates both rulers to
                // the final scroll position, then stops itself.
                var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
				timer.Tick += (sender, e) =>
				{
                    this.Designer.PageViewControl.horRollerLine.UpdateRollerPosition();
					this.Designer.PageViewControl.verRollerLine.UpdateRollerPosition();
					timer.Stop();
				};
				timer.Start();
			}
		}

		internal void CheckRulers()
		{
			// Driven by the report's ShowRulers setting; when rulers are shown they are redrawn
			// and repositioned at once.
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

		internal void SetNewPage(StiPage newPage)
		{
			this.page = newPage;

			this.PageVisual.PageIndex = newPage.Report.Pages.IndexOf(newPage);

			// A clone of the border is stored, not the page's own border object.
			this.pageContentVisual.StoredBorder = newPage.Border.Clone() as StiBorder;

			this.pageContentVisual.InvalidateVisual();
			this.PageVisual.InvalidateVisual();
        }

        public void Dispose()
		{
			if (this.Designer != null)
				this.Designer.ZoomChanged -= OnZoomChanged;

			this.PageVisual.Dispose();
		}

		public void SetViewLocation()
		{
			var pageViewLocation = StiCloudPageViewHelper.GetPageViewLocation(this.Page, false);
			if (this.Page == null)
				return;

            this.View.HorizontalAlignment = HorizontalAlignment.Left;
            this.View.VerticalAlignment = VerticalAlignment.Top;
            // The 20 extra units leave room for the view's offset of 10 on each side; a page 800
            // wide at zoom 1.5 gives a width of 1220.
            this.View.Width = pageViewLocation.Width * this.Page.Zoom + 20;
            this.View.Height = pageViewLocation.Height * this.Page.Zoom + 20;
        }

		public void SetPageVisualLocation()
		{
			SetPageVisualLocation(true);
		}

		/// <summary>
		/// With setMargins false, the margins already on PageVisual are kept, and the content area
		/// is still placed from them.
		/// </summary>
		public void SetPageVisualLocation(bool setMargins)
		{
			if (this.Page == null)
				return;

			var pageRect = StiCloudPageViewHelper.GetPageViewLocation(this.Page, false);
			var unit = this.Page.Unit;
			this.PageVisual.Width = pageRect.Width;
			this.PageVisual.Height = pageRect.Height;
			this.PageVisual.StoredPageWidth = unit.ConvertToHInches(this.Page.DisplayRectangle.Width);
			this.PageVisual.StoredPageHeight = unit.ConvertToHInches(this.Page.DisplayRectangle.Height);

			#region Margins

			if (setMargins)
			{
				var margins = this.Page.Margins;
				double left = unit.ConvertToHInches(margins.Left);
				double right = unit.ConvertToHInches(margins.Right);
				double top = unit.ConvertToHInches(margins.Top);
				double bottom = unit.ConvertToHInches(margins.Bottom);
				this.PageVisual.MarginLeft = left;
				this.PageVisual.MarginRight = right;
				this.PageVisual.MarginTop = top;
				this.PageVisual.MarginBottom = bottom;
			}

			#endregion

			#region pageContentVisual

			// The pixel offset is added before truncation to int when the content area is placed.
			var pixelOffset = StiPixelOffsetHelper.GetPixelOffset(this.PageVisual);

			// Content size is the page size minus both margins, truncated and clamped at zero; 827
			// wide with margins of 100 and 100 gives 627.
			int contentWidth = (int)(pageRect.Width - this.PageVisual.MarginLeft - this.PageVisual.MarginRight);
			if (contentWidth < 0)
				contentWidth = 0;

			int contentHeight = (int)(pageRect.Height - this.PageVisual.MarginTop - this.PageVisual.MarginBottom);
			if (contentHeight < 0)
				contentHeight = 0;

			this.pageContentVisual.TT.X = (int)(this.PageVisual.MarginLeft + pixelOffset.X) + 0;
			this.pageContentVisual.TT.Y = (int)(this.PageVisual.MarginTop + pixelOffset.Y) + 0;

			this.pageContentVisual.Width = contentWidth;
			this.pageContentVisual.Height = contentHeight;

			#endregion
		}

		#endregion

		#region Methods.Event

		/// <summary>
		/// A click on the scroll content outside other handlers clears the selection, selects the
		/// report itself, brings up the properties panel and refreshes the property grid.
		/// </summary>
		private void OnScrollViewerContentMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this.Designer.Report == null) return;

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
			SetViewLocation();
		}

		private void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Rulers are hidden, so their positions need no update.
			if (!this.ShowRules)
				return;

			this.horRollerLine.OnScroll(sender, e);
			this.verRollerLine.OnScroll(sender, e);
		}

		private void OnViewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// The Ctrl key is read from the Windows Forms modifier state, not from the WPF event.
			if (this.Designer.PageViewControl != null && ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0))
			{
				var page = this.Designer.Report.GetCurrentPage();
				// The zoom step scales with the current zoom: at zoom 1.0 and a wheel delta of
				// 120, 1000 + 120 = 1120, which divided by 1000 and rounded gives 1.12.
				double val = page.Zoom * 1000;
				val += e.Delta * page.Zoom;
				val = Math.Round(val / 1000.0, 2);

				// The zoom is clamped to the range 0.1 to 10.
				if (val < 0.1)
					val = 0.1;

				if (val > 10)
					val = 10;

				// The slider works in percent, so 1.12 becomes 112; the zoom is applied through
				// the slider, not by setting Page.Zoom here.
				this.Designer.ZoomToolbarService.SliderZoom.Value = val * 100;
				e.Handled = true;
			}
		}

		private void OnScrollViewerPreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
            var point = e.GetPosition(this);
            var size = this.View.RenderSize;
            // A double click to the right of or below the view's rendered area, measured in this
            // control's coordinates, opens report setup and marks the event handled.
            if (point.X > size.Width || point.Y > size.Height)
            {
                StiCloudActions.MainMenu.InvokeReportSetup(Designer);
                e.Handled = true;
            }
        }

		#endregion
	}
}
