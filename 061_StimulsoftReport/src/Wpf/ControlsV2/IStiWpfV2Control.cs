/*
 * Contract for controls that identify themselves by a StiWpfV2ControlID value.
 */
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public interface IStiWpfV2Control
    {
        #region Methods
        StiWpfV2ControlID GetV2ID();
        #endregion
    }
}
