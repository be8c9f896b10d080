/*
 * Marks a brush snapshot of an empty brush; it has no fields, and StiBrushInfo converts it to and
 * from StiEmptyBrush.
 */
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public class StiEmptyBrushInfo: StiBrushInfo
    {
        static StiEmptyBrushInfo()
        {
            LicenseManager.Validate(typeof(StiEmptyBrushInfo));
        }
    }
}
