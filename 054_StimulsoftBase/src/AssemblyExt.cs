using System.IO;
using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads the resources embedded in assemblies.
    /// </summary>
    public static class AssemblyExt
    {
        #region Methods
        /// <summary>
        /// Returns the stream of the manifest resource of the assembly, or null when the assembly
        /// has no resource of that name.
        /// </summary>
        public static Stream StiGetManifestResourceStream(this Assembly assembly, string name)
        {
            return assembly.GetManifestResourceStream(name);
        }
        #endregion
    }
}
