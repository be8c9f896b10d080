/*
 * Draws a bar button item: it takes the item's painter and, when the item is checked and the
 * painter is the Office 2003 kind, fills a check background one pixel inside the mouse-over
 * rectangle. It then draws the hover state and centres the image in that rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    public class StiBarButtonItem : StiCustomItem
    {
        #region Methods
        public override void Paint(ItemPaintArgs e)
        {
            ButtonItemPainter bp = PainterFactory.CreateButtonPainter(this);
            Rectangle r = bp.GetMouseOverRectangle(this, e, null);
            if (Checked)
            {
                r.Inflate(-1, -1);

                Office2003ButtonItemPainter p = bp as Office2003ButtonItemPainter;
                if (p != null)
                {
                    p.PaintButtonCheckBackground(this, e, r);
                }
            }
            if (this.IsMouseOver)
                bp.PaintButtonMouseOver(this, e, null, r);

            // Example: a 24 by 24 rectangle at (10,0) with a 16 by 16 image puts the image at
            // (14,4).
            e.Graphics.DrawImage(Image, new Rectangle(r.X + (r.Width - Image.Width) / 2, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height));
        }
        #endregion
    }
}
