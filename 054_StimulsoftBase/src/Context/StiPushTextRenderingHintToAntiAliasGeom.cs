namespace Stimulsoft.Base.Context
{
    #region StiPushTextRenderingHintToAntiAliasGeom
    /// <summary>
    /// Draws the texts of the following steps antialiased until the matching pop step.
    /// </summary>
    public class StiPushTextRenderingHintToAntiAliasGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PushTextRenderingHintToAntiAlias;
            }
        }
        #endregion
    }
    #endregion
}
