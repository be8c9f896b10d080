/*
 * Chart contract holding a switch that allows a border color to be applied.
 */
namespace Stimulsoft.Report.Chart
{
    public interface IStiAllowApplyBorderColor
    {
        #region Properties
        bool AllowApplyBorderColor { get; set; }
        #endregion
    }
}
