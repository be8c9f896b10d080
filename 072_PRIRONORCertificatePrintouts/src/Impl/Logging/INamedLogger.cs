using System;

namespace PRIRONOR.CertificatePrintouts.Impl.Logging
{
    /// <summary>
    /// The log of the printouts' components (one log, named after the printouts).
    /// </summary>
    public interface INamedLogger
    {
        bool IsDebugEnabled { get; }

        void Debug(string message);

        void Info(string message);

        void Warn(string message);

        void Warn(string message, Exception exception);

        void Error(string message, Exception exception);
    }
}
