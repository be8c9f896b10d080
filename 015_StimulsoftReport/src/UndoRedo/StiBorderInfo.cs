/*
 * Holds a border's settings as plain public fields, so a border can be kept as a value snapshot
 * and rebuilt later. ConvertFrom builds a new StiBorder from the side, color, size, style, shadow
 * flag and shadow size. It also rebuilds the shadow brush through StiBrushInfo.ConvertFrom.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiBorderInfo
    {
        #region Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StiBorder ConvertFrom()
        {
            // A null ShadowBrush reaches the StiBorder constructor as null, because
            // StiBrushInfo.ConvertFrom returns null for null input.
            return new StiBorder(
                this.Side,
                this.Color,
                this.Size,
                this.Style,
                this.DropShadow,
                this.ShadowSize,
                StiBrushInfo.ConvertFrom(this.ShadowBrush),
                false);
        }
        #endregion

        static StiBorderInfo()
        {
            LicenseManager.Validate(typeof(StiBorderInfo));
        }

        #region Fields
        public Stimulsoft.Base.Drawing.StiBorderSides Side;
        public Color Color;
        public double Size;
        public Stimulsoft.Base.Drawing.StiPenStyle Style;
        public double ShadowSize;
        public bool DropShadow = false;
        public bool Topmost;
        public StiBrushInfo ShadowBrush;
        #endregion
    }
}
