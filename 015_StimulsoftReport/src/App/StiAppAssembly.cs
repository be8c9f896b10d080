using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// The assembly of the applications' screens and components (Stimulsoft.App), loaded by its
    /// name once; it is null when the assembly is absent, and nothing of it is offered then.
    /// </summary>
    public static class StiAppAssembly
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
                assembly = StiAssemblyFinder.GetAssembly("Stimulsoft.App", true);
                isInited = true;
            }
        }

        /// <summary>
        /// Returns the components of the applications that the designer offers (the services of
        /// StiOptions.Services.Components from the assembly; each of its components is added there
        /// once); an empty list when the assembly is absent.
        /// </summary>
        public static List<StiComponent> LoadAppComponents()
        {
            return StiComponentsAssemblyHelper.LoadComponents(Assembly, type => typeof(IStiComponentUI).IsAssignableFrom(type) || typeof(IStiScreen).IsAssignableFrom(type));
        }

        /// <summary>
        /// Returns a new instance of the first type of the assembly that is a T (null when there is
        /// none or the assembly is absent).
        /// </summary>
        internal static T CreateInstance<T>(params object[] arguments) where T : class
        {
            var type = Assembly?.GetExportedTypes().FirstOrDefault(t => !t.IsAbstract && typeof(T).IsAssignableFrom(t));
            return type == null ? null : StiActivator.CreateObject(type, arguments) as T;
        }
        #endregion
    }
}
