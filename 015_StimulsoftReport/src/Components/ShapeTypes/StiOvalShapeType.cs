using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws an oval (ellipse) inscribed in the rectangle.
    /// </summary>
    public class StiOvalShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            path.AddEllipse(rect);
        }
        #endregion

        #region this
        public StiOvalShapeType()
        {
        }
        #endregion
    }
}
