using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl
{
	/// <summary>
	/// Builds our PrintoutBridge objects
	/// </summary>
	public interface IPrintoutBridgeResolver
	{
		/// <summary>
		/// Creates a printout bridge broker.
		/// </summary>
		/// <param name="name">Printout name to create the broker for.</param>
		/// <param name="printoutDefinitionInfo">The printout definition info.</param>
		/// <returns>IBridgeBroker for specified <paramref name="printoutDefinitionInfo"/>.</returns>
        IBridgeBroker CreateBroker(string name, PrintoutPackageInfo printoutDefinitionInfo);
	}

	/// <summary>
	/// Wraps a creation of a printout bridge and manages its lifescyle.
	/// </summary>
	public interface IPrintoutBridgeHandler
	{
		/// <summary>
		/// Behind the low-memory cache decorator, calls with the same manifest full name return the
		/// same broker; each result must be disposed once.
		/// </summary>
		IBridgeBroker GetBroker(PrintoutPackageInfo printoutDefinitionInfo);
	}
}
