using System;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Handles the modal dialog that the code under test opens: once it shows, the handler does what
    /// the user would and closes it.
    /// </summary>
    internal static class ModalDialog
    {
        public static void WhenShown<T>(Action<T> press) where T : Form
        {
            // Under Mono a quit message that an earlier window left in the thread's queue ends the next
            // modal loop before the dialog is handled (ShowDialog then gives Cancel): the queue is
            // emptied first, while no modal loop runs.
            Application.DoEvents();

            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                Application.Idle -= idle;
                press(form);
            };
            Application.Idle += idle;
        }
    }
}
