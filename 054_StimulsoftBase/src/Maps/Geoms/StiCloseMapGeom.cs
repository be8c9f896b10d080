namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// Closes the current figure.
    /// </summary>
    public class StiCloseMapGeom : StiMapGeom
    {
        #region Properties
        public override StiMapsGeomIdent ID => StiMapsGeomIdent.Close;
        #endregion
    }
}
