using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The designer assembly of the dashboards (Stimulsoft.Dashboard.Design), loaded by its name
    /// once; it is null when the assembly is absent, and the designer offers no dashboards then. Its
    /// editors are found by what they edit: the form whose constructor takes it.
    /// </summary>
    public static class StiDashboardDesignAssembly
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
                assembly = StiAssemblyFinder.GetAssembly("Stimulsoft.Dashboard.Design", true);
                isInited = true;
            }
        }

        /// <summary>
        /// Returns the editor of the conditions of the element (the form named after the element's
        /// type, as StiChartElementConditionsEditorForm for StiChartElement, or its older name StiChartElementConditionEditorForm);
        /// null when there is none.
        /// </summary>
        public static Form GetElementConditionsEditorFormFactory(IStiElement element)
        {
            var name = element.GetType().Name + "ConditionsEditorForm";
            return CreateForm(t => t.Name == name || t.Name == name.Replace("Conditions", "Condition"), element);
        }

        /// <summary>
        /// Returns the editor of the watermark of a dashboard or of its element; null when there is none.
        /// </summary>
        public static Form GetWatermarkFormFactory(IStiDashboardWatermark watermark)
        {
            return CreateForm(t => t.GetConstructor(new[] { typeof(IStiDashboardWatermark) }) != null, watermark);
        }

        /// <summary>
        /// Returns the form that lists the elements of a dashboard that lie outside it; null when there is none.
        /// </summary>
        public static Form GetUnplacedElementsFormFactory(List<IStiElement> elements)
        {
            return CreateForm(t => t.GetConstructor(new[] { typeof(List<IStiElement>) }) != null, elements);
        }

        private static Form CreateForm(Func<Type, bool> match, object argument)
        {
            var type = Assembly?.GetExportedTypes().FirstOrDefault(t => !t.IsAbstract && typeof(Form).IsAssignableFrom(t) && match(t));
            return type == null ? null : (Form)StiActivator.CreateObject(type, argument);
        }
        #endregion
    }
}
