using System;
using System.Collections.Generic;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The assembly of the dashboards (Stimulsoft.Dashboard), loaded by its name once; it is null
    /// when the assembly is absent, and the designer offers no dashboards then.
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
                assembly = StiAssemblyFinder.GetAssembly("Stimulsoft.Dashboard", true);
                isInited = true;
            }
        }

        /// <summary>
        /// Returns the dashboard and its elements as the designer offers them (the services of
        /// StiOptions.Services.Components from the assembly; each of its elements is added there
        /// once); an empty list when the assembly is absent.
        /// </summary>
        public static List<StiComponent> LoadDashboardElements()
        {
            return StiComponentsAssemblyHelper.LoadComponents(Assembly, type => typeof(IStiElement).IsAssignableFrom(type) || typeof(IStiDashboard).IsAssignableFrom(type));
        }

        /// <summary>
        /// Returns a new instance of the type of the assembly with the full name (null when the
        /// assembly is absent).
        /// </summary>
        internal static object CreateInstance(string typeName, params object[] arguments)
        {
            var type = Assembly?.GetType(typeName);
            return type == null ? null : StiActivator.CreateObject(type, arguments);
        }
        #endregion
    }
}
