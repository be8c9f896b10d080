using System;
using Castle.Core.Logging;

namespace PRIRONOR.CertificatePrintouts.Bridge.Logger
{
    /// <summary>
    /// A logger of the host that a printout package's app domain can call: it stays in the host's domain (called through a
    /// proxy) and hands every call to the logger it decorates.
    /// </summary>
    public class CrossDomainLoggerDecorator : MarshalByRefObject, ILogger
    {
        private readonly ILogger inner;

        public CrossDomainLoggerDecorator(ILogger inner)
        {
            this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        /// <summary>
        /// The decorator lives as long as the package's domain uses it.
        /// </summary>
        public override object InitializeLifetimeService() => null;

        public ILogger CreateChildLogger(string loggerName) => new CrossDomainLoggerDecorator(inner.CreateChildLogger(loggerName));

        public bool IsTraceEnabled => inner.IsTraceEnabled;
        public void Trace(string message) => inner.Trace(message);
        public void Trace(Func<string> messageFactory) => inner.Trace(messageFactory());
        public void Trace(string message, Exception exception) => inner.Trace(message, exception);
        public void TraceFormat(string format, params object[] args) => inner.TraceFormat(format, args);
        public void TraceFormat(Exception exception, string format, params object[] args) => inner.TraceFormat(exception, format, args);
        public void TraceFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.TraceFormat(formatProvider, format, args);
        public void TraceFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.TraceFormat(exception, formatProvider, format, args);

        public bool IsDebugEnabled => inner.IsDebugEnabled;
        public void Debug(string message) => inner.Debug(message);
        public void Debug(Func<string> messageFactory) => inner.Debug(messageFactory());
        public void Debug(string message, Exception exception) => inner.Debug(message, exception);
        public void DebugFormat(string format, params object[] args) => inner.DebugFormat(format, args);
        public void DebugFormat(Exception exception, string format, params object[] args) => inner.DebugFormat(exception, format, args);
        public void DebugFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.DebugFormat(formatProvider, format, args);
        public void DebugFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.DebugFormat(exception, formatProvider, format, args);

        public bool IsInfoEnabled => inner.IsInfoEnabled;
        public void Info(string message) => inner.Info(message);
        public void Info(Func<string> messageFactory) => inner.Info(messageFactory());
        public void Info(string message, Exception exception) => inner.Info(message, exception);
        public void InfoFormat(string format, params object[] args) => inner.InfoFormat(format, args);
        public void InfoFormat(Exception exception, string format, params object[] args) => inner.InfoFormat(exception, format, args);
        public void InfoFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.InfoFormat(formatProvider, format, args);
        public void InfoFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.InfoFormat(exception, formatProvider, format, args);

        public bool IsWarnEnabled => inner.IsWarnEnabled;
        public void Warn(string message) => inner.Warn(message);
        public void Warn(Func<string> messageFactory) => inner.Warn(messageFactory());
        public void Warn(string message, Exception exception) => inner.Warn(message, exception);
        public void WarnFormat(string format, params object[] args) => inner.WarnFormat(format, args);
        public void WarnFormat(Exception exception, string format, params object[] args) => inner.WarnFormat(exception, format, args);
        public void WarnFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.WarnFormat(formatProvider, format, args);
        public void WarnFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.WarnFormat(exception, formatProvider, format, args);

        public bool IsErrorEnabled => inner.IsErrorEnabled;
        public void Error(string message) => inner.Error(message);
        public void Error(Func<string> messageFactory) => inner.Error(messageFactory());
        public void Error(string message, Exception exception) => inner.Error(message, exception);
        public void ErrorFormat(string format, params object[] args) => inner.ErrorFormat(format, args);
        public void ErrorFormat(Exception exception, string format, params object[] args) => inner.ErrorFormat(exception, format, args);
        public void ErrorFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.ErrorFormat(formatProvider, format, args);
        public void ErrorFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.ErrorFormat(exception, formatProvider, format, args);

        public bool IsFatalEnabled => inner.IsFatalEnabled;
        public void Fatal(string message) => inner.Fatal(message);
        public void Fatal(Func<string> messageFactory) => inner.Fatal(messageFactory());
        public void Fatal(string message, Exception exception) => inner.Fatal(message, exception);
        public void FatalFormat(string format, params object[] args) => inner.FatalFormat(format, args);
        public void FatalFormat(Exception exception, string format, params object[] args) => inner.FatalFormat(exception, format, args);
        public void FatalFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.FatalFormat(formatProvider, format, args);
        public void FatalFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.FatalFormat(exception, formatProvider, format, args);
    }
}
