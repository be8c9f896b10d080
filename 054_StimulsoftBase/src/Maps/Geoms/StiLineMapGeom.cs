namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// Draws a line from the current point to the point.
    /// </summary>
    public class StiLineMapGeom : StiMapGeom
    {
        #region Properties
        public override StiMapsGeomIdent ID => StiMapsGeomIdent.Line;

        public double X { get; set; }

        public double Y { get; set; }
        #endregion
    }
}
