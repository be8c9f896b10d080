using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a multiply sign.
    /// </summary>
    public class StiMultiplyShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0.2f, 0f, 0.5f, 0.3f, 0.8f, 0f, 1f, 0.2f, 0.7f, 0.5f, 1f, 0.8f, 0.8f, 1f, 0.5f, 0.7f, 0.2f, 1f, 0f, 0.8f, 0.3f, 0.5f, 0f, 0.2f);
        }
        #endregion

        #region this
        public StiMultiplyShapeType()
        {
        }
        #endregion
    }
}
