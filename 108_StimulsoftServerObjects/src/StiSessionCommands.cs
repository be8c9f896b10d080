/*
 * Groups the session commands as nested classes of one static container. Each class ties a fixed
 * StiCommandIdent and a StiCommandPermissions level to its input properties and its
 * Result-prefixed output properties. Most derive from StiAccountCommand; DeleteAllAnonymous alone
 * derives from StiCommand and is internal, so only code in this assembly can reach it. Reading,
 * saving, deleting and listing sessions are supervisor-only, while listing devices, logging out
 * and refreshing are open to UserOrHigher.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiSessionCommands
    {
        #region Commands

        /// <summary>
        /// Removes the one session named by Key and, like the other per-session edits here, is
        /// limited to supervisors.
        /// </summary>
        public class Delete : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string Key { get; set; }

            #endregion
        }

        /// <summary>
        /// Takes no parameters, so the command ident alone defines its target. Because the class is
        /// internal, only code in this assembly can construct it.
        /// </summary>
        internal class DeleteAllAnonymous : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionDeleteAllAnonymous;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;
            #endregion
        }

        /// <summary>
        /// Index and Count are nullable, so a caller can leave either one unset. ResultTotalCount
        /// is a plain int and reads 0 until something assigns it.
        /// </summary>
        public class FetchAll : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public int? Index { get; set; }

            public int? Count { get; set; }

            public List<StiSession> ResultSessions { get; set; }

            public int ResultTotalCount { get; set; }
            #endregion
        }

        /// <summary>
        /// Unlike FetchAll, this command is open to ordinary users. ResultAvailableDevicesCount has
        /// an internal setter, so code outside this assembly can read it but not assign it, and it
        /// stays null until set.
        /// </summary>
        public class FetchAllDevices : StiAccountCommand
        {

            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionFetchAllDevices;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public List<StiSessionDevice> ResultDevices { get; set; }

            public int? ResultAvailableDevicesCount { get; internal set; }
            #endregion
        }

        public class Get : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string Key { get; set; }

            public StiSession ResultSession { get; set; }

            #endregion
        }

        public class LogoutAllDevices : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionLogoutAllDevices;

            /// <summary>
            /// This is an instance property even though it sits in the static-properties region. It
            /// is an ordinary settable value on each command and the only input this command
            /// carries.
            /// </summary>
            public string WorkspaceKey { get; set; }

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion
        }

        public class LogoutByDevice : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionLogoutByDevice;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public string DeviceKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Takes client identification in through WebDeviceId, Device and MachineName, and returns
        /// a session key string through ResultSessionKey.
        /// </summary>
        public class Refresh : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionRefresh;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string WebDeviceId { get; set; }

            public StiDevice Device { get; set; }

            public string MachineName { get; set; }

            public string ResultSessionKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Session is the input object, and the returned one goes in the separate ResultSession
        /// property rather than overwriting it.
        /// </summary>
        public class Save : StiAccountCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.SessionSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public StiSession Session { get; set; }

            public StiSession ResultSession { get; set; }

            #endregion
        }

        #endregion
    }
}
