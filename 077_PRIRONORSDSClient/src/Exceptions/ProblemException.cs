using System;
using System.Runtime.Serialization;

namespace PRIRONOR.SDS.Client.Exceptions
{
    /// <summary>
    /// The service answered with a problem description (its title, type and status; its detail is the message).
    /// </summary>
    [Serializable]
    public class ProblemException : SdsException
    {
        public string Title { get; set; }

        public string ProblemType { get; set; }

        public int? Status { get; set; }

        public ProblemException()
        {
        }

        public ProblemException(string message) : base(message)
        {
        }

        public ProblemException(string message, Exception inner) : base(message, inner)
        {
        }

        protected ProblemException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
