namespace Stimulsoft.Base.Context
{
    #region StiPushTranslateTransformGeom
    /// <summary>
    /// Moves the origin of the following steps by (X, Y) until the matching pop step.
    /// </summary>
    public class StiPushTranslateTransformGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PushTranslateTransform;
            }
        }

        public float X { get; set; }

        public float Y { get; set; }
        #endregion

        public StiPushTranslateTransformGeom(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }
    }
    #endregion
}
