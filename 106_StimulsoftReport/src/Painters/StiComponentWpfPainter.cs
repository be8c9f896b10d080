/*
 * Draws WPF design-time decorations for report components onto a DrawingContext: event and
 * condition markers, sort arrows with their sort index, inherited-lock icons, order numbers with
 * quick info, selection markers, borders and highlight frames. PaintInheritedImage and
 * PaintOrderAndQuickInfo recurse through StiContainer children, so one call on a container covers
 * its whole subtree. PaintHighlight hands each child to that child's own PaintHighlight. Overloads
 * taking a ref BitmapImage let a caller load an icon once and reuse it, while the shorter
 * overloads start from null on every call. Border drawing is split into two passes chosen by the
 * border's Topmost flag, and image sources are kept in a per-report table that lives only as long
 * as its report.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    #region using
    using System;
    using System.Globalization;

    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows;
    using Stimulsoft.Report.Events;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Wpf;
    #endregion

    /// <summary>
    /// Abstract base for the WPF painters of components; the drawing helpers here are virtual so
    /// derived painters can replace single decorations.
    /// </summary>
    public abstract class StiComponentWpfPainter : StiWpfPainter
    {
        #region Methods.Paint
        /// <summary>
        /// Marks a component that has events with a small filled red triangle in the top-left
        /// corner, only in design mode and when the report's DrawEventMarkers option is on.
        /// </summary>
        public virtual void PaintEvents(StiComponent component, DrawingContext dc, Rect rect)
        {
            if (component.IsDesigning && !component.IsEventEmpty && component.Report.Info.DrawEventMarkers)
            {
                float x = (float)rect.X;
                float y = (float)rect.Y;
                // The segments are not stroked and the pen passed below is null, so only the fill
                // shows; the closed figure spans (x,y), (x+4,y) and (x,y+4).
                PathFigure figure = new PathFigure(new Point(x, y), new PathSegmentCollection()
                {
                    new LineSegment(new Point(x + 4, y), false),
                    new LineSegment(new Point(x, y + 4), false)
                }, true);

                dc.DrawGeometry(Brushes.Red, null, new PathGeometry(new PathFigureCollection() { figure }));
            }
        }

        /// <summary>
        /// Passes a null image, so the condition icon is loaded again on each call; callers drawing
        /// many components can use the ref overload instead.
        /// </summary>
        public virtual void PaintConditions(StiComponent component, DrawingContext dc, Rect rect)
        {
            BitmapImage image = null;
            this.PaintConditions(component, dc, rect, ref image);
        }

        /// <summary>
        /// The icon is loaded only while the ref image is null and is handed back through it for
        /// the caller to reuse.
        /// </summary>
        public virtual void PaintConditions(StiComponent component, DrawingContext dc, Rect rect, ref BitmapImage image)
        {
            if (component.IsDesigning && component.Conditions != null && component.Conditions.Count > 0)
            {
                if (image == null)
                {
                    image = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/Condition.png", UriKind.RelativeOrAbsolute));
                }

                // Places the icon at its natural size in the bottom-left corner, inset by 1 on
                // both sides: the top is rect.Bottom minus the icon height minus 1.
                dc.DrawImage(image, new Rect(rect.X + 1, rect.Bottom - image.Height - 1, image.Width, image.Height));
            }
        }

        public virtual void PaintInteraction(StiComponent component, DrawingContext dc)
        {
            BitmapImage imageAsc = null;
            BitmapImage imageDesc = null;
            this.PaintInteraction(component, dc, ref imageAsc, ref imageDesc);
        }

        /// <summary>
        /// Returns early only when the report and its Info exist and ShowInteractive is off; with
        /// no report the sort arrow is still drawn.
        /// </summary>
        public virtual void PaintInteraction(StiComponent component, DrawingContext dc, ref BitmapImage imageAsc, ref BitmapImage imageDesc)
        {
            if (component.Report != null && component.Report.Info != null && !component.Report.Info.ShowInteractive)
            {
                return;
            }

            IStiInteraction interaction = component as IStiInteraction;
            if (interaction != null && interaction.Interaction != null && interaction.Interaction.SortingDirection != StiInteractionSortDirection.None)
            {
                // Works from the component's own paint rectangle rather than a rectangle from the
                // caller.
                RectangleD rect = component.GetPaintRectangle(true, false);
                BitmapImage image = null;

                // Any direction other than Asc, once None is excluded, is drawn with the
                // descending arrow.
                if (interaction.Interaction.SortingDirection == StiInteractionSortDirection.Ascending)
                {
                    if (imageAsc == null)
                    {
                        imageAsc = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/SortAsc.png", UriKind.RelativeOrAbsolute));
                    }
                    image = imageAsc;
                }
                else
                {
                    if (imageDesc == null)
                    {
                        imageDesc = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/SortDesc.png", UriKind.RelativeOrAbsolute));
                    }
                    image = imageDesc;
                }

                // The default of 2 cancels the +2 in the image position, so with no sort index the
                // arrow sits flush with the right edge.
                double indexWid = 2;
                // An index of 0 or below is not drawn and keeps the default width.
                if (interaction.Interaction.SortingIndex > 0)
                {
                    string text = interaction.Interaction.SortingIndex.ToString();

                    var formattedText = new FormattedText(
                        text,
                        CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        10,
                        Brushes.Black);

                    indexWid = formattedText.Width;
                    // The index text is right-aligned in the rectangle and centered vertically.
                    Point wpfPoint = new Point(rect.Right - formattedText.Width, rect.Y + (rect.Height - formattedText.Height) / 2);
                    dc.DrawText(formattedText, wpfPoint);
                }

                // The arrow is drawn at 1.5 times its size, just left of the index and overlapping
                // it by 2; for an 8x8 icon in a rectangle 20 high, the drawn size is 12x12 with a
                // top offset of (20 - 12) / 2 = 4.
                dc.DrawImage(image, new Rect(rect.Right - image.Width * 1.5 - indexWid + 2, rect.Y + (rect.Height - image.Height * 1.5) / 2, image.Width * 1.5, image.Height * 1.5));
            }
        }

        public virtual void PaintInheritedImage(StiComponent component, DrawingContext dc)
        {
            BitmapImage image = null;
            this.PaintInheritedImage(component, dc, ref image);
        }

        /// <summary>
        /// The ref image is passed down the recursion, so the lock icon is loaded at most once for
        /// the whole subtree.
        /// </summary>
        public virtual void PaintInheritedImage(StiComponent component, DrawingContext dc, ref BitmapImage image)
        {
            if (component.Inherited)
            {
                if (image == null)
                {
                    image = new BitmapImage(new Uri("pack://application:,,,/Stimulsoft.Report.Xbap;component/Painters/ComponentsPainters/Images/Locked.png", UriKind.RelativeOrAbsolute));
                }

                RectangleD rect = component.GetPaintRectangle(true, false);
                // The icon is drawn unscaled at the top-left corner of the component's paint
                // rectangle.
                dc.DrawImage(image, new Rect(rect.X, rect.Y, image.Width, image.Height));
            }

            // Children are visited even when the container itself is not inherited.
            StiContainer container = component as StiContainer;
            if (container != null)
            {
                foreach (StiComponent comp in container.Components)
                {
                    this.PaintInheritedImage(comp, dc, ref image);
                }
            }
        }

        /// <summary>
        /// The number argument is the dotted order prefix built by the parent, and pages draw no
        /// label of their own.
        /// </summary>
        public virtual void PaintOrderAndQuickInfo(StiComponent component, DrawingContext dc, string number)
        {
            if (!(component is StiPage) && !component.Report.Info.IsComponentsMoving)
            {

                // The paint rectangle is shifted by the page margins, converted by
                // ConvertToHInches.
                double clientLeft = component.Page.Unit.ConvertToHInches(component.Page.Margins.Left);
                double clientTop = component.Page.Unit.ConvertToHInches(component.Page.Margins.Top);

                RectangleD cRect = component.GetPaintRectangle(true, false);
                cRect.X += clientLeft;
                cRect.Y += clientTop;

                Size orderSize = new Size();

                if (component.Report.Info.ShowOrder)
                {
                    // Appends the component's index in its parent to the prefix; a child at index
                    // 2 under a container labelled "1" gets "1.2". The string is a by-value
                    // parameter, so siblings never see this change.
                    number += component.Parent.Components.IndexOf(component).ToString();
                    var order = new FormattedText(
                        number,
                        CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        10,
                        Brushes.White
                    );

                    orderSize = new Size(order.Width, order.Height);

                    Rect rect = new Rect(cRect.X, cRect.Y, orderSize.Width, orderSize.Height);
                    // A blue box sized to the text is the label's background.
                    StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, null, rect);
                    dc.DrawText(order, rect.TopLeft);
                }

                // Quick info is drawn only when the overlay is on and a quick info type other than
                // None is chosen.
                if (component.Report.Info.QuickInfoOverlay && component.Report.Info.QuickInfoType != StiQuickInfoType.None)
                {
                    string quickInfo = component.GetQuickInfo();

                    var qi = new FormattedText(
                        quickInfo,
                        CultureInfo.InvariantCulture,
                        FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        10,
                        Brushes.White
                    );

                    Size quickInfoSize = new Size(qi.Width, qi.Height);

                    // The quick info sits right of the order label, or at the left edge when
                    // ShowOrder is off and orderSize stays empty.
                    Rect rect = new Rect(cRect.X + orderSize.Width, cRect.Y, quickInfoSize.Width, quickInfoSize.Height);

                    // Clips the green background to the width left beside the order label, never
                    // below 0; with a component 50 wide and a 14-wide label, the background is at
                    // most 36 wide. Only the background is clipped; the text is drawn at full
                    // width.
                    if (rect.Width > cRect.Width - orderSize.Width)
                    {
                        rect.Width = Math.Max(0, cRect.Width - orderSize.Width);
                    }

                    StiWpfDrawing.DrawRectangle(dc, Brushes.Green, null, rect);
                    dc.DrawText(qi, rect.TopLeft);
                }
            }

            StiContainer container = component as StiContainer;
            if (container != null)
            {
                // The dot is added only after a non-empty prefix, so children of a page start from
                // an empty prefix. When ShowOrder is off or components are moving, the prefix
                // never grows and stays empty down the tree.
                if (number.Length > 0) number += '.';

                foreach (StiComponent comp in container.Components)
                {
                    this.PaintOrderAndQuickInfo(comp, dc, number);
                }
            }
        }

        /// <summary>
        /// Draws selection markers in design mode unless MarkersStyle is None; while components
        /// move they are drawn only if DrawMarkersWhenMoving is set.
        /// </summary>
        public virtual void PaintMarkers(StiComponent component, DrawingContext dc, Rect rect)
        {
            if (component.IsDesigning && component.Report.Info.MarkersStyle != StiMarkersStyle.None)
            {
                if (!component.Report.Info.IsComponentsMoving || (component.Report.Info.DrawMarkersWhenMoving && component.Report.Info.IsComponentsMoving))
                {
                    if (component.Report.Info.MarkersStyle == StiMarkersStyle.Corners)
                    {
                        // Corners style draws an L of two 3-unit ticks at each of the four
                        // corners.
                        var thick = 3;
                        Pen pen = new Pen(Brushes.DimGray, 1);
                        
                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Y), new Point(rect.X + thick, rect.Y));
                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Y), new Point(rect.X, rect.Y + thick));

                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Y), new Point(rect.Right - thick, rect.Y));
                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Y), new Point(rect.Right, rect.Y + thick));

                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Bottom), new Point(rect.Right, rect.Bottom - thick));
                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Bottom), new Point(rect.Right - thick, rect.Bottom));

                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Bottom), new Point(rect.X, rect.Bottom - thick));
                        StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Bottom), new Point(rect.X + thick, rect.Bottom));
                    }
                    else
                    {
                        // Any other style draws a dashed outline of the whole rectangle.
                        Pen pen = new Pen(Brushes.DimGray, 1);
                        pen.DashStyle = DashStyles.Dash;
                        StiWpfDrawing.DrawRectangle(dc, null, pen, rect);
                    }
                }
            }
        }

        /// <summary>
        /// Double borders need a back color, taken from the component's brush; with no brush it
        /// stays white.
        /// </summary>
        public virtual void PaintBorder(StiComponent component, DrawingContext dc, Rect rect)
        {
            IStiBorder interfaceBorder = component as IStiBorder;
            if (interfaceBorder != null && interfaceBorder.Border != null)
            {
                if (interfaceBorder.Border.Style == StiPenStyle.Double)
                {
                    Color backColor = Colors.White;
                    IStiBrush interfaceBrush = component as IStiBrush;
                    if (interfaceBrush != null && interfaceBrush.Brush != null)
                    {
                        backColor = StiColorHelper.ColorToWpfColor(StiBrush.ToColor(interfaceBrush.Brush));                        
                    }

                    // This is an exact ARGB comparison with Colors.Transparent, so other fully
                    // transparent colors are passed on unchanged.
                    if (backColor == Colors.Transparent)
                    {
                        backColor = Colors.White;
                    }

                    StiBorderHelper.Paint(interfaceBorder.Border, dc, rect, backColor);
                }
                else
                {
                    StiBorderHelper.Paint(interfaceBorder.Border, dc, rect);                    
                }
            }
        }        

        /// <summary>
        /// Paints the border in the pass that draws it: the sides of a topmost border in the pass of
        /// the topmost borders (drawBorderSides), other borders in the formatting pass.
        /// </summary>
        public void PaintBorder(StiComponent component, DrawingContext dc, Rect rect, bool drawBorderFormatting, bool drawBorderSides)
        {
            // Uses the page zoom, or 1 when the component has no page.
            PaintBorder(component, dc, rect, component.Page != null ? component.Page.Zoom : 1d, drawBorderFormatting, drawBorderSides);
        }

        /// <summary>
        /// The zoom is that of the page; the DrawingContext is already scaled to it.
        /// </summary>
        public virtual void PaintBorder(StiComponent component, DrawingContext dc, Rect rect, double zoom, bool drawBorderFormatting, bool drawBorderSides)
        {
            IStiBorder interfaceBorder = component as IStiBorder;
            if (interfaceBorder == null || interfaceBorder.Border == null)
                return;

            // A Topmost border is drawn only in the sides pass, and any other border only in the
            // formatting pass, so each border is drawn in exactly one of the two passes.
            if (interfaceBorder.Border.Topmost ? drawBorderSides : drawBorderFormatting)
                PaintBorder(component, dc, rect);
        }

        public static bool UseCurrentZoomForDrawDrop = false;

        /// <summary>
        /// Keys are held weakly, so a report's image table goes away with the report and is never
        /// removed by hand.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<StiReport, System.Collections.Hashtable> viewWpfPainterImages =
            new System.Runtime.CompilerServices.ConditionalWeakTable<StiReport, System.Collections.Hashtable>();

        /// <summary>
        /// Returns the table in which the painters keep the WPF image sources of the images they have
        /// drawn for the report (the GDI+ image is the key); it lives as long as the report.
        /// </summary>
        protected static System.Collections.Hashtable GetHashtableForViewWpfPainter(StiReport report)
        {
            // GetValue creates the empty table on the first request for a report and returns the
            // same table afterwards.
            return viewWpfPainterImages.GetValue(report, r => new System.Collections.Hashtable());
        }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// This painter supplies no raster image for export and returns null.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            return null;
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Selection is not drawn by this painter.
        /// </summary>
        public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
        {
        }

        /// <summary>
        /// Failed and Selected states get a rounded frame with a 3-wide red pen, over gold fill at
        /// alpha 50 or blue fill at alpha 60; other states draw nothing but their children are
        /// still visited.
        /// </summary>
        public override void PaintHighlight(StiComponent component, StiPaintEventArgs e)
        {
            DrawingContext wpfContext = e.Context as DrawingContext;

            if (component.HighlightState == StiHighlightState.Failed || component.HighlightState == StiHighlightState.Selected)
            {
                RectangleD rect = component.GetPaintRectangle(true, false);
                // Converts the paint rectangle field by field into a WPF Rect.
                var rectangle = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

                if (component.HighlightState == StiHighlightState.Failed)
                {
                    var pen = new Pen(Brushes.Red, 3);
                    var fill = Colors.Gold;
                    fill.A = 50;
                    var brush = new SolidColorBrush(fill);
                    
                    StiWpfDrawing.DrawRoundedRectangle(wpfContext, brush, pen, rectangle, 2, 2);
                }
                else if (component.HighlightState == StiHighlightState.Selected)
                {
                    var pen = new Pen(Brushes.Red, 3);
                    var fill = Colors.Blue;
                    fill.A = 60;
                    var brush = new SolidColorBrush(fill);

                    StiWpfDrawing.DrawRoundedRectangle(wpfContext, brush, pen, rectangle, 2, 2);
                }
            }
            
            StiContainer container = component as StiContainer;
            if (container != null)
            {
                foreach (StiComponent comp in container.Components)
                {
                    // Calls through the child component, so the child's own painter draws its
                    // highlight.
                    comp.PaintHighlight(e);
                }
            }
        }

        public override System.Drawing.Bitmap GetThumbnail(StiComponent component, int width, int height, bool isDesignTime)
        {
            // Thumbnails come from the GDI painter registered for StiShape, whatever the
            // component's type.
            StiGdiPainter gdiShapePainter = StiGdiPainter.GetPainter(typeof(StiShape), Base.StiGuiMode.Gdi) as StiGdiPainter;
            return gdiShapePainter.GetThumbnail(component, width, height, isDesignTime);
        }
        #endregion
    }
}
