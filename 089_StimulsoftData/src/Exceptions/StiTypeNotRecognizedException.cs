using System;

namespace Stimulsoft.Data.Exceptions
{
    /// <summary>
    /// Thrown where a switch over a kind, type or format meets a value that it has no case for.
    /// </summary>
    public class StiTypeNotRecognizedException : Exception
    {
        public StiTypeNotRecognizedException(object type)
            : base($"The type '{type}' is not recognized!")
        {
        }
    }
}
