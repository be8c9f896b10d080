using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts
{
	/// <summary>
	/// Manages creation of printouts handling (definition) including loading, discovering and configuring.
	/// </summary>
	public interface ICertPrintoutProcessManager
	{
		/// <summary>
		/// Creates the cert printout process based on PRIRONOR.CertificatePrintouts.MetaInfo.CertificatePrintoutInfo modelVersion. 
		/// </summary>
		ICertPrintoutProcess CreateCertPrintoutProcess(CreateCertPrintoutProcessRequest request);

	    /// <summary>
	    /// Tries to find printout definition info.
	    /// </summary>
	    /// <param name="certificateType">Type of the certificate.</param>
	    /// <param name="dataPath">The data path.</param>
	    /// <returns>CertificatePrintoutInfo</returns>
        CertificatePrintoutInfo? TryFindDefinitionInfo(string certificateType, string dataPath);

        /// <summary>
        /// Creates the cert printout process.
        /// </summary>
        /// <returns>T:PRIRONOR.CertificatePrintouts.ICertPrintoutProcess.</returns>
        /// <exception cref="T:PRIRONOR.CertificatePrintouts.Exceptions.UnknownPrintoutException">If the printout on specified location is not found.</exception>
        /// <exception cref="T:PRIRONOR.CertificatePrintouts.Exceptions.MissingPrintoutForModelException">If the printout for specified certificate type, language and printout model version is not found.</exception>
        ICertPrintoutProcess CreateCertPrintoutProcess(CreateCertPrintoutProcessForInfoRequest request);

        /// <summary>
        /// Creates the cert printout process.
        /// </summary>
        /// <param name="packageId">specify the exact printout package id to be matched</param>
        /// <returns>T:PRIRONOR.CertificatePrintouts.ICertPrintoutProcess.</returns>
        /// <exception cref="T:PRIRONOR.CertificatePrintouts.Exceptions.UnknownPrintoutException">If the printout on specified location is not found.</exception>
        /// <exception cref="T:PRIRONOR.CertificatePrintouts.Exceptions.PrintoutVersionMismatchException">If the certificate printout package with given version was not found(!!!not registered!!!) or it does not support specified data XML version.</exception>
        ICertPrintoutProcess CreateCertPrintoutProcess(PrintoutPackageId packageId, CreateCertPrintoutProcessRequest request);
    }
}
