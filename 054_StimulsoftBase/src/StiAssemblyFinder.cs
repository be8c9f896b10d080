using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Finds an assembly by its name, its full name or its file name: among the loaded assemblies
    /// first, then by loading it, then as a file beside the program or beside this assembly.
    /// </summary>
    public static class StiAssemblyFinder
    {
        #region Methods
        public static Assembly GetAssembly(string assemblyName)
        {
            return GetAssembly(assemblyName, false);
        }

        /// <summary>
        /// Returns the assembly; one that is not found gives null when hideErrors is true and an
        /// exception otherwise.
        /// </summary>
        public static Assembly GetAssembly(string assemblyName, bool hideErrors)
        {
            try
            {
                var name = assemblyName;
                if (name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                    name = name.Substring(0, name.Length - 4);

                var simpleName = name.Split(',')[0].Trim();

                var loaded = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(a => a.FullName == name || a.GetName().Name == simpleName);
                if (loaded != null) return loaded;

                try
                {
                    return Assembly.Load(name);
                }
                catch (Exception) when (!name.Contains(","))
                {
                }

                var fileName = simpleName + ".dll";
                foreach (var folder in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(typeof(StiAssemblyFinder).Assembly.Location) })
                {
                    if (string.IsNullOrEmpty(folder)) continue;

                    var path = Path.Combine(folder, fileName);
                    if (File.Exists(path)) return Assembly.LoadFrom(path);
                }

                throw new FileNotFoundException($"Assembly '{assemblyName}' is not found.", assemblyName);
            }
            catch
            {
                if (hideErrors) return null;
                throw;
            }
        }
        #endregion
    }
}
