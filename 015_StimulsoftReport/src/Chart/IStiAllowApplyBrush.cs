/*
 * Chart contract exposing one settable switch, AllowApplyBrush.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report.Chart
{
    public interface IStiAllowApplyBrush
    {
        #region Properties
        bool AllowApplyBrush { get; set; }
        #endregion
    }
}
