using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Schedulers.Objects
{
    /// <summary>
    /// These are the scheduler command payloads; each one states the permission needed on scheduler
    /// items.
    /// </summary>
    internal static class StiSchedulerCommands
    {
        #region Inner classes
        /// <summary>
        /// A read-only query needs only View permission; the status is returned through
        /// ResultStatus.
        /// </summary>
        internal class GetStatus : StiCommand
        {
            #region Properties
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerGetStatus;

            /// <summary>
            ///  Returns a set of permissions, which are necessary for executing the current command.
            /// </summary>
            public override StiCommandPermissions Permissions
            {
                get
                {
                    // A new permissions object is made on every call, so callers cannot change a
                    // shared instance.
                    return new StiCommandPermissions
                    {
                        ItemSchedulers = StiPermissions.View
                    };
                }
            }

            /// <summary>
            /// Specifies a target item key.
            /// </summary>
            public string SchedulerItemKey { get; set; }

            /// <summary>
            /// Resulting scheduler status.
            /// </summary>
            public StiSchedulerStatus? ResultStatus { get; set; }
            #endregion
        }

        /// <summary>
        /// Starting a scheduler needs Run permission on scheduler items. The Allow flags default to
        /// false, so notifications and signals are off unless set.
        /// </summary>
        internal class Run : StiProcessorCommand
        {
            #region Properties
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerRun;

            /// <summary>
            ///  Returns a set of permissions, which are necessary for executing the current command.
            /// </summary>
            public override StiCommandPermissions Permissions
            {
                get
                {
                    return new StiCommandPermissions
                    {
                        ItemSchedulers = StiPermissions.Run
                    };
                }
            }

            /// <summary>
            /// Allow sending system notification about process finishing.
            /// </summary>
            public bool AllowNotifications { get; set; }

            /// <summary>
            /// Allow sending system signals.
            /// </summary>
            public bool AllowSignals { get; set; }

            /// <summary>
            /// Set notification visibility.
            /// </summary>
            public bool NotificationVisibility { get; set; }

            /// <summary>
            /// Unique notification key.
            /// </summary>
            public string NotificationKey { get; set; }

            /// <summary>
            /// Specifies a target item key.
            /// </summary>
            public string SchedulerItemKey { get; set; }
            #endregion
        }

        /// <summary>
        /// Changing the status needs Run permission, not View, the same as starting the scheduler.
        /// Status is nullable, so a command may carry no value.
        /// </summary>
        internal class SetStatus : StiCommand
        {
            #region Properties
            /// <summary>
            /// Gets an ident of the current object.
            /// </summary>
            public override StiCommandIdent Ident => StiCommandIdent.SchedulerSetStatus;

            /// <summary>
            ///  Returns a set of permissions, which are necessary for executing the current command.
            /// </summary>
            public override StiCommandPermissions Permissions
            {
                get
                {
                    return new StiCommandPermissions
                    {
                        ItemSchedulers = StiPermissions.Run
                    };
                }
            }

            /// <summary>
            /// Specifies a target item key.
            /// </summary>
            public string SchedulerItemKey { get; set; }

            /// <summary>
            /// New status.
            /// </summary>
            public StiSchedulerStatus? Status { get; set; }
            #endregion
        }
        #endregion
    }
}
