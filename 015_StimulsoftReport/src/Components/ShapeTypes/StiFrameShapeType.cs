using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a frame: a rectangle with a rectangular hole.
    /// </summary>
    public class StiFrameShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0f, 0f, 1f, 0f, 1f, 1f, 0f, 1f);
            AddPolygon(path, rect, 0.1f, 0.1f, 0.9f, 0.1f, 0.9f, 0.9f, 0.1f, 0.9f);
        }
        #endregion

        #region this
        public StiFrameShapeType()
        {
        }
        #endregion
    }
}
