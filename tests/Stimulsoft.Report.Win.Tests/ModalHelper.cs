using System;
using System.Linq;
using System.Windows.Forms;

// The windows of the tests share the one message loop of the test thread: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Report.Win.Tests
{
    /// <summary>
    /// Runs an action that opens a modal window and handles that window when it shows: the
    /// handler gets the window, does what the user would and closes it.
    /// </summary>
    internal static class ModalHelper
    {
        public static void Run(Action action, params Action<Form>[] handleModals)
        {
            var handled = Application.OpenForms.Cast<Form>().ToList();
            var index = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => !handled.Contains(f) && f.Visible);
                if (modal == null) return;

                // Each window that shows in turn goes to the next handler.
                handled.Add(modal);
                if (++index == handleModals.Length) timer.Stop();
                handleModals[index - 1](modal);
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        /// <summary>
        /// Runs an action that opens modal windows and hands each window that shows, until the action
        /// returns, to the handler.
        /// </summary>
        public static void RunAll(Action action, Action<Form> handleEach)
        {
            var handled = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => !handled.Contains(f) && f.Visible);
                if (modal == null) return;

                handled.Add(modal);
                handleEach(modal);
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

        /// <summary>
        /// Presses Ctrl with a letter on the X server's keyboard, the focus on the control (as a user would: the window
        /// raised and the pointer over it, which gives it the keyboard where no window manager runs), and lets the window
        /// take the keys.
        /// </summary>
        public static void PressCtrl(Control focus, char letter)
        {
            var form = focus.FindForm();
            form.BringToFront();
            form.Activate();
            var display = XOpenDisplay(IntPtr.Zero);
            var point = form.PointToScreen(new System.Drawing.Point(form.ClientSize.Width / 2, form.ClientSize.Height / 2));
            XTestFakeMotionEvent(display, -1, point.X, point.Y, IntPtr.Zero);
            XFlush(display);
            for (var i = 0; i < 10; i++) Application.DoEvents();
            focus.Focus();
            Application.DoEvents();
            foreach (var key in new[] { (0xffe3, true), (char.ToLower(letter), true), (char.ToLower(letter), false), (0xffe3, false) })
                XTestFakeKeyEvent(display, XKeysymToKeycode(display, (IntPtr)key.Item1), key.Item2, IntPtr.Zero);
            XCloseDisplay(display);
            for (var i = 0; i < 30; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Returns the texts of the window and of all its controls.
        /// </summary>
        public static string AllText(Control control)
        {
            var text = control.Text;
            foreach (Control child in control.Controls)
                text += "\n" + AllText(child);
            return text;
        }

        /// <summary>
        /// Finds the first control of the type in the window.
        /// </summary>
        public static T Find<T>(Control control) where T : Control
        {
            foreach (Control child in control.Controls)
            {
                if (child is T found) return found;
                var inner = Find<T>(child);
                if (inner != null) return inner;
            }
            return null;
        }
    }
}
