using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws the flowchart manual input: a rectangle with a sloped top.
    /// </summary>
    public class StiFlowchartManualInputShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0f, 0.2f, 1f, 0f, 1f, 1f, 0f, 1f);
        }
        #endregion

        #region this
        public StiFlowchartManualInputShapeType()
        {
        }
        #endregion
    }
}
