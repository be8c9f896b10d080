using System.Windows;

namespace Stimulsoft.Server.Controller
{
    /// <summary>
    /// The controller program: it lives in the notification area.
    /// </summary>
    public class App : Application
    {
        #region Fields
        public NotifyIcon notifyIcon = new NotifyIcon();
        #endregion
    }
}
