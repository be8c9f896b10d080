/*
 * Extends Web API's default assembly list with one extra assembly loaded from a file path, so that
 * controllers in it can be discovered.
 */
using System.Collections.Generic;
using System.Reflection;

using System.Web.Http;
using System.Web.Http.Dispatcher;

namespace Prilano.ReportService
{
    public class SelfHostingAssembliesResolver : DefaultAssembliesResolver
    {
        private string _assemblyName;
        public SelfHostingAssembliesResolver(string controllerAssemblyName)
        {

            _assemblyName = controllerAssemblyName;
        }

        public override ICollection<Assembly> GetAssemblies()
        {
            var baseAssemblies = new List<Assembly>(base.GetAssemblies());

            // The assembly is loaded by path on each call, and a bad path makes LoadFrom throw.
            var assembly = Assembly.LoadFrom(_assemblyName);

            baseAssemblies.Add(assembly);

            return baseAssemblies;
        }
    }
}
