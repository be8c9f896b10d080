/*
 * Chart contract pairing an AllowApplyColorNegative switch with a LineColorNegative
 * System.Drawing.Color.
 */
#region using

using System.Drawing;

#endregion

namespace Stimulsoft.Report.Chart
{
    public interface IStiAllowApplyColorNegative
    {
        #region Properties
        bool AllowApplyColorNegative { get; set; }
        Color LineColorNegative { get; set; }
        #endregion
    }
}
