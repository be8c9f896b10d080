/*
 * Keeps two in-memory indexes: package infos grouped by certificate code, and loaded versions
 * grouped by printout name. The GetOrCreate methods hand back the live list for a key and add an
 * empty one if the key is missing, so callers fill the index in place. GetVersionsCollection and
 * TryGetPrintoutPackageInfos return null instead of creating a list. The class takes no locks of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl.DefRepo
{
	public class PackagesInfoRepository : IPackagesInfoRepository
	{
		/// <summary>
		/// Certificate code to the package infos that handle it.
		/// </summary>
		private readonly Dictionary<string, List<PrintoutPackageInfo>> _printoutDefinitions = new Dictionary<string, List<PrintoutPackageInfo>>();
		/// <summary>
		/// Printout name to the versions loaded for it; ContainsPackage reads this map only.
		/// </summary>
		private readonly Dictionary<string, List<SignificantVersion>> _loadedPackages = new Dictionary<string, List<SignificantVersion>>();

		public ICollection<SignificantVersion> GetOrCreateVersionsCollection(string printoutName)
		{
			if (string.IsNullOrEmpty(printoutName))
			{
				throw new ArgumentNullException(nameof(printoutName));
			}
			List<SignificantVersion> versions;
			if (!_loadedPackages.TryGetValue(printoutName, out versions))
			{
				versions = new List<SignificantVersion>();
				// The new list is stored before it is returned, so whatever the caller adds to it
				// becomes part of the index.
				_loadedPackages.Add(printoutName, versions);
			}
			return versions;
		}

		public ICollection<SignificantVersion> GetVersionsCollection(string printoutName)
		{
			if (string.IsNullOrEmpty(printoutName))
			{
				throw new ArgumentNullException(nameof(printoutName));
			}
			List<SignificantVersion> versions;
			if (!_loadedPackages.TryGetValue(printoutName, out versions))
			{
				return null;
			}
			return versions;
		}

		public IEnumerable<PrintoutPackageInfo> GetAllPackagesByName(string packageName)
		{
			if (string.IsNullOrEmpty(packageName))
			{
				throw new ArgumentNullException(nameof(packageName));
			}
			// The query flattens every certificate list and runs lazily at enumeration; a package
			// listed under several certificate codes would appear more than once, and Distinct
			// with PrintoutPackageInfoComparer collapses such repeats.
			return _printoutDefinitions.SelectMany(x => x.Value).Where(x => x.Manifest.PrintoutName == packageName).Distinct(PrintoutPackageInfoComparer.Instance);
		}

		public bool ContainsPackage(PrintoutPackageId packageId)
		{
			List<SignificantVersion> versions;
			// True only when the name has a version list that contains the id's version; an
			// unknown name gives false without adding anything.
			return _loadedPackages.TryGetValue(packageId.PrintoutName, out versions) && versions.Any(x => x == packageId.Version);
		}

		public ICollection<PrintoutPackageInfo> GetOrCreatePrintoutPackageInfos(string certificateCode)
		{
			if (string.IsNullOrEmpty(certificateCode))
			{
				throw new ArgumentNullException(nameof(certificateCode));
			}
			List<PrintoutPackageInfo> printoutPackageInfos;
			if (!_printoutDefinitions.TryGetValue(certificateCode, out printoutPackageInfos))
			{
				printoutPackageInfos = new List<PrintoutPackageInfo>();
				_printoutDefinitions.Add(certificateCode, printoutPackageInfos);
			}
			return printoutPackageInfos;
		}

		public ICollection<PrintoutPackageInfo> TryGetPrintoutPackageInfos(string certificateCode)
		{
			if (string.IsNullOrEmpty(certificateCode))
			{
				throw new ArgumentNullException(nameof(certificateCode));
			}
			List<PrintoutPackageInfo> printoutPackageInfos;
			if (!_printoutDefinitions.TryGetValue(certificateCode, out printoutPackageInfos))
			{
				return null;
			}
			return printoutPackageInfos;
		}
	}
}
