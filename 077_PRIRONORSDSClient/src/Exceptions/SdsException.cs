using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// An error of the document service or of its answer.
    /// </summary>
    [Serializable]
    public class SdsException : Exception
    {

        public SdsException()
        {
        }

        public SdsException(string message) : base(message)
        {
        }

        public SdsException(string message, Exception inner) : base(message, inner)
        {
        }

        protected SdsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
