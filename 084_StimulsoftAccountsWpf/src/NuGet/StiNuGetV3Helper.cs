/*
 * Reads package metadata from the public NuGet feed and installs a package together with its
 * dependencies by copying the .dll files it needs into a target folder. GetPackageInfoFromNuGet is
 * a single metadata query. DownloadFullPackageFromNuGet picks the destination folder from the
 * repository kind and blocks on DownloadFullPackageFromNuGetAsync. That method first fills one
 * shared set recursively through GetPackageDependenciesAsync and passes it to the NuGet resolver.
 * It then extracts each resolved package into a fresh temporary folder, copies the assemblies for
 * the best matching framework, and finally deletes that folder.
 */
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Resolver;
using NuGet.Versioning;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Stimulsoft.Accounts.Wpf.NuGet
{
    public class StiNuGetV3Helper
    {
        /// <summary>
        /// Returns only the first published version whose text equals packageVersion; it returns
        /// null when nothing matches or when any call throws, and in the throwing case it shows the
        /// message first.
        /// </summary>
        public static async Task<StiNuGetPackageInfo?> GetPackageInfoFromNuGet(string packageId, string packageVersion)
        {
            try
            {
                ILogger logger = NullLogger.Instance;
                CancellationToken cancellationToken = CancellationToken.None;

                using (SourceCacheContext cache = new SourceCacheContext())
                {
                    SourceRepository repository = Repository.Factory.GetCoreV3("https://api.nuget.org/v3/index.json");
                    PackageMetadataResource resource = await repository.GetResourceAsync<PackageMetadataResource>();

                    // The two true flags include prerelease and unlisted versions in the results.
                    IEnumerable<IPackageSearchMetadata> searchMetadata = await resource.GetMetadataAsync(packageId, true, true, cache, logger, cancellationToken);

                    // This is a plain string comparison, so "1.0" does not match a version whose
                    // text is "1.0.0".
                    foreach (var item in searchMetadata.Where(p=> p.Identity.Version.ToString() == packageVersion))
                    {
                        var package = new StiNuGetPackageInfo()
                        {
                            IconUrl = item.IconUrl,
                            Title = item.Title,
                            Description = item.Description,
                            Authors = string.Join(",", item.Authors),
                            LicenseUrl = item.LicenseUrl,
                            DownloadCount = (int)item.DownloadCount.GetValueOrDefault(),
                            ProjectUrl = item.ProjectUrl,
                            ReportAbuseUrl = item.ReportAbuseUrl,
                            Tags = item.Tags,
                            Version = item.Identity.Version.ToString()
                        };

                        // Dependencies from every framework group are merged into one flat list;
                        // an id that appears in several groups is added once per group.
                        IEnumerable<PackageDependencyGroup> dependencyGroups = item.DependencySets;
                        if (dependencyGroups != null)
                        {
                            foreach (PackageDependencyGroup d in dependencyGroups)
                            {
                                IEnumerable<PackageDependency>  packages = d.Packages;
                                if (packages != null)
                                {
                                    foreach (PackageDependency p in packages)
                                    {
                                        package.DependencySets.Add(new CydeRoageDependency()
                                        {
                                            ID = p.Id,
                                            VersionSpec = p.VersionRange.ToString()
                                        });
                                    }
                                }
                            }
                        }
                        return package;
                    }
                }
            }
            catch (Exception me)
            {
                if (me != null)
                {
                    StiMessageBox.Show(me.Message);
                }
            }

            return null;
        }

        /// <summary>
        /// Blocks the calling thread until the async download finishes; GetResult rethrows the
        /// original exception rather than an AggregateException.
        /// </summary>
        public static void DownloadFullPackageFromNuGet(string packageId, string version, StiNuGetDonloderRepository repository)
        {
            string assemblyPath = string.Empty;
            switch (repository)
            {
                case StiNuGetDonloderRepository.Adapters:
                    assemblyPath = StiDataAdaptersRepositary.GetDataAdapterVersionFolder(packageId, version);
                    break;

                case StiNuGetDonloderRepository.Libs:
                    assemblyPath = StiLibsRepositary.GetLibsVersionFolder(packageId, version);
                    break;

                case StiNuGetDonloderRepository.CurrentDomain:
                    assemblyPath = AppDomain.CurrentDomain.BaseDirectory;
                    break;
            }

            DownloadFullPackageFromNuGetAsync(assemblyPath, packageId, version).GetAwaiter().GetResult();
        }

        public static async Task DownloadFullPackageFromNuGetAsync(string assemblyPath, string packageId, string packageTextVersion)
        {
            if (!Directory.Exists(assemblyPath))
            {
                Directory.CreateDirectory(assemblyPath);
            }
            NuGetVersion packageVersion = NuGetVersion.Parse(packageTextVersion);
            // The machine's default NuGet configuration supplies both the package sources and the
            // global packages folder used below.
            ISettings settings = Settings.LoadDefaultSettings((string)null);
            SourceRepositoryProvider sourceRepositoryProvider = new SourceRepositoryProvider(settings, Repository.Provider.GetCoreV3());
            using (SourceCacheContext cacheContext = new SourceCacheContext())
            {
                IEnumerable<SourceRepository> repositories = sourceRepositoryProvider.GetRepositories();
                // The identity comparer stores each id and version pair only once, so the set also
                // serves as the visited list for the recursive walk.
                ISet<SourcePackageDependencyInfo> availablePackages = new HashSet<SourcePackageDependencyInfo>(PackageIdentityComparer.Default);

                // If nothing resolves for net452, even the root package, the walk is repeated for
                // net45 with the same empty set.
                NuGetFramework packageFramework = NuGetFramework.ParseFolder("net452");
                await StiNuGetV3Helper.GetPackageDependenciesAsync(new PackageIdentity(packageId, packageVersion), packageFramework, cacheContext, NullLogger.Instance, repositories, availablePackages);
                if (availablePackages.Count == 0)
                {
                    packageFramework = NuGetFramework.ParseFolder("net45");
                    await StiNuGetV3Helper.GetPackageDependenciesAsync(new PackageIdentity(packageId, packageVersion), packageFramework, cacheContext, NullLogger.Instance, repositories, availablePackages);
                }

                // For these two adapters, any earlier result is dropped and the whole graph is
                // rebuilt for net472.
                if (StiNuGetV3Helper.PackageIsSnowflakeAdapter(packageId, packageTextVersion) || StiNuGetV3Helper.PackageIsClickHouseAdapter(packageId, packageTextVersion))
                {
                    availablePackages.Clear();
                    packageFramework = NuGetFramework.ParseFolder("net472");
                    await StiNuGetV3Helper.GetPackageDependenciesAsync(new PackageIdentity(packageId, packageVersion), packageFramework, cacheContext, NullLogger.Instance, repositories, availablePackages);
                }

                // Each call extracts into a new uniquely named temporary folder, which is deleted
                // at the end.
                string str = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                PackagePathResolver pathResolver = new PackagePathResolver(str, true);
                PackageExtractionContext extractionContext = new PackageExtractionContext(PackageSaveMode.Defaultv3, XmlDocFileSaveMode.None, null, NullLogger.Instance);
                // The Lowest behaviour selects the lowest versions that satisfy each range; only
                // packageId is a target, and the candidates are the packages collected above.
                var resolverContext = new PackageResolverContext(
                    DependencyBehavior.Lowest,
                    new[] { packageId },
                    Enumerable.Empty<string>(),
                    Enumerable.Empty<PackageReference>(),
                    Enumerable.Empty<PackageIdentity>(),
                    availablePackages,
                    sourceRepositoryProvider.GetRepositories().Select(s => s.PackageSource),
                    NullLogger.Instance);
                IEnumerable<SourcePackageDependencyInfo> packagesToInstall = new PackageResolver()
                    .Resolve(resolverContext, CancellationToken.None)
                    .Select(p => availablePackages.Single(x => PackageIdentityComparer.Default.Equals(x, p)));
                foreach (SourcePackageDependencyInfo sourcePackageDependencyInfo in packagesToInstall)
                {
                    PackageReaderBase packageReaderBase;
                    string installedPath = pathResolver.GetInstalledPath(sourcePackageDependencyInfo);
                    // The temporary folder starts empty, so a package is normally downloaded and
                    // extracted here the first time it is seen.
                    if (installedPath == null)
                    {
                        DownloadResource downloadResource = await sourcePackageDependencyInfo.Source.GetResourceAsync<DownloadResource>(CancellationToken.None);
                        // The download goes through the global packages folder from the settings.
                        DownloadResourceResult downloadResourceResult = await downloadResource.GetDownloadResourceResultAsync(sourcePackageDependencyInfo, new PackageDownloadContext(cacheContext), SettingsUtility.GetGlobalPackagesFolder(settings), NullLogger.Instance, CancellationToken.None);
                        await PackageExtractor.ExtractPackageAsync(sourcePackageDependencyInfo.Source.PackageSource.Source, downloadResourceResult.PackageStream, pathResolver, extractionContext, CancellationToken.None);
                        packageReaderBase = downloadResourceResult.PackageReader;
                        installedPath = pathResolver.GetInstalledPath(sourcePackageDependencyInfo);
                    }
                    else
                        packageReaderBase = new PackageFolderReader(installedPath);
                    IEnumerable<FrameworkSpecificGroup> libItems = packageReaderBase.GetLibItems();
                    // Only groups for Any, .NETFramework or .NETPortable are candidates in the
                    // first pass.
                    IEnumerable<FrameworkSpecificGroup> source = libItems.Where(lib => lib.TargetFramework.Framework == "Any" || lib.TargetFramework.Framework == ".NETFramework" || lib.TargetFramework.Framework == ".NETPortable");
                    List<KeyValuePair<string, Version>> priorityNetVersion = StiNuGetV3Helper.GetPriorityNetVersion();
                    List<FrameworkSpecificGroup> source1 = null;
                    string keyVersion = null;
                    foreach (KeyValuePair<string, Version> keyValuePair in priorityNetVersion)
                    {
                        Version netVersion = keyValuePair.Value;
                        source1 = source.Where(lib => lib.TargetFramework.Version.Equals(netVersion)).ToList();
                        if (source1.Count > 0)
                        {
                            keyVersion = keyValuePair.Key;
                            break;
                        }
                    }
                    if (keyVersion == null)
                    {
                        // Only when no framework version matched, the .NETStandard groups are
                        // tried in the order 2.0, 1.1, 1.0.
                        IEnumerable<FrameworkSpecificGroup> netStandardSource = libItems.Where(lib => lib.TargetFramework.Framework == ".NETStandard");
                        List<KeyValuePair<string, Version>> priorityNetStandardVersion = StiNuGetV3Helper.GetPriorityNetStandardVersion();
                        foreach (KeyValuePair<string, Version> keyValuePair in priorityNetStandardVersion)
                        {
                            Version netVersion = keyValuePair.Value;
                            source1 = netStandardSource.Where(lib => lib.TargetFramework.Version.Equals(netVersion)).ToList();
                            if (source1.Count > 0)
                            {
                                keyVersion = keyValuePair.Key;
                                break;
                            }
                        }
                    }
                    // Copies every .dll into the flat root of assemblyPath, dropping subfolders
                    // and overwriting existing files of the same name.
                    if (keyVersion != null && source1 != null)
                    {
                        foreach (FrameworkSpecificGroup frameworkSpecificGroup in source1)
                        {
                            foreach (string item in frameworkSpecificGroup.Items)
                            {
                                if (Path.GetExtension(item) == ".dll")
                                {
                                    string sourceFileName = Path.Combine(installedPath, item);
                                    string destFileName = Path.Combine(assemblyPath, Path.GetFileName(item));
                                    File.Copy(sourceFileName, destFileName, true);
                                }
                            }
                        }
                    }
                    // Also copies .dll files from build/<key>, keeping their subfolders. For
                    // example, with key "net472/", build/net472/x86/a.dll goes to
                    // assemblyPath/x86/a.dll. When no key matched, the prefix is just "build/".
                    List<string> list = packageReaderBase.GetFiles().Where(f => f.StartsWith("build/" + keyVersion)).ToList();
                    foreach (string file in list)
                    {
                        if (Path.GetExtension(file) == ".dll")
                        {
                            string sourceFileName = Path.Combine(installedPath, file);
                            string fileName = file.Replace("build/" + keyVersion, "");
                            string destFileName = Path.Combine(assemblyPath, fileName);
                            string path = Path.GetDirectoryName(destFileName);
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            File.Copy(sourceFileName, destFileName, true);
                        }
                    }
                }

                // This cleanup is reached only if no earlier step threw.
                if (Directory.Exists(str))
                {
                    Directory.Delete(str, true);
                }
            }
        }

        private static bool PackageIsSnowflakeAdapter(string packageId, string packageVersion)
        {
            var connector = StiSnowflakeConnector.Get(string.Empty);
            // True only when the id equals the connector's first NuGet package and the version
            // text equals its NuGetVersion exactly.
            return packageId.Equals(connector.NuGetPackages.FirstOrDefault()) && packageVersion.Equals(connector.NuGetVersion);
        }

        private static bool PackageIsClickHouseAdapter(string packageId, string packageVersion)
        {
            var connector = StiClickHouseConnector.Get(string.Empty);
            return packageId.Equals(connector.NuGetPackages.FirstOrDefault()) && packageVersion.Equals(connector.NuGetVersion);
        }

        /// <summary>
        /// Ordered from newest to oldest framework; each key is the folder prefix, with a trailing
        /// slash, used to find files under build/.
        /// </summary>
        private static List<KeyValuePair<string, Version>> GetPriorityNetVersion()
        {
            var priorityList = new List<KeyValuePair<string, Version>>()
            {
                new ("net472/", new Version(4, 7, 2, 0)),
                new ("net471/", new Version(4, 7, 1, 0)),
                new ("net47/", new Version(4, 7, 0, 0)),
                new ("net462/", new Version(4, 6, 2, 0)),
                new ("net461/", new Version(4, 6, 1, 0)),
                new ("net46/", new Version(4, 6, 0, 0)),
                new ("net452/", new Version(4, 5, 2, 0)),
                new ("net451/", new Version(4, 5, 1, 0)),
                new ("net45/", new Version(4, 5, 0, 0)),
                new ("net40/", new Version(4, 0, 0, 0)),
                new ("net20/", new Version(2, 0, 0, 0)),
                new ("", new Version(0, 0, 0, 0)),

            };

            return priorityList;
        }

        /// <summary>
        /// All three entries share one key, so the build/ prefix is the same whichever .NETStandard
        /// version matched.
        /// </summary>
        private static List<KeyValuePair<string, Version>> GetPriorityNetStandardVersion()
        {
            var priorityList = new List<KeyValuePair<string, Version>>()
            {
                new ("NETStandard/", new Version(2, 0, 0, 0)),
                new ("NETStandard/", new Version(1, 1, 0, 0)),
                new ("NETStandard/", new Version(1, 0, 0, 0)),
            };

            return priorityList;
        }

        /// <summary>
        /// Walks the graph depth-first. A package already in the set is skipped, which also stops
        /// cycles. Every repository is queried, and each one that resolves the package contributes
        /// its info and recurses into its dependencies.
        /// </summary>
        private static async Task GetPackageDependenciesAsync(PackageIdentity package, NuGetFramework framework, SourceCacheContext cacheContext, ILogger logger, IEnumerable<SourceRepository> repositories, ISet<SourcePackageDependencyInfo> availablePackages)
        {
            if (availablePackages.Contains<PackageIdentity>(package))
                return;
            foreach (SourceRepository repository in repositories)
            {
                DependencyInfoResource dependencyInfoResource = await repository.GetResourceAsync<DependencyInfoResource>();
                SourcePackageDependencyInfo dependencyInfo = await dependencyInfoResource.ResolvePackage(package, framework, cacheContext, logger, CancellationToken.None);
                if (dependencyInfo != null)
                {
                    availablePackages.Add(dependencyInfo);
                    foreach (var dependency in dependencyInfo.Dependencies)
                    {
                        // Each dependency is followed at the lower bound of its range; for
                        // example, a range of [4.5.0, ) is followed at 4.5.0.
                        PackageIdentity packageIdentity = new PackageIdentity(dependency.Id, dependency.VersionRange.MinVersion);
                        await StiNuGetV3Helper.GetPackageDependenciesAsync(packageIdentity, framework, cacheContext, logger, repositories, availablePackages);
                    }
                }
            }
        }
    }
}
