using System;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Represents class for run any forms.
    /// </summary>
    public class StiXbapFormRunner : IStiFormRunner
    {
        internal StiWindow window = null;

        private object ownerWindow;
        /// <summary>
        /// Returns owner windows for form showing.
        /// </summary>
        public object OwnerWindow
        {
            get
            {
                return this.ownerWindow;
            }
            set
            {
                this.ownerWindow = value;
            }

        }

        /// <summary>
        /// Shows dialog.
        /// </summary>
        public void ShowDialog()
        {
            // Create must have succeeded first, or window is null. The window is shown modelessly,
            // and the result arrives only through Complete.
            this.window.Closed += new EventHandler(window_Closed);
            this.window.Show();
        }

        private void window_Closed(object sender, EventArgs e)
        {
            StiWindow w = sender as StiWindow;
            // The handler is detached on close, so showing the same runner again subscribes it
            // once more and Complete fires once per close.
            w.Closed -= new EventHandler(window_Closed);

            InvokeComplete(w.DialogResult);
        }

        /// <summary>
        /// Returns indexer for getting variables.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]
        {
            get
            {
                Type t = this.window.GetType();
                // Matches a public instance property by its exact, case-sensitive name. Reading a
                // property that has no getter, such as FileName on the password window, throws.
                PropertyInfo p = t.GetProperty(key);
                if (p == null)
                    throw new Exception(string.Format("Property '{0}' is not found in '{1}'.", key, t.ToString()));
                return p.GetValue(window, new object[0]);
            }
            set
            {
                Type t = this.window.GetType();
                PropertyInfo p = t.GetProperty(key);
                if (p == null)
                    throw new Exception(string.Format("Property '{0}' is not found in '{1}'.", key, t.ToString()));
                p.SetValue(this.window, value, new object[0]);
            }
        }

        /// <summary>
        /// Crreates instance of form without args.
        /// </summary>
        /// <param name="formType">Form type.</param>
        /// <param name="assemblyName">Assembly, which holds the specified form type.</param>
        public void Create(string formType, string assemblyName)
        {
            this.Create(formType, assemblyName, new object[0]);
        }

        /// <summary>
        /// Crreates instance of form with arguments.
        /// </summary>
        /// <param name="formType">Form type.</param>
        /// <param name="assemblyName">Assembly, which holds the specified form type.</param>
        /// <param name="args">The arguments for instance of form.</param>
        public void Create(string formType, string assemblyName, params object[] args)
        {
            // The type is resolved with a fixed strong-name suffix, so only an assembly with that
            // exact identity matches. If nothing matches, GetType returns null and the next line
            // throws.
            Type t = Type.GetType(string.Format("{0}, {1}, {2}", formType, assemblyName, "Version=2012.3.1500.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"));
            if (t == null)
                throw new Exception($"Assembly '{assemblyName}' is not found!");

            // If the created object is not a StiWindow, window ends up null.
            this.window = StiActivator.CreateObject(t, args) as StiWindow;
        }

        /// <summary>
        /// To release resource of the class.
        /// </summary>
        public void Dispose()
        {
        }

        #region Events
        /// <summary>
        /// Occurs after form is closed.
        /// </summary>
        public event StiShowDialogCompleteEventHandler Complete;

        private void InvokeComplete(bool dialogResult)
        {
            // With no subscriber, the dialog result is simply discarded.
            if (Complete != null)
                Complete(this, new StiShowDialogCompleteEvetArgs(dialogResult));
        }
        #endregion
    }
}
