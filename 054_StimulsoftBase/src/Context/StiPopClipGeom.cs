namespace Stimulsoft.Base.Context
{
    #region StiPopClipGeom
    /// <summary>
    /// Restores the clip that was set before the matching push step.
    /// </summary>
    public class StiPopClipGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PopClip;
            }
        }
        #endregion
    }
    #endregion
}
