using System;

namespace Stimulsoft.Data.Exceptions
{
    /// <summary>
    /// Thrown when a value names a kind (an enum member, a type ident) that the code does not know how
    /// to handle.
    /// </summary>
    public class StiTypeNotRecognizedException : NotSupportedException
    {
        public StiTypeNotRecognizedException(object type)
            : base($"The type '{type}' is not recognized.")
        {
        }
    }
}
