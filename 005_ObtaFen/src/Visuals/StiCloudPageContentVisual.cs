/*
 * Draws the design surface behind a report page's components in WPF. It draws a grid of lines or
 * dots whose strength follows GridOpacity, a thin outer frame, red dashed column guides, segment
 * markers for tall pages in the designer, and then the page border from the library's page
 * painter. DrawBackground reads everything from PageView.Page on each render and records the
 * column settings in the Stored fields as it goes. ComponentToVisual maps report components to
 * their visuals, and GetRect reads that map to place a component in translated coordinates.
 * AnimateGridOpacity fades the grid, and because GridOpacity is registered with AffectsRender,
 * every animation frame repaints the grid.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using ObtaFen.Controls;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Wpf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace ObtaFen.Visuals
{
    sealed internal class StiCloudPageContentVisual : StiVisual
    {
        #region Fields

        /// <summary>
        /// Of the Stored fields, this class writes only StoredColumns, StoredColumnWidth and
        /// StoredColumnGaps, all in DrawBackground; the rest are not set here.
        /// </summary>
        public bool StoredShowGrid;

        public StiGridMode StoredGridMode;

        /// <summary>
        /// Keyed by StiComponent and read back as StiCloudComponentVisual in GetRect. A key with no
        /// entry, or a value of another type, comes out as null there.
        /// </summary>
        public Hashtable ComponentToVisual;

        public double StoredGridSizeCm;

        public double StoredGridSizeMm;

        public double StoredGridSizeIn;

        public double StoredGridSizeHi;

        public double StoredGridSizePx;

        public int StoredColumns;

        public double StoredColumnWidth;

        public double StoredColumnGaps;

        public StiBorder StoredBorder;

        /// <summary>
        /// Identifies the GridOpacity dependency property.
        /// </summary>
        public static readonly DependencyProperty GridOpacityProperty = DependencyProperty.Register(
            "GridOpacity",
            typeof(double),
            typeof(StiCloudPageContentVisual),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.Inherits | FrameworkPropertyMetadataOptions.AffectsRender)
            {
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

        /// <summary>
        /// Gets or sets the GridOpacity property.  This dependency property 
        /// indicates the opacity of the page grid.
        /// </summary>
        public double GridOpacity
        {
            get
            {
                return (double)GetValue(GridOpacityProperty);
            }
            set
            {
                SetValue(GridOpacityProperty, value);
            }
        }

        /// <summary>
        /// Owning view. DrawBackground draws nothing while it is null, and Dispose clears it.
        /// </summary>
        public StiCloudPageViewControl PageView;

        #endregion

        #region Methods

        /// <summary>
        /// Uses the map and TT of PageView.pageContentVisual, not of this instance. Returns
        /// Rect.Empty when the component has no visual; otherwise it shifts the visual's Rect by
        /// TT. For example, a rect at (10,20) with TT at (5,5) comes back at (15,25).
        /// </summary>
        public Rect GetRect(StiComponent comp)
        {
            var visual = this.PageView.pageContentVisual.ComponentToVisual[comp] as StiCloudComponentVisual;
            if (visual == null)
                return Rect.Empty;

            var rect = visual.Rect;
            rect.X += this.PageView.pageContentVisual.TT.X;
            rect.Y += this.PageView.pageContentVisual.TT.Y;

            return rect;
        }

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null)
                return;

            StiPage page = PageView.Page;
            if (page == null)
                return;

            double width = Width;
            double height = Height;

            // A size of exactly 25 by 25 is skipped entirely, with no grid, frame, guides or
            // border drawn.
            if (width == 25.0 && height == 25.0)
                return;

            StiUnit unit = page.Unit;

            if (this.GridOpacity > 0)
            {
                // Grid step in the drawing units produced by ConvertToHInches. The line, dot and
                // column code all use the same conversion.
                double gridSizeWpf = unit.ConvertToHInches(page.GridSize);

                if (page.Report.Info.GridMode == StiGridMode.Lines)
                {
                    // Line thickness follows the library's scale factor on Windows 11 and is 1
                    // elsewhere.
                    double pixelSize = StiOSVersion.IsWindows11() ? Stimulsoft.Base.StiScale.ScaleThickness : 1;
                    var colorLight = Color.FromRgb(198, 198, 198);
                    var colorLight2 = Color.FromRgb(230, 230, 230);
                    // Alpha is scaled by opacity and truncated by the byte cast, so an opacity of
                    // 0.5 gives 127.
                    colorLight.A = (byte)(255 * this.GridOpacity);
                    colorLight2.A = (byte)(255 * this.GridOpacity);
                    Pen gridPen = new Pen(new SolidColorBrush(colorLight), pixelSize);
                    Pen gridPenLight = new Pen(new SolidColorBrush(colorLight2), pixelSize);


                    // Vertical lines start at x = 0 and repeat every step while below the width,
                    // with dark and light pens alternating by index. With width 100 and step 30,
                    // lines fall at 0, 30, 60 and 90, and the ones at 0 and 60 are dark.
                    double pos = 0;
                    double cx = width;
                    double step = gridSizeWpf;
                    int countLine = 0;
                    while (pos < cx)
                    {
                        Pen pen = (countLine & 1) == 0 ? gridPen : gridPenLight;
                        StiWpfDrawing.DrawLine(dc, pen, new Point(pos, 0), new Point(pos, height));
                        countLine++;
                        pos += step;
                    }

                    // Horizontal lines follow the same pattern down the height, restarting the
                    // index so the top line is dark.
                    pos = 0;
                    double cy = height;
                    step = gridSizeWpf;
                    countLine = 0;
                    while (pos < cy)
                    {
                        Pen pen = (countLine & 1) == 0 ? gridPen : gridPenLight;
                        StiWpfDrawing.DrawLine(dc, pen, new Point(0, pos), new Point(width, pos));
                        countLine++;
                        pos += step;
                    }
                }

                // Builds one row of pixels with a dot at each rounded grid step, then stamps that
                // row at every vertical step, so each dotted row costs a single image draw.
                if (page.Report.Info.GridMode == StiGridMode.Dots)
                {
                    // The extra pixel of width leaves room for a dot whose position rounds up. For
                    // example, width 100.4 gives 101 pixels, so x = 100.2, rounded to 100, still
                    // lands inside.
                    WriteableBitmap wb = new WriteableBitmap((int)width + 1, 1, 96, 96, PixelFormats.Bgra32, null);
                    var rawRect = new Int32Rect(0, 0, wb.PixelWidth, wb.PixelHeight);

                    int bitsPerPixel = wb.Format.BitsPerPixel;
                    // Bgra32 is 32 bits, giving 4 bytes per pixel and a stride of four times the
                    // pixel width. The new array is fully transparent between dots.
                    int bytesPerPixel = (bitsPerPixel + 7) / 8;
                    int stride = wb.PixelWidth * bytesPerPixel;
                    int arraySize = stride * wb.PixelHeight;
                    byte[] rawArray = new byte[arraySize];

                    int maxPixel = wb.PixelWidth;
                    double maxX = width;
                    double offsetX = gridSizeWpf;
                    Color color = Color.FromRgb(198, 198, 198);
                    // FromRgb sets alpha to 255, so this scales full alpha by GridOpacity.
                    color.A = (byte)(color.A * GridOpacity);
                    double x = 0;
                    while (x < maxX)
                    {
                        int offset = (int)Math.Round(x);
                        // Skips a rounded position that falls beyond the last pixel.
                        if (offset < maxPixel)
                        {
                            // Bytes are written in Bgra32 order: blue, green, red, then alpha.
                            rawArray[offset * bytesPerPixel] = color.B;
                            rawArray[offset * bytesPerPixel + 1] = color.G;
                            rawArray[offset * bytesPerPixel + 2] = color.R;
                            rawArray[offset * bytesPerPixel + 3] = color.A;
                        }
                        x += offsetX;
                    }

                    wb.WritePixels(rawRect, rawArray, stride, 0);

                    double maxY = height;
                    double offsetY = gridSizeWpf;
                    double y = 0;
                    while (y < maxY)
                    {
                        // At 96 DPI the bitmap's Width equals its pixel width; each copy is drawn
                        // one unit tall at every grid step down the page.
                        dc.DrawImage(wb, new Rect(0, y, wb.Width, 1));
                        y += offsetY;
                    }
                }
            }

            // The frame is drawn whatever the grid opacity, including 0.
            Pen borderPen = new Pen(new SolidColorBrush(Color.FromRgb(198, 198, 198)), 1);
            StiWpfDrawing.DrawRectangle(dc, null, borderPen, new Rect(0, 0, width, height));

            // Column settings are recorded on every render, whether or not column guides are
            // drawn.
            StoredColumns = page.Columns;
            StoredColumnWidth = page.ColumnWidth;
            StoredColumnGaps = page.ColumnGaps;
            if (page.Columns > 1)
            {
                // For each boundary, two dashed lines mark the start and end of the gap, and a
                // final line marks the right edge of the last column. With 3 columns of width 200
                // and a gap of 20, lines fall at 200, 220, 420, 440 and 640. The width comes from
                // GetColumnWidth, not from ColumnWidth.
                double columnWidthWpf = page.Unit.ConvertToHInches(page.GetColumnWidth());
                double gapsWpf = page.Unit.ConvertToHInches(page.ColumnGaps);

                Pen pen = new Pen(Brushes.Red, 1)
                {
                    DashStyle = DashStyles.Dash
                };

                double x = columnWidthWpf;
                for (int index = 1; index < page.Columns; index++)
                {
                    StiWpfDrawing.DrawLine(dc, pen, new Point(x, 0), new Point(x, height));
                    StiWpfDrawing.DrawLine(dc, pen, new Point(x + gapsWpf, 0), new Point(x + gapsWpf, height));
                    x += columnWidthWpf + gapsWpf;
                }

                StiWpfDrawing.DrawLine(dc, pen, new Point(x, 0), new Point(x, height));
            }

            // Segment markers appear only while designing, never while printing, and only when
            // LargeHeightAutoFactor exceeds 1.
            if (!page.IsPrinting && page.LargeHeightAutoFactor > 1 && page.IsDesigning)
            {
                double left = unit.ConvertToHInches(page.Margins.Left);
                double top = unit.ConvertToHInches(page.Margins.Top);
                double right = unit.ConvertToHInches(page.Margins.Right);
                double bottom = unit.ConvertToHInches(page.Margins.Bottom);
                double pageWidth = unit.ConvertToHInches(page.DisplayRectangle.Width);
                // Printable height times SegmentPerHeight. For example, a page height of 1100 with
                // top and bottom margins of 50 and SegmentPerHeight 1 gives 1000 page units before
                // conversion.
                double segmentHeight =
                    unit.ConvertToHInches(page.PageHeight - page.Margins.Top - page.Margins.Bottom) *
                    page.SegmentPerHeight;

                Pen alignPen = new Pen(Brushes.Red, 2)
                {
                    DashStyle = new DashStyle(new List<double> { 2, 2 }, 0)
                };

                // The first line crosses this visual at the segment height. The second is shifted
                // left by the left margin and down by the bottom margin, and spans the full page
                // width.
                StiWpfDrawing.DrawLine(dc, alignPen, 0, segmentHeight, width, segmentHeight);
                StiWpfDrawing.DrawLine(dc, alignPen, -left, segmentHeight + bottom, pageWidth - left,
                    segmentHeight + bottom);
            }

            // The page border is painted last, over the grid and guides.
            var painter = StiPainter.GetPainter(typeof(StiPage), StiGuiMode.Wpf) as StiPageWpfPainter;
            painter.PaintBorder(page, dc, new Rect(0, 0, width, height), true, true);
        }

        /// <summary>
        /// Animates from the current GridOpacity to the target after the delay, and returns early
        /// when the values are already equal. The animation holds its end value, so a later plain
        /// SetValue on GridOpacity does not show while the animation is applied.
        /// </summary>
        public void AnimateGridOpacity(double gridOpacity, TimeSpan duration, TimeSpan delay)
        {
            if (GridOpacity == gridOpacity)
                return;

            var da = new DoubleAnimation
            {
                From = GridOpacity,
                To = gridOpacity,
                Duration = duration,
                BeginTime = delay
            };

            BeginAnimation(GridOpacityProperty, da);
        }

        #endregion

        #region Methods.override
        /// <summary>
        /// Drops only the view reference, so later renders draw nothing; ComponentToVisual keeps
        /// its entries.
        /// </summary>
        public void Dispose()
        {
            PageView = null;
        }


        #endregion

        public StiCloudPageContentVisual()
        {
            this.ComponentToVisual = new Hashtable();
        }
    }
}
