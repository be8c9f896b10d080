using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a horizontal line through the middle.
    /// </summary>
    public class StiHorizontalLineShapeType : StiShapeTypeService
    {
        #region Methods
        protected override bool IsFilled => false;

        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddLine(path, rect, 0f, 0.5f, 1f, 0.5f);
        }
        #endregion

        #region this
        public StiHorizontalLineShapeType()
        {
        }
        #endregion
    }
}
