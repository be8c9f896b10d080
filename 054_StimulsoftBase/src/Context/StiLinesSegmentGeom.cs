using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiLinesSegmentGeom
    /// <summary>
    /// Piece of a path along a polyline through Points.
    /// </summary>
    public class StiLinesSegmentGeom : StiSegmentGeom
    {
        #region Properties
        public PointF[] Points { get; set; }
        #endregion

        public StiLinesSegmentGeom(PointF[] points)
        {
            this.Points = points;
        }
    }
    #endregion
}
