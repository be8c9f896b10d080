/*
 * A publish dialog that can be centered, with a settable IsNeedToCheck flag.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiPublishWindow : IStiDialogCenterWindow, IStiDialogWindow
    {
        bool IsNeedToCheck { get; set; }
    }
}
