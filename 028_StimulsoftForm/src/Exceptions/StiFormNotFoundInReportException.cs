/*
 * Exception type with the three usual constructors, each passing its arguments straight to
 * System.Exception. It adds no members of its own.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Stimulsoft.Form.Exceptions
{
    public class StiFormNotFoundInReportException : Exception
    {
        public StiFormNotFoundInReportException()
        {
        }

        public StiFormNotFoundInReportException(string message) : base(message)
        {
        }

        public StiFormNotFoundInReportException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
