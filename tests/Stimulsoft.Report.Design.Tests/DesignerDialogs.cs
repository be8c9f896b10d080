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
