using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Runs the code that opens a modal dialog and handles the dialog once it shows: the handler
    /// does what the user would and closes it.
    /// </summary>
    internal static class ModalDialog
    {
        public static TResult Run<TForm, TResult>(Func<TResult> open, Action<TForm> press) where TForm : Form
        {
            var handled = false;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                handled = true;
                press(form);
            };
            Application.Idle += idle;
            try
            {
                var result = open();
                // Under Mono an exception left unhandled in a window's event ends in Application.Exit,
                // whose quit message closes the next modal loop before its dialog is handled.
                Assert.True(handled, typeof(TForm).Name + " closed before it was handled (see the output for an earlier unhandled exception)");
                return result;
            }
            finally
            {
                Application.Idle -= idle;
            }
        }
    }
}
