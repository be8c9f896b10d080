using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiLinesGeom
    /// <summary>
    /// Open polyline through Points drawn with Pen.
    /// </summary>
    public class StiLinesGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Lines;
            }
        }

        public StiPenGeom Pen { get; set; }

        public PointF[] Points { get; set; }
        #endregion

        public StiLinesGeom(StiPenGeom pen, PointF[] points)
        {
            this.Pen = pen;
            this.Points = points;
        }
    }
    #endregion
}
