/*
 * Builds CertPrintoutProcess instances from three kinds of request: one that finds the printout
 * package by reading the model version from the data XML, one that names a
 * CertificatePrintoutInfo, and one that names a package id. Each path validates the request,
 * resolves a PrintoutPackageInfo through the definition provider and selects the manifest entry
 * for the certificate type with GetCertificateInfo. It then ends in CreateProcess, which checks
 * the language and obtains a broker from the bridge handler. TryFindDefinitionInfo uses the
 * model-version lookup to report which printout version and languages would serve a data file,
 * without creating a process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using PRIRONOR.Certificates;
using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.ValueMap.EnumConverting;
using PRIRONOR.CertificatePrintouts.Exceptions;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.MetaInfo.Manifest;

namespace PRIRONOR.CertificatePrintouts.Impl.Generating
{
    public class CertPrintoutProcessManager : ICertPrintoutProcessManager
    {
        private readonly ICertPrintoutDefinitionProvider _certPrintoutDefinitionProvider;
        private readonly ICertificateXmlReader _certificateXmlReader;
        private readonly IEnumConverter<CertificateLanguage> _languageConverter;
        private readonly INamedLogger _logger;
        private readonly IPrintoutBridgeHandler _printoutBridgeHandler;

        public CertPrintoutProcessManager(
            ICertPrintoutDefinitionProvider certPrintoutDefinitionProvider,
            ICertificateXmlReader certificateXmlReader,
            IEnumConverter<CertificateLanguage> languageConverter,
            INamedLogger logger,
            IPrintoutBridgeHandler printoutBridgeHandler)
        {
            _certPrintoutDefinitionProvider = certPrintoutDefinitionProvider;
            _certificateXmlReader = certificateXmlReader;
            _languageConverter = languageConverter;
            _logger = logger;
            _printoutBridgeHandler = printoutBridgeHandler;
        }

        public ICertPrintoutProcess CreateCertPrintoutProcess(CreateCertPrintoutProcessRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Empty strings count as missing. Each error names request as the parameter and
            // carries the message for the failing property.
            if (string.IsNullOrEmpty(request.CertificateType))
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutCertificateTypeNull);
            }

            if (string.IsNullOrEmpty(request.DataPath))
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutDataPathNull);
            }

            if (request.OutputStream == null)
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutOutputNull);
            }

            // Checked up front so an unwritable stream is rejected before the data file is opened
            // or a broker is created.
            if (!request.OutputStream.CanWrite)
            {
                throw new ArgumentException(ErrorMessages.CreatePrintoutOutputNotWritable, nameof(request));
            }

            SignificantVersion modelVersion;
            // The data file is opened only to read the model version, with default reader
            // settings, and is closed again before the package lookup.
            using (var reader = System.Xml.XmlReader.Create(request.DataPath, new System.Xml.XmlReaderSettings()))
            {
                modelVersion = _certificateXmlReader.ReadModelVersion(reader);
            }

            // Empty means neither the root nor the ReportXml fallback carried modelVersion; this
            // overload throws where TryFindDefinitionInfo returns null.
            if (modelVersion == SignificantVersion.Empty)
            {
                throw new InvalidDataXmlException();
            }

            var pkgInfo = _certPrintoutDefinitionProvider.FindPrintoutByModel(request.CertificateType, modelVersion);

            // A manifest without an entry for the certificate type throws
            // InvalidOperationException here, before any broker is requested.
            return CreateProcess(pkgInfo, GetCertificateInfo(pkgInfo, request.CertificateType), request.Language, request.DataPath, request.AdditionalData, request.OutputStream, request.CultureName);
        }

       /// <summary>
       /// Validates xmlDataPath before certificateType. Returns null when the data has no model
       /// version or the provider finds no package, but still throws when the package has no entry
       /// for the certificate type or the XML has no root element.
       /// </summary>
       public CertificatePrintoutInfo? TryFindDefinitionInfo(string certificateType, string xmlDataPath)
        {
            if (string.IsNullOrEmpty(xmlDataPath))
            {
                throw new ArgumentNullException(nameof(xmlDataPath));
            }

            if (string.IsNullOrEmpty(certificateType))
            {
                throw new ArgumentNullException(nameof(certificateType));
            }

            using (var reader = System.Xml.XmlReader.Create(xmlDataPath, new System.Xml.XmlReaderSettings()))
            {
                var modelVersion = _certificateXmlReader.ReadModelVersion(reader);
                if (modelVersion == SignificantVersion.Empty)
                {
                    return null;
                }

                var pkgInfo = _certPrintoutDefinitionProvider.TryFindPrintoutByModel(certificateType, modelVersion);

                // ToArray copies the languages, so the returned info holds its own array rather
                // than the manifest's collection.
                return pkgInfo == null
                    ? (CertificatePrintoutInfo?)null
                    : new CertificatePrintoutInfo(pkgInfo.Manifest.PrintoutVersion, GetCertificateInfo(pkgInfo, certificateType).Languages.ToArray(), certificateType);
            }
        }

        /// <summary>
        /// Matches Code by equality with certificateCode and takes the first match when a manifest
        /// lists the same code more than once.
        /// </summary>
        private static CertificateInfo GetCertificateInfo(PrintoutPackageInfo packageInfo, string certificateCode)
        {
            var certificateInfo = packageInfo.Manifest.Certificates.FirstOrDefault(x => x.Code == certificateCode);
            if (certificateInfo == null)
            {
                throw new InvalidOperationException($"Unable to find data for certificate {certificateCode} in printout {packageInfo.Manifest.PrintoutName} v.{packageInfo.Manifest.PrintoutVersion}");
            }

            return certificateInfo;
        }

        /// <summary>
        /// Both the package and the certificate type come from request.CertificatePrintoutInfo, so
        /// this overload reads no model version from the data file.
        /// </summary>
        public ICertPrintoutProcess CreateCertPrintoutProcess(CreateCertPrintoutProcessForInfoRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (string.IsNullOrEmpty(request.DataPath))
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutDataPathNull);
            }

            if (request.OutputStream == null)
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutOutputNull);
            }

            if (!request.OutputStream.CanWrite)
            {
                throw new ArgumentException(ErrorMessages.CreatePrintoutOutputNotWritable, nameof(request));
            }

            var pkgInfo = _certPrintoutDefinitionProvider.FindPrintoutByInfo(request.CertificatePrintoutInfo);
            var certInfo = GetCertificateInfo(pkgInfo, request.CertificatePrintoutInfo.CertificateType);

            return CreateProcess(pkgInfo, certInfo, request.Language, request.DataPath, request.AdditionalData, request.OutputStream, request.CultureName);
        }

        public ICertPrintoutProcess CreateCertPrintoutProcess(PrintoutPackageId packageId, CreateCertPrintoutProcessRequest request)
        {
            // An empty package id is reported as ArgumentNullException, before the request itself
            // is checked.
            if (packageId == PrintoutPackageId.Empty)
            {
                throw new ArgumentNullException(nameof(packageId));
            }

            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (string.IsNullOrEmpty(request.CertificateType))
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutCertificateTypeNull);
            }

            if (string.IsNullOrEmpty(request.DataPath))
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutDataPathNull);
            }

            if (request.OutputStream == null)
            {
                throw new ArgumentNullException(nameof(request), ErrorMessages.CreatePrintoutOutputNull);
            }

            if (!request.OutputStream.CanWrite)
            {
                throw new ArgumentException(ErrorMessages.CreatePrintoutOutputNotWritable, nameof(request));
            }

            // A null lookup result is reported as MissingPrintoutVersionException, carrying the
            // id's printout name and version.
            var pkgInfo = _certPrintoutDefinitionProvider.TryFindPrintoutByVersion(packageId);
            if (pkgInfo == null)
            {
                throw new MissingPrintoutVersionException(packageId.PrintoutName, packageId.Version);
            }

            var certInfo = GetCertificateInfo(pkgInfo, request.CertificateType);
            return CreateProcess(pkgInfo, certInfo, request.Language, request.DataPath, request.AdditionalData, request.OutputStream, request.CultureName);
        }

        private ICertPrintoutProcess CreateProcess(PrintoutPackageInfo pkgInfo, CertificateInfo certificateInfo,
            CertificateLanguage language, string dataPath, IDictionary<string, object> additionalData, Stream outputStream, string culture)
        {
            // Converted first because the string is both passed to the process and used in the
            // unsupported-language message.
            var lang = _languageConverter.ConvertToString(language);

            // Any language not listed in the certificate entry is rejected, and every language is
            // when the list is empty. The check runs before GetBroker, so a rejected request never
            // reaches the bridge handler.
            if (certificateInfo.Languages.All(supportedLanguage => supportedLanguage != language))
            {
                throw new PrintoutLanguageNotSupportedException(pkgInfo.Manifest.PrintoutName, certificateInfo.Code, pkgInfo.Manifest.PrintoutVersion, lang);
            }

            // A null additionalData becomes an empty dictionary, so the process and broker are
            // given a dictionary on this path.
            var process = new CertPrintoutProcess(_printoutBridgeHandler.GetBroker(pkgInfo),
                pkgInfo.Manifest.CertificateStore,
                dataPath, additionalData ?? new Dictionary<string, object>(), lang,
                certificateInfo.Code, outputStream, culture, _logger);

            // The handler is static and detaches itself when the process is disposed, so the
            // subscription keeps no reference to the manager.
            process.Disposed += OnProcessDisposed;

            return process;
        }

        /// <summary>
        /// Casts the sender, which holds because CertPrintoutProcess is the only type this handler
        /// is attached to here.
        /// </summary>
        private static void OnProcessDisposed(object sender, EventArgs eventArgs)
        {
            ((CertPrintoutProcess) sender).Disposed -= OnProcessDisposed;
        }
    }
}
