#region Using directives
using System.ComponentModel;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Which kind of application hosts the engine. The WPF and web hosts set their flag at start.
        /// </summary>
        public static class Configuration
        {
            /// <summary>
            /// Gets or sets a value which is true when the engine runs in a WPF application.
            /// </summary>
            [DefaultValue(false)]
            public static bool IsWPF { get; set; }

            /// <summary>
            /// Gets or sets a value which is true when the engine runs in a web application.
            /// </summary>
            [DefaultValue(false)]
            public static bool IsWeb { get; set; }

            /// <summary>
            /// Gets or sets a value which is true when the engine runs in the forms designer (set by its window at start).
            /// </summary>
            [DefaultValue(false)]
            public static bool IsForm { get; set; }

            /// <summary>
            /// Gets or sets a value which is true when the engine runs in an Avalonia application (set by its viewer).
            /// </summary>
            [DefaultValue(false)]
            public static bool IsAvalonia { get; set; }

            /// <summary>
            /// Gets a value which is true when the engine runs in a WinForms application, that is
            /// neither in a WPF nor in a web one.
            /// </summary>
            public static bool IsWinForms => !IsWPF && !IsWeb;

            /// <summary>
            /// Gets the folder of the program, in which a compiled report is written and run.
            /// </summary>
            public static string ApplicationDirectory => System.AppDomain.CurrentDomain.BaseDirectory;

            /// <summary>
            /// Gets or sets the file of the engine's settings (StiSettings); null or empty: the default file.
            /// </summary>
            public static string DefaultReportSettingsPath { get; set; }

            /// <summary>
            /// Gets or sets the file of the engine's configuration that a program keeps beside its settings.
            /// </summary>
            public static string DefaultReportConfigPath { get; set; }
        }
    }
}
