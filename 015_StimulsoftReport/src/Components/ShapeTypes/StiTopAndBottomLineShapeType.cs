using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws the top and the bottom lines of the rectangle.
    /// </summary>
    public class StiTopAndBottomLineShapeType : StiShapeTypeService
    {
        #region Methods
        protected override bool IsFilled => false;

        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddLine(path, rect, 0f, 0f, 1f, 0f);
            AddLine(path, rect, 0f, 1f, 1f, 1f);
        }
        #endregion

        #region this
        public StiTopAndBottomLineShapeType()
        {
        }
        #endregion
    }
}
