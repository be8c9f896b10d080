/*
 * Chart contract pairing an AllowApplyBrushNegative switch with a settable BrushNegative StiBrush.
 */
#region using

using Stimulsoft.Base.Drawing;

#endregion

namespace Stimulsoft.Report.Chart
{
    public interface IStiAllowApplyBrushNegative
    {
        #region Properties
        bool AllowApplyBrushNegative { get; set; }

        StiBrush BrushNegative { get; set; }
        #endregion
    }
}
