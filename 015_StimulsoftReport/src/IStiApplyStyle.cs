/*
 * Report-level contract with one ApplyStyle method that takes no style argument.
 */
namespace Stimulsoft.Report
{
    public interface IStiApplyStyle
    {
        #region Methods
        void ApplyStyle();
        #endregion
    }
}
