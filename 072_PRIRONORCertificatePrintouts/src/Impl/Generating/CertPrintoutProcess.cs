/*
 * Holds everything one printout generation needs (broker, storage type, data path, language,
 * certificate code, culture, extra data and output stream) and runs it against the broker when
 * Generate is called. Generate logs around TryGenerate, which retries remoting failures after
 * reinstalling the broker. Disposal ends both the broker and the output stream, so the process
 * owns the stream it writes into, and then raises Disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;

using PRIRONOR.CertificatePrintouts.Impl.Logging;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts.Impl.Generating
{
    public class CertPrintoutProcess : ICertPrintoutProcess, IDisposable
    {
        private IBridgeBroker _bridgeBroker;
        private readonly CertificateStore _storageType;
        private readonly string _dataPath;
        private readonly IDictionary<string, object> _additionalData;
        private readonly string _lang;
        private readonly Stream _outputStream;
        private readonly INamedLogger _logger;
        private readonly string _certificateCode;
        private readonly string _culture;

        public event EventHandler Disposed;

        /// <summary>
        /// Empty strings for dataPath, lang and certificateCode are rejected with
        /// ArgumentNullException just like null; additionalData and culture may be null.
        /// </summary>
        public CertPrintoutProcess(IBridgeBroker bridgeBroker,
            CertificateStore storageType, string dataPath,
            IDictionary<string, object> additionalData, string lang,
            string certificateCode, Stream outputStream, string culture, INamedLogger logger)
        {
            _bridgeBroker = bridgeBroker ?? throw new ArgumentNullException(nameof(bridgeBroker));
            _storageType = storageType;

            if (string.IsNullOrEmpty(dataPath))
            {
                throw new ArgumentNullException(nameof(dataPath));
            }
            _dataPath = dataPath;
            _additionalData = additionalData;

            if (string.IsNullOrEmpty(lang))
            {
                throw new ArgumentNullException(nameof(lang));
            }
            _lang = lang;

            _outputStream = outputStream ?? throw new ArgumentNullException(nameof(outputStream));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _culture = culture;

            if (string.IsNullOrEmpty(certificateCode))
            {
                throw new ArgumentNullException(nameof(certificateCode));
            }
            _certificateCode = certificateCode;
        }

        public async Task<CertificatePrintoutGenerationResult> Generate(IContractPrintoutUserIdentity userIdentity, CancellationToken cancellationToken)
        {
            try
            {
                _logger.Info($"Starting printout generation for data in {_dataPath} in lang {_lang} for user {userIdentity}");
                return await TryGenerate(userIdentity, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                // Logged in finally, so the finish message appears even when generation throws.
                _logger.Info($"Printout generation for data in {_dataPath} in lang {_lang} for user {userIdentity} finished");
            }
        }

        /// <summary>
        /// tries counts the retries left, not the attempts. With the default 3, successive failures
        /// leave 2, 1, 0 and then -1, so the broker is called up to four times with three Reinstall
        /// calls between them, and the fourth remoting failure returns null instead of throwing.
        /// Exceptions other than RemotingException propagate on the first failure.
        /// </summary>
        private async Task<CertificatePrintoutGenerationResult> TryGenerate(IContractPrintoutUserIdentity userIdentity, CancellationToken cancellationToken, int tries = 3)
        {
            try
            {
                return await _bridgeBroker.GeneratePrintout(_storageType, _dataPath, _outputStream, _certificateCode, _lang, _additionalData, userIdentity, _culture, cancellationToken).ConfigureAwait(false);
            }
            catch (RemotingException ex)
            {
                _logger.Warn($"{nameof(CertPrintoutProcess)} :: Error while generating printout", ex);
                if (--tries < 0)
                {
                    return null;
                }
                // Reinstall runs before the recursive retry so the next attempt uses the
                // reinstalled broker; the same output stream is passed again and is not rewound or
                // cleared between attempts.
                _bridgeBroker.Reinstall();
                return await TryGenerate(userIdentity, cancellationToken, tries).ConfigureAwait(false);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            // Clearing the reference makes a repeated Dispose skip the broker.
            _bridgeBroker?.Dispose();
            _bridgeBroker = null;
            _outputStream.Dispose();
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
