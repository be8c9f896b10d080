using System;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Stimulsoft.Report.Viewer.Avalonia.Exceptions;
using Xunit;

namespace Stimulsoft.Report.Viewer.Avalonia.Tests
{
    /// <summary>
    /// The exception window that the viewer's exception provider opens.
    /// </summary>
    public class ExceptionWindowTests
    {
        [AvaloniaFact]
        public void TheExceptionWindowCopiesItsReportOfTheExceptionToTheClipboard()
        {
            Exception exception;
            try
            {
                throw new InvalidOperationException("The data source is gone");
            }
            catch (Exception e)
            {
                exception = e;
            }

            var window = new StiExceptionWindow(exception);
            window.Show();
            Assert.Equal("The data source is gone", window.textBoxMessage.Text);

            window.buttonCopyToClipboard.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
            Dispatcher.UIThread.RunJobs();
            var text = window.Clipboard.GetTextAsync().GetAwaiter().GetResult();

            Assert.Contains("[Exception Info]", text);
            Assert.Contains("Message:     The data source is gone", text);
            Assert.Contains(nameof(TheExceptionWindowCopiesItsReportOfTheExceptionToTheClipboard), text);
            window.Close();
        }
    }
}
