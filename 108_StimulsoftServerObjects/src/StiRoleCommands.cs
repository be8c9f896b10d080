/*
 * Declares the role commands as nested types of a static class that has no state, all deriving
 * from StiAccountCommand. Current and Get use the CommandProcessing preset. Default needs no
 * authentication and has no permission set. The commands that list, save, delete or restore roles
 * are AdministratorOnly. Answers come back in Result-prefixed properties on the same command
 * object, with the input role and the returned role kept apart where both exist.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    internal static class StiRoleCommands
    {
        #region Current
        /// <summary>
        /// Also implements IStiVersionCommand and carries a Version string; it is the only role
        /// command to do so.
        /// </summary>
        internal class Current : StiAccountCommand, IStiVersionCommand
        {
            #region Properties
            public string Version { get; set; }

            public override StiCommandIdent Ident => StiCommandIdent.RoleCurrent;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            public StiRole ResultRole { get; set; }
            #endregion
        }
        #endregion
        
        #region Default
        internal class Default : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleDefault;

            /// <summary>
            /// Overrides the inherited flag to false and returns null Permissions. It is the only
            /// role command declared with neither authentication nor a permission set.
            /// </summary>
            public override bool IsAuthRequired => false;

            public override StiCommandPermissions Permissions => null;

            /// <summary>
            /// Five answers, one StiCommandPermissions for each role level from supervisor down to
            /// guest, all held on one object.
            /// </summary>
            public StiCommandPermissions ResultSupervisorPermissions { get; set; }

            public StiCommandPermissions ResultAdministratorPermissions { get; set; }

            public StiCommandPermissions ResultManagerPermissions { get; set; }

            public StiCommandPermissions ResultUserPermissions { get; set; }

            public StiCommandPermissions ResultGuestPermissions { get; set; }
            #endregion
        }
        #endregion
        
        #region Delete
        internal class Delete : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            /// <summary>
            /// Starts true, and the DefaultValue attribute mirrors the initializer. A caller must
            /// pass false explicitly to change it.
            /// </summary>
            [DefaultValue(true)]
            public bool AllowMoveToRecycleBin { get; set; } = true;

            public string RoleKey { get; set; }
            #endregion
        }
        #endregion
        
        #region FetchAll
        internal class FetchAll : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            /// <summary>
            /// No initializer, so it is false unless a caller sets it.
            /// </summary>
            public bool AllowDeleted { get; set; }

            public string WorkspaceKey { get; set; }

            public List<StiRole> ResultRoles { get; set; }
            #endregion
        }
        #endregion
        
        #region Get
        internal class Get : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleGet;
            
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            
            /// <summary>
            /// Carries both RoleKey and RoleName as inputs.
            /// </summary>
            public string RoleKey { get; set; }
            
            public string RoleName { get; set; }

            public StiRole ResultRole { get; set; }
            #endregion
        }
        #endregion
        
        #region Restore
        internal class Restore : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleRestore;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            /// <summary>
            /// Takes a role key and returns the role in ResultRole.
            /// </summary>
            public string RoleKey { get; set; }

            public StiRole ResultRole { get; set; }
            #endregion
        }
        #endregion
        
        #region Save
        internal class Save : StiAccountCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.RoleSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            /// <summary>
            /// The sent role and the returned role are separate properties.
            /// </summary>
            public StiRole Role { get; set; }

            public StiRole ResultRole { get; set; }
            #endregion
        }
        #endregion
    }
}
