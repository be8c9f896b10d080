/*
 * Contract for popups that keep a reference to their drop-down button.
 */
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public interface IDropDownPopup
    {
        #region Properties
        object DropDownButton { get; set; }
        #endregion
    }
}
