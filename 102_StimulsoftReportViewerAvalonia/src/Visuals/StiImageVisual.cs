/*
 * Turns a report image component into an Avalonia child element on the page visual. The
 * constructor sizes the visual from the component and its margins, skips tiny areas, and then runs
 * the brush, image and border steps in that order. GetBitmap decodes the component's image bytes
 * into an Avalonia bitmap. DrawImage works out a target rectangle from the stretch, aspect-ratio,
 * alignment and multiple-factor settings, then adds an Image control placed at that rectangle.
 * Clipping is on, so an image placed partly outside the component area is cut at its edge.
 */
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using System.Drawing;


namespace Stimulsoft.Report.Viewer.Avalonia.Visuals
{
    internal sealed class StiImageVisual : StiComponentVisual
    {
        #region Fields

        /// <summary>
        /// Source component, kept so DrawImage and GetBitmap can read its image bytes and layout
        /// settings after construction.
        /// </summary>
        private readonly StiImage comp;

        #endregion

        #region Methods
        /// <summary>
        /// Does nothing when the bytes are missing or fail to decode. Starts from the full
        /// component rectangle and only resizes or moves it; every branch ends by handing rect to a
        /// Fill-stretched Image, so rect alone decides where and how large the image is drawn.
        /// </summary>
        private void DrawImage()
        {
            var bitmap = GetBitmap();
            if (bitmap == null) return;
            // Clipping stops an unstretched image that is larger than the component, or shifted
            // left or up, from drawing past the component bounds.
            ClipToBounds = true;
            var rect = new global::Avalonia.Rect(this.rectComp.X, this.rectComp.Y, this.rectComp.Width, this.rectComp.Height);

            if (this.comp.Stretch)
            {
                var imageRect = new global::Avalonia.Rect(0, 0, bitmap.PixelSize.Width, bitmap.PixelSize.Height);
                // Without AspectRatio the rect stays as the whole component area, and the image is
                // distorted to fill it.
                if (this.comp.AspectRatio)
                {
                    // Each factor is how much one side must scale to fit; the smaller factor wins,
                    // so the image fits inside the area. For a 200x100 area and a 400x100 image
                    // the factors are 0.5 and 1, so the else branch sets the height to 100 * 0.5 =
                    // 50 while the width stays 200.
                    var aspectFactor = (double)this.rectComp.Width / (double)imageRect.Width;
                    var aspectFactor2 = (double)this.rectComp.Height / (double)imageRect.Height;

                    if (aspectFactor > aspectFactor2)
                    {
                        rect = rect.SetWidth((double)imageRect.Width * (double)aspectFactor2);
                    }
                    else
                    {
                        rect = rect.SetHeight((double)imageRect.Height * (double)aspectFactor);
                    }

                    // The fitted rect starts at the top-left. Bottom and Center move it; Top
                    // leaves it there.
                    switch (this.comp.VertAlignment)
                    {
                        case StiVertAlignment.Center:
                            // With the example above, Y becomes rectComp.Y + (100 - 50) / 2 =
                            // rectComp.Y + 25.
                            rect = rect.SetY(this.rectComp.Y + (this.rectComp.Height - rect.Height) / 2);
                            break;
                        case StiVertAlignment.Bottom:
                            rect = rect.SetY(this.rectComp.Bottom - rect.Height);
                            break;
                    }
                    // Right and Center move the rect; Width and Left keep it at the left edge.
                    switch (this.comp.HorAlignment)
                    {
                        case StiHorAlignment.Center:
                            rect = rect.SetX(this.rectComp.X + (this.rectComp.Width - rect.Width) / 2);
                            break;
                        case StiHorAlignment.Width:
                            break;
                        case StiHorAlignment.Right:
                            rect = rect.SetX(this.rectComp.Right - rect.Width);
                            break;
                    }
                }
            }
            else
            {
                // Unstretched images are shown at pixel size times MultipleFactor. Left and Top
                // alignment keep the component's top-left corner, and the switches below only
                // shift the origin.
                double mfact = this.comp.MultipleFactor;
                global::Avalonia.Rect rect2 = new global::Avalonia.Rect(0, 0, this.rectComp.Width / mfact, this.rectComp.Height / mfact);
                switch (this.comp.HorAlignment)
                {
                    case StiHorAlignment.Center:
                        // When the scaled image is narrower than the area, X shifts by half the
                        // spare width. For example, an area 300 wide and a 100 px image with
                        // factor 2 give X + (300 - 200) / 2 = X + 50. Otherwise X moves left so
                        // the image overhangs, and clipping trims it.
                        if (rect.Width > bitmap.PixelSize.Width * mfact)
                        {
                            rect = rect.SetX(rect.X + ((rect.Width - bitmap.PixelSize.Width * mfact) / 2));
                        }
                        else
                        {
                            rect = rect.SetX(rect.X - ((bitmap.PixelSize.Width - rect.Width / mfact) / 2));
                            rect2 = rect2.SetWidth(rect.Width / mfact);
                        }
                        break;
                    case StiHorAlignment.Right:
                        // A narrower scaled image is pushed flush to the right edge; otherwise X
                        // moves left so the image overhangs on the left.
                        if (rect.Width > bitmap.PixelSize.Width * mfact)
                        {
                            rect = rect.SetX(rect.Right - (bitmap.PixelSize.Width * mfact));
                        }
                        else
                        {
                            rect = rect.SetX(rect.X - (bitmap.PixelSize.Width - rect.Width / mfact));
                            rect2 = rect2.SetWidth(rect.Width / mfact);
                        }
                        break;
                }
                switch (this.comp.VertAlignment)
                {
                    case StiVertAlignment.Center:
                        // Same rule as the horizontal case, applied to heights: extra height is
                        // split evenly, and a taller image moves up.
                        if (rect.Height > bitmap.PixelSize.Height * mfact)
                        {
                            rect = rect.SetY(rect.Y + ((rect.Height - bitmap.PixelSize.Height * mfact) / 2));
                        }
                        else
                        {
                            rect = rect.SetY(rect.Y - ((bitmap.PixelSize.Height - rect.Height / mfact) / 2));
                            rect2 = rect2.SetHeight(rect.Height / mfact);
                        }
                        break;
                    case StiVertAlignment.Bottom:
                        if (rect.Height > bitmap.PixelSize.Height * mfact)
                        {
                            rect = rect.SetY(rect.Bottom - (bitmap.PixelSize.Height * mfact));
                        }
                        else
                        {
                            rect = rect.SetY(rect.Y - (bitmap.PixelSize.Height - rect.Height / mfact));
                            rect2 = rect2.SetHeight(rect.Height / mfact);
                        }
                        break;
                }

                // Size is set last because the alignment checks above compare against the
                // component size that rect still holds until here.
                rect = rect.SetWidth(bitmap.PixelSize.Width * mfact);
                rect = rect.SetHeight(bitmap.PixelSize.Height * mfact);
            }

            // Placed with a translate transform, and with Fill so the control covers exactly the
            // computed rect.
            global::Avalonia.Controls.Image drawingVisual = new()
            {
                RenderTransform = new TranslateTransform(rect.X, rect.Y),
                Width = rect.Width,
                Height = rect.Height,
                Source = bitmap,
                Stretch = global::Avalonia.Media.Stretch.Fill
            };
            this.Children.Add(drawingVisual);
        }

        /// <summary>
        /// Returns null when there are no bytes or when decoding throws for any reason, so an
        /// unreadable image draws nothing instead of failing construction.
        /// </summary>
        private global::Avalonia.Media.Imaging.Bitmap GetBitmap()
        {
            if (this.comp.ImageBytesToDraw == null) return null;

            try
            {
                return new global::Avalonia.Media.Imaging.Bitmap(new System.IO.MemoryStream(this.comp.ImageBytesToDraw));
            }
            catch { }

            return null;
        }
        #endregion

        public StiImageVisual(StiPageVisual pageVisual, StiImage comp) : base(pageVisual, comp)
        {
            this.comp = comp;

            // Unlike the map and formula visuals, which pass empty margins, this sizing uses the
            // component's own margins.
            InitSize(comp, comp.Margins);

            // Hit testing is off, so pointer input passes through this visual.
            IsHitTestVisible = false;

            // An area under one unit in either direction gets no brush, image or border.
            if (this.rectComp.Width < 1 || this.rectComp.Height < 1) return;

            DrawBrush(comp);
            DrawImage();
            DrawBorder(comp);
        }
    }
}
