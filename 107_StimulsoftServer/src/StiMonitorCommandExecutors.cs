/*
 * Runs the monitor commands. Each nested executor casts the context's command to its own type,
 * checks inputs, and then does one of these: registers or removes a monitor receiver for the
 * session user, runs a health check, reads the log, or lists or queues tasks. FetchAllProcessors
 * and SetStatusProcessor do not do the work themselves; they put a task on context.TaskManifests.
 * When an exception is caught, the command is marked wrong and the method returns, so the later
 * MakeFine call cannot overwrite the error.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using StiMonitorCommands = Stimulsoft.Server.Objects.StiMonitorCommands;
using StiMonitorTasks = Stimulsoft.Server.Objects.StiMonitorTasks;

namespace Stimulsoft.Server
{
	internal static class StiMonitorCommandExecutors
	{
		internal class Attach : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.Attach command = context.Command as StiMonitorCommands.Attach;

				try
				{
					var user_key = SessionKey.Do(command).UserKey;
					// The user key comes from the session, not from the command. An empty key
					// stops the method before anything is stored.
					if (command.MakeWrong().IsEmptyKey(user_key).IsNotRecognized("UserKey")) return;

					// The receiver is identified by the user key together with the command's
					// Source. SaveIfNotExists means a repeated Attach adds no second entry.
					StiMonitorReceivers.Table.SaveIfNotExists(user_key, command.Source);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class Check : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.Check command = context.Command as StiMonitorCommands.Check;

				try
				{
					// Part is nullable. A missing Part stops the method before the check runs.
					if (command.MakeWrong().IsNull(command.Part).IsNotSpecified("Part")) return;

					var result = StiMonitorCheckHelper.CheckWebAndSystemWorkers(command.Part.Value);
					// The outcome comes from the check result, not from a plain MakeFine. This is
					// also why no MakeFine follows the try block.
					command.Make(result.ResultSuccess, result.ResultNotice);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
				}
			}
		}

		internal class Detach : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.Detach command = context.Command as StiMonitorCommands.Detach;

				try
				{
					var user_key = SessionKey.Do(command).UserKey;
					if (command.MakeWrong().IsEmptyKey(user_key).IsNotRecognized("UserKey")) return;

					// This undoes Attach for the same user key and Source pair.
					StiMonitorReceivers.Table.Delete(user_key, command.Source);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class FetchAllLog : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.FetchAllLog command = context.Command as StiMonitorCommands.FetchAllLog;

				try
				{
					// The count is capped at 1000 and defaults to 50. For example, Count 5000
					// gives 1000, Count 20 gives 20, and no Count gives 50.
					var count = command.Count.HasValue ? Math.Min(1000, command.Count.Value) : 50;
					command.ResultLogElements = StiLogs.Table.FetchAll(count);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class FetchAllProcessors : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.FetchAllProcessors command = context.Command as StiMonitorCommands.FetchAllProcessors;

				try
				{
					// A non-empty UserKey on the command wins. An empty one falls back to the
					// session user.
					command.UserKey = StiKeyHelper.IsEmptyKey(command.UserKey) ? SessionKey.Do(command).UserKey : command.UserKey;
					// The caller's task key is reused or a new one is generated. It is echoed in
					// ResultTaskKey so the caller can find the queued task.
					command.TaskKey = command.ResultTaskKey = StiKeyHelper.GetOrGeneratedKey(command.TaskKey);

					var task = new StiMonitorTasks.RetrieveProcessors { Key = command.TaskKey, UserKey = command.UserKey };
					// The processors are not read here. A RetrieveProcessors task is queued with a
					// manifest in Ready status.
					context.TaskManifests.NewQueueTask(task, new StiTaskManifest(task, StiStatusResultIdent.Ready));
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class FetchAllTasks : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.FetchAllTasks command = context.Command as StiMonitorCommands.FetchAllTasks;

				try
				{
					// Null Index or Count is allowed. Only negative values are rejected.
					if (command.MakeWrong().IsTrue(command.Index != null && command.Index < 0).IsNotCorrect("Index less zero")) return;
					if (command.MakeWrong().IsTrue(command.Count != null && command.Count < 0).IsNotCorrect("Count less zero")) return;

					// Paging applies only when both Index and Count are given; with just one of
					// them, all tasks are fetched. Both branches drop entries flagged
					// IsMonitorTask.
					if (command.Index != null && command.Count != null)
						command.ResultTasks = context.TaskManifests.FetchAll(command.Index.Value, command.Count.Value).Where(e => !e.IsMonitorTask).ToList();
					else
						command.ResultTasks = context.TaskManifests.FetchAll().Where(e => !e.IsMonitorTask).ToList();
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class SetStatusProcessor : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				StiMonitorCommands.SetStatusProcessor command = context.Command as StiMonitorCommands.SetStatusProcessor;

				try
				{
					// A fresh key is made on every call. It is not returned to the caller.
					var key = StiKeyHelper.GenerateKey();

					var user_key = SessionKey.Do(command).UserKey;
					if (command.MakeWrong().IsEmptyKey(user_key).IsNotRecognized("UserKey")) return;

					// Unlike FetchAllProcessors, this task is queued without a manifest.
					context.TaskManifests.NewQueueTask( new StiMonitorTasks.SetProcessorStatus
					{
						Key = key,
						UserKey = user_key,
						ProcessorName = command.ProcessorName,
						Status = command.Status
					}, null);
				}
				catch (Exception exception)
				{
					command.MakeWrong(exception, false);
					return;
				}

				command.MakeFine(false);
			}
		}
	}
}
