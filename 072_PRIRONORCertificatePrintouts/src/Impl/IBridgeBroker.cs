using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.CertificatePrintouts.Common.Facade;
using PRIRONOR.CertificatePrintouts.MetaInfo;

namespace PRIRONOR.CertificatePrintouts.Impl
{
	/// <summary>
	/// In the low-memory cache one instance is handed to several users. Each Dispose counts one
	/// user out, so every caller must dispose exactly once.
	/// </summary>
	public interface IBridgeBroker : IDisposable
	{
		/// <summary>
		/// Its manifest full name is the low-memory cache key, so it must stay the same for the
		/// broker's lifetime.
		/// </summary>
		PrintoutPackageInfo PrintoutPackageInfo { get; }

        /// <summary>
        /// Generates the printout.
        /// </summary>
        /// <param name="storageType">definition of the location of the data (SSR or BDS)</param>
        /// <param name="dataPath">Address of the XMLData file on SSR. For BDS where for example exam certificates are saved is a date and an internal service ID.</param>
        /// <param name="pdfStream">printout destination output stream</param>
        /// <param name="certificate">certificate type the printout should handle</param>
        /// <param name="language">language of the printout</param>
        /// <param name="additionalData">any additional data the printout can use</param>
        /// <param name="userIdentity">user for storagetype ssr or bds</param>
        /// <param name="culture">culture of the printout</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Result `Task`</returns>
        /// <exception cref="ArgumentNullException">When any of arguments are null or empty</exception>
        Task<CertificatePrintoutGenerationResult> GeneratePrintout(CertificateStore storageType, string dataPath, Stream pdfStream, string certificate, string language, IDictionary<string, object> additionalData, IContractPrintoutUserIdentity userIdentity, string culture, CancellationToken cancellationToken);

        /// <summary>
        /// Initializes this instance. This method is always called only once after the instance of this class is activated.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Initiates re-installation from manifest, loading underlying bridge binary from manifest (usually this happens on server startup) and drops the used bridge keeper.
        /// </summary>
        void Reinstall();
    }
}
