/*
 * Declares the commands that manage server activations: authorizing a machine, and getting,
 * pushing, saving or deleting one, plus deleting or fetching all for a workspace. Per-activation
 * actions (Authorize, Delete, Get, Push) ask UserOrHigher, while the workspace-wide DeleteAll and
 * FetchAll, and also Save, ask SupervisorOnly. Authorize identifies a machine by four strings and
 * answers through the ResultIsNotAuthorized flag.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperServerActivationCommands
    {
        public class Authorize : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationAuthorize;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// The four machine strings are plain inputs with no format check; each is null unless
            /// set.
            /// </summary>
            public string MachineGuid { get; set; }

            public string MachineName { get; set; }

            public string MachineAddress { get; set; }

            public string MachineUserName { get; set; }

            /// <summary>
            /// A bool that starts false, so a reply that never sets it reads as false.
            /// </summary>
            public bool ResultIsNotAuthorized { get; set; }

            #endregion            
        }

        public class Delete : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationDelete;

            /// <summary>
            /// Deleting one activation by key needs only UserOrHigher, while DeleteAll for a
            /// workspace needs SupervisorOnly.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ActivationKey { get; set; }

            #endregion
        }

        public class DeleteAll : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationDeleteAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            #endregion
        }

        public class FetchAll : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            /// <summary>
            /// FetchAll returns three separate lists; nothing here ties their entries to one
            /// another.
            /// </summary>
            public List<StiDeveloperServerActivation> ResultActivations { get; set; }

            public List<StiDeveloperMachineGuid> ResultGuids { get; set; }

            public List<StiDeveloperMachineAddress> ResultAddresses { get; set; }

            #endregion            
        }

        public class Get : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ActivationKey { get; set; }

            public StiDeveloperServerActivation ResultActivation { get; set; }

            #endregion
        }

        public class Push : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationPush;

            /// <summary>
            /// Push and Save both carry an Activation. Push asks UserOrHigher and has no result
            /// property, while Save asks SupervisorOnly and has ResultActivation.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public StiDeveloperServerActivation Activation { get; set; }

            #endregion
        }

        public class Save : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperServerActivationSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiDeveloperServerActivation Activation { get; set; }

            public StiDeveloperServerActivation ResultActivation { get; set; }

            #endregion            
        }
    }
}
