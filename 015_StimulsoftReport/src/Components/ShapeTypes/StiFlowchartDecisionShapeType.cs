using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Components.ShapeTypes
{
    /// <summary>
    /// Describes the shape type which draws the flowchart decision: a diamond.
    /// </summary>
    public class StiFlowchartDecisionShapeType : StiShapeTypeService
    {
        #region Methods
        protected override void AddFigures(GraphicsPath path, RectangleF rect, float zoom)
        {
            AddPolygon(path, rect, 0.5f, 0f, 1f, 0.5f, 0.5f, 1f, 0f, 0.5f);
        }
        #endregion

        #region this
        public StiFlowchartDecisionShapeType()
        {
        }
        #endregion
    }
}
