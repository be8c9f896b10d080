using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiCurveSegmentGeom
    /// <summary>
    /// Piece of a path along a cardinal spline through Points; Tension bends it.
    /// </summary>
    public class StiCurveSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public PointF[] Points { get; set; }

        public float Tension { get; set; }
        #endregion

        public StiCurveSegmentGeom(PointF[] points, float tension)
        {
            this.Points = points;
            this.Tension = tension;
        }
    }
    #endregion
}
