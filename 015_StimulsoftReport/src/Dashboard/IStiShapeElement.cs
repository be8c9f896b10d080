/*
 * Contract for a shape element: the shape service, the stroke color, a fill brush and a float
 * size.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components.ShapeTypes;
using System.Drawing;

namespace Stimulsoft.Report.Dashboard;

public interface IStiShapeElement : IStiElement
{
    #region Properties
    public StiShapeTypeService ShapeType { get; set; }

    public Color Stroke { get; set; }

    public StiBrush Fill { get; set; }

    public float Size { get; set; }
    #endregion
}
