/*
 * Table-storable copy of a .NET exception. The constructor copies the message, source, stack trace
 * and target site as strings, and it wraps each inner exception in its own StiException, so the
 * chain is as deep as the original.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiException : StiKeyObject
    {
        [StiTableField]
        public DateTime Created { get; set; }

        [StiTableField]
        public string Message { get; set; }

        [StiTableField]
        public string Source { get; set; }

        [StiTableField]
        public string StackTrace { get; set; }

        [StiTableField]
        public string TargetSite { get; set; }

        [StiTableField]
        public StiException InnerException { get; set; }

        public StiException()
        {
            Created = DateTime.UtcNow;
        }

        /// <summary>
        /// Created is set to the current UTC time by the default constructor.
        /// </summary>
        public StiException(Exception exception) : this()
        {
            // A null exception still yields an object with only Created set.
            if (exception == null) return;

            Message = exception.Message;
            Source = exception.Source;
            StackTrace = exception.StackTrace;
            TargetSite = exception.TargetSite != null ? exception.TargetSite.ToString() : null;
            // Recursion ends at the first exception with no inner exception, so a chain of three
            // exceptions gives three nested objects.
            InnerException = exception.InnerException != null ? new StiException(exception.InnerException) : null;
        }
    }
}
