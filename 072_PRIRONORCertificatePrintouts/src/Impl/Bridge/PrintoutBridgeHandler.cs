/*
 * Turns a printout package into a ready broker. It asks the resolver for a broker matching the
 * manifest's contract version, fails with MissingContractException when none is returned, wraps
 * the result in BridgeBrokerLockDecorator and initializes it before returning. Each call goes to
 * the resolver and initializes the result; the handler keeps no brokers itself, so any reuse is
 * left to decorators placed around it.
 */
using System;

using PRIRONOR.CertificatePrintouts.Exceptions;
using PRIRONOR.CertificatePrintouts.MetaInfo;

using Castle.Core.Logging;

namespace PRIRONOR.CertificatePrintouts.Impl.Bridge
{
    public class PrintoutBridgeHandler : IPrintoutBridgeHandler
    {
        public ILogger Logger { get; set; } = NullLogger.Instance;

        private readonly IPrintoutBridgeResolver _printoutBridgeResolver;

        public PrintoutBridgeHandler(IPrintoutBridgeResolver printoutBridgeResolver)
        {
            _printoutBridgeResolver = printoutBridgeResolver;
        }

        public IBridgeBroker GetBroker(PrintoutPackageInfo printoutDefinitionInfo)
        {
            if (printoutDefinitionInfo == null)
            {
                throw new ArgumentNullException(nameof(printoutDefinitionInfo));
            }

            Logger.Info($"{nameof(PrintoutBridgeHandler)}: Trying to find broker using contract with version {printoutDefinitionInfo.Manifest.ContractVersion} for '{printoutDefinitionInfo.Manifest.EntryAssemblyName}' with printout version {printoutDefinitionInfo.Manifest.PrintoutVersion}");

            // A manifest with an empty contract version is resolved as contract 2.2.0; any other
            // version is passed in its string form.
            var broker = _printoutBridgeResolver.CreateBroker(
                printoutDefinitionInfo.Manifest.ContractVersion == SignificantVersion.Empty
                    ? "2.2.0"
                    : printoutDefinitionInfo.Manifest.ContractVersion.ToString(),
                printoutDefinitionInfo);

            if (broker == null)
            {
                Logger.Info($"{nameof(PrintoutBridgeHandler)}: Broker using contract with version {printoutDefinitionInfo.Manifest.ContractVersion} for '{printoutDefinitionInfo.Manifest.EntryAssemblyName}' with printout version {printoutDefinitionInfo.Manifest.PrintoutVersion} NOT FOUND. No matching broker found.");
                throw new MissingContractException(
                    printoutDefinitionInfo.Manifest.FullName,
                    printoutDefinitionInfo.Manifest.ContractVersion);
            }
            Logger.Info($"{nameof(PrintoutBridgeHandler)}: Broker using contract with version {printoutDefinitionInfo.Manifest.ContractVersion} for '{printoutDefinitionInfo.Manifest.EntryAssemblyName}' with printout version {printoutDefinitionInfo.Manifest.PrintoutVersion} found. Using {broker?.GetType().FullName}.");

            broker = new PrintoutContract.BridgeBrokerLockDecorator(broker);

            // Initialize is called through the wrapper, after wrapping. An exception from it
            // propagates and no broker is returned to the caller.
            broker.Initialize();

            return broker;
        }
    }
}
