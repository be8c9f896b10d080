using System.Collections.Generic;
using System.Reflection;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Loads the assembly of the export of dashboards (Stimulsoft.Dashboard.Export) by its name, once; the engine does not reference it,
    /// so where it is not found the dashboards' features that need it are not offered.
    /// </summary>
    public static class StiDashboardExportAssembly
    {
        #region Fields
        private static bool isInited;
        private static Assembly assembly;
        private static readonly object lockObject = new object();
        #endregion

        #region Properties
        public static bool IsAssemblyLoaded => Assembly != null;

        public static Assembly Assembly
        {
            get
            {
                LoadAssembly();
                return assembly;
            }
        }
        #endregion

        #region Methods
        public static void LoadAssembly()
        {
            if (isInited) return;

            lock (lockObject)
            {
                if (isInited) return;

                try
                {
                    assembly = Base.StiAssemblyFinder.GetAssembly("Stimulsoft.Dashboard.Export", true);
                }
                catch
                {
                }

                // A failed load is not tried again.
                isInited = true;
            }
        }
        #endregion
    }
}
