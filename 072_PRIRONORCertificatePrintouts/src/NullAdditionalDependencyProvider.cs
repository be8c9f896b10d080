/*
 * Dependency provider that returns empty arrays of assemblies and services for any manifest;
 * brokers use it as their default provider.
 */
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts
{
    public class NullAdditionalDependencyProvider : IAdditionalDependencyProvider
    {
        /// <summary>
        /// Single shared instance; the private constructor stops other code from creating more.
        /// </summary>
        public static readonly NullAdditionalDependencyProvider Instance = new NullAdditionalDependencyProvider();

        private NullAdditionalDependencyProvider()
        {
            
        }

        public string[] GetAssembliesFor(PrintoutManifest manifest)
        {
            return System.Array.Empty<string>();
        }

        public object[] GetServicesFor(PrintoutManifest manifest)
        {
            return System.Array.Empty<object>();
        }
    }
}
