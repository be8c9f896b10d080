using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base.Exceptions;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Finds the driver types of a SQL connector (or the provider of a NoSQL connector) by name. A type is looked for in the assemblies
    /// already loaded, then in the driver assembly next to the program, then in the connector's
    /// folder of the data adapters repository.
    /// </summary>
    public class StiDataConnectorAssemblyHelper
    {
        #region Fields
        private readonly StiDataConnector connector;
        private readonly string nameAssembly;
        private readonly string folderAssembly;
        private readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private Assembly assembly;
        #endregion

        #region Methods
        /// <summary>
        /// Forgets the found types and assembly, so they are looked for again.
        /// </summary>
        public void Reset()
        {
            lock (types)
            {
                types.Clear();
                assembly = null;
            }
        }

        private IEnumerable<string> GetAssemblyPaths()
        {
            var name = nameAssembly;
            if (string.IsNullOrEmpty(name))
                yield break;

            yield return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

            if (!string.IsNullOrEmpty(folderAssembly))
            {
                yield return Path.Combine(StiDataAdaptersRepositary.RootFolder, folderAssembly, name);
            }

            var packages = connector.NuGetPackages;
            if (packages != null)
            {
                foreach (var package in packages.Where(p => !string.IsNullOrEmpty(p)))
                {
                    yield return Path.Combine(StiDataAdaptersRepositary.GetDataAdapterVersionFolder(package, connector.NuGetVersion), name);
                }
            }
        }

        private Assembly LoadAssembly()
        {
            if (assembly != null)
                return assembly;

            var name = Path.GetFileNameWithoutExtension(nameAssembly ?? string.Empty);

            assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
            if (assembly != null)
                return assembly;

            var path = GetAssemblyPaths().FirstOrDefault(File.Exists);
            if (path != null)
                assembly = Assembly.LoadFrom(path);

            return assembly;
        }

        /// <summary>
        /// Returns null when the type cannot be found.
        /// </summary>
        public Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;

            lock (types)
            {
                if (types.TryGetValue(typeName, out var type))
                    return type;

                type = LoadAssembly()?.GetType(typeName, false);

                if (type == null)
                {
                    type = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(typeName, false))
                        .FirstOrDefault(t => t != null);
                }

                if (type != null)
                    types[typeName] = type;

                return type;
            }
        }

        /// <summary>
        /// Throws StiDataAdapterNotFoundException when the type cannot be found.
        /// </summary>
        public Type GetType(string typeName)
        {
            var type = FindType(typeName);
            if (type == null)
                throw new StiDataAdapterNotFoundException(nameAssembly ?? typeName, connector);

            return type;
        }

        public object CreateObject(string typeName, params object[] args)
        {
            return Activator.CreateInstance(GetType(typeName), args);
        }
        #endregion

        #region Constructors
        public StiDataConnectorAssemblyHelper(StiSqlDataConnector connector) : this(connector, connector.NameAssembly, connector.FolderAssembly)
        {
        }

        public StiDataConnectorAssemblyHelper(StiDataConnector connector, string nameAssembly, string folderAssembly = null)
        {
            this.connector = connector;
            this.nameAssembly = nameAssembly;
            this.folderAssembly = folderAssembly;
        }
        #endregion
    }
}
