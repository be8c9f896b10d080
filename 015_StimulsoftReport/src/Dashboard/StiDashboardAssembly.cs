using System.Collections.Generic;
using System.Reflection;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Loads the assembly of the dashboards (their elements) (Stimulsoft.Dashboard) by its name, once; the engine does not reference it,
    /// so where it is not found the dashboards' features that need it are not offered.
    /// </summary>
    public static class StiDashboardAssembly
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
                    assembly = Base.StiAssemblyFinder.GetAssembly("Stimulsoft.Dashboard", true);
                }
                catch
                {
                }

                // A failed load is not tried again.
                isInited = true;

                // The elements join the components that the designer's toolbox offers (StiDashboardElementsLoader.Load), once.
                assembly?.GetType("Stimulsoft.Dashboard.Options.StiDashboardElementsLoader", false)
                    ?.GetMethod("Load", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
            }
        }

        /// <summary>
        /// The elements that the dashboards offer in the toolbox (StiDashboardElementsLoader.FetchAll of
        /// the assembly); an empty list where the assembly is not found.
        /// </summary>
        public static List<StiComponent> LoadDashboardElements()
        {
            var type = Assembly?.GetType("Stimulsoft.Dashboard.Options.StiDashboardElementsLoader", false);
            var method = type?.GetMethod("FetchAll", BindingFlags.Public | BindingFlags.Static);

            return method?.Invoke(null, null) as List<StiComponent> ?? new List<StiComponent>();
        }

        /// <summary>
        /// Returns a new instance of the type of the assembly with the full name (null when the
        /// assembly is absent).
        /// </summary>
        internal static object CreateInstance(string typeName, params object[] arguments)
        {
            var type = Assembly?.GetType(typeName);
            return type == null ? null : Base.StiActivator.CreateObject(type, arguments);
        }
        #endregion
    }
}
