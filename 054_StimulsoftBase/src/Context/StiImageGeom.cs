using System.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiImageGeom
    /// <summary>
    /// An image (its bytes) drawn stretched over Rect.
    /// </summary>
    public class StiImageGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.Image;
            }
        }

        public byte[] Image { get; set; }

        public RectangleF Rect { get; set; }
        #endregion

        public StiImageGeom(byte[] image, RectangleF rect)
        {
            this.Image = image;
            this.Rect = rect;
        }
    }
    #endregion
}
