using System.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Where a series element wants its tooltip shown: a point in the viewer and the side of the
    /// tooltip that touches it. A null point lets the viewer use the mouse position.
    /// </summary>
    public class StiInteractionToolTipPointOptions
    {
        #region Properties
        public Point? ToolTipPoint { get; set; }

        public StiToolTipAlignment ToolTipAlignment { get; set; }
        #endregion
    }
}
