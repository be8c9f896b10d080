/*
 * Defines the workspace log commands as nested classes deriving from StiAccountCommand. Get, which
 * reads one log by key, and FetchAll, which reads all logs for a workspace key, declare
 * UserOrHigher. Save and Delete declare SupervisorOnly. Save sends a whole StiWorkspaceLog and,
 * unlike the item Save, has no result property.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiWorkspaceLogCommands
    {
        public class Delete : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceLogDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Delete is addressed by LogKey alone and has no result property, so nothing in this
            /// class reports whether a log was removed.
            /// </summary>
            public string LogKey { get; set; }

            #endregion

            #region Methods

            public Delete()
            {
                // do nothing
            }

            #endregion
        }

        public class FetchAll : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceLogFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public List<StiWorkspaceLog> ResultLogs { get; set; }

            #endregion

            #region Methods

            public FetchAll()
            {
                // do nothing
            }

            #endregion
        }

        public class Get : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceLogGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string LogKey { get; set; }

            public StiWorkspaceLog ResultLog { get; set; }

            #endregion

            #region Methods

            public Get()
            {
                // do nothing
            }

            #endregion
        }

        public class Save : StiAccountCommand
        {
            #region Properties.Override

            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceLogSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Save takes the whole log object and declares no result property, so nothing in this
            /// class reports a key or saved object back.
            /// </summary>
            public StiWorkspaceLog Log { get; set; }

            #endregion

            #region Methods

            public Save()
            {
                // do nothing
            }

            #endregion
        }
    }
}
