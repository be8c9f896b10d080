/*
 * Stores a solid brush's single color; StiBrushInfo turns it into a new StiSolidBrush and back.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiSolidBrushInfo: StiBrushInfo
    {
        static StiSolidBrushInfo()
        {
            LicenseManager.Validate(typeof(StiSolidBrushInfo));
        }

        #region Fields
        public Color Color;
        #endregion
    }
}
