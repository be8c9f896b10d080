using System;
using System.Reflection;

namespace Stimulsoft.Base.TaskScheduler
{
    /// <summary>
    /// The task scheduler as the programs reach it. Its assembly, Stimulsoft.TaskScheduler, is loaded
    /// by name; its bridge then registers itself as Current, and Run and RunLogViewer hand a
    /// scheduled job or a log file to its runner.
    /// </summary>
    public static class StiTaskSchedulerSettings
    {
        #region Fields
        private static Assembly assembly;
        #endregion

        #region Properties
        /// <summary>
        /// The bridge of the loaded scheduler; null while the scheduler assembly is not loaded.
        /// </summary>
        public static IStiTaskSchedulerBridge Current { get; set; }

        /// <summary>
        /// The WinForms HTML editor (a Form created with the text) that the e-mail action of the
        /// scheduler opens; null when there is none.
        /// </summary>
        public static Type WinFormsDbsHtmlEditor { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the scheduler assembly and initializes its bridge. A missing assembly leaves
        /// Current null.
        /// </summary>
        public static void TryToLoadTaskShedulerAssembly()
        {
            try
            {
                assembly = StiAssemblyFinder.GetAssembly("Stimulsoft.TaskScheduler", true);

                var bridgeType = assembly?.GetType("Stimulsoft.TaskScheduler.StiSchedulerBridge");
                bridgeType?.GetMethod("Init", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs the scheduled job with the specified key.
        /// </summary>
        public static void Run(string key)
        {
            InvokeRunner("Run", key);
        }

        /// <summary>
        /// Shows the run log saved in the specified file.
        /// </summary>
        public static void RunLogViewer(string logFileName)
        {
            InvokeRunner("RunLogViewer", logFileName);
        }

        private static void InvokeRunner(string methodName, string argument)
        {
            if (assembly == null)
                TryToLoadTaskShedulerAssembly();

            var runnerType = assembly?.GetType("Stimulsoft.TaskScheduler.StiSchedulerRunner");
            runnerType?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static)?.Invoke(null, new object[] { argument });
        }
        #endregion
    }
}
