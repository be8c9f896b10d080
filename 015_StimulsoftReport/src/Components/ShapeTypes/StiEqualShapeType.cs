using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws an equal sign.
    /// </summary>
    public class StiEqualShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0.1f, 0.25f, 0.9f, 0.25f, 0.9f, 0.4f, 0.1f, 0.4f);
            AddPolygon(path, rect, 0.1f, 0.6f, 0.9f, 0.6f, 0.9f, 0.75f, 0.1f, 0.75f);
        }
        #endregion

        #region this
        public StiEqualShapeType()
        {
        }
        #endregion
    }
}
