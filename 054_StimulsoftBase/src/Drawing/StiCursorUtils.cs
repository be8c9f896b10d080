/*
 * Loads Windows Forms cursors from embedded manifest resources: the Type and assembly-name
 * overloads each resolve an Assembly and pass it to the Assembly overload, which opens the
 * resource stream.
 */
using System.Windows.Forms;
using System;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base.Drawing
{
	public class StiCursorUtils
	{
	    public static Cursor GetCursor(Type type, string cursorName)
	    {
		    var cursorAssembly = type.Module.Assembly;
	        return GetCursor(cursorAssembly, cursorName);  
	    }

	    public static Cursor GetCursor(string assemblyName, string cursorName)
	    {
	        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
	        // Only assemblies already loaded into the current AppDomain are searched, by exact
	        // simple name; the first match wins.
	        var cursorAssembly = assemblies.FirstOrDefault(a => a.GetName().Name == assemblyName);
	        if (cursorAssembly != null)
	            return GetCursor(cursorAssembly, cursorName);
	        else throw new Exception($"Can't find assembly '{assemblyName}'");
	    }

	    public static Cursor GetCursor(Assembly cursorAssembly, string cursorName)
	    {
	        // A missing resource throws here instead of returning null.
	        var stream = cursorAssembly.GetManifestResourceStream(cursorName);
	        if (stream != null)
	            return new Cursor(stream);
	        else throw new Exception($"Can't find cursor '{cursorName}' in resources");
	    }
	}
}
