/*
 * Sends an email through StiEmailWorker.SendEmail using the command's session key and the
 * context's core flag and permissions, copies the worker's success and notice onto the command,
 * and calls MakeFine only when the send succeeded.
 */
using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server {
	internal static class StiEmailCommandExecutors {

		internal class Send : StiCommandExecutor {

			public override void RunCommand(StiCommandContext context) {
				var command = context.Command as StiEmailCommands.Send;

				try {
					StiTaskResult result = StiEmailWorker.SendEmail(command.Email, command.SessionKey, context.IsCore, context.Permissions, null);
					command.Make(result.ResultSuccess, result.ResultNotice);
					if (!command.ResultSuccess) {
						return;
					}
				}
				catch (Exception ex) {
					command.MakeWrong(ex, true);
					return;
				}

				command.MakeFine(true);
			}
		}
	}
}
