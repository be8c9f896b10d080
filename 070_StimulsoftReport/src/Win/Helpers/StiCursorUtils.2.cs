/*
 * Loads cursors from embedded resources, given an assembly or the simple name of an assembly
 * already loaded in the current AppDomain, and throws when the assembly or the resource is not
 * found.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report.Win.Helpers
{
    public class StiCursorUtils
    {
        public static Cursor GetCursor(string assemblyName, string cursorName)
        {
            // Takes the first loaded assembly whose simple name matches exactly; assemblies not
            // yet loaded are not searched.
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);

            if (assembly != null)
                return GetCursor(assembly, cursorName);

            throw new System.Exception($"Can't find assembly '{assemblyName}'");
        }

        public static Cursor GetCursor(Assembly cursorAssembly, string cursorName)
        {
            Stream stream = cursorAssembly.StiGetManifestResourceStream(cursorName);

            if (stream != null)
                return new Cursor(stream);

            throw new System.Exception($"Can't find cursor '{cursorName}' in resources");
        }
    }
}
