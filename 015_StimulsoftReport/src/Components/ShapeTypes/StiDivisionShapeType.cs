using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a division sign.
    /// </summary>
    public class StiDivisionShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0.1f, 0.42f, 0.9f, 0.42f, 0.9f, 0.58f, 0.1f, 0.58f);
            var dot = Math.Min(rect.Width, rect.Height) * 0.16f;
            path.StartFigure();
            path.AddEllipse(rect.X + rect.Width / 2 - dot / 2, rect.Y + rect.Height * 0.2f - dot / 2, dot, dot);
            path.StartFigure();
            path.AddEllipse(rect.X + rect.Width / 2 - dot / 2, rect.Y + rect.Height * 0.8f - dot / 2, dot, dot);
        }
        #endregion

        #region this
        public StiDivisionShapeType()
        {
        }
        #endregion
    }
}
