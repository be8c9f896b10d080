/*
 * Loads Windows Forms cursors stored as manifest resources. The string overload finds the first
 * loaded assembly with the given simple name and delegates to the assembly overload. Both throw an
 * Exception when the assembly or the resource is not found, so callers never receive null.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Report.Design.Helpers
{
    public class StiCursorUtils
    {
        #region Methods
        public static System.Windows.Forms.Cursor GetCursor(string assemblyName, string cursorName)
        {
            Assembly cursorAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);

            if (cursorAssembly != null) return GetCursor(cursorAssembly, cursorName);
            throw new Exception("Can't find assembly '" + assemblyName + "'");
        }

        public static System.Windows.Forms.Cursor GetCursor(Assembly cursorAssembly, string cursorName)
        {
            var manifestResourceStream = Base.AssemblyExt.StiGetManifestResourceStream(cursorAssembly, cursorName);
            if (manifestResourceStream != null)
                return new System.Windows.Forms.Cursor(manifestResourceStream);
            throw new Exception("Can't find cursor '" + cursorName + "' in resources");
        }
        #endregion
    }
}
