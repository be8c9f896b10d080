using System;
using Castle.Core.Logging;

namespace PRIRONOR.CertificatePrintouts.Bridge.Logger
{
    /// <summary>
    /// The logger a printout package's domain uses for the host's logger: only what crosses domains is handed on, the
    /// message as text (formatted here, its arguments being the package's objects) and an exception as a
    /// BridgeExceptionWrapper (its type may come from a package assembly that the host cannot load).
    /// </summary>
    public class CrossDomainSerializingLoggerDecorator : ILogger
    {
        private readonly ILogger inner;

        public CrossDomainSerializingLoggerDecorator(ILogger inner)
        {
            this.inner = inner ?? throw new ArgumentNullException(nameof(inner));
        }

        private static Exception Wrap(Exception exception) => exception == null ? null : new BridgeExceptionWrapper(exception);

        private static string Format(IFormatProvider formatProvider, string format, object[] args) =>
            args == null || args.Length == 0 ? format : string.Format(formatProvider, format, args);

        public ILogger CreateChildLogger(string loggerName) => new CrossDomainSerializingLoggerDecorator(inner.CreateChildLogger(loggerName));

        public bool IsTraceEnabled => inner.IsTraceEnabled;
        public void Trace(string message) => inner.Trace(message);
        public void Trace(Func<string> messageFactory) { if (inner.IsTraceEnabled) inner.Trace(messageFactory()); }
        public void Trace(string message, Exception exception) => inner.Trace(message, Wrap(exception));
        public void TraceFormat(string format, params object[] args) => inner.Trace(Format(null, format, args));
        public void TraceFormat(Exception exception, string format, params object[] args) => inner.Trace(Format(null, format, args), Wrap(exception));
        public void TraceFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Trace(Format(formatProvider, format, args));
        public void TraceFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Trace(Format(formatProvider, format, args), Wrap(exception));

        public bool IsDebugEnabled => inner.IsDebugEnabled;
        public void Debug(string message) => inner.Debug(message);
        public void Debug(Func<string> messageFactory) { if (inner.IsDebugEnabled) inner.Debug(messageFactory()); }
        public void Debug(string message, Exception exception) => inner.Debug(message, Wrap(exception));
        public void DebugFormat(string format, params object[] args) => inner.Debug(Format(null, format, args));
        public void DebugFormat(Exception exception, string format, params object[] args) => inner.Debug(Format(null, format, args), Wrap(exception));
        public void DebugFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Debug(Format(formatProvider, format, args));
        public void DebugFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Debug(Format(formatProvider, format, args), Wrap(exception));

        public bool IsInfoEnabled => inner.IsInfoEnabled;
        public void Info(string message) => inner.Info(message);
        public void Info(Func<string> messageFactory) { if (inner.IsInfoEnabled) inner.Info(messageFactory()); }
        public void Info(string message, Exception exception) => inner.Info(message, Wrap(exception));
        public void InfoFormat(string format, params object[] args) => inner.Info(Format(null, format, args));
        public void InfoFormat(Exception exception, string format, params object[] args) => inner.Info(Format(null, format, args), Wrap(exception));
        public void InfoFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Info(Format(formatProvider, format, args));
        public void InfoFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Info(Format(formatProvider, format, args), Wrap(exception));

        public bool IsWarnEnabled => inner.IsWarnEnabled;
        public void Warn(string message) => inner.Warn(message);
        public void Warn(Func<string> messageFactory) { if (inner.IsWarnEnabled) inner.Warn(messageFactory()); }
        public void Warn(string message, Exception exception) => inner.Warn(message, Wrap(exception));
        public void WarnFormat(string format, params object[] args) => inner.Warn(Format(null, format, args));
        public void WarnFormat(Exception exception, string format, params object[] args) => inner.Warn(Format(null, format, args), Wrap(exception));
        public void WarnFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Warn(Format(formatProvider, format, args));
        public void WarnFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Warn(Format(formatProvider, format, args), Wrap(exception));

        public bool IsErrorEnabled => inner.IsErrorEnabled;
        public void Error(string message) => inner.Error(message);
        public void Error(Func<string> messageFactory) { if (inner.IsErrorEnabled) inner.Error(messageFactory()); }
        public void Error(string message, Exception exception) => inner.Error(message, Wrap(exception));
        public void ErrorFormat(string format, params object[] args) => inner.Error(Format(null, format, args));
        public void ErrorFormat(Exception exception, string format, params object[] args) => inner.Error(Format(null, format, args), Wrap(exception));
        public void ErrorFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Error(Format(formatProvider, format, args));
        public void ErrorFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Error(Format(formatProvider, format, args), Wrap(exception));

        public bool IsFatalEnabled => inner.IsFatalEnabled;
        public void Fatal(string message) => inner.Fatal(message);
        public void Fatal(Func<string> messageFactory) { if (inner.IsFatalEnabled) inner.Fatal(messageFactory()); }
        public void Fatal(string message, Exception exception) => inner.Fatal(message, Wrap(exception));
        public void FatalFormat(string format, params object[] args) => inner.Fatal(Format(null, format, args));
        public void FatalFormat(Exception exception, string format, params object[] args) => inner.Fatal(Format(null, format, args), Wrap(exception));
        public void FatalFormat(IFormatProvider formatProvider, string format, params object[] args) => inner.Fatal(Format(formatProvider, format, args));
        public void FatalFormat(Exception exception, IFormatProvider formatProvider, string format, params object[] args) => inner.Fatal(Format(formatProvider, format, args), Wrap(exception));
    }
}
