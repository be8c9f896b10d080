using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A vector target of an export (a page of PDF, XPS, SVG…) that primitives are drawn onto, in the
    /// coordinates of the exported component.
    /// </summary>
    public interface IStiExportGeomWriter
    {
        /// <summary>
        /// Fills the rectangle with the color; tag is optional data of the caller (null when none).
        /// </summary>
        void FillRectangle(RectangleF rect, Color color, object tag);

        /// <summary>
        /// Draws the outline of the rectangle with the pen; tag is optional data of the caller (null when none).
        /// </summary>
        void DrawRectangle(RectangleF rect, Pen pen, object tag);

        void DrawLine(PointF pt1, PointF pt2, Pen pen);

        void DrawString(string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, bool allowHtmlTags);

        void DrawImage(Image image, RectangleF rect);
    }
}
