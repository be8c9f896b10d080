using System;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts
{
	/// <summary>
	/// Implement this interface to provide additional dependencies for the printout <see cref="PRIRONOR.CertificatePrintouts.Impl.IBridgeBroker"/> which is bound to
	/// current package.
	/// Use case: Additional non pinnable assemblies like PRIRONOR.Facade.Certificates can be passed to this method and the entry assembly will search
	/// for them in the appropriate folder and thus the printout package will not need to deploy hundreds of assemblies internaly.
	/// </summary>
	public interface IAdditionalDependencyProvider
	{
		/// <summary>
		/// Gets all names of the assemblies that are part of the printout manifest but are not pinnable into the printout.
		/// </summary>
		/// <param name="manifest">The printout manifest to provide the additional non pinnable assemblies for.</param>
		/// <returns>Array of assembly names for the printout manifest.</returns>
		string[] GetAssembliesFor(PrintoutManifest manifest);

		/// <summary>
		/// Provides (injects) instances of a class implementing a dependent service.
		/// </summary>
		/// <param name="manifest">The printout manifest to provide the service for.</param>
		/// <returns>Array of class instances of dependent services. The deletion of the instances is left for the providing side.</returns>
		object[] GetServicesFor(PrintoutManifest manifest);
	}
}
