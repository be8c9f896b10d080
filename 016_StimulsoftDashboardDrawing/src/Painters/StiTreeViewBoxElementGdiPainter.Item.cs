using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public partial class StiTreeViewBoxElementGdiPainter
    {
        #region Methods.Item
        /// <summary>
        /// Writes the item in the box: its name (its key where it has none) in the element's format, over the back color
        /// where one is given, on one line inside a small margin.
        /// </summary>
        private void PaintItem(Graphics g, RectangleF rect, IStiItemElement element, object key, object name,
            Font font, Color foreColor, Color backColor, StringFormat sf, float scale)
        {
            var text = Format(element as IStiControlElement, name ?? key);
            if (string.IsNullOrWhiteSpace(text)) return;

            var itemRect = new RectangleF(rect.X + 2 * scale, rect.Y + 1 * scale, rect.Width - 4 * scale, rect.Height);
            if (backColor.A > 0)
                StiDrawing.FillRectangle(g, backColor, itemRect);

            StiDrawing.DrawString(g, text, font, foreColor, itemRect, sf);
        }
        #endregion
    }
}
