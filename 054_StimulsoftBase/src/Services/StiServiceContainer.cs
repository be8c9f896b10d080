using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Base.Services
{
    /// <summary>
    /// An ordered list of services that can be searched by service type.
    /// </summary>
    public class StiServiceContainer : IEnumerable<StiService>
    {
        #region Fields
        private List<StiService> services = new List<StiService>();
        #endregion

        #region Properties
        public int Count => services.Count;

        public StiService this[int index]
        {
            get
            {
                return services[index];
            }
            set
            {
                services[index] = value;
            }
        }
        #endregion

        #region Methods
        public void Add(StiService service)
        {
            services.Add(service);
        }

        public void AddRange(IEnumerable<StiService> services)
        {
            this.services.AddRange(services);
        }

        public void Insert(int index, StiService service)
        {
            services.Insert(index, service);
        }

        public void Remove(StiService service)
        {
            services.Remove(service);
        }

        public void RemoveAt(int index)
        {
            services.RemoveAt(index);
        }

        public int IndexOf(StiService service)
        {
            return services.IndexOf(service);
        }

        public bool Contains(StiService service)
        {
            return services.Contains(service);
        }

        public void Clear()
        {
            services.Clear();
        }

        public StiService[] ToArray()
        {
            return services.ToArray();
        }

        /// <summary>
        /// Returns the enabled services that are of the given type or derive from it.
        /// </summary>
        public StiServiceContainer GetServices(Type type)
        {
            return GetServices(type, true);
        }

        /// <summary>
        /// Returns the services that are of the given type or derive from it; disabled ones too
        /// when onlyEnabled is false.
        /// </summary>
        public StiServiceContainer GetServices(Type type, bool onlyEnabled)
        {
            var container = new StiServiceContainer();
            foreach (var service in services)
            {
                if (service == null || !type.IsInstanceOfType(service)) continue;
                if (onlyEnabled && !service.ServiceEnabled) continue;

                container.Add(service);
            }
            return container;
        }

        /// <summary>
        /// Returns the first enabled service of the given type, or null.
        /// </summary>
        public StiService GetService(Type type)
        {
            return GetService(type, true);
        }

        /// <summary>
        /// Returns the first service of the given type, an exact match before a derived one; null
        /// when there is none.
        /// </summary>
        public StiService GetService(Type type, bool onlyEnabled)
        {
            var found = GetServices(type, onlyEnabled);
            return found.services.FirstOrDefault(s => s.GetType() == type) ?? found.services.FirstOrDefault();
        }

        /// <summary>
        /// Loads an assembly file and returns a new instance of each public non-abstract service
        /// class in it that has a public constructor without parameters.
        /// </summary>
        public static StiServiceContainer GetServicesFromAssembly(string fileName)
        {
            var assembly = Assembly.LoadFrom(Path.GetFullPath(fileName));
            var container = new StiServiceContainer();

            foreach (var type in assembly.GetExportedTypes())
            {
                if (type.IsAbstract || !typeof(StiService).IsAssignableFrom(type)) continue;
                if (type.GetConstructor(Type.EmptyTypes) == null) continue;

                container.Add((StiService)Activator.CreateInstance(type));
            }
            return container;
        }

        public IEnumerator<StiService> GetEnumerator()
        {
            return services.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return services.GetEnumerator();
        }
        #endregion
    }
}
