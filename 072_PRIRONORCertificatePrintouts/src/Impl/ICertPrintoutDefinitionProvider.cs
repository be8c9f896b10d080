using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl
{
	/// <summary>
	/// Provides access to currently registered certificate printout definition (<see cref="PrintoutPackageInfo"/>) informations.
	/// </summary>
    public interface ICertPrintoutDefinitionProvider
    {

        /// <summary>
        /// Tries to find printout by version.
        /// </summary>
        /// <param name="packageId">printout package id</param>
        /// <returns>PrintoutPackageInfo or null if not found</returns>
        PrintoutPackageInfo TryFindPrintoutByVersion(PrintoutPackageId packageId);

        /// <summary>
        /// Finds the first printout that matching the first printout by certificate and supporting specified model version.
        /// </summary>
        /// <param name="info">printout and certificate info</param>
        /// <returns>Printout package info or null if not found.</returns>
        PrintoutPackageInfo FindPrintoutByInfo(CertificatePrintoutInfo info);


        /// <summary>
        /// Finds the first printout that matching the first printout by certificate and supporting specified model version.
        /// </summary>
        /// <param name="certificateName">Certificate name to search by</param>
        /// <param name="modelVersion">model version to search by</param>
        /// <returns>Printout package info or null if not found.</returns>
        PrintoutPackageInfo FindPrintoutByModel(string certificateName, SignificantVersion modelVersion);

        /// <summary>
        /// Tries to find the first printout that matching the first printout by certificate and supporting specified model version.
        /// </summary>
        /// <param name="certificateName">Certificate name to search by</param>
        /// <param name="modelVersion">model version to search by</param>
        /// <returns>Printout package info or null if not found.</returns>
        PrintoutPackageInfo TryFindPrintoutByModel(string certificateName, SignificantVersion modelVersion);
    }
}
