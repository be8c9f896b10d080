namespace Stimulsoft.Base.Context
{
    #region StiPushRotateTransformGeom
    /// <summary>
    /// Rotates the following steps by Angle (degrees) until the matching pop step.
    /// </summary>
    public class StiPushRotateTransformGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PushRotateTransform;
            }
        }

        public float Angle { get; set; }
        #endregion

        public StiPushRotateTransformGeom(float angle)
        {
            this.Angle = angle;
        }
    }
    #endregion
}
