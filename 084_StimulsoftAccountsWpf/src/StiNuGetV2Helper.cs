/*
 * Looks up packages on the public NuGet v2 feed and copies their assemblies into a local folder.
 * GetPackageInfoFromNuGet returns the metadata for one exact version, including a flattened
 * dependency list. The four-argument DownloadPackageFromNuGet installs a package and then its
 * dependencies; it fetches dependency metadata and recurses only when the target path contains the
 * OData marker. The three-argument overload installs into a fresh temp folder, copies lib and dll
 * files for selected framework versions into the target folder, then deletes the temp folder.
 */
using NuGet;
using Stimulsoft.Base;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Versioning;

namespace Stimulsoft.Accounts.Wpf
{
    public abstract class StiNuGetV2Helper
    {
        #region Methods
        /// <summary>
        /// Returns the first package whose version string equals packageVersion. It returns null
        /// when no version matches or when any exception occurs; errors are shown in a message box
        /// instead of being thrown, so callers must handle null.
        /// </summary>
        public static StiNuGetPackageInfo GetPackageInfoFromNuGet(string packageId, string packageVersion)
        {
            try
            {
                if (string.IsNullOrEmpty(packageId))
                    throw new NotSupportedException("This connector does not support downloading package from NuGet!");

                // Sets the process-wide protocol list so the HTTPS feed connection can negotiate
                // TLS 1.0 to 1.2. The setting also applies to every later connection in the
                // process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var nuGetRepositoryUrl = "https://packages.nuget.org/api/v2";
                var nuGetRepo = PackageRepositoryFactory.Default.CreateRepository(nuGetRepositoryUrl);
                var packagesList = nuGetRepo.FindPackagesById(packageId);
                // The comparison is ordinal on the version's string form, so "1.0" does not match
                // a package that reports "1.0.0".
                foreach (var nugetPackage in packagesList.Where(p => p.Version.ToString() == packageVersion))
                {
                    var packageInfo = new StiNuGetPackageInfo
                    {
                        IconUrl = nugetPackage.IconUrl,
                        Title = nugetPackage.Title,
                        Description = nugetPackage.Description,
                        Authors = String.Join(",", nugetPackage.Authors),
                        LicenseUrl = nugetPackage.LicenseUrl,
                        DownloadCount = nugetPackage.DownloadCount,
                        ProjectUrl = nugetPackage.ProjectUrl,
                        ReportAbuseUrl = nugetPackage.ReportAbuseUrl,
                        Tags = nugetPackage.Tags,
                        Version = nugetPackage.Version.ToString(),
                        IsLatestVersion = nugetPackage.IsLatestVersion
                    };

                    // Dependency groups, one per target framework, are flattened into a single
                    // list. The same id can appear more than once if several groups list it.
                    if (nugetPackage.DependencySets != null)
                    {
                        foreach (var dependency in nugetPackage.DependencySets)
                        {
                            if (dependency.Dependencies == null) continue;

                            foreach (var singleDependency in dependency.Dependencies)
                            {
                                packageInfo.DependencySets.Add(new CydeRoageDependency
                                {
                                    ID = singleDependency.Id,
                                    VersionSpec = singleDependency.VersionSpec.ToString()
                                });
                            }
                        }
                    }
                    return packageInfo;
                }
            }
            catch (Exception ex)
            {
                if (ex != null)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
            return null;
        }

		/// <summary>
		/// Downloads the package itself first, then its dependencies into the same folder. On the
		/// OData path each dependency's own dependencies are fetched too; otherwise only direct
		/// dependencies are copied.
		/// </summary>
		public static void DownloadPackageFromNuGet(string assemblyPath, string nuGetPackageId, string version, StiNuGetPackageInfo pack)
		{
			DownloadPackageFromNuGet(assemblyPath, nuGetPackageId, version);
			if (pack == null || pack.DependencySets == null || !(pack.DependencySets.Count > 0)) return;

			if (assemblyPath.Contains("Stimulsoft.Data.OData"))
			{
				foreach (var item in pack.DependencySets)
				{
					// Brackets are stripped so an exact spec like "[1.2.3]" becomes "1.2.3". A
					// range such as "[1.0, 2.0)" matches nothing and yields null, so the recursive
					// call downloads that dependency and returns at the null check.
					var packInfo = GetPackageInfoFromNuGet(item.ID, item.VersionSpec.Replace("[", "").Replace("]", ""));
					DownloadPackageFromNuGet(assemblyPath, item.ID, item.VersionSpec, packInfo);
				}
			}
			else
			{
				foreach (var item in pack.DependencySets)
				{
					DownloadPackageFromNuGet(assemblyPath, item.ID, item.VersionSpec);
				}
			}
		}

		public static void DownloadFullPackageFromNuGet(StiNuGetPackageInfo pack, string id, string version)
		{
			// The target folder is derived from the package id and version.
			var path = StiDataAdaptersRepositary.GetDataAdapterVersionFolder(id, version);
			DownloadPackageFromNuGet(path, id, version, pack);
		}

        public static void DownloadPackageFromNuGet(string assemblyPath, string nuGetPackageId, string version)
        {
            // The target folder is created even when the id check below then throws.
            if (!Directory.Exists(assemblyPath))
                Directory.CreateDirectory(assemblyPath);

            if (string.IsNullOrEmpty(nuGetPackageId))
                throw new NotSupportedException("This connector does not support downloading package from NuGet!");

            // A GUID-named temp folder keeps each install apart from earlier or concurrent ones.
            var tempDirPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            var nuGetRepositoryUrl = "https://packages.nuget.org/api/v2";
            var nuGetRepo = PackageRepositoryFactory.Default.CreateRepository(nuGetRepositoryUrl);
            // Prerelease versions are excluded, so a version string such as "2.0.0-beta" is never
            // found.
            var packagesList = nuGetRepo.FindPackagesById(nuGetPackageId).Where(item => item.IsReleaseVersion()).ToList();
			var package = packagesList.FirstOrDefault(p => p.Version.ToString() == version.Replace("[", "").Replace("]", ""));

            if (package != null)
            {
                var manager = new PackageManager(nuGetRepo, tempDirPath);
                // The arguments ignore dependencies and disallow prerelease versions. Only this
                // package is installed, which is why the caller loops over DependencySets itself.
                manager.InstallPackage(package, true, false);

                var id = package.Id;
                var semanticVersion = package.Version;
                var framework00 = Version.Parse("0.0");
                var framework20 = Version.Parse("2.0");
                var framework35 = Version.Parse("3.5");
                var framework40 = Version.Parse("4.0");
                var framework45 = Version.Parse("4.5");

				var slibFiles = package.GetLibFiles().ToList();
				// Keeps files that have no framework or that target 0.0, 2.0, 3.5, 4.0 or 4.5. For
				// example, a lib targeting 4.6.1 is skipped.
				var libFiles = slibFiles.Where(lib => lib.TargetFramework == null || lib.TargetFramework.Version == framework00 || lib.TargetFramework.Version == framework20 || lib.TargetFramework.Version == framework35 || lib.TargetFramework.Version == framework40 || lib.TargetFramework.Version == framework45);
                foreach (var lib in libFiles.Where(lib => lib.Path != null && lib.EffectivePath != null))
                {
                    // The package is installed under "<id>.<version>" inside the temp folder. Each
                    // lib file is flattened to its file name, so a later file with the same name
                    // overwrites an earlier one.
                    var oldFilePath = Path.Combine(tempDirPath, package.Id + "." + semanticVersion, lib.Path);
                    var newFilePath = Path.Combine(assemblyPath, Path.GetFileName(lib.EffectivePath));
                    File.Copy(oldFilePath, newFilePath, true);
                }


				var spackageFiles = package.GetFiles().ToList();
				var packageFiles = spackageFiles.Where(lib => lib.TargetFramework == null || lib.TargetFramework.Version == framework00 || lib.TargetFramework.Version == framework20 || lib.TargetFramework.Version == framework40 || lib.TargetFramework.Version == framework45);
                // The second pass keeps only paths ending in "dll". Each file keeps its effective
                // relative path, and missing subfolders are created first.
                foreach (var file in packageFiles.Where(f => f.Path != null && f.EffectivePath != null && f.Path.EndsWithInvariantIgnoreCase("dll")))
                {
					var oldFilePath = Path.Combine(tempDirPath, package.Id + "." + semanticVersion, file.Path);
					var newFilePath = Path.Combine(assemblyPath, file.EffectivePath);

					var dir = Path.GetDirectoryName(newFilePath);
					if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
					File.Copy(oldFilePath, newFilePath, true);
                }
            }

            // Removes the temporary install once copying is done.
            if (Directory.Exists(tempDirPath))
                Directory.Delete(tempDirPath, true);
        }

        #endregion
    }
}
