/*
 * A notification menu that checks its theme state and localizes itself.
 */
namespace Stimulsoft.Base.Server
{
    public interface IStiNotificationMenuControl
    {
        void CheckThemeState();

        void Localize();
    }
}
