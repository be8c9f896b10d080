/*
 * Declares one read-write boolean, LockPopupInvoke, for implementing controls.
 */
namespace Stimulsoft.Controls
{
    public interface IStiPopupParentControl
    {
        bool LockPopupInvoke { get; set; }
    }
}
