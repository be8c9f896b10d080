/*
 * An internal list of the buttons an account message can show; Renew comes first, so it is 0.
 */
namespace Stimulsoft.Base.Server
{
    internal enum StiAccountMessageButton
    {
        Renew,
        LaterUpdate,
        Normal,
        Purchase,
        ChangeAccount,
        Ok,
        CancelDownload,
        Buy,
        Gotit,
        LogOut
    }
}
