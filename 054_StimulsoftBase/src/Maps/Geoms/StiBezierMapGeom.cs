namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// Draws a cubic Bezier curve from the current point through two control points to the end point.
    /// </summary>
    public class StiBezierMapGeom : StiMapGeom
    {
        #region Properties
        public override StiMapsGeomIdent ID => StiMapsGeomIdent.Bezier;

        public double X1 { get; set; }

        public double Y1 { get; set; }

        public double X2 { get; set; }

        public double Y2 { get; set; }

        public double X3 { get; set; }

        public double Y3 { get; set; }
        #endregion
    }
}
