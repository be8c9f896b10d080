/*
 * Gives a task executor the running task, its task-access object and a flag saying whether task
 * logging is allowed. It also exposes the surrounding execution context's access objects and
 * IsCore by forwarding to the private context field on every read, so those values always reflect
 * the wrapped context.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiTaskContext : IStiExecutionContext
    {
        #region IStiExecutionContext.Properties
        public IStiCommandAccess Commands => context.Commands;

        public IStiEmailAccess Emails => context.Emails;

        public IStiItemAccess Items => context.Items;

        public IStiPermissionAccess Permissions => context.Permissions;

        public IStiTaskManifestAccess TaskManifests => context.TaskManifests;

        public IStiThreadTaskAccess ThreadTasks => context.ThreadTasks;

        public bool IsCore => context.IsCore;
        #endregion

        #region Properties
        public bool TaskLogAllowed { get; }
        public IStiTaskAccess TaskAccess { get; }
        /// <summary>
        /// The null-conditional operator makes this null when TaskAccess is null, instead of
        /// throwing.
        /// </summary>
        public IStiCore? Core => TaskAccess?.Core;
        public StiTask Task { get; }
        #endregion
        #region Fields
        /// <summary>
        /// Set once in the constructor and read by every forwarding property.
        /// </summary>
        private IStiExecutionContext context;
        #endregion

        #region Constructor
        public StiTaskContext(StiTask task, IStiExecutionContext context, IStiTaskAccess taskAccess, bool taskLogAllowed)
        {
            this.Task = task;
            this.context = context;
            this.TaskAccess = taskAccess;
            this.TaskLogAllowed = taskLogAllowed;
        }
        #endregion
    }
}
