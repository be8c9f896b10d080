/*
 * Declares three scheduler commands nested in a static class that has no state, each keyed by
 * SchedulerItemKey. GetStatus and SetStatus derive from StiCommand. Run derives from
 * StiProcessorCommand and adds notification and signal flags. Each command builds a new permission
 * set on every read: View on schedulers for GetStatus, and Run for Run and SetStatus.
 */
namespace Stimulsoft.Server.Objects
{
    internal static class StiSchedulerCommands
    {
        #region GetStatus
        internal class GetStatus : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerGetStatus;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemSchedulers = StiPermissions.View
            };

            public string SchedulerItemKey { get; set; }

            /// <summary>
            /// Nullable, so an unset status stays null rather than taking the enum's zero value.
            /// </summary>
            public StiSchedulerStatus? ResultStatus { get; set; }
            #endregion
        }
        #endregion

        #region Run
        internal class Run : StiProcessorCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerRun;

            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemSchedulers = StiPermissions.Run
            };

            /// <summary>
            /// Neither flag has an initializer, so both are false unless set.
            /// </summary>
            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }
            
            public bool NotificationVisibility { get; set; }

            public string NotificationKey { get; set; }

            public string SchedulerItemKey { get; set; }
            #endregion
        }
        #endregion

        #region SetStatus
        internal class SetStatus : StiCommand
        {
            #region Properties
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerSetStatus;

            /// <summary>
            /// Changing a status asks for Run rather than View, the same right that running the
            /// scheduler needs.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions
            {
                ItemSchedulers = StiPermissions.Run
            };

            public string SchedulerItemKey { get; set; }

            public StiSchedulerStatus? Status { get; set; }
            #endregion
        }
        #endregion
    }
}
