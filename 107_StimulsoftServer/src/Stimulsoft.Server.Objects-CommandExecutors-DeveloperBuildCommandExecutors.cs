/*
 * Executors that read developer build data. Get returns every build from the builds helper, and
 * GetModifications returns the modifications recorded for one build version. Both record any
 * exception with MakeWrong and otherwise finish with MakeFine, passing false in each case.
 */
using System;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	internal static class StiDeveloperBuildCommandExecutors
	{
		internal class Get : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDeveloperBuildCommands.Get;

				try
				{
					command.ResultBuilds = StiDeveloperBuildsHelper.FetchAll();
				}
				catch (Exception ex)
				{
					command.MakeWrong(ex, false);
					return;
				}

				command.MakeFine(false);
			}
		}

		internal class GetModifications : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDeveloperBuildCommands.GetModifications;

				try
				{
					// A trailing ".0" is dropped before the lookup, so "1.2.0" becomes "1.2". A
					// null BuildVersion throws here and is reported through the catch block.
					var buildVersion = command.BuildVersion.EndsWith(".0")
						? command.BuildVersion.Substring(0, command.BuildVersion.Length - 2)
						: command.BuildVersion;

					command.ResultModifications = StiDeveloperBuildModifications.Table.FetchAll(buildVersion);
				}
				catch (Exception ex)
				{
					command.MakeWrong(ex, false);
					return;
				}

				command.MakeFine(false);
			}
		}
	}
}
