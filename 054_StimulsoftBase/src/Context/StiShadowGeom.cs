using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiShadowGeom
    /// <summary>
    /// Soft shadow of Rect with the corner Radius, drawn from the steps of its own context.
    /// </summary>
    public class StiShadowGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Shadow;
            }
        }

        public StiContext ShadowContext { get; set; }

        public RectangleF Rect { get; set; }

        public float Radius { get; set; }
        #endregion

        public StiShadowGeom(StiContext shadowContext, RectangleF rect, float radius)
        {
            this.ShadowContext = shadowContext;
            this.Rect = rect;
            this.Radius = radius;
        }
    }
    #endregion
}
