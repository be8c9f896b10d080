using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiCurveGeom
    /// <summary>
    /// Cardinal spline through Points drawn with Pen; Tension bends it.
    /// </summary>
    public class StiCurveGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Curve;
            }
        }

        public StiPenGeom Pen { get; set; }

        public PointF[] Points { get; set; }

        public float Tension { get; set; }
        #endregion

        public StiCurveGeom(StiPenGeom pen, PointF[] points, float tension)
        {
            this.Pen = pen;
            this.Points = points;
            this.Tension = tension;
        }
    }
    #endregion
}
