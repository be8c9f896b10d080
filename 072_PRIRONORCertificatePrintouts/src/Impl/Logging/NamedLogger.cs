using System;
using Castle.Core.Logging;

namespace PRIRONOR.CertificatePrintouts.Impl.Logging
{
    /// <summary>
    /// Writes to the logger named "PRIRONOR.CertificatePrintouts" of the container's logger factory (set by Windsor where
    /// one is registered; without it nothing is written).
    /// </summary>
    public class NamedLogger : INamedLogger
    {
        public const string Name = "PRIRONOR.CertificatePrintouts";

        private ILogger logger = NullLogger.Instance;

        public ILoggerFactory LoggerFactory
        {
            set { logger = value?.Create(Name) ?? NullLogger.Instance; }
        }

        public bool IsDebugEnabled => logger.IsDebugEnabled;

        public void Debug(string message) => logger.Debug(message);

        public void Info(string message) => logger.Info(message);

        public void Warn(string message) => logger.Warn(message);

        public void Warn(string message, Exception exception) => logger.Warn(message, exception);

        public void Error(string message, Exception exception) => logger.Error(message, exception);
    }
}
