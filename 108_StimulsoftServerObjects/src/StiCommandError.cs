/*
 * Records a failed command as a table row: the UTC creation time, the command's ident, its result
 * notice as text and a stack trace supplied by the caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Databases;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiCommandError : StiKeyObject
    {
        [StiTableField]
        public DateTime Created { get; set; }

        [StiTableField]
        public string Message { get; set; }

        [StiTableField]
        public StiCommandIdent Command { get; set; }

        [StiTableField]
        public string StackTrace { get; set; }

        public StiCommandError()
        {
            Created = DateTime.UtcNow;
        }

        public StiCommandError(StiCommand command, string stackTrace)
        {
            Created = DateTime.UtcNow;

            // A null command leaves only Created set, so the row keeps just its timestamp.
            if (command == null) return;

            // ResultNotice is turned into text with ToString, and a missing notice gives a null
            // Message.
            Message = command.ResultNotice != null ? command.ResultNotice.ToString() : null;
            Command = command.Ident;
            StackTrace = stackTrace;
        }
    }
}
