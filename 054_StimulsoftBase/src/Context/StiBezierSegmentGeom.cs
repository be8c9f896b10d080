using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiBezierSegmentGeom
    /// <summary>
    /// Cubic Bezier piece of a path from Pt1 to Pt4 with the control points Pt2 and Pt3.
    /// </summary>
    public class StiBezierSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public PointF Pt1 { get; set; }

        public PointF Pt2 { get; set; }

        public PointF Pt3 { get; set; }

        public PointF Pt4 { get; set; }
        #endregion

        public StiBezierSegmentGeom(PointF pt1, PointF pt2, PointF pt3, PointF pt4)
        {
            this.Pt1 = pt1;
            this.Pt2 = pt2;
            this.Pt3 = pt3;
            this.Pt4 = pt4;
        }
    }
    #endregion
}
