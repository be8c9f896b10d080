using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The TAC session has ended (accepted or cancelled).
    /// </summary>
    [Serializable]
    public class TacSessionEndedException : SdsException
    {
        public string TacToken { get; set; }

        public TacSessionEndedException()
        {
        }

        public TacSessionEndedException(string message) : base(message)
        {
        }

        public TacSessionEndedException(string message, Exception inner) : base(message, inner)
        {
        }

        protected TacSessionEndedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
