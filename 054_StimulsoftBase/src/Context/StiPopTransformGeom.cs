namespace Stimulsoft.Base.Context
{
    #region StiPopTransformGeom
    /// <summary>
    /// Restores the transform that was in force before the matching push step.
    /// </summary>
    public class StiPopTransformGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PopTransform;
            }
        }
        #endregion
    }
    #endregion
}
