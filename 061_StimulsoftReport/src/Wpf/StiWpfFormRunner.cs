/*
 * Creates a WPF window by reflection from a type name and assembly name, lets callers read and
 * write its public properties by name, then shows it modally and reports the result through the
 * Complete event. Create must run before the indexer or ShowDialog, since they all use the window
 * it stores.
 */
using System;
using System.Reflection;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;
using IStiFormRunner = Stimulsoft.Base.IStiFormRunner;
using StiShowDialogCompleteEventHandler = Stimulsoft.Base.StiShowDialogCompleteEventHandler;

namespace Stimulsoft.Report.Wpf
{
    public class StiWpfFormRunner : IDisposable, IStiFormRunner
    {
        #region Fields
        private Window window;
        #endregion

        #region IStiFormRunner

        public object OwnerWindow { get; set; }

        public void ShowDialog()
        {
            // The owner is assigned only when it is a Window whose non-public IsDisposed property
            // reads false; any reflection failure leaves the dialog without an owner rather than
            // throwing.
            var ownerWindow = this.OwnerWindow as Window;
            if (ownerWindow != null)
            {
                try
                {
                    var info = typeof(Window).GetProperty("IsDisposed", BindingFlags.Instance | BindingFlags.NonPublic);
                    var isDisposed = (bool)info.GetValue(ownerWindow);
                    if (!isDisposed)
                    {
                        this.window.Owner = ownerWindow;
                    }
                }
                catch
                {
                }
            }

            // A null dialog result, as when the window closes without one being set, is reported
            // as false.
            InvokeComplete(this.window.ShowDialog() ?? false);
        }

        /// <summary>
        /// Only public properties are found; an unknown name throws instead of returning null or
        /// ignoring the write.
        /// </summary>
        public object this[string key]
        {
            get
            {
                var type = this.window.GetType();

                var prop = type.GetProperty(key);
                if (prop == null)
                    throw new Exception($"Property '{key}' is not found in '{type}'.");

                return prop.GetValue(this.window, null);
            }
            set
            {
                var type = this.window.GetType();

                var prop = type.GetProperty(key);
                if (prop == null)
                    throw new Exception($"Property '{key}' is not found in '{type}'.");

                prop.SetValue(this.window, value, null);
            }
        }

        public void Create(string formType, string assemblyName)
        {
            this.Create(formType, assemblyName, new object[0]);
        }

        public void Create(string formType, string assemblyName, params object[] args)
        {
            // Builds an assembly-qualified name with a fixed version, culture and public key
            // token, so Type.GetType looks the assembly up by that full identity; a null result
            // throws below.
            var assemblyInfo = $", {assemblyName}, Version=2026.4.3.0, Culture=neutral, PublicKeyToken=73df5cf8c5255bdd";
            var type = Type.GetType($"{formType}{assemblyInfo}");

            if (type == null)
                throw new Exception("Assembly '" + assemblyName + "' is not found!");

            // If the created object is not a Window, the field becomes null.
            this.window = StiActivator.CreateObject(type, args) as Window;
        }

        public void Dispose()
        {
        }
        #endregion

        #region IStiFormRunner.Events

        public event StiShowDialogCompleteEventHandler Complete;
        private void InvokeComplete(bool dialogResult)
        {
            this.Complete?.Invoke(this, new StiShowDialogCompleteEvetArgs(dialogResult));
        }
        #endregion
    }
}
