/*
 * Defines the role operations as command classes nested in a static container, each deriving from
 * StiAccountCommand and declaring its Ident and Permissions with expression-bodied overrides.
 * Current and Get use CommandProcessing, while Restore, Delete, FetchAll and Save use
 * AdministratorOnly. Default returns null permissions and is the only command here that sets
 * IsAuthRequired to false. Default reports permission sets for five role levels, and the rest work
 * with StiRole objects through key, name or workspace inputs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Accounts.Objects
{
    internal static class StiRoleCommands
    {
        #region Commands

        /// <summary>
        /// Takes no inputs and exposes only ResultRole.
        /// </summary>
        internal class Current : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.CurrentRole;
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;
            #endregion

            #region Results
            public StiRole ResultRole { get; set; }
            #endregion
        }

        internal class Default : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.DefaultRoles;

            /// <summary>
            /// The only override of IsAuthRequired in this file, returning false.
            /// </summary>
            public override bool IsAuthRequired => false;
            public override StiCommandPermissions Permissions => null;
            #endregion

            #region Results
            /// <summary>
            /// Exposes five separate permission results, one for each of the supervisor,
            /// administrator, manager, user and guest levels.
            /// </summary>
            public StiCommandPermissions ResultSupervisorPermissions { get; set; }
            public StiCommandPermissions ResultAdministratorPermissions { get; set; }
            public StiCommandPermissions ResultManagerPermissions { get; set; }
            public StiCommandPermissions ResultUserPermissions { get; set; }
            public StiCommandPermissions ResultGuestPermissions { get; set; }
            #endregion
        }

        internal class Restore : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.RestoreRole;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Input parameters.
            public string RoleKey { get; set; }
            #endregion

            #region Results
            public StiRole ResultRole { get; set; }
            #endregion
        }

        internal class Delete : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.DeleteRole;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            /// <summary>
            /// The constructor has to set AllowMoveToRecycleBin, because DefaultValueAttribute
            /// assigns no value itself and only tells designers and serializers what the default
            /// is. Without this line a new instance would start at false while the attribute claims
            /// true. A serializer that omits values equal to the declared default would then drop
            /// true, and an instance read back would come out false.
            /// </summary>
            public Delete()
            {
                AllowMoveToRecycleBin = true;
            }

            #region Input parameters.
            public string RoleKey { get; set; }

            [DefaultValue(true)]
            public bool AllowMoveToRecycleBin { get; set; }
            #endregion
        }

        internal class FetchAll : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.FetchAllRoles;
            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Input parameters.
            /// <summary>
            /// A plain bool, so it is false unless a caller sets it.
            /// </summary>
            public bool AllowDeleted { get; set; }
            public string WorkspaceKey { get; set; }
            #endregion

            #region Results
            public List<StiRole> ResultRoles { get; set; }
            #endregion
        }

        internal class Get : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.GetRole;
            public override StiCommandPermissions Permissions =>StiCommandPermissions.CommandProcessing;
            #endregion

            #region Input parameters.
            /// <summary>
            /// There are two lookup inputs, and this class does not say which one takes precedence
            /// when both are set.
            /// </summary>
            public string RoleKey { get; set; }
            public string RoleName { get; set; }
            #endregion

            #region Results
            public StiRole ResultRole { get; set; }
            #endregion
        }

        internal class Save : StiAccountCommand
        {
            #region Properties.
            public override StiCommandIdent Ident => StiCommandIdent.SaveRole;
            public override StiCommandPermissions Permissions =>StiCommandPermissions.AdministratorOnly;
            #endregion

            #region Input parameters.
            /// <summary>
            /// Input Role and ResultRole are separate properties, so the role that was passed in is
            /// not what gets exposed as the result.
            /// </summary>
            public StiRole Role { get; set; }
            #endregion

            #region Results
            public StiRole ResultRole { get; set; }
            #endregion
        }

        #endregion
    }
}
