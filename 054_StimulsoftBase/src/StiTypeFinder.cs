using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Finds types by name in the loaded assemblies and tells whether a type is, derives from or
    /// implements another.
    /// </summary>
    public static class StiTypeFinder
    {
        #region Fields
        private static Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static object lockObject = new object();
        #endregion

        #region Methods
        /// <summary>
        /// True when the type is the base type or derives from it.
        /// </summary>
        public static bool FindType(Type type, Type baseType)
        {
            if (type == null || baseType == null) return false;

            return type == baseType || type.IsSubclassOf(baseType);
        }

        /// <summary>
        /// True when the type is the interface or implements it.
        /// </summary>
        public static bool FindInterface(Type type, Type interfaceType)
        {
            if (type == null || interfaceType == null) return false;

            return type == interfaceType || interfaceType.IsAssignableFrom(type);
        }

        /// <summary>
        /// Returns the named type, or null when no loaded assembly has it.
        /// </summary>
        public static Type GetType(string typeName)
        {
            return GetType(typeName, false);
        }

        /// <summary>
        /// Returns the named type. The name may be a full type name or an assembly-qualified one;
        /// a type that is not found gives null, or a TypeLoadException when throwException is true.
        /// </summary>
        public static Type GetType(string typeName, bool throwException)
        {
            if (string.IsNullOrWhiteSpace(typeName))
            {
                if (throwException) throw new TypeLoadException("Type name is empty.");
                return null;
            }

            Type type;
            lock (lockObject)
            {
                if (types.TryGetValue(typeName, out type)) return type;
            }

            try
            {
                type = Type.GetType(typeName, false);
            }
            catch (FileLoadException)
            {
                // The name's version and key are not those of the assembly built (0x80131040): the assembly of its simple name serves.
                type = Type.GetType(typeName, assemblyName => Assembly.Load(assemblyName.Name), null, false);
            }

            if (type == null)
            {
                var name = typeName;
                var comma = name.IndexOf(',');
                if (comma > 0) name = name.Substring(0, comma).Trim();

                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try
                    {
                        type = assembly.GetType(name, false);
                    }
                    catch
                    {
                        type = null;
                    }
                    if (type != null) break;
                }
            }

            if (type == null)
            {
                if (throwException) throw new TypeLoadException($"Type '{typeName}' is not found.");
                return null;
            }

            lock (lockObject)
            {
                types[typeName] = type;
            }
            return type;
        }
        #endregion
    }
}
