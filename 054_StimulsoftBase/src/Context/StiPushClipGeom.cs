using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiPushClipGeom
    /// <summary>
    /// Limits the drawing to a rectangle (within the clip already set) until the matching pop step.
    /// </summary>
    public class StiPushClipGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.PushClip;
            }
        }

        public RectangleF ClipRectangle { get; set; }
        #endregion

        public StiPushClipGeom(RectangleF clipRectangle)
        {
            this.ClipRectangle = clipRectangle;
        }
    }
    #endregion
}
