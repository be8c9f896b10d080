/*
 * Pairs an execution context with the command being run, so a command executor receives both in
 * one object. Each access property and IsCore forwards to Context on every read, so they always
 * reflect the wrapped context.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiCommandContext : IStiExecutionContext
    {
        #region IStiExecutionContext.Properties
        public IStiCommandAccess Commands => Context.Commands;

        public IStiEmailAccess Emails => Context.Emails;

        public IStiItemAccess Items => Context.Items;

        public IStiPermissionAccess Permissions => Context.Permissions;

        public IStiTaskManifestAccess TaskManifests => Context.TaskManifests;

        public IStiThreadTaskAccess ThreadTasks => Context.ThreadTasks;

        public bool IsCore => Context.IsCore;
        #endregion

        #region Properties
        public StiCommand Command { get; }
        public IStiExecutionContext Context { get; }
        #endregion
        #region Constructor
        /// <summary>
        /// Neither argument is checked, and both are stored as given.
        /// </summary>
        public StiCommandContext(StiCommand command, IStiExecutionContext context)
        {
            this.Context = context;
            this.Command = command;
        }
        #endregion
    }
}
