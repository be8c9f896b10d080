/*
 * Runs a batch of commands in order through the authorized worker. Each command gets the batch's
 * session key, and a command whose version is blank gets the first non-blank version in the batch.
 * Results are collected into ResultCommands unless a failure stops the batch early.
 */
using System.Linq;
using Stimulsoft.Server.Objects;


namespace Stimulsoft.Server
{
	internal static class StiCommandListCommandExecutors
	{
		internal class Run : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiCommandListCommands.Run;

				try
				{
					if (command.MakeWrong().IsTrue(command.Commands == null || !command.Commands.Any()).IsNotSpecified(nameof(command.Commands)))
						return;

					#region Get default version for all commands

                    // For versions [null, "", "2", "3"] this gives "2"; it stays null when no
                    // command has a version.
                    string version = command.Commands
                        .Where(c => c is IStiVersionCommand)
                        .Cast<IStiVersionCommand>()
                        .Select(c => c.Version)
                        .FirstOrDefault(c => !string.IsNullOrWhiteSpace(c));

                    #endregion

					var commandsResult = new System.Collections.Generic.List<StiCommand>();
					foreach (var c in command.Commands)
					{
						try
						{
                            if (version != null && c is IStiVersionCommand && string.IsNullOrWhiteSpace(((IStiVersionCommand)c).Version))
                            {
                                (c as IStiVersionCommand).Version = version;
                            }

                            // Every command runs under the batch's session.
                            c.SessionKey = command.SessionKey;

                            StiCommandWorker.Core.RunAuthorized(c);

                            // Without ContinueAfterError, the first failed command marks the batch
                            // wrong with that command's notice and returns before ResultCommands
                            // is set.
                            if (!command.ContinueAfterError && command.MakeWrong().IsFalse(c.ResultSuccess).Get(c.ResultNotice))
                                return;
						}
						catch (System.Exception ex)
						{
							// An exception in one command is recorded on that command; without
							// ContinueAfterError it also marks the whole batch wrong and stops.
							c.MakeWrong(ex, true);
							if (!command.ContinueAfterError)
							{
								command.MakeWrong(ex, true);
								return;
							}
						}

						// With ContinueAfterError, failed commands are still added, so callers
						// check each command's result.
						commandsResult.Add(c);
					}

					command.ResultCommands = commandsResult;
				}
				catch (System.Exception ex)
				{
					command.MakeWrong(ex, true);
					return;
				}

				// Reached only after every command has been tried without an early return.
				command.MakeFine(true);
			}
		}
	}
}
