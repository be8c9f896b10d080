/*
 * Gives the screen cursor position as a WPF point and loads WPF cursors from resources embedded in
 * assemblies. Lookups by assembly name scan only the assemblies already loaded into the current
 * application domain and return on the first whose simple name matches, so an assembly not yet
 * loaded is reported as missing. Resource names go to GetManifestResourceStream unchanged, so they
 * must be full manifest resource names.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf
{
    public static class StiCursor
    {
        /// <summary>
        /// Reads the Windows Forms cursor position, which is in screen pixel coordinates, and
        /// copies it into a WPF point.
        /// </summary>
        public static Point Position
        {
            get
            {

                var pos = System.Windows.Forms.Cursor.Position;
                return new Point(pos.X, System.Windows.Forms.Cursor.Position.Y);
            }
        }

    }

	public class StiCursorHelper
	{
		/// <summary>
		/// Looks up the cursor resource in the assembly that defines the given type.
		/// </summary>
		public static Cursor GetCursor(Type type, string cursorName)
		{
			return GetCursor(type.Module.Assembly, cursorName);
		}

		public static Cursor GetCursor(string assemblyName, string cursorName)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{				
				if (assembly.GetName().Name == assemblyName)
				{
					return GetCursor(assembly, cursorName);
				}
			}

			throw new Exception(string.Format("Can't find assembly '{0}'", assemblyName));
		}

		public static Cursor GetCursor(System.Reflection.Assembly cursorAssembly, string cursorName)
		{
			Stream cursorStream = cursorAssembly.GetManifestResourceStream(cursorName);
			if (cursorStream != null)
			{
				Cursor cursor = new Cursor(cursorStream);
				return cursor;
			}
			else
			{
				throw new Exception(string.Format("Can't find cursor '{0}' in resources", cursorName));
			}
		}

        public static System.Windows.Input.Cursor GetCursorFromResource(string assemblyName, string cursorName)
        {
            foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == assemblyName)
                {
                    return GetCursorFromResource(assembly, cursorName);
                }
            }

            throw new Exception(string.Format("Can't find assembly '{0}'", assemblyName));
        }

        public static System.Windows.Input.Cursor GetCursorFromResource(System.Reflection.Assembly cursorAssembly, string cursorName)
        {
            System.IO.Stream cursorStream = cursorAssembly.GetManifestResourceStream(cursorName);
            return new Cursor(cursorStream);
        }
	}
}
