using System;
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

        #region Methods
        /// <summary>
        /// Moves the point by the offset (from the coordinates of a part to those of the whole).
        /// </summary>
        public void Offset(float x, float y)
        {
            if (ToolTipPoint != null)
                ToolTipPoint = new Point(ToolTipPoint.Value.X + (int)Math.Round(x), ToolTipPoint.Value.Y + (int)Math.Round(y));
        }
        #endregion
    }
}
