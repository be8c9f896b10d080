using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The button element of a dashboard.
    /// </summary>
    public interface IStiButtonElement : IStiElement
    {
        StiButtonShapeType ShapeType { get; set; }

        /// <summary>
        /// The caption of the button (the designer's text editor edits it in place).
        /// </summary>
        string Text { get; set; }
    }
}
