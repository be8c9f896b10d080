/*
 * Decides how to surface an exception: hand it to a custom provider, show it in a modal WPF error
 * window, or throw or hand back a rethrow decision. The choice is steered by static settings that
 * every caller shares. The bool result tells a caller that passes rethrow whether it should
 * rethrow the exception itself.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.Exceptions
{
    internal class StiInfoItem
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }

    public static class StiWpfExceptionProvider
	{
        public static IStiCustomExceptionProvider CustomExceptionProvider { get; set; }

        public static bool HideMessages { get; set; }

        public static bool HideExceptions { get; set; }

        /// <summary>
        /// True only when HideMessages is set, rethrow is true and HideExceptions is false. With
        /// the same flags but rethrow false, the exception is thrown from here instead.
        /// </summary>
        public static bool Show(Exception exception, Window owner = null, bool rethrow = false)
        {
            // A provider set here, else one set on StiExceptionProvider, takes precedence over every
            // flag here, and it never rethrows.
            if (CustomExceptionProvider != null)
            {
                CustomExceptionProvider.Show(exception);
                return false;
            }

            if (StiExceptionProvider.CustomExceptionProvider != null)
            {
                StiExceptionProvider.CustomExceptionProvider.Show(exception);
                return false;
            }

            if (!HideMessages)
            {
                var form = new StiWpfExceptionWindow(exception);
                // Without an explicit owner, the currently active window becomes the owner of the
                // modal dialog.
                form.Owner = owner ?? form.GetActiveWindow();
                form.ShowDialog();

                return false;
            }
            else
            {
                if (rethrow)
                    return !HideExceptions;

                if (!HideExceptions)
                    throw exception;

                return false;
            }
        }
	}
}
