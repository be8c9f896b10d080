/*
 * Central logging point: every public write call, including those on the nested per-area classes
 * that fix the source, ends in WriteInternal, which queues the work on the thread pool and returns
 * at once. On that pool thread the message is formatted, wrapped in a StiLogElement and given to
 * each sink whose flag in StiServerConfig.Log is on: exception table, event log, trace, file,
 * console, debug, monitor delegate and log table. Each sink catches its own failures, so one
 * failing sink doesn't stop the others. The event-log sink also clears its own flag when the
 * platform refuses access.
 */
using System;
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public static class StiLog
    {
        #region ToEventLog

        /// <summary>
        /// Name of the event source; WriteToEventLog registers it on the local machine the first
        /// time it finds it missing.
        /// </summary>
        public const string EventLogSource = "Stimulsoft Server";

        /// <summary>
        /// Used only when the source has to be created; an existing source keeps whatever log it
        /// was registered under.
        /// </summary>
        public const string EventLogName = "System";

        #endregion

        #region Api

        public static StiLogSource Context = StiLogSource.Unknown;

        /// <summary>
        /// Signature of monitor subscribers, which receive the finished element rather than the raw
        /// message and arguments.
        /// </summary>
        internal delegate void LogNewDelegate(StiLogElement element);

        /// <summary>
        /// Handlers attached here are called from a thread-pool thread for every element that
        /// reaches the monitor sink; while it is null, that sink does nothing.
        /// </summary>
        internal static LogNewDelegate MonitorEntryIncoming;

        /// <summary>
        /// General entry point where the caller picks the message type; the typed methods below
        /// differ only in the type they pass.
        /// </summary>
        public static void WriteMessage(StiLogSource source, StiLogMessageType type, string message, params object[] args)
        {
            WriteInternal(source, type, null, message, args);
        }

        public static void WriteInformation(StiLogSource source, string message, params object[] args)
        {
            WriteInternal(source, StiLogMessageType.Information, null, message, args);
        }

        public static void WriteWarning(StiLogSource source, string message, params object[] args)
        {
            WriteInternal(source, StiLogMessageType.Warning, null, message, args);
        }

        public static void WriteError(StiLogSource source, string message, params object[] args)
        {
            WriteInternal(source, StiLogMessageType.Error, null, message, args);
        }

        /// <summary>
        /// exception must not be null, because its Message is read on the caller's thread before
        /// anything is queued. That Message becomes the format string with an empty argument array,
        /// so it still goes through string.Format later.
        /// </summary>
        public static void WriteError(StiLogSource source, Exception exception)
        {
            WriteInternal(source, StiLogMessageType.Error, exception, exception.Message, new object[0]);
        }

        /// <summary>
        /// For errors with no specific area; they are logged under StiLogSource.Unknown.
        /// </summary>
        public static void WriteException(Exception exception)
        {
            StiLog.WriteError(StiLogSource.Unknown, exception);
        }

        /// <summary>
        /// Fire-and-forget: the task from Task.Run is never awaited, so callers can't see failures
        /// and two calls may be written in either order. Formatting runs later on the pool thread,
        /// so objects passed in args are turned to text in the state they have then, not at call
        /// time.
        /// </summary>
        private static void WriteInternal(StiLogSource source, StiLogMessageType type, Exception exception, string message, params object[] args)
        {
            Task.Run(() =>
            {
                try
                {
                    // Formatting is skipped for a null or empty message or a null args array, but
                    // an empty array still runs Format. Example: "Done {0}" with no arguments
                    // throws FormatException, the outer catch takes it, and the entry reaches no
                    // sink at all.
                    if (!string.IsNullOrEmpty(message) && args != null)
                        message = string.Format(message, args);

                    // Sinks that take the element get the exception converted to StiException
                    // here; the exception table instead receives the original exception.
                    var logElement = new StiLogElement
                    {
                        Message = message,
                        Source = source,
                        Exception = exception != null ? new StiException(exception) : null,
                        Type = type
                    };

                    // The exception table is written only when an exception was passed, so errors
                    // logged as plain text never create a row there.
                    if (StiServerConfig.Log.AllowWriteToExceptionTable && exception != null)
                        WriteToExceptionTable(exception);

                    // The sinks run one after another in this fixed order on the same pool thread,
                    // so a slow event-log or table write delays the later sinks for this entry,
                    // but not entries running on other tasks.
                    if (StiServerConfig.Log.AllowWriteToEventLog)
                        WriteToEventLog(logElement);

                    if (StiServerConfig.Log.AllowWriteToTrace)
                        WriteToTrace(logElement);

                    if (StiServerConfig.Log.AllowWriteToFile)
                        WriteToFile(logElement);

                    if (StiServerConfig.Log.AllowWriteToConsole)
                        WriteToConsole(logElement);

                    if (StiServerConfig.Log.AllowWriteToDebug)
                        WriteToDebug(logElement);

                    if (StiServerConfig.Log.AllowWriteToMonitor)
                        WriteToMonitor(logElement);

                    // When enabled, the log table receives every element, with or without an
                    // exception.
                    if (StiServerConfig.Log.AllowWriteToLogTable)
                        WriteToLogTable(logElement);
                }
                catch
                {
                    //Ignore exceptions 
                }
            });
        }

        #endregion

        #region Exceptions Table

        /// <summary>
        /// Builds the stored record field by field and carries the inner exception one level
        /// through the StiException constructor. An exception that was created but never thrown has
        /// a null TargetSite, so ToString throws there and the catch skips the row.
        /// </summary>
        private static void WriteToExceptionTable(Exception exception)
        {
            try
            {
                var exceptionInfo = new StiException
                {
                    Message = exception.Message,
                    Source = exception.Source,
                    StackTrace = exception.StackTrace,
                    TargetSite = exception.TargetSite.ToString(),
                    InnerException = exception.InnerException != null ? new StiException(exception.InnerException) : null
                };

                // Failures in the table store are swallowed here, so they never reach the outer
                // catch in WriteInternal.
                StiExceptions.Table.Create(exceptionInfo);
            }
            catch
            { 
                //Ignore exceptions 
            }
        }

        #endregion
      
        #region Core Actions

        /// <summary>
        /// Appends to server.log in the logs folder with one AppendAllText call per line, each
        /// opening and closing the file. Entries come from concurrent pool tasks, so lines from two
        /// entries can interleave, and a write that meets the file in use by another can fail,
        /// after which the catch drops the rest of that entry.
        /// </summary>
        private static void WriteToFile(StiLogElement logElement)
        {
            try
            {
                var path = System.IO.Path.Combine(StiServerFile.Logs.GetFolder(), "server.log");
                // The header layout Created:Source:Type:Message is the same one the console and
                // trace sinks use.
                System.IO.File.AppendAllText(path, $"{logElement.Created}:{logElement.Source}:{logElement.Type}:{logElement.Message}\r\n");

                var exception = logElement.Exception;
                if (exception != null)
                {
                    System.IO.File.AppendAllText(path, "==================================\r\n");
                    System.IO.File.AppendAllText(path, "Exception.Message: " + exception.Message + "\r\n");
                    System.IO.File.AppendAllText(path, "Exception.Source: " + exception.Source + "\r\n");
                    System.IO.File.AppendAllText(path, "Exception.TargetSite: " + exception.TargetSite + "\r\n");
                    System.IO.File.AppendAllText(path, "Exception.StackTrace: " + exception.StackTrace + "\r\n");

                    // Only one level of inner exception is written; deeper nesting is not
                    // followed.
                    if (exception.InnerException != null)
                    {
                        System.IO.File.AppendAllText(path, "==================================\r\n");
                        System.IO.File.AppendAllText(path, "InnerException.Message: " + exception.InnerException.Message + "\r\n");
                        System.IO.File.AppendAllText(path, "InnerException.Source: " + exception.InnerException.Source + "\r\n");
                        System.IO.File.AppendAllText(path, "InnerException.TargetSite: " + exception.InnerException.TargetSite + "\r\n");
                        System.IO.File.AppendAllText(path, "InnerException.StackTrace: " + exception.InnerException.StackTrace + "\r\n");
                    }

                    System.IO.File.AppendAllText(path, "==================================");
                }
            }
            catch
            {
                //Ignore exceptions
            }
        }

        private static void WriteToDebug(StiLogElement logElement)
        {
            try
            {
                var exception = logElement.Exception;
                if (exception != null)
                {
                    var innerException = exception.InnerException;
                }
            }
            catch
            {
                //Ignore exceptions
            }
        }

        /// <summary>
        /// Same layout as the file sink. Message is passed as an argument to the format, not as the
        /// format itself, so braces in it are printed as they are.
        /// </summary>
        private static void WriteToConsole(StiLogElement logElement)
        {
            try
            {
                Console.WriteLine("{0}:{1}:{2}:{3}", logElement.Created, logElement.Source, logElement.Type, logElement.Message);
                
                var exception = logElement.Exception;
                if (exception != null)
                {
                    Console.WriteLine("==================================");
                    Console.WriteLine("Exception.Message: {0}", exception.Message);
                    Console.WriteLine("Exception.Source: {0}", exception.Source);
                    Console.WriteLine("Exception.TargetSite: {0}", exception.TargetSite);
                    Console.WriteLine("Exception.StackTrace: {0}", exception.StackTrace);

                    if (exception.InnerException != null)
                    {
                        Console.WriteLine("==================================");
                        Console.WriteLine("InnerException.Message: {0}", exception.InnerException.Message);
                        Console.WriteLine("InnerException.Source: {0}", exception.InnerException.Source);
                        Console.WriteLine("InnerException.TargetSite: {0}", exception.InnerException.TargetSite);
                        Console.WriteLine("InnerException.StackTrace: {0}", exception.InnerException.StackTrace);
                    }

                    Console.WriteLine("==================================");
                }
            }
            catch
            {
                //Ignore exceptions
            }
        }

        /// <summary>
        /// Invoke calls each handler of the delegate in turn; if one throws, the handlers after it
        /// are skipped for this entry and the error is swallowed.
        /// </summary>
        private static void WriteToMonitor(StiLogElement logElement)
        {
            try
            {
                MonitorEntryIncoming?.Invoke(logElement);
            }
            catch
            {
                //Ignore exceptions
            }
        }

        /// <summary>
        /// The whole element goes to StiLogs.Table; a failing store is ignored like the other
        /// sinks.
        /// </summary>
        private static void WriteToLogTable(StiLogElement logElement)
        {
            try
            {
                StiLogs.Table.Create(logElement);
            }
            catch
            {
                //Ignore exceptions
            }
        }

        #endregion

        #region Event Log & Trace

        /// <summary>
        /// Makes sure the event source exists on the local machine ("."), then writes only the
        /// message text with a mapped entry type, without exception details. Creating a source
        /// needs administrative rights. When the platform refuses with SecurityException or
        /// InvalidOperationException, AllowWriteToEventLog is cleared, so later entries skip this
        /// sink instead of failing each time. Other errors are ignored, and the next entry tries
        /// again.
        /// </summary>
        private static void WriteToEventLog(StiLogElement logElement)
        {
            try
            {
                var entry = ConvertToLogEntryType(logElement);

                if (!System.Diagnostics.EventLog.SourceExists(EventLogSource, "."))
                    System.Diagnostics.EventLog.CreateEventSource(EventLogSource, EventLogName);

                // Check that we have write EventLog permissions
                var eventLogPermission = new System.Diagnostics.EventLogPermission(System.Diagnostics.EventLogPermissionAccess.Administer, ".");
                eventLogPermission.PermitOnly();

                // A new EventLog object is created and disposed for every entry.
                using (var eventLog = new System.Diagnostics.EventLog { Source = EventLogSource })
                {
                    eventLog.WriteEntry(logElement.Message, entry);
                }
            }
            catch (System.Security.SecurityException)
            {
                StiServerConfig.Log.AllowWriteToEventLog = false;
            }
            catch (System.InvalidOperationException)
            {
                StiServerConfig.Log.AllowWriteToEventLog = false;
            }
            catch
            {
                //ignore exception
            }
        }

        /// <summary>
        /// Information and Error map directly; every other value, Warning included, becomes
        /// Warning.
        /// </summary>
        private static System.Diagnostics.EventLogEntryType ConvertToLogEntryType(StiLogElement logElement)
        {
            switch (logElement.Type)
            {
                case StiLogMessageType.Information:
                    return System.Diagnostics.EventLogEntryType.Information;

                case StiLogMessageType.Error:
                    return System.Diagnostics.EventLogEntryType.Error;

                default:
                    return System.Diagnostics.EventLogEntryType.Warning;
            }
        }

        /// <summary>
        /// Sends the same layout as the file and console sinks to every registered Trace listener;
        /// what is kept depends on how those listeners are set up.
        /// </summary>
        private static void WriteToTrace(StiLogElement logElement)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine($"{logElement.Created}:{logElement.Source}:{logElement.Type}:{logElement.Message}");
                
                var exception = logElement.Exception;
                if (exception != null)
                {
                    System.Diagnostics.Trace.WriteLine("==================================");
                    System.Diagnostics.Trace.WriteLine($"Exception.Message: {exception.Message}");
                    System.Diagnostics.Trace.WriteLine($"Exception.Source: {exception.Source}");
                    System.Diagnostics.Trace.WriteLine($"Exception.TargetSite: {exception.TargetSite}");
                    System.Diagnostics.Trace.WriteLine($"Exception.StackTrace: {exception.StackTrace}");

                    if (exception.InnerException != null)
                    {
                        System.Diagnostics.Trace.WriteLine("==================================");
                        System.Diagnostics.Trace.WriteLine($"InnerException.Message: {exception.InnerException.Message}");
                        System.Diagnostics.Trace.WriteLine($"InnerException.Source: {exception.InnerException.Source}");
                        System.Diagnostics.Trace.WriteLine($"InnerException.TargetSite: {exception.InnerException.TargetSite}");
                        System.Diagnostics.Trace.WriteLine($"InnerException.StackTrace: {exception.InnerException.StackTrace}");
                    }

                    System.Diagnostics.Trace.WriteLine("==================================");
                }
            }
            catch
            {
                //Ignore exceptions
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Wrappers that fix the source to Commands; each area below repeats the same four methods
        /// and passes the arguments through unchanged.
        /// </summary>
        public static class Commands
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Commands, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Commands, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Commands, message, args);
            }

            /// <summary>
            /// The same rule as the top-level exception overload holds: a null exception throws on
            /// the caller's thread.
            /// </summary>
            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Commands, exception);
            }
        }

        #endregion

        #region Connections

        /// <summary>
        /// Wrappers for the Connections area; formatting and the null rules of WriteInternal apply
        /// as they are.
        /// </summary>
        public static class Connections
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Connections, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Connections, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Connections, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Connections, exception);
            }
        }

        #endregion

        #region Core

        /// <summary>
        /// Wrappers for the Core area.
        /// </summary>
        public static class Core
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Core, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Core, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Core, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Core, exception);
            }
        }

        #endregion

        #region QuotaMessages

        /// <summary>
        /// Wrappers for the QuotaMessages area; the e-mail processor logs its receive failures
        /// through this class.
        /// </summary>
        public static class QuotaMessages
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.QuotaMessages, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.QuotaMessages, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.QuotaMessages, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.QuotaMessages, exception);
            }
        }

        #endregion

        #region Reports

        /// <summary>
        /// Wrappers for the Reports area.
        /// </summary>
        public static class Reports
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Reports, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Reports, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Reports, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Reports, exception);
            }
        }

        #endregion

        #region Signals

        /// <summary>
        /// Wrappers for the Signals area.
        /// </summary>
        public static class Signals
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Signals, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Signals, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Signals, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Signals, exception);
            }
        }

        #endregion

        #region Tasks

        /// <summary>
        /// Wrappers for the Tasks area; the e-mail processor logs errors from running a task here.
        /// </summary>
        public static class Tasks
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Tasks, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Tasks, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Tasks, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Tasks, exception);
            }
        }

        #endregion

        #region Azure

        /// <summary>
        /// Wrappers for the Azure area.
        /// </summary>
        public static class Azure
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Azure, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Azure, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Azure, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Azure, exception);
            }
        }

        #endregion

        #region Web

        /// <summary>
        /// Wrappers for the Web area; like every wrapper, these return before the entry is written.
        /// </summary>
        public static class Web
        {
            public static void WriteInformation(string message, params object[] args)
            {
                StiLog.WriteInformation(StiLogSource.Web, message, args);
            }

            public static void WriteWarning(string message, params object[] args)
            {
                StiLog.WriteWarning(StiLogSource.Web, message, args);
            }

            public static void WriteError(string message, params object[] args)
            {
                StiLog.WriteError(StiLogSource.Web, message, args);
            }

            public static void WriteError(Exception exception)
            {
                StiLog.WriteError(StiLogSource.Web, exception);
            }
        }

        #endregion
    }
}
