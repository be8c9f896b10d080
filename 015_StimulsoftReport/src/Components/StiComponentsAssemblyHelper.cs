using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Joins the components of an assembly loaded by name (the dashboards, the applications) to the
    /// components the designer offers.
    /// </summary>
    internal static class StiComponentsAssemblyHelper
    {
        /// <summary>
        /// Adds one of each public component type of the assembly that the filter takes (with a
        /// constructor without arguments) to StiOptions.Services.Components, where it is missing, and
        /// returns the services of the assembly; an empty list for no assembly.
        /// </summary>
        internal static List<StiComponent> LoadComponents(Assembly assembly, Func<Type, bool> filter)
        {
            if (assembly == null) return new List<StiComponent>();

            var services = StiOptions.Services.Components;
            lock (services)
            {
                foreach (var type in assembly.GetExportedTypes())
                {
                    if (type.IsAbstract || !typeof(StiComponent).IsAssignableFrom(type) || !filter(type) ||
                        type.GetConstructor(Type.EmptyTypes) == null)
                        continue;

                    if (services.All(s => s.GetType() != type))
                        services.Add((StiComponent)StiActivator.CreateObject(type));
                }

                return services.Where(s => s.GetType().Assembly == assembly).ToList();
            }
        }
    }
}
