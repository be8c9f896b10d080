/*
 * Keeps loaded printout package definitions in a repository and answers lookups by certificate
 * type plus printout version, by certificate type plus model version, or by printout name plus
 * version. A single reader-writer lock guards everything: lookups and the load decision take the
 * read lock, and LoadDefinition takes the write lock only after CanLoadPackage has decided whether
 * the manifest is new and worth keeping. Each loaded manifest is stored once per certificate code
 * it lists, so one package can be found under several certificate types. Its printout version is
 * also recorded under the printout name. Failed Find lookups throw specific exceptions, while the
 * Try variants return null.
 */
using System;
using System.Linq;
using System.Threading;
using PRIRONOR.CertificatePrintouts.Exceptions;
using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl
{
  public sealed class CertPrintoutDefinitionCache : ICertPrintoutDefinitionProvider, ICertPrintoutDefinitionManager, IDisposable
  {
    private readonly INamedLogger _logger;
    private readonly IPackagesInfoRepository _packagesInfoRepository;
    /// <summary>
    /// Shared by every locked method; ReaderWriterLockSlim defaults to no recursion, so a method
    /// holding it must not call another method that takes it again, which is why LoadDefinition
    /// runs CanLoadPackage before entering the write lock.
    /// </summary>
    private readonly ReaderWriterLockSlim _syncLock = new ReaderWriterLockSlim();

    public CertPrintoutDefinitionCache(INamedLogger logger,
                                        IPackagesInfoRepository packagesInfoRepository)
    {
      _logger = logger ?? throw new ArgumentNullException(nameof(logger));
      _packagesInfoRepository = packagesInfoRepository ?? throw new ArgumentNullException(nameof(packagesInfoRepository));
    }

    public PrintoutPackageInfo FindPrintoutByInfo(CertificatePrintoutInfo info)
    {
      // A null or empty type is rejected before any logging or locking happens.
      if (string.IsNullOrEmpty(info.CertificateType))
        throw new ArgumentOutOfRangeException(nameof(info), ErrorMessages.CertificateTypeNull);

      _logger.Info($"CertPrintoutDefinitionCache: Finding printout for '{info.CertificateType}', printout version {info.PrintoutVersion}");

      _syncLock.EnterReadLock();
      try
      {
        // Null means no package was ever loaded for this certificate type.
        var printoutInfos = _packagesInfoRepository.TryGetPrintoutPackageInfos(info.CertificateType);
        if (printoutInfos == null)
          throw new UnknownPrintoutException(info.CertificateType);

        // Exact match on printout version; if several packages share that version, the first in
        // collection order wins.
        var printout = printoutInfos.FirstOrDefault(x => x.Manifest.PrintoutVersion == info.PrintoutVersion);
        if (printout == null)
          throw new MissingPrintoutVersionException(info.CertificateType, info.PrintoutVersion);

        _logger.Info($"CertPrintoutDefinitionCache: Printout for '{info.CertificateType}' by model in version {printout.Manifest.ModelVersion}: found printout version {printout.Manifest.PrintoutVersion}");
        
        return printout;
      }
      finally
      {
        _syncLock.ExitReadLock();
      }
    }

    public PrintoutPackageInfo FindPrintoutByModel(string certificateName, SignificantVersion modelVersion)
    {
      if (string.IsNullOrEmpty(certificateName))
        throw new ArgumentOutOfRangeException(nameof(certificateName));

      _logger.Info($"CertPrintoutDefinitionCache: Trying to find printout for '{certificateName}' by model in version {modelVersion}");

      _syncLock.EnterReadLock();
      try
      {
        var printoutInfos = _packagesInfoRepository.TryGetPrintoutPackageInfos(certificateName);
        if (printoutInfos == null)
        {
          _logger.Info($"CertPrintoutDefinitionCache: Printout for '{certificateName}' by model in version {modelVersion} NOT FOUND. No such certificate type defined.");
          throw new UnknownPrintoutException(certificateName);
        }

        // The selection rule lives in TryFindBestPrintoutForModel, which reads each candidate's
        // manifest; null means no candidate fits modelVersion.
        var printout = printoutInfos.TryFindBestPrintoutForModel(x => x.Manifest, modelVersion);
        if (printout == null)
        {
          _logger.Info($"CertPrintoutDefinitionCache: Printout for '{certificateName}' by model in version {modelVersion} NOT FOUND. No matching version found.");
          throw new MissingPrintoutForModelException(certificateName, modelVersion);
        }

        _logger.Info($"CertPrintoutDefinitionCache: Printout for '{certificateName}' by model in version {modelVersion}: found printout version {printout.Manifest.PrintoutVersion}");

        return printout;
      }
      finally
      {
        _syncLock.ExitReadLock();
      }
    }


    /// <summary>
    /// Only PrintoutGenerationDataException and its subtypes become null; the
    /// ArgumentOutOfRangeException for an empty name still propagates.
    /// </summary>
    public PrintoutPackageInfo TryFindPrintoutByModel(string certificateName, SignificantVersion modelVersion)
    {
      try
      {
        return FindPrintoutByModel(certificateName, modelVersion);
      }
      catch (PrintoutGenerationDataException)
      {
        return null;
      }
    }

    /// <summary>
    /// Returns false when the package is skipped as a duplicate or as not worth loading, and true
    /// once it has been added.
    /// </summary>
    public bool LoadDefinition(PrintoutManifest manifest, string folderPath, bool forceLoad = false)
    {
      if (manifest == null)
        throw new ArgumentNullException(nameof(manifest));

      if (string.IsNullOrEmpty(folderPath))
        throw new ArgumentNullException(nameof(folderPath));

      _logger.Info($"CertPrintoutDefinitionCache: Loading definition from '{folderPath}', printout {manifest.PrintoutName}, v.{manifest.PrintoutVersion}");

      // ShouldLoadDefinition takes the read lock itself, so this check must finish before
      // EnterWriteLock.
      if (!CanLoadPackage(manifest, forceLoad))
        return false;
      
      _syncLock.EnterWriteLock();
      try
      {
        var versionsCollection = _packagesInfoRepository.GetOrCreateVersionsCollection(manifest.PrintoutName);

        // A separate PrintoutPackageInfo is created per certificate code, all sharing the same
        // manifest and folder; a manifest with no certificates adds no package but still records
        // its version.
        foreach (var certificateInfo in manifest.Certificates)
          _packagesInfoRepository.GetOrCreatePrintoutPackageInfos(certificateInfo.Code).Add(new PrintoutPackageInfo(manifest, folderPath));

        // The version list under the printout name is what ShouldLoadDefinition and KnowsPackage
        // consult.
        versionsCollection.Add(manifest.PrintoutVersion);

        _logger.Info($"CertPrintoutDefinitionCache: Definition for printout version {manifest.PrintoutVersion} loaded");
      }
      finally
      {
        _syncLock.ExitWriteLock();
      }

      return true;
    }

    private bool CanLoadPackage(PrintoutManifest manifest, bool forceLoad)
    {
      // The duplicate check by PrintoutId applies even when forceLoad is true; forceLoad only
      // bypasses the ShouldLoadDefinition rule.
      if (_packagesInfoRepository.ContainsPackage(manifest.PrintoutId))
      {
        _logger.Info($"CertPrintoutDefinitionCache: Definition {manifest.PrintoutId} is already loaded. Skipping.");
        return false;
      }

      if (forceLoad || ShouldLoadDefinition(manifest))
        return true;

      _logger.Info($"CertPrintoutDefinitionCache: Definition {manifest.PrintoutId} should not be loaded (optimization) . Skipping.");
      return false;
    }

    public bool ShouldLoadDefinition(PrintoutManifest manifest)
    {
      if (manifest == null)
        throw new ArgumentNullException(nameof(manifest));

      _logger.Debug($"CertPrintoutDefinitionCache: checking printout {manifest.PrintoutName}, version {manifest.PrintoutVersion}");

      return ShouldLoadDefinition(manifest.PrintoutId, manifest.ModelVersion, manifest.Certificates.Select(x => x.Code).ToArray());
    }

    /// <summary>
    /// Example with versions 1 and 3 already recorded for the name: version 3 is rejected as
    /// present, and version 4 is accepted because nothing is greater. Version 2 falls through to
    /// the per-certificate check. There it is accepted if any certificate type has no packages, or
    /// has no package for this model version with a printout version of 2 or more.
    /// </summary>
    public bool ShouldLoadDefinition(PrintoutPackageId printoutPackageId, SignificantVersion modelVersion, string[] certificates)
    {
      if (printoutPackageId == PrintoutPackageId.Empty)
        throw new ArgumentNullException(nameof(printoutPackageId), "packageId cannot be empty");

      if (certificates == null || certificates.Length == 0)
        throw new ArgumentNullException(nameof(certificates), "certificates cannot be null or empty");
      
      _syncLock.EnterReadLock();
      try
      {
        var versionsCollection = _packagesInfoRepository.GetVersionsCollection(printoutPackageId.PrintoutName);
        if (versionsCollection == null)
        {
          _logger.Debug($"CertPrintoutDefinitionCache: printout {printoutPackageId} is unknown. Accepting.");
          return true;
        }

        // Set when an already loaded version is newer than the candidate; only then is the
        // per-certificate comparison needed.
        var anyGreater = false;
        foreach (var printoutVersion in versionsCollection)
        {
          if (printoutVersion == printoutPackageId.Version)
          {
            _logger.Debug($"CertPrintoutDefinitionCache: printout {printoutPackageId} is already loaded. Rejecting.");
            return false; // Version already exists
          }

          if (printoutVersion > printoutPackageId.Version)
            anyGreater = true;
        }

        // Higher version of printout than any known
        if (anyGreater == false)
        {
          _logger.Debug($"CertPrintoutDefinitionCache: printout {printoutPackageId} is larger than any version already loaded. Accepting.");
          return true;
        }

        foreach (var certType in certificates)
        {
          var printoutInfos = _packagesInfoRepository.TryGetPrintoutPackageInfos(certType);
          if (printoutInfos == null)
          {
            _logger.Debug($"CertPrintoutDefinitionCache: No printout for model {modelVersion}, cert type {certType} found. Accepting.");
            return true;
          }

          // All is true on an empty sequence, so a certificate type with no package for this model
          // version also accepts the candidate.
          if (printoutInfos.Where(x => x.Manifest.ModelVersion == modelVersion).All(x => x.Manifest.PrintoutVersion < printoutPackageId.Version))
          {
            _logger.Debug($"CertPrintoutDefinitionCache: Printout {printoutPackageId} for model {modelVersion}, cert type {certType} has higher printout version than any for that model version. Accepting.");
            return true;
          }
        }

        _logger.Debug($"CertPrintoutDefinitionCache: This printout {printoutPackageId} for model {modelVersion} does not have any certificate better suited than what is already loaded. Rejecting.");
        return false;
      }
      finally
      {
        _syncLock.ExitReadLock();
      }
    }

    /// <summary>
    /// Null-safe: an unknown printout name yields false instead of throwing.
    /// </summary>
    public bool KnowsPackage(PrintoutPackageId printoutPackageId)
    {
      var versionsCollection = _packagesInfoRepository.GetVersionsCollection(printoutPackageId.PrintoutName);
      return versionsCollection != null && versionsCollection.Any(x => printoutPackageId.Version == x);
    }

    public PrintoutPackageInfo TryFindPrintoutByVersion(PrintoutPackageId packageId)
    {
      if (packageId == PrintoutPackageId.Empty)
        throw new ArgumentNullException(nameof(packageId));

      _logger.Info($"CertPrintoutDefinitionCache: Trying to find printout '{packageId.PrintoutName}' version {packageId.Version}");

      _syncLock.EnterReadLock();
      try
      {
        // Searches every package with this printout name and returns the first whose printout
        // version matches exactly.
        var printout = _packagesInfoRepository.GetAllPackagesByName(packageId.PrintoutName).FirstOrDefault(x => x.Manifest.PrintoutVersion == packageId.Version);
        if (printout == null)
        {
          _logger.Info($"CertPrintoutDefinitionCache: Printout '{packageId.PrintoutName}' version {packageId.Version} NOT FOUND. ");
          return null;
        }

        _logger.Info($"CertPrintoutDefinitionCache: Printout '{packageId.PrintoutName}' version {packageId.Version} found");

        return printout;
      }
      finally
      {
        _syncLock.ExitReadLock();
      }
    }

    public void Dispose()
    {
      _syncLock.Dispose();
    }
  }
}
