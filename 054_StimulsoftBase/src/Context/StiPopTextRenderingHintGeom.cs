namespace Stimulsoft.Base.Context
{
    #region StiPopTextRenderingHintGeom
    /// <summary>
    /// Restores the text rendering that was saved before the matching push step.
    /// </summary>
    public class StiPopTextRenderingHintGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PopTextRenderingHint;
            }
        }
        #endregion
    }
    #endregion
}
