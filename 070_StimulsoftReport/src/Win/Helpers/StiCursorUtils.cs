/*
 * Loads a `Cursor` from a resource embedded in an assembly, given either the assembly object or
 * its simple name. Both overloads throw when the assembly or the resource is not found.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls;
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Helpers
{
    public class StiCursorUtils
    {
        public static Cursor GetCursor(string assemblyName, string cursorName)
            {
                // Searches only assemblies already loaded into the current AppDomain, and the
                // first one whose simple name matches is used.
                var cursorAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);

                if (cursorAssembly != null) return GetCursor(cursorAssembly, cursorName);
            throw new System.Exception($"Can't find assembly '{assemblyName}'");
            }
        public static Cursor GetCursor(Assembly cursorAssembly, string cursorName)
            {
                var cursorStream = cursorAssembly.StiGetManifestResourceStream(cursorName);
            
                // A null stream from the resource lookup becomes an exception naming the missing
                // cursor.
                return cursorStream is not null 
                    ? new Cursor(cursorStream)
                    : throw new System.Exception($"Can't find cursor '{cursorName}' in resources");
            }
    }
}
