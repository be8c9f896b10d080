using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The service's answer is not what the call expects.
    /// </summary>
    [Serializable]
    public class InvalidResponseException : SdsException
    {

        public InvalidResponseException()
        {
        }

        public InvalidResponseException(string message) : base(message)
        {
        }

        public InvalidResponseException(string message, Exception inner) : base(message, inner)
        {
        }

        protected InvalidResponseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
