using System;
using System.Threading;
using System.Threading.Tasks;
using PRIRONOR.CertificatePrintouts.Common.Facade;

namespace PRIRONOR.CertificatePrintouts
{
	/// <summary>
	/// Callers own the process and must dispose it. Generation runs through Generate with the
	/// caller's identity and a cancellation token.
	/// </summary>
	public interface ICertPrintoutProcess : IDisposable
	{
        /// <summary>
        /// Generates the printout.
        /// </summary>
        /// <param name="userIdentity">credentials of the printout</param>
        /// <param name="cancellationToken">Cancellation token</param>
        /// <returns>Result `Task`</returns>
        Task<CertificatePrintoutGenerationResult> Generate(IContractPrintoutUserIdentity userIdentity, CancellationToken cancellationToken);
	}
}
