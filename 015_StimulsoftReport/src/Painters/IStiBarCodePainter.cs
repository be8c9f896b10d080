using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// The drawing operations with which a bar code type draws its bars, modules and label on the context of an
    /// interface (GDI, WPF, Avalonia).
    /// </summary>
    public interface IStiBarCodePainter
    {
        /// <summary>
        /// Moves the origin to (x, y), turns by the angle and moves by (dx, dy); BaseRollbackTransform undoes it.
        /// </summary>
        void BaseTransform(object context, float x, float y, float angle, float dx, float dy);

        void BaseRollbackTransform(object context);

        void BaseFillRectangle(object context, StiBrush brush, float x, float y, float width, float height);

        /// <summary>
        /// Fills a module of a two-dimensional code.
        /// </summary>
        void BaseFillRectangle2D(object context, StiBrush brush, float x, float y, float width, float height);

        void BaseFillPolygon(object context, StiBrush brush, PointF[] points);

        void BaseFillPolygons(object context, StiBrush brush, List<List<PointF>> points, RectangleF? rectf = null);

        void BaseFillEllipse(object context, StiBrush brush, float x, float y, float width, float height);

        void BaseDrawRectangle(object context, Color penColor, float penSize, float x, float y, float width, float height);

        void BaseDrawImage(object context, Image image, StiReport report, float x, float y, float width, float height);

        void BaseDrawString(object context, string st, Font font, StiBrush brush, RectangleF rect, StringFormat sf);

        SizeF BaseMeasureString(object context, string st, Font font);
    }
}
