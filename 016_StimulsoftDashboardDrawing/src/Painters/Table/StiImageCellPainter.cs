/*
 * Draws an image into a table cell, scaled to fit inside the cell while keeping its aspect ratio.
 * The image is placed left, centred or right by the column alignment, always at the top, and is
 * disposed after drawing.
 */
#region Using directives

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Dashboard.Components.Table;

using Graphics = System.Drawing.Graphics;

#endregion

namespace Stimulsoft.Dashboard.Drawing.Painters.Table
{
	internal static class StiImageCellPainter
    {
        #region Methods
        internal static void Draw(Graphics g, RectangleD rect, object imageObj, StiTableColumn column)
        {
            using (var image = StiImageHelper.GetImageFromObject(imageObj, 200, 200, true, false))
            {
                if (image == null)
                    return;

                // The smaller of the two scale factors wins. A 200x200 image in a 100x50 cell
                // gives 0.5 and 0.25, so it is drawn at 50x50.
                var scaleWidth = rect.Width / image.Width;
                var scaleHeight = rect.Height / image.Height;
                var scale = scaleWidth > scaleHeight ? scaleHeight : scaleWidth;

                var width = (float)(image.Width * scale);
                var height = (float)(image.Height * scale);

                var finalRect = rect.ToRectangleF();

                // A null column or Left alignment keeps the image at the cell's left edge.
                if (column != null)
                {
                    if (column.HorAlignment == StiHorAlignment.Right)
                    {
                        finalRect.X = finalRect.Right - width;
                    }
                    else if (column.HorAlignment == StiHorAlignment.Center)
                    {
                        finalRect.X = finalRect.X + (finalRect.Width - width) / 2f;
                    }
                }

                g.DrawImage(image, finalRect.X, finalRect.Y, width, height);
            }
        }
        #endregion
    }
}
