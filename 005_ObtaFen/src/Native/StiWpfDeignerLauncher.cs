/*
 * Opens a report in a designer window owned by a WPF window, but refuses reports that contain
 * dialog form pages. The static LaunchDesigner creates a launcher and calls Launch with dialogForm
 * set to true. Launch casts its untyped arguments. It shows an error box and stops when any page
 * is a StiForm. Otherwise it hands the report to StiWpfDesignerLauncherWindow.ShowDesigner.
 */
using Stimulsoft.Controls.Wpf;
namespace ObtaFen.Native
{
    using System;
    using System.Linq;
    using System.Windows;
    using Stimulsoft.Base.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dialogs;
    using Stimulsoft.Report.Wpf;

    /// <summary>
    /// Provides a designer opening from the application's code.
    /// </summary>
    public sealed class StiWpfDeignerLauncher : IStiDeignerLauncher
    {
        public StiWpfDeignerLauncher()
        {            
        }

        /// <summary>
        /// Launch a designer mode from the application's code.
        /// </summary>        
        public static void LaunchDesigner(Window ownerWindow, StiReport report)
        {
            var launcher = new StiWpfDeignerLauncher();
            launcher.Launch(ownerWindow, report, true);
        }

        /// <summary>
        /// Launch a designer mode from the application's code.
        /// </summary>                
        public void Launch(object ownerWindow, object report, bool dialogForm)
        {
            // The "as" cast gives null for anything that is not a Window, and that null then
            // becomes the owner of both the message box and the launcher window.
            var ownerWindowControl = ownerWindow as Window;
            var reportModern = report as StiReport;
            // Only a null report or a non-StiReport object reaches this throw.
            if (reportModern == null)
                throw new Exception("Parameter 'report' is not valid!");
            // One StiForm page is enough to reject the report, so the designer window is never
            // created for it.
            if (reportModern.Pages.OfType<StiForm>().Any())
            {
                CloudMessageBox.Show(ownerWindowControl, "Reports with forms are not supported!", "Stimulsoft Designer", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var launcher = new StiWpfDesignerLauncherWindow
            {
                Owner = ownerWindowControl
            };

            launcher.ShowDesigner(reportModern, dialogForm);
        }
    }
}
