using System.Runtime.Serialization;

namespace Stimulsoft.Base.Json.Serialization
{
    /// <summary>
    /// Represents a method that is called when an error occurs during serialization events.
    /// </summary>
    /// <param name="o">The object that is being serialized.</param>
    /// <param name="context">The streaming context.</param>
    /// <param name="errorContext">The error context.</param>
    public delegate void SerializationErrorCallback(object o, StreamingContext context, ErrorContext errorContext);
}
