/*
 * Finds an executable named DesignerForm.exe beside the running assembly, starts it with a command
 * line built from a report path and an extra parameter, then closes the current WPF main window.
 * RunDesigner drives this: GetDesignerPath resolves the location, GetDesignerArgument builds the
 * arguments through QuotePath, and CloseApplication runs only after the process has started.
 * Launch errors are shown through StiWpfExceptionProvider instead of being thrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using Stimulsoft.Controls.Wpf.Exceptions;
using System.Text;

namespace Stimulsoft.Wizard.Wpf.Helpers
{
    internal static class StiDesignerFormLauncher
    {
        #region Static Methods
        public static string GetDesignerPath()
        {
            try
            {
                string assemblyPath = null;

                try
                {
                    // The entry assembly is tried first; each later fallback runs only while the
                    // path is still null, and each failure is swallowed so the next one can be
                    // tried.
                    assemblyPath = Assembly.GetEntryAssembly()?.Location;
                }
                catch
                {
                }

                try
                {
                    if (assemblyPath == null)
                        assemblyPath = Assembly.GetExecutingAssembly().Location;
                }
                catch
                {
                }

                try
                {
                    if (assemblyPath == null)
                        assemblyPath = Assembly.GetCallingAssembly().Location;
                }
                catch
                {
                }

                // Location is empty for assemblies not loaded from a file, so this returns null
                // rather than combining an empty directory.
                if (string.IsNullOrWhiteSpace(assemblyPath))
                    return null;

                return Path.Combine(Path.GetDirectoryName(assemblyPath), "DesignerForm.exe");
            }
            catch
            {
            }

            return null;
        }
        #endregion

        #region Methods
        internal static void RunDesigner(string reportPath, string parameter)
        {
            try
            {
                var path = GetDesignerPath();
                var argument = GetDesignerArgument(reportPath, parameter);

                if (path != null && File.Exists(path))
                {
                    // Waits at most 500 ms for the designer to reach input idle before this window
                    // closes; the wait's result is ignored.
                    Process.Start(path, argument).WaitForInputIdle(500);
                    CloseApplication();
                }
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e);
            }
        }

        private static string GetDesignerArgument(string reportPath, string parameter)
        {
            reportPath = QuotePath(reportPath);

            var builder = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(reportPath))
                builder = builder.Append(reportPath);

            if (!string.IsNullOrWhiteSpace(parameter))
            {
                // For "C:\My Reports\a.mrt" and "-x" this gives "\"C:\My Reports\a.mrt\" -x"; with
                // no report path, only the parameter is passed, with no leading space.
                builder = builder.Length > 0
                    ? builder.AppendFormat(" {0}", parameter)
                    : builder.Append(parameter);
            }

            return builder.ToString();
        }

        public static string QuotePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path;

            // One trailing backslash is dropped so a quoted path cannot end in \", which Windows
            // argument parsing reads as an escaped quote.
            if (path.EndsWith("\\"))
                path = path.Remove(path.Length - 1, 1);

            if (!path.Contains(" "))
                return path;

            return $"\"{path}\"";
        }

        private static void CloseApplication()
        {
            // Does nothing when there is no current Application or it has no main window.
            if (Application.Current != null && Application.Current.MainWindow != null)
                Application.Current.MainWindow.Close();
        }
        #endregion
    }
}
