/*
 * Builds a BridgeKeeperFacade inside a given AppDomain and forwards printout generation to it.
 * GeneratePrintout needs _bridgeKeeper to have been created by CreateBridgeKeeperFor, and
 * BridgeKeeperCleanup disposes and clears it. Before each generation, the application name and
 * technician signature for the calling user are read from settings and written into the caller's
 * additional data. Only file-system certificate storage is accepted. Generation runs synchronously
 * and is returned as an already completed task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.CertificatePrintouts.Bridge;
using PRIRONOR.CertificatePrintouts.Common.Config;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.Exceptions;
using PRIRONOR.CertificatePrintouts.Facade.V2;
using PRIRONOR.CertificatePrintouts.Impl;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.PrintoutContract.V2
{
  public sealed class BridgeBroker: BaseBridgeBroker
  {
    private readonly IContractPrintoutSettingsProvider _dataSettingsProvider;
    private readonly IPrintoutSettings _printoutSettings;
    /// <summary>
    /// Null until CreateBridgeKeeperFor succeeds, and set back to null by BridgeKeeperCleanup.
    /// </summary>
    private BridgeKeeperFacade _bridgeKeeper;

    public BridgeBroker(PrintoutPackageInfo printoutDefinitionInfo, IContractPrintoutSettingsProvider dataSettingsProvider, IPrintoutSettings printoutSettings)
      :base(printoutDefinitionInfo)
    {
      _dataSettingsProvider = dataSettingsProvider;
      _printoutSettings = printoutSettings;
    }

    public override Task<CertificatePrintoutGenerationResult> GeneratePrintout(CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken)
    {
      if (storageType != CertificateStore.FileSystem)
        throw new NotSupportedException($"{storageType} not supported.");
      if (IsDisposed)
        throw new ObjectDisposedException("BridgeBroker");
      if (userIdentity == null)
        throw new ArgumentNullException(nameof(userIdentity));
      
      // Writes into the caller's dictionary, overwriting any existing APP-NAME or
      // TECHNICIAN-SIGNATURE entries.
      PrepareAdditionalData(additionalData, userIdentity);

      // Checked again because the broker may be disposed while the settings are being fetched.
      if (IsDisposed)
        throw new ObjectDisposedException("BridgeBroker");
      return Task.FromResult(_bridgeKeeper.Generate(dataPath, certificate, language, pdfStream, additionalData, culture));
    }

    protected override void CreateBridgeKeeperFor(AppDomain domain)
    {
      // The facade's assembly is expected beside the executing assembly, as its simple name plus
      // ".dll".
      var execLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
      // The path handed to the facade is the package folder combined with the manifest's entry
      // assembly name.
      var packageFolder = Path.Combine(PrintoutPackageInfo.PackageFolderPath, PrintoutPackageInfo.Manifest.EntryAssemblyName);

      var type = typeof(BridgeKeeperFacade);
      var typeLocation = Path.Combine(execLocation, $"{type.Assembly.GetName().Name}.dll");

      try
      {
        var curType = type.FullName;
        if (string.IsNullOrEmpty(curType))
          throw new InvalidOperationException(ErrorMessages.PrintoutDefinitionBridgeKeeperTypeNameProblem);

        // The facade constructor receives the package path and the extra assembly list; without a
        // dependency provider the list is empty.
        var handle = domain.CreateInstanceFrom(typeLocation, curType, false, BindingFlags.CreateInstance, null, new object[]
                                                                                                        {
                                                                                                          packageFolder,
                                                                                                          AdditionalDependencyProvider?.GetAssembliesFor(PrintoutPackageInfo.Manifest) ?? Array.Empty<string>() 
                                                                                                        }, 
                                                           System.Globalization.CultureInfo.CurrentCulture, null);
        // If Unwrap succeeds but a later call fails, the field keeps the instance so cleanup can
        // still dispose it.
        _bridgeKeeper = (BridgeKeeperFacade)handle.Unwrap();
        _bridgeKeeper.InitializeBridge(CreateCrossDomainLogger());
        _bridgeKeeper.RegisterAdditionalServices(AdditionalDependencyProvider?.GetServicesFor(PrintoutPackageInfo.Manifest) ?? Array.Empty<object>());
      }
      catch (Exception e)
      {
        // Logged here and rethrown unchanged to the caller.
        Logger.Error("Error creating bridge keeper", e);
        throw;
      }
    }

    private void PrepareAdditionalData(IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity)
    {
      if (additionalData == null)
        throw new ArgumentNullException(nameof(additionalData));
      if (userIdentity == null)
        throw new ArgumentNullException(nameof(userIdentity));

      additionalData["APP-NAME"] = _dataSettingsProvider.GetSettingValue<string>("Application", "ExecutingApplicationName", userIdentity);
      // The signature setting is read as raw bytes, not a path.
      additionalData["TECHNICIAN-SIGNATURE"] = _dataSettingsProvider.GetSettingValue<byte[]>("UserDetails", "SignatureFile", userIdentity);
    }

    /// <summary>
    /// Dispose errors are logged and swallowed, and the field is cleared in every case.
    /// </summary>
    protected override void BridgeKeeperCleanup()
    {
      Logger.Info("BridgeBroker :: Cleaning up bridge keeper");
      try
      {
        _bridgeKeeper?.Dispose();
      }
      catch (Exception e)
      {
        Logger.Error("BridgeBroker :: Error disposing bridge keeper", e);
      }
      _bridgeKeeper = null;
    }
  }
}
