/*
 * A single shared instance, made in the static constructor, polls the exception table on a WPF
 * DispatcherTimer. Start triggers the first check after 10 seconds, and later checks run every
 * five minutes. If any records are found after StiSystemExceptionsCheck.LastViewCreated, it turns
 * the manager window's alarm red, switches the tray icon to the alert icon and shows a warning
 * balloon. Ticks run on the dispatcher thread, so the UI is touched directly.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Server.Agent;
using Stimulsoft.Server.Check;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Controller
{
    public class StiExceptionsCheckService
    {
        public static StiExceptionsCheckService CheckService;

        static StiExceptionsCheckService()
        {
            CheckService = new StiExceptionsCheckService();
        }
        
        /// <summary>
        /// This instance is replaced in the constructor.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();

        StiExceptionsCheckService()
        {
            timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(10)
            };
            timer.Tick += Timer_Tick;
        }

        /// <summary>
        /// Starts the checks: the program calls it at its start.
        /// </summary>
        public void Start()
        {
            timer.Start();
        }


        void Timer_Tick(object sender, EventArgs e)
        {
            // Stopping first means the next interval counts from the end of this check. The first
            // tick also switches the interval from 10 seconds to five minutes.
            timer.Stop();
            timer.Interval = TimeSpan.FromMinutes(5);
            
            try
            {
                // Only whether the result is non-empty matters; the records themselves are not
                // used.
                var list = StiExceptions.Table.FetchAll(0, 10, StiSystemExceptionsCheck.LastViewCreated);
                if (list != null && list.Count > 0)
                {
                    NotifyIconViewModel.ManagerWindow?.ShowAlarmRed();

                    // The cast requires the running application to be App, which owns the tray
                    // icon.
                    var app = (App) Application.Current;
                    app.notifyIcon.IconSource = new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://application:,,,/Stimulsoft.Server.Controller;component/app.net.alert.ico", UriKind.RelativeOrAbsolute));

                    app.notifyIcon.ShowBalloonTip(
                        "Stimulsoft Server-Controller",
                        "There are unwatched errors occurred while the server is running.",
                        NotifyIcon.BalloonIcon.Warning);
                }
            }
            catch
            {
            }

            // Restarted outside the try, so even a failed check schedules the next one five
            // minutes later.
            timer.Start();
        }
    }
}
