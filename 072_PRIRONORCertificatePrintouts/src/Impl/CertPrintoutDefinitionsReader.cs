/*
 * Finds every PrintoutManifest.xml under a folder, parses each one, and hands it to the definition
 * manager with the folder that contains it. Both variants read all manifests first and only then
 * load them, in the order the directory search returned them. The async variant parses each file
 * in its own task and awaits them all. enableOptimization is passed inverted as forceLoad, so
 * turning optimization off loads every manifest that is not already loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl
{
  
  public class CertPrintoutDefinitionsReader : ICertPrintoutDefinitionsReader
  {
    private readonly IManifestReader _manifestReader;
    private readonly ICertPrintoutDefinitionManager _certPrintoutDefinitionManager;
    private readonly INamedLogger _logger;

    public CertPrintoutDefinitionsReader(IManifestReader manifestReader, ICertPrintoutDefinitionManager certPrintoutDefinitionManager, INamedLogger logger)
    {
      _manifestReader = manifestReader ?? throw new ArgumentNullException(nameof(manifestReader));
      _certPrintoutDefinitionManager = certPrintoutDefinitionManager ?? throw new ArgumentNullException(nameof(certPrintoutDefinitionManager));
      _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task LoadDefinitionsAsync(string definitionsFolder, bool enableOptimization = true)
    {
      _logger.Info($"Starting ASYNC definitions load from '{definitionsFolder}', optimization: {enableOptimization}");
      // A null folder is turned into an empty string, which Directory rejects with an
      // ArgumentException just as it rejects an empty path.
      var manifests = Directory.GetFileSystemEntries(definitionsFolder ?? string.Empty, "PrintoutManifest.xml", SearchOption.AllDirectories);
      if (_logger.IsDebugEnabled)
        _logger.Debug($"Definitions load: found {manifests.Length} manifest(s).");

      // ToArray starts all parsing tasks at once; each task opens its file read-only and closes it
      // before returning.
      var tasks = manifests.Select(path => Task.Factory.StartNew(() => 
      {
        ManifestInfo manifestInfo;
        using(var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
          manifestInfo = new ManifestInfo
                         {
                           Manifest = _manifestReader.ReadManifest(stream),
                           ManifestPath = path
                         };
        return manifestInfo;
      }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Current)).ToArray();


      // If any manifest fails to parse, the await rethrows and none of the manifests reach the
      // manager.
      var manifestInfos = await Task.WhenAll(tasks).ConfigureAwait(false);

      // LoadDefinition rejects an empty folder path, so a manifest whose directory cannot be
      // determined fails here; its false result for skipped packages is ignored.
      foreach (var manifest in manifestInfos)
        _certPrintoutDefinitionManager.LoadDefinition(manifest.Manifest, Path.GetDirectoryName(manifest.ManifestPath) ?? string.Empty, !enableOptimization);
    }


    /// <summary>
    /// Same sequence as the async variant, but files are parsed one after another on the calling
    /// thread.
    /// </summary>
    public void LoadDefinitions(string definitionsFolder, bool enableOptimization = true)
    {
      _logger.Info($"Starting definitions load from '{definitionsFolder}', optimization: {enableOptimization}");
      var manifests = Directory.GetFileSystemEntries(definitionsFolder ?? string.Empty, "PrintoutManifest.xml", SearchOption.AllDirectories);
      
      if (_logger.IsDebugEnabled)
        _logger.Debug($"Definitions load: found {manifests.Length} manifest(s).");

      var manifestInfos = new List<ManifestInfo>();

      foreach (var path in manifests)
        using(var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
          manifestInfos.Add(new ManifestInfo
                          {
                            Manifest = _manifestReader.ReadManifest(stream),
                            ManifestPath = path
                          });

      foreach (var manifest in manifestInfos)
        _certPrintoutDefinitionManager.LoadDefinition(manifest.Manifest, Path.GetDirectoryName(manifest.ManifestPath) ?? string.Empty, !enableOptimization);
    }


    /// <summary>
    /// Pairs a parsed manifest with the path it came from, so the package folder can be derived at
    /// load time.
    /// </summary>
    private struct ManifestInfo
    {
      public PrintoutManifest Manifest { get; set; }

      public string ManifestPath { get; set; }
    }
  }
}
