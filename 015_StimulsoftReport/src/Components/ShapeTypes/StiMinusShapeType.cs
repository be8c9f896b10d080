using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a minus sign.
    /// </summary>
    public class StiMinusShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0.1f, 0.4f, 0.9f, 0.4f, 0.9f, 0.6f, 0.1f, 0.6f);
        }
        #endregion

        #region this
        public StiMinusShapeType()
        {
        }
        #endregion
    }
}
