/*
 * Shows a configured HTML editor form modally over a native window handle and, when the user
 * confirms, copies the edited text back through the ref parameter; it returns false in every other
 * case, including any exception.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Base.TaskScheduler;

namespace Stimulsoft.TaskScheduler
{
    public static class StiHtmlEditor
    {
        public static bool EditHtmlText(ref string text, IntPtr handle)
        {
            if (StiTaskSchedulerSettings.WinFormsDbsHtmlEditor != null)
            {
                try
                {
                    // The configured type is built with the current text and a null second
                    // argument; a result that is not a Form becomes null, and the method then
                    // returns false.
                    var dialog = StiActivator.CreateObject(StiTaskSchedulerSettings.WinFormsDbsHtmlEditor, new object[] { text, null }) as Form;
                    if (dialog != null)
                    {
                        var nativeWindow = new NativeWindow();
                        nativeWindow.AssignHandle(handle);

                        var res = dialog.ShowDialog(nativeWindow);
                        if (res == System.Windows.Forms.DialogResult.OK)
                        {
                            // If the type has no non-public HtmlText property, text stays
                            // unchanged but true is still returned.
                            var prop = StiTaskSchedulerSettings.WinFormsDbsHtmlEditor.GetProperty("HtmlText", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (prop != null)
                                text = prop.GetValue(dialog) as string;

                            return true;
                        }
                    }
                }
                catch
                {
                    //ignore
                }
            }
            return false;
        }
    }
}
