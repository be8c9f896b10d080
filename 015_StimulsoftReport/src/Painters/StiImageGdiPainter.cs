using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the image component: the view's painting with the image turned or flipped
    /// by its ImageRotation.
    /// </summary>
    public class StiImageGdiPainter : StiViewGdiPainter
    {
        #region Methods
        protected override void PaintImage(StiView view, Image image, Graphics g, RectangleF rect, float zoom)
        {
            var rotation = (view as StiImage)?.ImageRotation ?? StiImageRotation.None;
            if (rotation == StiImageRotation.None)
            {
                base.PaintImage(view, image, g, rect, zoom);
                return;
            }

            using (var rotated = new Bitmap(image))
            {
                switch (rotation)
                {
                    case StiImageRotation.Rotate90CW:
                        rotated.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;

                    case StiImageRotation.Rotate90CCW:
                        rotated.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;

                    case StiImageRotation.Rotate180:
                        rotated.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;

                    case StiImageRotation.FlipHorizontal:
                        rotated.RotateFlip(RotateFlipType.RotateNoneFlipX);
                        break;

                    case StiImageRotation.FlipVertical:
                        rotated.RotateFlip(RotateFlipType.RotateNoneFlipY);
                        break;
                }

                base.PaintImage(view, rotated, g, rect, zoom);
            }
        }
        #endregion
    }
}
