/*
 * Row recording a stop event with its UTC time, message and stack trace. The second constructor
 * fills in the stack trace but leaves Message unset.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiStopEvent : StiKeyObject
    {
        [StiTableField]
        public DateTime Created { get; set; }

        [StiTableField]
        public string Message { get; set; }

        [StiTableField]
        public string StackTrace { get; set; }

        public StiStopEvent()
        {
            Created = DateTime.UtcNow;
        }

        public StiStopEvent(string stackTrace)
        {
            Created = DateTime.UtcNow;
            StackTrace = stackTrace;
        }
    }
}
