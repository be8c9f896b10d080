namespace Stimulsoft.Base.Context
{
    #region StiPopSmothingModeGeom
    /// <summary>
    /// Restores the smoothing mode that was saved before the matching push step.
    /// </summary>
    public class StiPopSmothingModeGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PopSmothingMode;
            }
        }
        #endregion
    }
    #endregion
}
