/*
 * Stores a glass brush's color, hatch flag and blend value, which StiBrushInfo copies to and from
 * StiGlassBrush.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiGlassBrushInfo: StiBrushInfo
    {
        static StiGlassBrushInfo()
        {
            LicenseManager.Validate(typeof(StiGlassBrushInfo));
        }

        #region Fields
        public Color Color;
        public bool DrawHatch;
        /// <summary>
        /// Blend starts at 50 until ConvertTo sets it.
        /// </summary>
        public float Blend = 50;
        #endregion
    }
}
