namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// Draws a chain of cubic Bezier curves; Array holds the x, y pairs of the control and end points.
    /// </summary>
    public class StiBeziersMapGeom : StiMapGeom
    {
        #region Properties
        public override StiMapsGeomIdent ID => StiMapsGeomIdent.Beziers;

        public double[] Array { get; set; }
        #endregion
    }
}
