using System;
using System.Reflection;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Tells whether the code runs inside the designer application (Designer.exe) rather than inside
    /// a program that only uses the libraries.
    /// </summary>
    public static class StiDesignerAppStatus
    {
        #region Consts
        private const string DesignerAssemblyName = "Designer";
        #endregion

        #region Properties
        private static bool? isRunning;
        /// <summary>
        /// Read from the name of the entry assembly on first use.
        /// </summary>
        public static bool IsRunning
        {
            get
            {
                if (isRunning == null)
                {
                    var name = Assembly.GetEntryAssembly()?.GetName().Name;
                    isRunning = string.Equals(name, DesignerAssemblyName, StringComparison.OrdinalIgnoreCase);
                }
                return isRunning.Value;
            }
        }
        #endregion
    }
}
