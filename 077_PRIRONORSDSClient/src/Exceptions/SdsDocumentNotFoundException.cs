using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The document is not known to the service.
    /// </summary>
    [Serializable]
    public class SdsDocumentNotFoundException : SdsException
    {
        public string ServiceDocumentId { get; set; }

        public SdsDocumentNotFoundException()
        {
        }

        public SdsDocumentNotFoundException(string message) : base(message)
        {
        }

        public SdsDocumentNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        protected SdsDocumentNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
