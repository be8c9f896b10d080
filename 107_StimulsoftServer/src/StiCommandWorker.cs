/*
 * Runs one server command end to end. The static Run entry points and the Core helpers each create
 * a fresh worker, then RunCommand does the work in order. First it answers a few legacy commands
 * straight away. Next it checks the session unless the command needs no authorization or targets a
 * publicly shared item. Then it checks command permissions and hands the command to the executor
 * found for its ident. The same command object is changed in place and returned as the reply, so
 * failures are written into it rather than thrown. A clone taken before execution and the final
 * command both go to the monitor in a finally block. The worker also serves as the execution
 * context: it builds its access objects (commands, emails, items, permissions, task manifests,
 * thread tasks) on first use, and the permission-related ones read its IsCore flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiTaskCommands;
using static Stimulsoft.Server.Objects.StiUserCommands;

namespace Stimulsoft.Server
{
    public class StiCommandWorker : IStiExecutionContext
    {
        /// <summary>
        /// When true, CheckAuthorization accepts any well-formed session key without reading the
        /// session table, and the flag is passed to every StiPermissionsHelper.Check call made
        /// through this worker.
        /// </summary>
        public bool IsCore { get; private set; }

        /// <summary>
        /// Instances come only from object initializers inside this class, so IsCore is fixed when
        /// the worker is created.
        /// </summary>
        private StiCommandWorker() { }

        private static Hashtable commandToProperties = new Hashtable();

        #region Core
        public static class Core
        {
            internal static StiCommand RunOnCore(StiCommand command)
            {
                // Core mode: authorization stops after the key format checks, and permissions are
                // checked with isCore set to true.
                var worker = new StiCommandWorker { IsCore = true };
                var result = worker.RunCommand(command);
                return result;
			}

			internal static StiCommand RunAuthorized(StiCommand command)
			{
                // IsCore stays false here, so the session must exist, be fresh and not be logged
                // out, just as with the static Run(StiCommand).
                var worker = new StiCommandWorker();
                var result = worker.RunCommand(command);
                return result;
			}
        }
        #endregion

        #region Auth
        /// <summary>
        /// On failure, this empties the command's arguments and writes the failure notice into it.
        /// The caller can then return that same object as the error reply.
        /// </summary>
        internal StiAuthResult CheckAuthorization(StiCommand command, bool isCore)
        {
            var authResult = CheckAuthorization(command.SessionKey, isCore, command);
			if (authResult.ResultSuccess)
				return authResult;

			command.ClearArguments();
			command.MakeWrong(authResult.ResultNotice, true);

			return authResult;
        }

		/// <summary>
		/// The checks run in a fixed order: empty key, malformed key, core shortcut, session
		/// lookup, timeout, logout. The session is updated only after every check has passed. Any
		/// exception becomes a failed result carrying the exception message instead of propagating.
		/// </summary>
		private StiAuthResult CheckAuthorization(string sessionKey, bool isCore, StiCommand command)
		{
			try
			{
                var isSleep = command is Sleep;
				if (StiKeyHelper.IsEmptyKey(sessionKey))
					return StiAuthResult.MakeWrong(StiNotice.IsNotSpecified("SessionKey"));

				if (!StiKeyHelper.IsCorrectKey(sessionKey))
					return StiAuthResult.MakeWrong(StiNotice.IsNotCorrect("SessionKey"));

				// This return comes before the session lookup, so in core mode a well-formed key
				// is enough even if no such session exists.
				if (isCore)
					return StiAuthResult.MakeFine();

				var session = StiSessions.Table.Get(sessionKey);
				if (session == null)
					return StiAuthResult.MakeWrong(StiNotice.WithSpecifiedKeyIsNotFound("Session"));
				
				// Example: a session last modified 31 minutes ago with a 30-minute SessionTimeOut
				// fails with SessionTimeOut; one modified 29 minutes ago passes.
				if (DateTime.UtcNow - session.Modified > StiServerConfig.Accounts.SessionTimeOut)
					return StiAuthResult.MakeWrong(StiNoticeIdent.SessionTimeOut);

				if (session.IsLogout)
					return StiAuthResult.MakeWrong(StiNoticeIdent.AuthUserHasLoggedOut);

                // Setting Modified on each successful check slides the timeout window forward. A
                // Sleep command still refreshes the session but also marks it as sleeping, and any
                // other command clears that mark.
                session.Sleeping = isSleep;
				session.Modified = DateTime.UtcNow;
				StiSessions.Table.Save(session);
				return StiAuthResult.MakeFine();
			}
			catch (Exception e)
			{
				return StiAuthResult.MakeWrong(e.Message);
			}
		}
		#endregion

        /// <summary>
        /// Walks the public properties of this object's runtime type. Each writable one is set to
        /// the value of its DefaultValue attribute, or to null when it has none. Properties whose
        /// names start with "Result" are left alone, and an error on one property is logged and the
        /// loop moves on.
        /// </summary>
        public void ClearArguments()
        {
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                try
                {
                    object defaultValue =
                        (property.GetCustomAttributes(typeof(DefaultValueAttribute), true)
                            .FirstOrDefault() as DefaultValueAttribute)?.Value;

                    if (property.CanWrite && !property.Name.StartsWith("Result"))
                        property.SetValue(this, defaultValue, null);
                }
                catch (Exception e)
                {
                    StiLog.Commands.WriteError(e);
                }
            }
        }

        #region Access
        private IStiCommandAccess commands;
        /// <summary>
        /// Each access object is created on first use and then reused for the life of this worker;
        /// the same pattern is used for every access property below.
        /// </summary>
        public IStiCommandAccess Commands => commands ?? (commands = new CommandAccess(this));

        /// <summary>
        /// Nested commands started by an executor run on the same worker, so they keep its IsCore
        /// mode and go through the full RunCommand pipeline, including authorization and
        /// monitoring.
        /// </summary>
        public class CommandAccess : IStiCommandAccess
        {
            private StiCommandWorker worker;

            public StiCommand Run(StiCommand command)
            {
                return worker.RunCommand(command);
            }

            public CommandAccess(StiCommandWorker worker)
            {
                this.worker = worker;
            }
        }
        #endregion

        #region Access
        private IStiEmailAccess emails;
        public IStiEmailAccess Emails => emails ?? (emails = new EmailAccess(this));

        /// <summary>
        /// Every user email is built by StiUserEmailCreator and sent through
        /// StiEmailWorker.SendEmail together with this worker's permission access, which carries
        /// its IsCore mode.
        /// </summary>
        public class EmailAccess : IStiEmailAccess
        {
            private StiCommandWorker worker;

			public StiTaskResult SendInvite(string userName, StiUserInvite invite)
			{
				return StiEmailWorker.SendEmail(
                    StiUserEmailCreator
                        .CreateInviteEmail(userName, invite), 
                    null,
					true,
					worker.Permissions);
			}
			
			public StiTaskResult SendResetPassword(StiUser user, StiUserResetPassword resetPassword)
			{
				return StiEmailWorker.SendEmail(
                    StiUserEmailCreator
                        .CreateResetPasswordEmail(user, resetPassword),
					null,
					true,
					worker.Permissions);
			}

			public StiTaskResult SendSubscribeNewsletters(StiUser user, string password)
			{
				return StiEmailWorker.SendEmail(
                    StiUserEmailCreator
                        .CreateSubscribeNewslettersEmail(user, password),
					null,
					true,
					worker.Permissions);
			}

			public StiTaskResult SendUserNamePassword(StiUser user, string password)
			{
				return StiEmailWorker.SendEmail(
					StiUserEmailCreator.CreateUsernamePasswordEmail(user, password),
					null,
					true,
					worker.Permissions);
			}

			public StiTaskResult SendSignUp(StiUser user, StiUserActivation activateUserKey)
			{
				return StiEmailWorker.SendEmail(
					StiUserEmailCreator.CreateSignUpEmail(user, activateUserKey),
					null,
					true,
					worker.Permissions);
			}

            /// <summary>
            /// Unlike the other senders, this passes recipients, subject and body straight through,
            /// with no message creator and no permission access.
            /// </summary>
            public StiTaskResult SendSystemEmail(string[] to, string subject, string body, byte[] attachment = null, string attachmentName = null)
			{
				return StiEmailWorker.SendSystemEmail(to, subject, body, attachment, attachmentName);
			}

			public EmailAccess(StiCommandWorker worker)
            {
                this.worker = worker;
			}
		}
		#endregion

		#region Access
		private IStiItemAccess items;
		public IStiItemAccess Items => items ?? (items = new ItemAccess(this));

        /// <summary>
        /// Save and share changes are forwarded to the execution context this was built with, which
        /// is the creating worker.
        /// </summary>
        public class ItemAccess : IStiItemAccess
        {
            private IStiExecutionContext context;

            public void SaveByCommand(StiItem item, string sessionKey)
            {
                context.Save(item, sessionKey);
            }

            public void SetShareByCommand(StiItem item, StiShareLevel level, string sessionKey)
            {
                context.SetShare(item, level, sessionKey);
			}

			/// <summary>
			/// The item must be a StiSchedulerItem; for any other type the as-cast gives null and
			/// the call throws.
			/// </summary>
			public void StopSchedulerByCommand(StiItem item, string sessionKey)
			{
				(item as StiSchedulerItem).SetStatus(StiSchedulerStatus.Stopped, sessionKey);
			}

			public ItemAccess(IStiExecutionContext context)
            {
                this.context = context;
            }
        }
        #endregion

        #region Access
        private IStiPermissionAccess permissions;
		public IStiPermissionAccess Permissions => permissions ?? (permissions = new PermissionAccess(this));

        /// <summary>
        /// Each overload delegates to the matching StiPermissionsHelper.Check and adds the owning
        /// worker's IsCore flag.
        /// </summary>
        public class PermissionAccess : IStiPermissionAccess
        {
            private StiCommandWorker worker;

            public bool Check(StiItem item, StiPermissions permissions, StiCommand command)
            {
                return StiPermissionsHelper.Check(worker.IsCore, item, permissions, command);
            }

            public StiPermissionsResult Check(StiCommandPermissions permissions, StiCommand command)
            {
                return StiPermissionsHelper.Check(worker.IsCore, permissions, command);
            }

            public StiPermissionsResult Check(StiItem item, StiPermissions permissions, string sessionKey)
            {
                return StiPermissionsHelper.Check(worker.IsCore, item, permissions, sessionKey);
            }

            public PermissionAccess(StiCommandWorker worker)
            {
                this.worker = worker;
            }
        }
        #endregion

        #region Access
        private IStiTaskManifestAccess taskManifests;
        public IStiTaskManifestAccess TaskManifests => taskManifests ?? (taskManifests = new TaskManifestAccess());

        /// <summary>
        /// Needs no worker state. It passes calls through to the StiTaskManifests table and
        /// resource store, or to the task's and manifest's own methods.
        /// </summary>
        public class TaskManifestAccess : IStiTaskManifestAccess
        {
            public List<StiTaskManifest> FetchAll()
            {
                return StiTaskManifests.Table.FetchAll();
            }

            /// <summary>
            /// Fetches a page of manifests: count items starting at position index.
            /// </summary>
            public List<StiTaskManifest> FetchAll(int index, int count)
            {
                return StiTaskManifests.Table.FetchAll(index, count);
            }

            public void NewThreadTask(StiTaskManifest manifest)
            {
                manifest.NewThreadTask();
            }

            public void NewQueueTask(StiTask task, StiTaskManifest manifest = null)
            {
                task.NewQueueTask(manifest);
            }

            public void SaveResource(string key, byte[] bytes)
            {
                StiTaskManifests.Resource.Save(key, bytes);
            }

            public byte[] GetResource(string key)
            {
                return StiTaskManifests.Resource.Get(key);
            }

            public StiTaskManifest Get(string key)
            {
                return StiTaskManifests.Table.Get(key);
            }
        }
        #endregion

        #region Access
        private IStiThreadTaskAccess threadTasks;
        public IStiThreadTaskAccess ThreadTasks => threadTasks ?? (threadTasks = new ThreadTaskAccess());

        public class ThreadTaskAccess : IStiThreadTaskAccess
        {
            /// <summary>
            /// Builds and starts a separate StiCore for this one task, then returns whatever task
            /// its TasksProcessor.Run gives back.
            /// </summary>
            public StiTask RunTask(StiTask task)
            {
                var core = new StiCore(false, false);
                core.Start(false);

                var result = core.TasksProcessor.Run(task, true, true);
                return result;
			}
        }
        #endregion

        /// <summary>
        /// GetShareInfo always counts as shared. Any other command counts only if it implements
        /// IStiSharedItemCommand, its key is non-empty and well-formed, the item exists, and the
        /// item reports public sharing. The first failed test returns false.
        /// </summary>
        public static bool IsPublicShared(StiCommand command)
        {
            if (command is Objects.StiItemCommands.GetShareInfo)
                return true;

			var itemCommand = command as IStiSharedItemCommand;
            if (itemCommand == null)
                return false;

			var itemKey = itemCommand.GetSharedItemKey();

			if (StiKeyHelper.IsEmptyKey(itemKey))
				return false;

			if (!StiKeyHelper.IsCorrectKey(itemKey))
				return false;

			var item = StiItems.Table.Get(itemKey);
			if (item == null)
				return false;

			return item.IsPublicShared();
		}

		/// <summary>
		/// Follows the same chain of tests as IsPublicShared but ends with the item's team-sharing
		/// check.
		/// </summary>
		public static bool IsTeamShared(StiCommand command)
		{
			if (command is Objects.StiItemCommands.GetShareInfo)
				return true;

			var itemCommand = command as IStiSharedItemCommand;
			if (itemCommand == null)
				return false;

			var itemKey = itemCommand.GetSharedItemKey();

			if (StiKeyHelper.IsEmptyKey(itemKey))
				return false;

			if (!StiKeyHelper.IsCorrectKey(itemKey))
				return false;

			var item = StiItems.Table.Get(itemKey);
			if (item == null)
				return false;

			return item.IsTeamShared();
		}

		/// <summary>
		/// Authorization is skipped for commands that declare none, and for commands on publicly
		/// shared items, which includes every GetShareInfo command.
		/// </summary>
		private bool RequireAuthorization(StiCommand command)
        {
            if (!command.IsAuthRequired)
                return false;

            if (IsPublicShared(command))
                return false;

            return true;
        }

        /// <summary>
        /// An empty string produces a serialized Exception command instead of running. Otherwise
        /// the text is parsed, run and serialized back. A TimeoutException becomes a CommandTimeOut
        /// notice, and any other exception is returned as a notice carrying its message.
        /// </summary>
        public static string Run(string commandStr)
        {
            try
            {
                if (string.IsNullOrEmpty(commandStr))
                    return (new Objects.StiSystemCommands.Exception(StiNotice.IsNotSpecified("Command"))).SaveToString();

                var command = Run(StiCommandParserHelper.Load(commandStr));
                if (command != null)
                {
                    return command.SaveToString();
                }

                return null;
            }
            catch (TimeoutException)
            {
                return new Objects.StiSystemCommands.Exception(StiNotice.Create(StiNoticeIdent.CommandTimeOut)).SaveToString();
            }
            catch (Exception e)
            {
                return new Objects.StiSystemCommands.Exception(StiNotice.Create(e.Message)).SaveToString();
            }
        }

        internal static StiCommand Run(StiCommand command)
        {
            var worker = new StiCommandWorker { IsCore = false };
            var result = worker.RunCommand(command);
            return result;        
		}

        /// <summary>
        /// Runs in order: backward-compatibility shortcut, optional authorization, permission
        /// check, executor, then argument cleanup. Each early exit returns the same command object
        /// that came in.
        /// </summary>
        public StiCommand RunCommand(StiCommand command)
        {
            if (BackwardCompatibility(command))
            {
                command.MakeFine(true);
                return command;
            }

            // The clone keeps the input arguments for the monitor record, because the executor and
            // ClearArguments both change the command itself.
            var commandIn = command.Clone() as StiCommand;

            try
            {
                if (RequireAuthorization(command))
                {
                    var result = CheckAuthorization(command, IsCore);
                    // CheckAuthorization has already cleared the command and marked it wrong, so
                    // it can be returned as it is.
                    if (!result.ResultSuccess)
                        return command;
                }

                if (!StiPermissionsHelper.Check(IsCore, command))
                    return command;

                // An ident with no executor leaves the command unexecuted; it still gets its
                // arguments cleared and is returned.
                var executor = StiCommandExecutorCreator.New(command.Ident);
                executor?.RunCommand(new StiCommandContext(command, this));

                // Clearing the input arguments leaves mostly the Result-prefixed properties in the
                // reply.
                command.ClearArguments();
                return command;
            }
            finally
            {
                // Monitor commands and signal fetches are not reported, which keeps monitor
                // traffic from being echoed back to monitor receivers. Because this sits in
                // finally, every other run is reported, including failed and thrown ones.
                if (!(command is StiMonitorCommand) && !(command is Objects.StiSignalCommands.FetchAll))
                    StiMonitorWorker.CommandNew(commandIn, command);
			}
		}

        /// <summary>
        /// A true result makes RunCommand return the command as a success without running it.
        /// SetLicense is short-circuited when it has no session key or when the session is not a
        /// supervisor's. The listed query commands are short-circuited only when the session key is
        /// empty.
        /// </summary>
        private static bool BackwardCompatibility(StiCommand command)
        {
            switch (command.Ident)
            {
                case StiCommandIdent.SetLicense:
                    return StiKeyHelper.IsEmptyKey(command.SessionKey) || !SessionKey.Do(command).IsSupervisor;

                case StiCommandIdent.CheckVersion:
                case StiCommandIdent.GetQueueTasks:
                case StiCommandIdent.GetAllSchedulerItemTasks:
                case StiCommandIdent.GetVersionList:
                case StiCommandIdent.GetAllLoggerTasks:
                case StiCommandIdent.GetAllSchedulerTasks:
                    return StiKeyHelper.IsEmptyKey(command.SessionKey);
            }
            return false;
        }
    }
}
