using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiPieSegmentGeom
    /// <summary>
    /// Pie slice of the ellipse in Rect, from StartAngle over SweepAngle (degrees), as a closed piece of a path.
    /// </summary>
    public class StiPieSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public RectangleF Rect { get; set; }

        public float StartAngle { get; set; }

        public float SweepAngle { get; set; }
        #endregion

        public StiPieSegmentGeom(RectangleF rect, float startAngle, float sweepAngle)
        {
            this.Rect = rect;
            this.StartAngle = startAngle;
            this.SweepAngle = sweepAngle;
        }
    }
    #endregion
}
