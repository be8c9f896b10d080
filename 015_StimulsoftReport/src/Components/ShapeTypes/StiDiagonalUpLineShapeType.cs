using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws a line from the bottom left to the top right corner.
    /// </summary>
    public class StiDiagonalUpLineShapeType : StiShapeTypeService
    {
        #region Methods
        protected override bool IsFilled => false;

        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddLine(path, rect, 0f, 1f, 1f, 0f);
        }
        #endregion

        #region this
        public StiDiagonalUpLineShapeType()
        {
        }
        #endregion
    }
}
