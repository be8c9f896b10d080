using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a parallelogram.
    /// </summary>
    public class StiParallelogramShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0f, 1f, 0.2f, 0f, 1f, 0f, 0.8f, 1f);
        }
        #endregion

        #region this
        public StiParallelogramShapeType()
        {
        }
        #endregion
    }
}
