/*
 * Paints a small preview for an image data column value in a property grid: a diagonal
 * white-to-gainsboro gradient fills the cell, and image 2 of StiDataBuilder.Images is centered on
 * top of it; nothing is drawn for a null value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// UITypeEditor for the image data column property.
	/// </summary>
	public class StiImageDataColumnEditor : StiImageEditor
	{
        public override void PaintValue(PaintValueEventArgs e)
        {
            if (e.Value != null)
            {
                Rectangle r = e.Bounds;
                Graphics g = e.Graphics;

                using (LinearGradientBrush lgb = new LinearGradientBrush(r, Color.White, Color.Gainsboro, 45f))
                {
                    g.FillRectangle(lgb, r);
                }

                int width = StiDataBuilder.Images.ImageSize.Width;
                int height = StiDataBuilder.Images.ImageSize.Height;
                // This centers the image in the cell. For a 20-pixel-wide cell and a 16-pixel
                // image, x = r.X + (20 - 16) / 2 = r.X + 2.
                int x = r.X + (r.Width - width) / 2;
                int y = r.Y + (r.Height - height) / 2;

                Rectangle imageRect = new Rectangle(x, y, width, height);

                g.DrawImage(StiDataBuilder.Images.Images[2], imageRect);
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }
	}
}
