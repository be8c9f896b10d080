/*
 * Log entry with a time, source, message type, text and an optional stored exception. New entries
 * default to the Core source and the Error type, stamped with the current UTC time.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiLogElement : StiKeyObject
    {
        [StiTableField]
        public DateTime Created { get; set; }

        [StiTableField]
        public StiLogSource Source { get; set; }

        [StiTableField]
        public StiLogMessageType Type { get; set; }

        [StiTableField]
        public string Message { get; set; }

        [StiTableField]
        public StiException Exception { get; set; }

        /// <summary>
        /// Falls back to the name of the message type when Message is null or empty.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Message)) return Message;
            return Type.ToString();
        }

        /// <summary>
        /// Times are compared through StiDateHelper.Compare rather than ==. The Exception property
        /// is not part of the comparison.
        /// </summary>
        public static bool Compare(StiLogElement element1, StiLogElement element2)
        {
            if (element1 == element2) return true;

            return element1 != null
                   && element2 != null
                   && StiDateHelper.Compare(element1.Created, element2.Created)
                   && element1.Key == element2.Key
                   && element1.Message == element2.Message
                   && element1.Source == element2.Source
                   && element1.Type == element2.Type;
        }

        public StiLogElement()
        {
            Created = DateTime.UtcNow;
            Source = StiLogSource.Core;
            Type = StiLogMessageType.Error;
        }
    }
}
