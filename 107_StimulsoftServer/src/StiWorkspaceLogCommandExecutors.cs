/*
 * Handles workspace log items: delete, list, read one, and save. Each executor checks the keys it
 * is given, then limits the caller to logs of their own session workspace. The exception is a
 * supervisor session or a core context, which may reach other workspaces. Errors go through
 * MakeWrong and return early, so MakeFine runs only on success.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiWorkspaceLogCommands = Stimulsoft.Server.Objects.StiWorkspaceLogCommands;

namespace Stimulsoft.Server
{
	internal static class StiWorkspaceLogCommandExecutors
	{
		internal class Delete : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiWorkspaceLogCommands.Delete command = context.Command as StiWorkspaceLogCommands.Delete;

				try
				{
					// The key's form is checked first, then whether it is empty. Each failure
					// produces its own message.
					if (command.MakeWrong().IsNotCorrectKey(command.LogKey).IsNotCorrect("LogKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.LogKey).IsNotSpecified("LogKey")) return;

					var log_item = StiWorkspaceLogs.Table.Get(command.LogKey);
					// An unknown key is reported as not found before any access check.
					if (command.MakeWrong().IsNull(log_item).WithSpecifiedKeyIsNotFound("Log")) return;
					// Deletion is allowed if the item's workspace matches the session's, or the
					// session is a supervisor, or the context is core. A plain user of workspace A
					// deleting an item of workspace B is denied.
					if (command.MakeWrong().IsTrue(SessionKey.Do(command).WorkspaceKey != log_item.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can delete a log item only from your workspace!")) return;

					StiWorkspaceLogs.Table.Delete(log_item);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception);
					return;
				}

				command.MakeFine();
			}
		}

		internal class FetchAll : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiWorkspaceLogCommands.FetchAll command = context.Command as StiWorkspaceLogCommands.FetchAll;

				try
				{
					// A valid WorkspaceKey on the command is used as given. Otherwise the session
					// workspace is used, which always passes the access check below.
					var key = StiKeyHelper.IsKey(command.WorkspaceKey)
						? command.WorkspaceKey
						: SessionKey.Do(command).WorkspaceKey;
					if (command.MakeWrong().IsTrue(key != SessionKey.Do(command).WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can fetch log items only from your workspace!")) return;

					command.ResultLogs = StiWorkspaceLogs.Table.FetchAll(key);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class Get : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiWorkspaceLogCommands.Get command = context.Command as StiWorkspaceLogCommands.Get;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.LogKey).IsNotCorrect("LogKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.LogKey).IsNotSpecified("LogKey")) return;


					var log_item = StiWorkspaceLogs.Table.Get(command.LogKey);
					// Unlike Delete, a missing item is not an error. ResultLog is left null and
					// the command still finishes fine.
					if (command.MakeWrong().IsTrue(log_item != null && SessionKey.Do(command).WorkspaceKey != log_item.WorkspaceKey && !SessionKey.Do(command).IsSupervisor && !context.IsCore).AccessDenied("You can get a log item only from your workspace!")) return;
					command.ResultLog = log_item;
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception);
					return;
				}

				command.MakeFine();
			}
		}

		internal class Save : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiWorkspaceLogCommands.Save command = context.Command as StiWorkspaceLogCommands.Save;

				try
				{
					if (command.MakeWrong().IsNull(command.Log).IsNotSpecified("Log")) return;
					if (command.MakeWrong().IsNotCorrectKey(command.Log.Key).IsNotCorrect("Log.Key")) return;

					// A non-supervisor always has WorkspaceKey overwritten with their own
					// workspace. A supervisor keeps the supplied key unless it is empty.
					if (!SessionKey.Do(command).IsSupervisor || StiKeyHelper.IsEmptyKey(command.Log.WorkspaceKey))
						command.Log.WorkspaceKey = SessionKey.Do(command).WorkspaceKey;

					StiWorkspaceLogs.Table.Save(command.Log);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception);
					return;
				}

				command.MakeFine();
			}
		}
	}
}
