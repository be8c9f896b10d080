using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Server.Controller
{
    /// <summary>
    /// The controller program: it lives in the notification area. Its icon opens the manager window; the exceptions
    /// check runs while it runs.
    /// </summary>
    public class App : Application
    {
        #region Fields
        public NotifyIcon notifyIcon = new NotifyIcon();
        #endregion

        #region Methods
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The manager window closes and opens again from the icon: the program ends only with the session.
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            notifyIcon.IconSource = new BitmapImage(
                new Uri("pack://application:,,,/Stimulsoft.Server.Controller;component/app.net.ico", UriKind.RelativeOrAbsolute));
            notifyIcon.Click += NotifyIcon_Click;

            // The saved settings and the current configuration are loaded (as the manager window loads it) before the
            // check, which queries the configured storage.
            StiControllerSettings.Load();
            StiServerConfigFromFileLoader.LoadAndSaveIfRequired(StiControllerSettings.CurrentConfig == null ? null : StiControllerSettings.CurrentConfig + ".config");
            StiExceptionsCheckService.CheckService.Start();
        }
        #endregion

        #region Handlers
        private void NotifyIcon_Click(object sender, EventArgs e)
        {
            if (NotifyIconViewModel.ManagerWindow == null)
            {
                NotifyIconViewModel.ManagerWindow = new StiManagerWindow();
                NotifyIconViewModel.ManagerWindow.Closed += (s, a) => NotifyIconViewModel.ManagerWindow = null;
                NotifyIconViewModel.ManagerWindow.Show();
            }
            NotifyIconViewModel.ManagerWindow.Activate();
        }
        #endregion
    }
}
