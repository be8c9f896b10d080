/*
 * Draws an icon-set indicator inside a text component at one of nine content alignments. It
 * returns the rect narrowed by the icon's width plus a 1-unit gap for the left and right columns,
 * so the caller can lay the text beside the icon. The icon is the bitmap's size times the zoom,
 * placed inside a 1-unit inset that scales with zoom above 100%, and centre alignments leave the
 * rect unchanged.
 */
#region Using directives
using System;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
#endregion

namespace Stimulsoft.Report.Painters
{
    public class StiIconSetWpfIndicatorTypePainter : StiWpfIndicatorTypePainter
    {
        #region Methods
        public override RectangleD Paint(object context, StiComponent component, RectangleD rect)
        {
            if (!(context is DrawingContext)) throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            DrawingContext gr = context as DrawingContext;
            StiText text = component as StiText;
            float zoom = (float)component.Report.Info.Zoom;
            RectangleD drawingRect = rect;

            // The inset is 1 unit per side, becoming 1 times zoom when zoomed in.
            if (zoom > 1)
            {
                drawingRect.Inflate(-1f * zoom, -1f * zoom);
            }
            else
            {
                drawingRect.Inflate(-1, -1);
            }

            StiIconSetIndicator indicator = text.Indicator as StiIconSetIndicator;
            // StiIcon.None, or an indicator that is not an icon set, draws nothing and returns
            // rect unchanged.
            if (indicator != null && indicator.Icon != StiIcon.None)
            {
                BitmapSource source = StiWpfIconSetHelper.GetImageSource(indicator.Icon);
                // The image size follows the bitmap's own width and height scaled by zoom, not the
                // cell size, so a large icon can overflow a small cell.
                float imageWidth = (float)source.Width * zoom;
                float imageHeight = (float)source.Height * zoom;
                RectangleF rectF = drawingRect.ToRectangleF();
                ContentAlignment align = indicator.Alignment;

                // An alignment outside these nine cases leaves rectF as the whole inset area and
                // rect unchanged.
                switch (align)
                {
                    case ContentAlignment.TopLeft:
                        rectF = new RectangleF(rectF.X, rectF.Y, imageWidth, imageHeight);
                        // The shift is taken from the un-inset rect; for rect X 10 and width 100
                        // with a 16-wide icon, the icon sits at 11 and the returned rect becomes X
                        // 27, width 83.
                        rect.X += rectF.Width + 1f;
                        rect.Width -= rectF.Width + 1f;
                        break;
                    case ContentAlignment.TopCenter:
                        rectF = new RectangleF(rectF.X + (rectF.Width - imageWidth) / 2,
                            rectF.Y, imageWidth, imageHeight);
                        break;
                    case ContentAlignment.TopRight:
                        rectF = new RectangleF(rectF.Right - imageWidth,
                            rectF.Y, imageWidth, imageHeight);
                        // Right alignments keep X and cut only the width; in the same example the
                        // icon starts at 93, and the returned width of 83 ends the text at 93.
                        rect.Width -= rectF.Width + 1f;
                        break;
                    case ContentAlignment.MiddleLeft:
                        rectF = new RectangleF(rectF.X,
                            rectF.Y + (rectF.Height - imageHeight) / 2, imageWidth, imageHeight);
                        rect.X += rectF.Width + 1f;
                        rect.Width -= rectF.Width + 1f;
                        break;
                    case ContentAlignment.MiddleCenter:
                        rectF = new RectangleF(rectF.X + (rectF.Width - imageWidth) / 2,
                            rectF.Y + (rectF.Height - imageHeight) / 2, imageWidth, imageHeight);
                        break;
                    case ContentAlignment.MiddleRight:
                        rectF = new RectangleF(rectF.Right - imageWidth,
                            rectF.Y + (rectF.Height - imageHeight) / 2, imageWidth, imageHeight);
                        rect.Width -= rectF.Width + 1f;
                        break;
                    case ContentAlignment.BottomLeft:
                        rectF = new RectangleF(rectF.X,
                            rectF.Bottom - imageHeight, imageWidth, imageHeight);
                        rect.X += rectF.Width + 1f;
                        rect.Width -= rectF.Width + 1f;
                        break;
                    case ContentAlignment.BottomCenter:
                        rectF = new RectangleF(rectF.X + (rectF.Width - imageWidth) / 2,
                            rectF.Bottom - imageHeight, imageWidth, imageHeight);
                        break;
                    case ContentAlignment.BottomRight:
                        rectF = new RectangleF(rectF.Right - imageWidth,
                            rectF.Bottom - imageHeight, imageWidth, imageHeight);
                        rect.Width -= rectF.Width + 1f;
                        break;
                }

                // The float rectangle is converted by StiRectangleHelper before the image is
                // drawn.
                StiWpfDrawing.DrawImage(gr, source, StiRectangleHelper.RectangleFToRoundRect(rectF));
            }
            return rect;
        }
        #endregion
    }
}
