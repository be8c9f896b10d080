using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiArcSegmentGeom
    /// <summary>
    /// Piece of a path along the arc of the ellipse in Rect, from StartAngle over SweepAngle (degrees).
    /// </summary>
    public class StiArcSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public RectangleF Rect { get; set; }

        public float StartAngle { get; set; }

        public float SweepAngle { get; set; }
        #endregion

        public StiArcSegmentGeom(RectangleF rect, float startAngle, float sweepAngle)
        {
            this.Rect = rect;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
        }
    }
    #endregion
}
