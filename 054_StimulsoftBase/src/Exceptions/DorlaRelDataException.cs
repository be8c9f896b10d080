/*
 * Wraps another exception, reusing its message and keeping it both as InnerException and as
 * OriginalException; a null argument gives a null message and inner exception.
 */
using System;
namespace Stimulsoft.Base.Exceptions;

public class DorlaRelDataException : Exception
{
    public Exception OriginalException { get; }

    public DorlaRelDataException(Exception innerException)
        : base(innerException?.Message, innerException)
    {
        OriginalException = innerException;
    }
}
