/*
 * Declares the command that runs a batch of other commands. Commands holds the batch,
 * ContinueAfterError (false on a new instance) is the flag for carrying on past a failure, and
 * ResultCommands is a separate list that no code here fills.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiCommandListCommands
    {
        public class Run : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.CommandListRun;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public bool ContinueAfterError { get; set; }

            public List<StiCommand> Commands { get; set; }

            public List<StiCommand> ResultCommands { get; set; }

            #endregion
        }
    }
}
