/*
 * Defines two internal signal commands. FetchAll needs no authentication and supplies no
 * permission object. Send is restricted to SystemOnly and carries one StiSignal plus a workspace
 * key and a user key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    internal static class StiSignalCommands
    {
        #region Commands

        internal class FetchAll : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SignalFetchAll;

            /// <summary>
            /// JsonIgnore keeps this override out of Newtonsoft.Json serialization, so the false
            /// value is not written into the command payload.
            /// </summary>
            [JsonIgnore]
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            public List<StiSignal> ResultSignals { get; set; }


            public bool ResultSvr { get; set; }

            #endregion
        }

        internal class Send : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SignalSend;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SystemOnly;

            #endregion

            #region Properties

            public StiSignal Signal { get; set; }

            public string WorkspaceKey { get; set; }

            public string UserKey { get; set; }

            #endregion
        }

        #endregion
    }
}
