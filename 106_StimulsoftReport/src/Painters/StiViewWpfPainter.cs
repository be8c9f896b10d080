/*
 * Paints view components, such as images, onto a WPF DrawingContext and turns them into
 * System.Drawing images. Paint raises the painting event; unless a handler cancels, and only if
 * the view is enabled or being designed, it fills the background, calls PaintImage when there is
 * content, then draws markers, border, events and conditions, and finally raises the painted
 * event. PaintImage works out a destination rectangle from Stretch, AspectRatio, alignment and
 * MultipleFactor, clips to the component, and draws according to the kind of content. GetImage
 * renders WPF content itself and hands everything else to the GDI painter registered for StiView.
 */
#region Using directives

using System;
using System.Drawing;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using System.Windows.Media;
using System.Windows;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

#endregion

namespace Stimulsoft.Report.Painters
{
	public class StiViewWpfPainter : StiComponentWpfPainter
    {
        #region Methods.View
        public virtual void PaintImage(StiView view, DrawingContext dc, Rect rect)
        {
            // The picture is read once into a local so it can be disposed at the end if it is
            // cached.
            Image imageToDraw = view.ImageToDraw;

            // Despite its name, source is the destination rectangle in page units that the picture
            // is drawn into. sourceRect is the region of the picture, in image pixels, that should
            // show inside the area.
            Rect source = new Rect(rect.X, rect.Y, rect.Width, rect.Height);
            Rect sourceRect = Rect.Empty;
            // The clip stays at the component's area, so any part of the picture placed outside it
            // is cut off.
            Rect clipRect = rect;

            #region Calculate drawing rectangle
            // Without stretching, the picture keeps its own size multiplied by MultipleFactor.
            // Left and top alignment leave all offsets at zero.
            if (!view.Stretch)
            {
                sourceRect = new Rect(0, 0, rect.Width / view.MultipleFactor, rect.Height / view.MultipleFactor);

                double factor = view.MultipleFactor;

                switch (view.HorAlignment)
                {
                    case StiHorAlignment.Center:
                        if (imageToDraw != null)
                        {
                            // If the scaled picture fits, the destination is shifted; otherwise
                            // the image region is cropped to the middle, and the destination is
                            // moved back by the crop below. Example: area 100 wide, factor 1,
                            // image 300 wide gives sourceRect.X = (300 - 100) / 2 = 100.
                            if (source.Width > imageToDraw.Width * factor)
                                source.X = source.X + (source.Width - imageToDraw.Width * factor) / 2;
                            else
                            {
                                sourceRect.X = (imageToDraw.Width - source.Width / factor) / 2;
                                sourceRect.Width = source.Width / factor;
                            }
                        }
                        break;

                    // Example: a 100-wide area at X 0 with factor 1 and a 40-wide picture moves
                    // the destination to X 60. A 300-wide picture instead crops from sourceRect.X
                    // 200, so the picture's right edge shows.
                    case StiHorAlignment.Right:
                        if (imageToDraw != null)
                        {
                            if (source.Width > imageToDraw.Width * factor)
                                source.X = source.Right - imageToDraw.Width * factor;
                            else
                            {
                                sourceRect.X = imageToDraw.Width - source.Width / factor;
                                sourceRect.Width = source.Width / factor;
                            }
                        }
                        break;
                }

                switch (view.VertAlignment)
                {
                    case StiVertAlignment.Center:
                        if (imageToDraw != null)
                        {
                            // The vertical cases mirror the horizontal ones, using heights instead
                            // of widths.
                            if (source.Height > imageToDraw.Height * factor)
                                source.Y = source.Y + (source.Height - imageToDraw.Height * factor) / 2;
                            else
                            {
                                sourceRect.Y = (imageToDraw.Height - source.Height / factor) / 2;
                                sourceRect.Height = source.Height / factor;
                            }
                        }
                        break;

                    case StiVertAlignment.Bottom:
                        if (imageToDraw != null)
                        {
                            if (source.Height > imageToDraw.Height * factor)
                                source.Y = source.Bottom - imageToDraw.Height * factor;
                            else
                            {
                                sourceRect.Y = imageToDraw.Height - source.Height / factor;
                                sourceRect.Height = source.Height / factor;
                            }
                        }
                        break;
                }

                if (imageToDraw != null)
                {
                    // The destination moves back by the crop offset, scaled by factor, and takes
                    // the full scaled picture size, so the chosen region lands inside the area and
                    // the clip hides the rest. Example: a center crop of 100 gives source.X 0 -
                    // 100 = -100 and width 300, so only the middle 100 shows.
                    source.X = source.X - sourceRect.X * factor;
                    source.Y = source.Y - sourceRect.Y * factor;
                    source.Width = imageToDraw.Width * factor;
                    source.Height = imageToDraw.Height * factor;
                }
                else
                {
                    // With nothing to draw, the destination falls back to the whole area.
                    source.Width = rect.Width;
                    source.Height = rect.Height;
                }
            }
            else
            {
                // When stretching, the destination stays the whole area unless AspectRatio shrinks
                // one side.
                if (imageToDraw != null)
                {
                    sourceRect = new Rect(0, 0, ((Image)imageToDraw).Width, ((Image)imageToDraw).Height);

                    if (view.AspectRatio)
                    {
                        // The smaller ratio wins so the picture fits both ways. Example: a 200x100
                        // area and a 100x100 picture give ratioX 2 and ratioY 1, so the width
                        // becomes 100; center alignment then adds (200 - 100) / 2 = 50 to X.
                        double ratioX = source.Width / sourceRect.Width;
                        double ratioY = source.Height / sourceRect.Height;
                        if (ratioX > ratioY)
                            source.Width = sourceRect.Width * ratioY;
                        else
                            source.Height = sourceRect.Height * ratioX;

                        switch (view.VertAlignment)
                        {
                            case StiVertAlignment.Center:
                                source.Y = source.Y + (rect.Height - source.Height) / 2;
                                break;

                            case StiVertAlignment.Bottom:
                                source.Y = rect.Bottom - source.Height;
                                break;
                        }

                        switch (view.HorAlignment)
                        {
                            case StiHorAlignment.Center:
                                source.X = source.X + (rect.Width - source.Width) / 2;
                                break;

                            case StiHorAlignment.Right:
                                source.X = rect.Right - source.Width;
                                break;
                        }
                    }
                }
            }
            #endregion

            // This clip is popped right after the drawing branch, and every branch draws at most
            // once between the two calls.
            dc.PushClip(new RectangleGeometry(clipRect));

            // A metafile in ImageToDraw is checked before ObjectToDraw. It is converted to an
            // ImageSource and skipped when either destination side is under 1.
            if (view.ImageToDraw is System.Drawing.Imaging.Metafile)
            {
                ImageSource imageSource = StiImageHelper.GetImageSource(view.ImageToDraw);
                if (!(source.Width < 1) && !(source.Height < 1))
                    dc.DrawImage(imageSource, source);
            }
            else if (view.ObjectToDraw is System.Windows.Media.ImageSource)
            {
                dc.DrawImage(view.ObjectToDraw as System.Windows.Media.ImageSource,
                        new Rect(source.X,
                        source.Y,
                        source.Width,
                        source.Height)
                    );
            }
            else if (view.ObjectToDraw is System.Windows.Media.DrawingVisual)
            {
                // A DrawingVisual is painted through a VisualBrush, which fills the destination
                // rectangle.
                VisualBrush brush = new VisualBrush((System.Windows.Media.DrawingVisual)view.ObjectToDraw);
                dc.DrawRectangle(brush, null, new Rect(source.X,
                        source.Y,
                        source.Width,
                        source.Height));
            }
            else
            {
                // Any other content is drawn by converting ImageToDraw to an ImageSource.
                ImageSource imageSource = StiImageHelper.GetImageSource(view.ImageToDraw);
                dc.DrawImage(imageSource, source);
            }
            dc.Pop();

            // A cached picture belongs to this call only, so the local copy is disposed once it
            // has been drawn.
            if (view.IsCachedImage)
                imageToDraw.Dispose();
        }

        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            StiView view = component as StiView;

            // A WPF ImageSource is turned into a bitmap whose size is the paint rectangle's,
            // truncated to whole pixels.
            if (view.ObjectToDraw is ImageSource)
            {
                RectangleD paintRect = view.GetPaintRectangle(true, false);
                return StiImageHelper.GetImage(view.ObjectToDraw as System.Windows.Media.ImageSource, (int)paintRect.Width, (int)paintRect.Height);
            }

            if (view.ObjectToDraw is DrawingVisual)
            {
                bool useCurrentZoomForDrawDrop = UseCurrentZoomForDrawDrop;
                // Whether the rectangle is taken at the current zoom depends on
                // UseCurrentZoomForDrawDrop.
                RectangleD rect = view.GetPaintRectangle(true, useCurrentZoomForDrawDrop);

                VisualBrush brush = new VisualBrush((DrawingVisual)view.ObjectToDraw);
                // The visual is redrawn through a brush into a fresh DrawingVisual, sized from
                // (0,0), so the bitmap holds it without page offsets.
                DrawingVisual drawingVisual = new DrawingVisual();
                DrawingContext visualContext = drawingVisual.RenderOpen();
                visualContext.DrawRectangle(brush, null, new Rect(0, 0, rect.Width, rect.Height));
                visualContext.Close();

                return StiImageHelper.GetImage(drawingVisual, (int)rect.Width, (int)rect.Height);
            }

            // Everything else is left to the GDI painter, and zoom is passed by reference so any
            // change it makes reaches the caller.
            StiGdiPainter painter = StiPainter.GetPainter(typeof(StiView), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }
        #endregion

        #region IStiPainter
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var view = component as StiView;
            // Handlers of the painting event may set e.Cancel to skip all drawing below.
            view.InvokePainting(view, e);

            if (!e.Cancel)
            {
                if (view.Enabled ||
                    view.IsDesigning)
                {
                    var dc = e.Context as DrawingContext;
                    RectangleD paintRectD = view.GetPaintRectangle(true, false);
                    Rect paintRect = new Rect(paintRectD.X, paintRectD.Y, paintRectD.Width, paintRectD.Height);

                    if (paintRect.Width > 0 && paintRect.Height > 0)
                    {
                        #region Rendering Back Color
                        // A placeholder fill is used only when every one of these holds: a
                        // transparent solid brush, FillComponent on, designing, and no picture. It
                        // is fainter (alpha 50) than the drag preview.
                        if (view.Brush is StiSolidBrush &&
                            ((StiSolidBrush)view.Brush).Color == System.Drawing.Color.Transparent &&
                            view.Report.Info.FillComponent &&
                            view.IsDesigning &&
                            ((StiView)view).ImageToDraw == null)
                        {
                            System.Windows.Media.Color fillColor = System.Windows.Media.Colors.Green;
                            fillColor.A = 50;
                            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(fillColor), null, paintRect);
                        }
                        else
                        {
                            StiWpfDrawing.DrawRectangle(dc, StiBrushHelper.BrushToWpfBrush(view.Brush), null, paintRect);
                        }
                        #endregion

                        // The picture goes on after the background and before the markers and
                        // border, so the border ends up on top.
                        if (view.ImageToDraw != null || view.ObjectToDraw != null)
                            this.PaintImage(view, dc, paintRect);

                        this.PaintMarkers(view, dc, paintRect);

                        if (view.HighlightState == StiHighlightState.None)
                            this.PaintBorder(view, dc, paintRect);

                        this.PaintEvents(view, dc, paintRect);
                        this.PaintConditions(view, dc, paintRect);
                    }
                }
            }
            // Cancel is reset so the painted event is always raised with Cancel false, even after
            // a handler cancelled painting.
            e.Cancel = false;
            view.InvokePainted(view, e);
        }
        #endregion
    }
}
