using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a vertical line through the middle.
    /// </summary>
    public class StiVerticalLineShapeType : StiShapeTypeService
    {
        #region Methods
        protected override bool IsFilled => false;

        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddLine(path, rect, 0.5f, 0f, 0.5f, 1f);
        }
        #endregion

        #region this
        public StiVerticalLineShapeType()
        {
        }
        #endregion
    }
}
