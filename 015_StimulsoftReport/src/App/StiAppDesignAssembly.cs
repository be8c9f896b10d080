using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.App
{
    /// <summary>
    /// The designer assembly of the applications (Stimulsoft.App.Design), loaded by its name once;
    /// it is null when the assembly is absent, and the designer offers no screens then.
    /// </summary>
    public static class StiAppDesignAssembly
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
                assembly = StiAssemblyFinder.GetAssembly("Stimulsoft.App.Design", true);
                isInited = true;
            }
        }

        /// <summary>
        /// Returns the form of the assembly that lists the components of a screen that lie outside
        /// it (the form whose constructor takes the list); null when there is none.
        /// </summary>
        public static Form GetUnplacedComponentsUIFormFactory(List<IStiElementUI> components)
        {
            var type = Assembly?.GetExportedTypes().FirstOrDefault(t => !t.IsAbstract && typeof(Form).IsAssignableFrom(t) &&
                t.GetConstructor(new[] { typeof(List<IStiElementUI>) }) != null);

            return type == null ? null : (Form)StiActivator.CreateObject(type, components);
        }
        #endregion
    }
}
