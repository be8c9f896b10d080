using System.Runtime.Serialization;

namespace Stimulsoft.Base.Json.Serialization
{
    /// <summary>
    /// Represents a method that is called during serialization events.
    /// </summary>
    /// <param name="o">The object that is being serialized.</param>
    /// <param name="context">The streaming context.</param>
    public delegate void SerializationCallback(object o, StreamingContext context);
}
