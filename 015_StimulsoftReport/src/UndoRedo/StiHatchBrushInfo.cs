/*
 * Stores a hatch brush's back color, fore color and GDI+ HatchStyle, which StiBrushInfo converts
 * to and from StiHatchBrush.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiHatchBrushInfo: StiBrushInfo
    {
        static StiHatchBrushInfo()
        {
            LicenseManager.Validate(typeof(StiHatchBrushInfo));
        }

        #region Fields
        /// <summary>
        /// ConvertTo replaces these defaults, since it copies all three fields.
        /// </summary>
        public Color BackColor = Color.White;
        public Color ForeColor = Color.Gray;
        public HatchStyle Style = HatchStyle.BackwardDiagonal;
        #endregion
    }
}
