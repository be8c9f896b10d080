/*
 * Loads a Windows Forms cursor from an embedded manifest resource, finding the assembly by its
 * simple name among those already loaded into the current AppDomain. A missing assembly or a
 * missing resource raises a plain Exception naming what was not found.
 */
using Stimulsoft.Base;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public class StiCursorUtils
    {
        public static Cursor GetCursor(string assemblyName, string cursorName)
        {
            // Only assemblies already loaded are searched, and the name must match exactly.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly != null)
                return (GetCursor(assembly, cursorName));
            else
                throw new Exception("Can't find assembly '" + assemblyName + "'");
        }

        public static Cursor GetCursor(Assembly cursorAssembly, string cursorName)
        {
            // A null stream means the resource was not found, which leads to the exception below.
            var resStream = cursorAssembly.StiGetManifestResourceStream(cursorName);
            if (resStream != null)
            {
                return new Cursor(resStream);
            }
            else
                throw new Exception("Can't find cursor '" + cursorName + "' in resources");
        }
    }
}
