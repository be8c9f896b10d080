using System;
using System.Diagnostics;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Writes the messages and the errors of the program to the trace listeners, each with the time and the type
    /// that wrote it.
    /// </summary>
    public static class StiLogService
    {
        /// <summary>
        /// Writes the message.
        /// </summary>
        public static void Write(Type type, string message)
        {
            Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {type?.Name}: {message}");
        }

        /// <summary>
        /// Writes the error.
        /// </summary>
        public static void Write(Type type, Exception exception)
        {
            Write(type, exception?.ToString());
        }
    }
}
