using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The button element of a dashboard.
    /// </summary>
    public interface IStiButtonElement : IStiElement
    {
        StiButtonShapeType ShapeType { get; set; }
    }
}
