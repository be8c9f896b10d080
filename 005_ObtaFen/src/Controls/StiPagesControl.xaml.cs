/*
 * Shows a slide-in side panel of page thumbnails for the report designer, with one button for each
 * page in designerControl.Report.Pages. Show slides the panel to X=0, and only when that animation
 * completes are the mouse handlers hooked and the thumbnails built; Hide slides it to X=250, then
 * collapses it. Leaving the panel starts a one-second timer that hides it, and entering stops the
 * timer. Thumbnail images are drawn lazily: at build time for the current page and the first
 * screenful, and later on scroll. The context menu adds, duplicates or deletes pages, keeping
 * panel children at the same indexes as Report.Pages.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Shapes;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Ribbon;

namespace ObtaFen.Controls
{
    public partial class StiPagesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Supplies the Report whose pages are shown, and the Builder used to select a page.
        /// </summary>
        private StiDesignerControl designerControl;

        /// <summary>
        /// Set by Hide while the slide-out runs and cleared when it completes or by Show, so
        /// repeated Hide calls from the timer and the close button do nothing in between.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// True from Show until Hide; BuildPages checks it on each page and stops early when it is
        /// false.
        /// </summary>
        private bool isShow;
        private DispatcherTimer timerHide;
        private ContextMenu contextMenuPages;
        private MenuItem miPageNew;
        private MenuItem miPageDuplicate;
        private MenuItem miPageDelete;

        /// <summary>
        /// Scale chosen by BuildPages so the widest page is 190 wide; InsertPage uses it as an
        /// upper bound so a new thumbnail is no larger than the existing ones.
        /// </summary>
        private double currentZoom;
        #endregion

        #region Methods
        public StiPagesControl(StiDesignerControl designerControl)
		{
			this.InitializeComponent();

            // In design mode the constructor stops here, so designerControl, the menu and the
            // timer stay unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            this.designerControl = designerControl;

            // One theme brush colours both the border and the shadow, with LightGray as the
            // fallback.
            var brush = StiThemesHelper.GetSolidBrush("office15AppButton2010PressedBackground", null, Brushes.LightGray);
            rootBorder.BorderBrush = brush;
            shadowEffect.Color = brush.Color;

            #region ContextMenu
            miPageNew = new MenuItem();
            miPageNew.Click += new RoutedEventHandler(biPageNewClick);

            miPageDuplicate = new MenuItem();
            miPageDuplicate.Click += new RoutedEventHandler(biPageDuplicateClick);

            miPageDelete = new MenuItem();
            miPageDelete.Click += new RoutedEventHandler(biPageDeleteClick);

            this.contextMenuPages = new ContextMenu();
            this.contextMenuPages.Items.Add(miPageNew);
            this.contextMenuPages.Items.Add(new Separator());
            this.contextMenuPages.Items.Add(miPageDuplicate);
            this.contextMenuPages.Items.Add(miPageDelete);
            // Right-click unhooks the mouse handlers while the menu is open; this handler puts
            // them back.
            this.contextMenuPages.Closed += new RoutedEventHandler(contextMenuPagesClosed);

            miPageNew.Icon = StiRibbonMenuControl.CreateContextMenuImage("PageNew.png");
            miPageDuplicate.Icon = StiRibbonMenuControl.CreateContextMenuImage("Duplicate.png");
            miPageDelete.Icon = StiRibbonMenuControl.CreateContextMenuImage("PageDelete.png");
            #endregion

            // Sets the one-second delay between the pointer leaving the panel and the panel
            // hiding.
            this.timerHide = new DispatcherTimer();
            this.timerHide.Interval = TimeSpan.FromSeconds(1);
            this.timerHide.Tick += new EventHandler(timerHideTick);

            // Runs last because it sets headers on the menu items created above.
            Localize();
		}

        internal void Localize()
        {
            this.title.Text = StiLocalization.Get("FormDesigner", "Pages");
            this.miPageNew.Header = StiLocalization.Get("MainMenu", "menuFilePageNew");
            this.miPageDuplicate.Header = StiLocalization.Get("Buttons", "Duplicate");
            this.miPageDelete.Header = StiLocalization.Get("MainMenu", "menuFilePageDelete");
        }

		internal void Show()
        {
            // Clearing Lock lets the next Hide run even if an earlier slide-out has not reached
            // its completion handler.
            this.Lock = false;
            this.isShow = true;
            this.timerHide.Stop();

            // Old thumbnails are removed now; new ones are built only after the slide-in finishes.
            this.panelPages.Children.Clear();
            this.Visibility = Visibility.Visible;

            var anim = new DoubleAnimation
            {
                Duration = TimeSpan.FromMilliseconds(350.0),
                BeginTime = TimeSpan.Zero,
                To = 0,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut }
            };
            // Hooking the mouse handlers and building pages wait for this completion, so the hide
            // timer cannot start while the panel is still sliding in.
            anim.Completed += animationShowCompleted;
            this.tt.BeginAnimation(TranslateTransform.XProperty, anim);
        }

		internal void Hide()
        {
            #region Check Lock
            // The first call takes the lock; later calls return until animationHideCompleted
            // releases it.
            if (this.Lock)
                return;
            else
                this.Lock = true;
            #endregion

            this.isShow = false;
            this.timerHide.Stop();

            // Unhooked so pointer movement during the slide-out neither starts nor stops the
            // timer; Show's completion hooks them again.
            this.MouseLeave -= new MouseEventHandler(ThisMouseLeave);
            this.MouseEnter -= new MouseEventHandler(ThisMouseEnter);

            var anim = new DoubleAnimation
            {
                Duration = TimeSpan.FromMilliseconds(300.0),
                BeginTime = TimeSpan.Zero,
                To = 250,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseInOut }
            };
            anim.Completed += animationHideCompleted;
            this.tt.BeginAnimation(TranslateTransform.XProperty, anim);
		}

        private void BuildPages()
        {
            if (designerControl.Report == null) return;

            this.progressControl.IsActive = true;
            // ViewportHeight is 0 before layout, so 200 stands in for the visible height.
            double visibleHeight = this.scrollViewerThumbnails.ViewportHeight;
            if (visibleHeight == 0) visibleHeight = 200;

            this.panelPages.Children.Clear();

            // First pass finds the widest page. For example, if it converts to 850, currentZoom =
            // 190 / 850 ≈ 0.2235 and that page's thumbnail is 190 wide inside a 200-wide button.
            // With no pages, maxWidth stays 0, currentZoom becomes positive infinity, and the
            // second loop adds nothing.
            double maxWidth = 0;
            foreach (StiPage page in this.designerControl.Report.Pages)
            {
                double width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
                maxWidth = Math.Max(maxWidth, width);
            }
            this.currentZoom = 190d / maxWidth;

            int y = 0;
            int count = 0;
            int beginTime = 0;
            foreach (StiPage page in this.designerControl.Report.Pages)
            {
                double width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width * this.currentZoom);
                double height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height * this.currentZoom);

                // Stops building and clears the progress indicator once the panel is no longer
                // shown.
                if (!this.isShow)
                {
                    this.progressControl.IsActive = false;
                    return;
                }

                // The thumbnail starts empty; its image is drawn only if it is rendered below or
                // by the scroll handler.
                StiCloudThumbPageVisual pageVisual = new StiCloudThumbPageVisual
                {
                    CurrentPage = page,
                    Width = width,
                    Height = height
                };

                TextBlock pageName = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    Text = page.Name
                };
                // The name goes in row 2. The rows are the thumbnail height, a 3-pixel gap and a
                // 20-pixel label, and the button adds 33, so a 246-high thumbnail gives a 279-high
                // button.
                pageName.SetValue(Grid.RowProperty, 2);

                RowDefinition row1 = new RowDefinition
                {
                    Height = new GridLength(height, GridUnitType.Pixel)
                };
                RowDefinition row2 = new RowDefinition
                {
                    Height = new GridLength(3, GridUnitType.Pixel)
                };
                RowDefinition row3 = new RowDefinition
                {
                    Height = new GridLength(20, GridUnitType.Pixel)
                };

                // Content ignores hit tests so clicks and right-clicks reach the button, not the
                // thumbnail or text.
                Grid gridContent = new Grid
                {
                    IsHitTestVisible = false
                };
                gridContent.RowDefinitions.Add(row1);
                gridContent.RowDefinitions.Add(row2);
                gridContent.RowDefinitions.Add(row3);
                gridContent.Children.Add(pageVisual);
                gridContent.Children.Add(pageName);

                // Starts invisible and is faded in if rendered, or set to opacity 1 otherwise.
                CloudPageButton pageButton = new CloudPageButton
                {
                    Width = 200,
                    Height = height + 33,
                    Padding = new Thickness(0),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Content = gridContent,
                    Opacity = 0
                };
                pageButton.Click += new RoutedEventHandler(buttonPageClick);

                this.panelPages.Children.Add(pageButton);

                bool render = false;

                // count is this page's index. The current page is checked and scrolled to, with
                // its top 4 pixels below the top edge unless it is the first page, and is rendered
                // whether or not it falls in the first screenful.
                if (count == this.designerControl.Report.CurrentPage)
                {
                    pageButton.IsChecked = true;
                    if (count == 0)
                        this.scrollViewerThumbnails.ScrollToTop();
                    else
                        this.scrollViewerThumbnails.ScrollToVerticalOffset(y - 4);

                    RenderThumbnailPageContent(pageVisual);
                    render = true;
                }
                else
                {
                    // y is this button's top. With a 600-high viewport and 279-high buttons, tops
                    // 0, 279 and 558 are rendered; 837 waits for scrolling.
                    if (y < visibleHeight)
                    {
                        RenderThumbnailPageContent(pageVisual);
                        render = true;
                    }
                }

                if (render)    //animation
                {
                    DoubleAnimation anim = new DoubleAnimation
                    {
                        From = 0,
                        To = 1,
                        Duration = TimeSpan.FromSeconds(0.3),
                        BeginTime = TimeSpan.FromMilliseconds(beginTime)
                    };
                    pageButton.BeginAnimation(OpacityProperty, anim);

                    beginTime += 50;
                }
                else
                {
                    // Unrendered buttons show at once with an empty thumbnail until scrolling
                    // draws them.
                    pageButton.Opacity = 1;
                }

                y += (int)pageButton.Height;
                count++;
            }
            this.progressControl.IsActive = false;
        }

        /// <summary>
        /// Adds one button for the page already inserted at pageIndex in Report.Pages and puts it
        /// at the same panel index, since clicks map panel index to page index.
        /// </summary>
        private void InsertPage(int pageIndex)
        {
            var page = this.designerControl.Report.Pages[pageIndex];

            double width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            double height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);

            //recalculate zoom
            double newZoom = 190d / width;
            if (this.currentZoom < newZoom) newZoom = this.currentZoom;

            width *= newZoom;
            height *= newZoom;

            // Marked present at once because its image is drawn below, so the scroll handler skips
            // it.
            StiCloudThumbPageVisual pageVisual = new StiCloudThumbPageVisual
            {
                CurrentPage = page,
                Width = width,
                Height = height,
                ContentPresent = true
            };

            TextBlock pageName = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Text = page.Name
            };
            pageName.SetValue(Grid.RowProperty, 2);

            RowDefinition row1 = new RowDefinition
            {
                Height = new GridLength(height, GridUnitType.Pixel)
            };
            RowDefinition row2 = new RowDefinition
            {
                Height = new GridLength(3, GridUnitType.Pixel)
            };
            RowDefinition row3 = new RowDefinition
            {
                Height = new GridLength(20, GridUnitType.Pixel)
            };

            Grid gridContent = new Grid
            {
                IsHitTestVisible = false
            };
            gridContent.RowDefinitions.Add(row1);
            gridContent.RowDefinitions.Add(row2);
            gridContent.RowDefinitions.Add(row3);
            gridContent.Children.Add(pageVisual);
            gridContent.Children.Add(pageName);

            var pageButton = new CloudPageButton
            {
                Width = 200,
                Height = height + 33,
                Padding = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Center,
                Content = gridContent,
                Opacity = 0
            };
            pageButton.Click += new RoutedEventHandler(buttonPageClick);

            this.panelPages.Children.Insert(pageIndex, pageButton);

            // When the page was added at the end, scrolls toward the bottom over 500 ms.
            if (pageIndex == this.designerControl.Report.Pages.Count - 1)
            {
                this.scrollViewerThumbnails.AnimateTo(0, this.panelPages.ActualHeight,
                    TimeSpan.FromMilliseconds(500), TimeSpan.Zero);
            }

            RenderThumbnailPageContent(pageVisual);
            pageButton.IsChecked = true;

            DoubleAnimation anim = new DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.Zero
            };
            pageButton.BeginAnimation(OpacityProperty, anim);
        }

        /// <summary>
        /// Paints the page into a DrawingVisual, scales it to the thumbnail size, rasterises it
        /// into a bitmap of that size and adds the image to the thumbnail.
        /// </summary>
        internal void RenderThumbnailPageContent(StiCloudThumbPageVisual pageVisual)
        {
            StiPage page = pageVisual.CurrentPage;

            // The bitmap size is the thumbnail size truncated to whole pixels.
            int width = (int)pageVisual.Width;
            int height = (int)pageVisual.Height;

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            double zoom;
            // The scale comes from the larger thumbnail side. For a 190×246 thumbnail, height is
            // larger, so zoom = 246 divided by the converted page height.
            if (width > height)
                zoom = width / page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            else
                zoom = height / page.Unit.ConvertToHInches(page.DisplayRectangle.Height);

            StiPaintEventArgs e = new StiPaintEventArgs(drawingContext, RectangleD.Empty);
            page.Paint(e);

            // The drawing context must be closed before the visual can be rendered into the
            // bitmap.
            drawingContext.Close();

            drawingVisual.Transform = new ScaleTransform(zoom, zoom);
            // At 96 dpi, one bitmap pixel equals one device-independent unit, so the image matches
            // the thumbnail size.
            RenderTargetBitmap pageContent = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            pageContent.Render(drawingVisual);
            Image pageImage = new Image { Source = pageContent };

            double pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            double pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
            drawingVisual.Transform = new ScaleTransform(pageVisual.ActualWidth / pageWidth, pageVisual.ActualHeight / pageHeight);

            // Marked so later scrolls do not draw this thumbnail again.
            pageVisual.ContentPresent = true;
            pageVisual.Children.Add(pageImage);

            drawingVisual.Drawing.Children.Clear();
            drawingVisual = null;
        }
        #endregion

        #region Handlers
        private void buttonPageClick(object sender, RoutedEventArgs e)
        {
            // The button's index in the panel equals the page index, because buttons are built and
            // inserted in page order.
            var page = sender as CloudPageButton;
            var pageIndex = this.panelPages.Children.IndexOf(page);
            designerControl.Builder.SelectPage(pageIndex);
        }

        /// <summary>
        /// Walks the buttons in order, tracking each top relative to the viewport, and draws any
        /// not yet drawn that overlap it. With offset 500, viewport 600 and 279-high buttons, tops
        /// are -500, -221, 58, 337 and 616, so the second to fourth overlap.
        /// </summary>
        private void scrollViewerThumbnailsScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double visibleHeight = this.scrollViewerThumbnails.ViewportHeight;
            if (visibleHeight == 0) visibleHeight = 200;

            var clipRect = new RectangleD(0, 0, 230, visibleHeight);
            var position = new RectangleD(0, -this.scrollViewerThumbnails.VerticalOffset, 230, 0);

            foreach (CloudPageButton pageButton in this.panelPages.Children)
            {
                position.Height = (int)pageButton.Height;
                var gridContent = pageButton.Content as Grid;
                // Relies on the thumbnail being the grid's first child, as both BuildPages and
                // InsertPage add it first.
                var pageVisual = gridContent.Children[0] as StiCloudThumbPageVisual;

                if (!pageVisual.ContentPresent && clipRect.IntersectsWith(position))
                {
                    RenderThumbnailPageContent(pageVisual);
                }

                position.Y += position.Height;
            }
        }

		private void animationShowCompleted(object sender, EventArgs e)
        {
            this.MouseLeave += new MouseEventHandler(ThisMouseLeave);
            this.MouseEnter += new MouseEventHandler(ThisMouseEnter);

            BuildPages();
		}

		/// <summary>
		/// Only here, after the slide-out ends, is the Hide lock released.
		/// </summary>
		private void animationHideCompleted(object sender, EventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            this.Lock = false;
		}

		private void buttonCloseClick(object sender, RoutedEventArgs e)
        {
            this.Hide();
		}

		private void ThisMouseEnter(object sender, MouseEventArgs e)
        {
			// Entering cancels a pending hide.
			this.timerHide.Stop();
		}

		private void ThisMouseLeave(object sender, MouseEventArgs e)
        {
			// Leaving starts the one-second countdown to Hide.
			this.timerHide.Start();
		}

		private void timerHideTick(object sender, EventArgs e)
        {
			// Stopped first so the timer fires only once per leave.
			this.timerHide.Stop();
            this.Hide();
		}

        void contextMenuPagesClosed(object sender, RoutedEventArgs e)
        {
            this.MouseLeave += new MouseEventHandler(ThisMouseLeave);
            this.MouseEnter += new MouseEventHandler(ThisMouseEnter);

            //check mouse, if outside popup => start timer hide
            var pos = this.PointToScreen(new Point(0, 0));
            var r = new System.Drawing.Rectangle((int)pos.X, (int)pos.Y, (int)this.ActualWidth, (int)this.ActualHeight);
            if (!r.Contains(System.Windows.Forms.Cursor.Position))
            {
                this.timerHide.Start();
            }
        }

        private void panelPagesMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (designerControl.Report == null) return;
            // Marked handled before the checks below, so the event stops here even when no menu
            // opens.
            e.Handled = true;

            var sourceObject = e.OriginalSource as DependencyObject;
            if (sourceObject == null) return;

            // The click source may be the button itself or an element one level below it.
            var pageButton = sourceObject as CloudPageButton;
            if (pageButton == null)
                pageButton = VisualTreeHelper.GetParent(sourceObject) as CloudPageButton;

            // Over empty space only New is enabled.
            this.miPageNew.IsEnabled = true;
            this.miPageDuplicate.IsEnabled = false;
            this.miPageDelete.IsEnabled = false;

            if (pageButton != null)
            {
                pageButton.IsChecked = true;
                // Selects the right-clicked page first, so Duplicate and Delete act on it; the
                // null event args are never read.
                buttonPageClick(pageButton, null);
                this.miPageDuplicate.IsEnabled = true;
                // Delete is offered only when more than one page exists.
                this.miPageDelete.IsEnabled = designerControl.Report.Pages.Count > 1;
            }

            this.contextMenuPages.PlacementTarget = this.panelPages;
            this.contextMenuPages.HorizontalOffset = 3;
            this.contextMenuPages.VerticalOffset = 3;

            // Unhooked so moving onto the menu, which lies outside the panel, does not start the
            // hide timer; the menu's Closed handler hooks them again.
            this.MouseLeave -= new MouseEventHandler(ThisMouseLeave);
            this.MouseEnter -= new MouseEventHandler(ThisMouseEnter);
            this.contextMenuPages.IsOpen = true;
        }

        private void biPageNewClick(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokePageNew(this.designerControl);
            // The new page is appended, so its button goes at the last index.
            InsertPage(designerControl.Report.Pages.Count - 1);
        }

        private void biPageDuplicateClick(object sender, RoutedEventArgs e)
        {
            // Duplicate reports the index where the copy was placed, and the button goes there.
            int pageIndex = StiCloudActions.MainMenu.InvokePageDuplicate(this.designerControl);
            InsertPage(pageIndex);
        }

        private void biPageDeleteClick(object sender, RoutedEventArgs e)
        {
            int pageIndex = StiCloudActions.MainMenu.InvokePageDelete(this.designerControl);
            // -1 means no page was deleted; otherwise the button at that index is removed so the
            // panel stays aligned with Report.Pages.
            if (pageIndex == -1) return;
            panelPages.Children.RemoveAt(pageIndex);
        }
        #endregion
    }
}
