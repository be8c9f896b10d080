/*
 * Exposes a settable drop-down button reference, typed as object, so any value fits.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public interface IDropDownPopup
    {
        object DropDownButton { get; set; }
    }
}
