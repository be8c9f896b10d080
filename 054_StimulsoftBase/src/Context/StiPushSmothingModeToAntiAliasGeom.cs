namespace Stimulsoft.Base.Context
{
    #region StiPushSmothingModeToAntiAliasGeom
    /// <summary>
    /// Saves the smoothing mode and switches to anti-aliasing until the matching pop step.
    /// </summary>
    public class StiPushSmothingModeToAntiAliasGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PushSmothingModeToAntiAlias;
            }
        }
        #endregion
    }
    #endregion
}
