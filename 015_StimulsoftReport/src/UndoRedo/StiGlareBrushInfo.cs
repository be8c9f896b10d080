/*
 * Stores a glare brush's two colors, angle, focus and scale, which StiBrushInfo copies to and from
 * StiGlareBrush.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiGlareBrushInfo: StiBrushInfo
    {
        static StiGlareBrushInfo()
        {
            LicenseManager.Validate(typeof(StiGlareBrushInfo));
        }

        #region Fields
        /// <summary>
        /// These starting values last only until StiBrushInfo.ConvertTo overwrites all five fields
        /// with the live brush's settings.
        /// </summary>
        public Color StartColor = Color.White;
        public Color EndColor = Color.FromArgb(159, 159, 255);
        public double Angle = 45;
        public float Focus = 0.65f;
        public float Scale = 0.7f;
        #endregion
    }
}
