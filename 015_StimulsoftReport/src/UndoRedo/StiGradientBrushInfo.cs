/*
 * Stores a gradient brush's start color, end color and angle, which StiBrushInfo copies field by
 * field in both directions.
 */
using System.ComponentModel;
using System.Drawing;


using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiGradientBrushInfo: StiBrushInfo
    {
        static StiGradientBrushInfo()
        {
            LicenseManager.Validate(typeof(StiGradientBrushInfo));
        }

        #region Fields
        /// <summary>
        /// These defaults apply only to an info object that ConvertTo has not filled.
        /// </summary>
        public Color StartColor = Color.White;
        public Color EndColor = Color.FromArgb(159, 159, 255);
        public double Angle = 45;
        #endregion
    }
}
