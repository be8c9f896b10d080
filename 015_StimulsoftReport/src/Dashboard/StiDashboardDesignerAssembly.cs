/*
 * Finds the dashboard designer assembly lazily and caches it. Reading Assembly or IsAssemblyLoaded
 * calls LoadAssembly, which asks StiAssemblyFinder under a lock, swallows any exception and marks
 * the attempt done.
 */
using System.Reflection;

namespace Stimulsoft.Report.Dashboard
{
    internal static class StiDashboardDesignerAssembly
    {
        private static bool isInited = false;
        private static Assembly assembly;
        private static object lockObject = new object();

        internal static bool IsAssemblyLoaded
        {
            get
            {
                // Goes through the Assembly getter, so this check itself triggers the one-time
                // load.
                return Assembly != null;
            }
        }

        internal static Assembly Assembly
        {
            get
            {
                LoadAssembly();

                return assembly;
            }
            set
            {
                assembly = value;
            }
        }

        internal static void LoadAssembly()
        {
            if (isInited)
                return;

            lock (lockObject)
            {
                try
                {
                    Assembly =
						Base.StiAssemblyFinder.GetAssembly("Stimulsoft.Dashboard.Design, Version=2019.4.2.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a");
				}
                catch
                {
                }

                // Set whether or not the lookup succeeded, so a failed lookup leaves the field
                // null and is not retried.
                isInited = true;
            }
        }
    }
}
