using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base.Context
{
    #region StiCachedShadowGeom
    /// <summary>
    /// Shadow step described by its rectangle, the sides it covers, and whether the output is for
    /// printing.
    /// </summary>
    public class StiCachedShadowGeom : StiGeom
    {
        #region Properties
        public override StiGeomType Type
        {
            get
            {
                return StiGeomType.CachedShadow;
            }
        }

        public RectangleF Rect { get; set; }

        public StiShadowSides Sides { get; set; }

        public bool IsPrinting { get; set; }
        #endregion

        public StiCachedShadowGeom(RectangleF rect, StiShadowSides sides, bool isPrinting)
        {
            this.Rect = rect;
            this.Sides = sides;
            this.IsPrinting = isPrinting;
        }
    }
    #endregion
}
