using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The TAC session is not known to the service.
    /// </summary>
    [Serializable]
    public class TacSessionNotFoundException : SdsException
    {
        public string TacToken { get; set; }

        public TacSessionNotFoundException()
        {
        }

        public TacSessionNotFoundException(string message) : base(message)
        {
        }

        public TacSessionNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }

        protected TacSessionNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
