using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiLineSegmentGeom
    /// <summary>
    /// Straight piece of a path from (X1, Y1) to (X2, Y2).
    /// </summary>
    public class StiLineSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public float X1 { get; set; }

        public float Y1 { get; set; }

        public float X2 { get; set; }

        public float Y2 { get; set; }
        #endregion

        public StiLineSegmentGeom(PointF start, PointF end)
            : this(start.X, start.Y, end.X, end.Y)
        {
        }

        public StiLineSegmentGeom(float x1, float y1, float x2, float y2)
        {
            this.X1 = x1;
            this.Y1 = y1;
            this.X2 = x2;
            this.Y2 = y2;
        }
    }
    #endregion
}
