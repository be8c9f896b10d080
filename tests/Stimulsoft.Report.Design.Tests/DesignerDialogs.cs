using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// Runs a designer's command in its window (the designer as its start makes it, with the report) and answers
    /// each modal dialog that opens, by its type's name, as the user would.
    /// </summary>
    internal static class DesignerDialogs
    {
        public static void Run(StiReport report, Action<StiDesignerControl> command, Dictionary<string, Action<Form>> answers,
            Action<StiDesignerControl> after)
        {
            // The designer window as the designer's start makes it: the ribbon designer holding the control.
            using (var form = new StiRibbonDesigner(report))
            {
                form.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)form.DesignerControl;

                var answered = new List<string>();
                var handled = new HashSet<Form>();
                var errors = new List<string>();
                using (var timer = new Timer { Interval = 150 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                        if (dialog == null || answered.Count > 20) return;

                        var name = dialog.GetType().Name;
                        answered.Add(name);
                        handled.Add(dialog);
                        // Answered from the dialog's own messages, so that a dialog it opens in turn is met by the next tick.
                        dialog.BeginInvoke((Action)(() =>
                        {
                            try
                            {
                                if (!answers.TryGetValue(name, out var answer))
                                    throw new InvalidOperationException(dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) + " " +
                                        string.Join(" ", Controls(dialog).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                                answer(dialog);
                            }
                            catch (Exception exception)
                            {
                                errors.Add(name + ": " + exception);
                                dialog.DialogResult = DialogResult.Cancel;
                            }
                        }));
                    };
                    timer.Start();

                    command(designer);

                    // The command may go on after an await: the messages run until the dialogs answered are closed,
                    // then a little longer for the command's last steps.
                    var end = DateTime.Now.AddSeconds(30);
                    while (DateTime.Now < end && (answered.Count < answers.Count || Application.OpenForms.Cast<Form>().Any(f => f.Modal)))
                        Application.DoEvents();

                    end = DateTime.Now.AddSeconds(1);
                    while (DateTime.Now < end)
                        Application.DoEvents();
                }

                Assert.Empty(errors);
                Assert.Equal(answers.Keys.OrderBy(k => k), answered.Distinct().OrderBy(k => k));
                after(designer);
            }
        }

        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XFlush(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XGrabServer(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);

        /// <summary>
        /// Holds the X server busy for the milliseconds, as under load: what the program sends through it (as its drags'
        /// drops) comes back that much later. Closing the display ends the grab, from a thread that the program may not hold up.
        /// </summary>
        public static void HoldServer(int milliseconds)
        {
            var display = XOpenDisplay(IntPtr.Zero);
            XGrabServer(display);
            XFlush(display);
            new System.Threading.Thread(() => { System.Threading.Thread.Sleep(milliseconds); XCloseDisplay(display); }).Start();
        }

        /// <summary>
        /// Drags with the X server's mouse from the point of the source to the point of the target, as a user does: the
        /// button pressed over the source, the pointer moved (the drag loop then runs, whose timer steps the pointer on)
        /// and the button let go over the target.
        /// </summary>
        public static void Drag(Control source, System.Drawing.Point from, Control target, System.Drawing.Point to)
        {
            var display = XOpenDisplay(IntPtr.Zero);
            var start = source.PointToScreen(from);
            var end = target.PointToScreen(to);
            void Move(int x, int y) { XTestFakeMotionEvent(display, -1, x, y, IntPtr.Zero); XFlush(display); }

            Move(start.X, start.Y);
            XTestFakeButtonEvent(display, 1, true, IntPtr.Zero);
            XFlush(display);
            for (var i = 0; i < 10; i++) Application.DoEvents();

            var step = 0;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (++step <= 20)
                    Move(start.X + (end.X - start.X) * step / 20, start.Y + (end.Y - start.Y) * step / 20);
                else if (step == 30)
                {
                    timer.Stop();
                    XTestFakeButtonEvent(display, 1, false, IntPtr.Zero);
                    XFlush(display);
                }
            };
            timer.Start();
            Move(start.X + 5, start.Y);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (timer.Enabled && watch.Elapsed.TotalSeconds < 10)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            timer.Dispose();
            XCloseDisplay(display);
            for (var i = 0; i < 10; i++) Application.DoEvents();
        }

        /// <summary>
        /// Clicks with the X server's mouse at a point of the control and lets the window take the click.
        /// </summary>
        public static void Click(Control control, System.Drawing.Point point)
        {
            var display = XOpenDisplay(IntPtr.Zero);
            point = control.PointToScreen(point);
            XTestFakeMotionEvent(display, -1, point.X, point.Y, IntPtr.Zero);
            XTestFakeButtonEvent(display, 1, true, IntPtr.Zero);
            XTestFakeButtonEvent(display, 1, false, IntPtr.Zero);
            XCloseDisplay(display);
            for (var i = 0; i < 30; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Presses Ctrl with a letter on the X server's keyboard, the focus on the control (as a user would: the window
        /// raised and the pointer over it, which gives it the keyboard where no window manager runs), and lets the window
        /// take the keys.
        /// </summary>
        public static void PressCtrl(Control focus, char letter) =>
            Press(focus, new[] { (0xffe3, true), (char.ToLower(letter), true), (char.ToLower(letter), false), (0xffe3, false) });

        /// <summary>
        /// Types the text (lower-case letters and spaces) key by key on the X server's keyboard, the focus on the control.
        /// </summary>
        public static void Type(Control focus, string text) =>
            Press(focus, text.SelectMany(c => new[] { ((int)c, true), ((int)c, false) }));

        private static void Press(Control focus, IEnumerable<(int, bool)> keys)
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
            foreach (var key in keys)
                XTestFakeKeyEvent(display, XKeysymToKeycode(display, (IntPtr)key.Item1), key.Item2, IntPtr.Zero);
            XCloseDisplay(display);
            for (var i = 0; i < 30; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static IEnumerable<Control> Controls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
    }
}
