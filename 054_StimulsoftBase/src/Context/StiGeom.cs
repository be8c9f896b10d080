namespace Stimulsoft.Base.Context
{
    #region StiGeom
    /// <summary>
    /// Base record for one drawing step. A StiContext stores the steps as data and its painter
    /// replays them later; each subclass reports its kind through Type.
    /// </summary>
    public abstract class StiGeom
    {
        #region Properties
        public abstract StiGeomType Type
        {
            get;
        }
        #endregion
    }
    #endregion
}
