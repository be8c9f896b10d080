/*
 * Indexes loaded printout packages by certificate code and their loaded versions by printout name;
 * the GetOrCreate members return a collection for any key, while the other members only look up.
 */
using System.Collections.Generic;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl
{
	public interface IPackagesInfoRepository
	{
		ICollection<SignificantVersion> GetOrCreateVersionsCollection(string printoutName);

		ICollection<SignificantVersion> GetVersionsCollection(string printoutName);

		ICollection<PrintoutPackageInfo> GetOrCreatePrintoutPackageInfos(string certificateCode);

		ICollection<PrintoutPackageInfo> TryGetPrintoutPackageInfos(string certificateCode);

		IEnumerable<PrintoutPackageInfo> GetAllPackagesByName(string packageName);

		bool ContainsPackage(PrintoutPackageId packageId);
	}
}
