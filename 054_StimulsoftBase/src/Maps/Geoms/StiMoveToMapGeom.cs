namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// Starts a new figure at the point.
    /// </summary>
    public class StiMoveToMapGeom : StiMapGeom
    {
        #region Properties
        public override StiMapsGeomIdent ID => StiMapsGeomIdent.MoveTo;

        public double X { get; set; }

        public double Y { get; set; }
        #endregion
    }
}
