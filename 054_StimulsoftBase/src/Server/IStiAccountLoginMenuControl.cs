/*
 * An account menu control that raises logout, account and go-to-cloud clicks; it can localize
 * itself and report its height.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiAccountLoginMenuControl
    {
        event System.EventHandler LogoutClick;

        event System.EventHandler AccountClick;

        event System.EventHandler GoToCloudClick;

        void Localize();

        int GetHeightControl();
    }
}
