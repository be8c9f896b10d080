using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The service answered with a status the call does not expect.
    /// </summary>
    [Serializable]
    public class UnexpectedResponseException : SdsException
    {
        public System.Net.HttpStatusCode ReceivedCode { get; set; }

        public UnexpectedResponseException()
        {
        }

        public UnexpectedResponseException(string message) : base(message)
        {
        }

        public UnexpectedResponseException(string message, Exception inner) : base(message, inner)
        {
        }

        protected UnexpectedResponseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
