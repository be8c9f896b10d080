/*
 * Defines the task commands, each carrying either a full StiTask or a TaskKey string. Run and Send
 * carry a StiTask and are SystemOnly, and Send is also internal. Status returns a StiStatusResult
 * for a key to UserOrHigher callers. Stop uses the CommandProcessing permission, and
 * StopAndRemoveAll takes no input and requires an administrator.
 */
namespace Stimulsoft.Server.Objects
{
    public static class StiTaskCommands
    {
        #region Commands

        public class Run : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TaskRun;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SystemOnly;

            #endregion

            #region Properties

            public StiTask Task { get; set; }

            #endregion
        }

        /// <summary>
        /// Same properties and permission as Run, told apart only by its ident and its internal
        /// visibility.
        /// </summary>
        internal class Send : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TaskSend;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SystemOnly;

            #endregion

            #region Properties

            public StiTask Task { get; set; }

            #endregion
        }

        public class Status : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TaskStatus;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string TaskKey { get; set; }

            public StiStatusResult ResultStatus { get; set; }

            #endregion
        }

        /// <summary>
        /// The only command here that uses CommandProcessing rather than a role-based level. It
        /// identifies the task by TaskKey alone.
        /// </summary>
        public class Stop : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TaskStop;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string TaskKey { get; set; }

            #endregion
        }

        /// <summary>
        /// Has no input properties, so its ident alone defines what it acts on.
        /// </summary>
        public class StopAndRemoveAll : StiCommand
        {
            #region Properties.Static

            public override StiCommandIdent Ident => StiCommandIdent.TaskStopAndRemoveAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.AdministratorOnly;

            #endregion
        }

        #endregion
    }
}
