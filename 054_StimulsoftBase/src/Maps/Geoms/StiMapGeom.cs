namespace Stimulsoft.Base.Maps.Geoms
{
    /// <summary>
    /// One drawing step of a map path; the "ID" value of its JSON names the kind of step.
    /// </summary>
    public abstract class StiMapGeom
    {
        #region Properties
        public abstract StiMapsGeomIdent ID { get; }
        #endregion

        #region Methods
        public override string ToString()
        {
            return ID.ToString();
        }
        #endregion
    }
}
