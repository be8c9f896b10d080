/*
 * An exception that carries another exception's text as its message and, when serialized across
 * application domains, records itself as BridgeExceptionWrapper.
 */
using System;
using System.Runtime.Serialization;

namespace PRIRONOR.CertificatePrintouts.Bridge
{
    [Serializable]
    public class BridgeExceptionWrapper : Exception
    {
        public BridgeExceptionWrapper()
        {
        }

        /// <summary>
        /// Keeps only the wrapped exception's ToString() text as the message, with no
        /// InnerException; a null argument gives a null message.
        /// </summary>
        public BridgeExceptionWrapper(Exception exception)
            : this(exception == null ? null : exception.ToString())
        {
        }

        public BridgeExceptionWrapper(string message)
            : base(message)
        {
        }

        public BridgeExceptionWrapper(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected BridgeExceptionWrapper(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Any subclass is deserialized in the other domain as BridgeExceptionWrapper.
            if (context.State == StreamingContextStates.CrossAppDomain)
            {
                // clear exception type because it comes from relfected assembly.
                info.SetType(typeof (BridgeExceptionWrapper));
            }

            base.GetObjectData(info, context);
        }
    }
}
