/*
 * Reports an exception through the first handler that is available: the local custom provider,
 * then the shared StiExceptionProvider one, then a modal preview window unless messages are
 * hidden. The static flags are shared state that every call reads.
 */
using Stimulsoft.Base;
using System;
using System.Windows;

namespace Stimulsoft.Report.Wpf
{
    public static class StiWpfExceptionProvider
    {
        public static IStiCustomExceptionProvider CustomExceptionProvider { get; set; }

        public static bool HideMessages { get; set; }

        public static bool HideExceptions { get; set; }

        public static bool Show(Exception exception, Window owner = null, bool rethrow = false)
        {
            if (CustomExceptionProvider != null)
                CustomExceptionProvider.Show(exception);

            else if (StiExceptionProvider.CustomExceptionProvider != null)
                StiExceptionProvider.CustomExceptionProvider.Show(exception);

            else if (!HideMessages)
            {
                var window = new StiWpfExceptionPreviewWindow(exception);
                if (owner != null) window.Owner = owner;
                else window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                window.ShowDialog();
            }
            else
            {
                // With messages hidden and rethrow set, the method returns true so the caller can
                // throw, unless exceptions are hidden as well.
                if (rethrow)
                    return !HideExceptions;

                if (!HideExceptions)
                    throw exception;
            }
            
            return false;
        }
    }
}
