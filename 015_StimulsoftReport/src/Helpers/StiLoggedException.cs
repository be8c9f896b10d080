using System;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// An exception that was written to the log: IsImportant where the program cannot go on after it (out of memory,
    /// a stopped thread), so the caller throws it again.
    /// </summary>
    public class StiLoggedException
    {
        public Exception Exception { get; }

        public bool IsImportant => Exception is OutOfMemoryException || Exception is System.Threading.ThreadAbortException;

        public StiLoggedException(Exception exception)
        {
            Exception = exception;
        }
    }
}
