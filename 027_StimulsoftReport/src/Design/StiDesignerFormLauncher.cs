using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Starts another designer program (DesignerForm.exe beside the program) with a report, as the
    /// report dialogs do for a report that another kind of designer opens.
    /// </summary>
    public static class StiDesignerFormLauncher
    {
        #region Methods
        /// <summary>
        /// Returns the path of DesignerForm.exe beside the program, or null when the program's folder is not known.
        /// </summary>
        public static string GetDesignerPath()
        {
            var location = Assembly.GetEntryAssembly()?.Location;
            if (string.IsNullOrWhiteSpace(location))
                location = Assembly.GetExecutingAssembly().Location;

            if (string.IsNullOrWhiteSpace(location)) return null;

            return Path.Combine(Path.GetDirectoryName(location), "DesignerForm.exe");
        }

        /// <summary>
        /// Starts the designer program with the report and the parameter; nothing happens when the program is not there.
        /// </summary>
        public static void RunDesigner(string reportPath, string parameter, IntPtr owner)
        {
            var path = GetDesignerPath();
            if (path == null || !File.Exists(path)) return;

            Process.Start(path, GetDesignerArgument(reportPath, parameter));
        }

        private static string GetDesignerArgument(string reportPath, string parameter)
        {
            var builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(reportPath))
                builder.Append(QuotePath(reportPath));

            if (!string.IsNullOrWhiteSpace(parameter))
            {
                if (builder.Length > 0) builder.Append(' ');
                builder.Append(parameter);
            }

            return builder.ToString();
        }

        private static string QuotePath(string path)
        {
            if (path.EndsWith("\\"))
                path = path.Substring(0, path.Length - 1);

            return path.Contains(" ") ? $"\"{path}\"" : path;
        }
        #endregion
    }
}
