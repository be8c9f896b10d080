/*
 * Workspace command classes, each naming its StiCommandIdent and the StiCommandPermissions level
 * it needs. Callers set the plain properties as input, and the outcome is held in properties
 * prefixed with Result on the same object. Lookups take a name or a key, with AllowDeleted beside
 * them, while listing, counting, deleting, restoring and renaming need SupervisorOnly.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Accounts.Objects
{
    internal static class StiWorkspaceCommands
    {
        /// <summary>
        /// Is the only command here that asks for UserOrHigher; the others ask for
        /// CommandProcessing or SupervisorOnly.
        /// </summary>
        internal class Exists : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceExists;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            public bool AllowDeleted { get; set; }
            public string WorkspaceName { get; set; }

            public bool ResultExists { get; set; }
        }

        /// <summary>
        /// Finds a workspace by name, where Get uses a key, and needs less than SupervisorOnly.
        /// </summary>
        internal class GetByName : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceGetByName;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string WorkspaceName { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }

        internal class NewName : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceNewName;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string Name { get; set; }

            public string ResultName { get; set; }
        }

        /// <summary>
        /// Takes no input properties, and both the quota and the workspace come back on the object.
        /// </summary>
        internal class Current : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceCurrent;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public StiQuota ResultQuota { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }

        internal class Delete : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public bool AllowMoveToRecycleBin { get; set; }
            public string WorkspaceKey { get; set; }

            /// <summary>
            /// AllowMoveToRecycleBin starts out true, so a caller has to set it to false to turn it
            /// off.
            /// </summary>
            public Delete()
            {
                AllowMoveToRecycleBin = true;
            }
        }

        internal class FetchAll : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public bool AllowDeleted { get; set; }
            public bool OnlyDeleted { get; set; }
            public bool OnlyRegistered { get; set; }

            public bool AllowFetchStatuses { get; set; }

            /// <summary>
            /// The DefaultValue attribute matches the initializer, so a serializer that skips
            /// default values can omit CreatedDesc and still get it back from the initializer on
            /// read.
            /// </summary>
            [DefaultValue(StiWorkspaceOrderType.CreatedDesc)]
            public StiWorkspaceOrderType OrderBy { get; set; } = StiWorkspaceOrderType.CreatedDesc;

            /// <summary>
            /// Index is 0 unless set and Count is 20 unless set; ResultTotalCount is reported
            /// separately from the size of ResultWorkspaces.
            /// </summary>
            public int Index { get; set; }

            [DefaultValue(20)]
            public int Count { get; set; } = 20;

            public List<StiWorkspace> ResultWorkspaces { get; set; }

            public List<StiWorkspaceStatus> ResultStatuses { get; set; }

            public int ResultTotalCount { get; set; }
        }

        /// <summary>
        /// Looks a workspace up by key and also takes a UserKey; like Current, it returns a quota
        /// along with the workspace.
        /// </summary>
        internal class Get : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public bool AllowDeleted { get; set; }
            public string UserKey { get; set; }
            public string WorkspaceKey { get; set; }

            public StiQuota ResultQuota { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }

        internal class GetCount : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceGetCount;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public bool OnlyRegistered { get; set; }
            public bool AllowDeleted { get; set; }

            /// <summary>
            /// Is nullable, so a missing result can be told apart from a count of 0.
            /// </summary>
            public long? ResultCount { get; set; }
        }

        internal class Restore : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceRestore;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            public string WorkspaceKey { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }

        /// <summary>
        /// The input and the output are the same type but sit in separate properties, Workspace and
        /// ResultWorkspace.
        /// </summary>
        internal class Save : StiAccountCommand
        {
            public override StiCommandIdent Ident => StiCommandIdent.WorkspaceSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public StiWorkspace Workspace { get; set; }

            public StiWorkspace ResultWorkspace { get; set; }
        }
    }
}
