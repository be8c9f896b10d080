/*
 * Reports an exception in two modal dialogs over the desktop main window: a preview first, then a
 * detailed view only when the preview returns true.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using System;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Viewer.Avalonia.Exceptions
{
    public static class StiAvaloniaExceptionProvider
    {
        public static async Task RunAsync(Exception exception)
        {
            var app = Application.Current;
            // Without a classic desktop lifetime, nothing is shown and the task simply completes.
            if (app?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            {
                var result = await new StiExceptionPreviewWindow(exception).ShowDialog<bool?>(desktop.MainWindow);
                if (result == true)
                    await new StiExceptionWindow(exception).ShowDialog(desktop.MainWindow);
            }
        }
    }
}
