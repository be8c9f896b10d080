using Stimulsoft.Server.Objects;
using System.Collections.Generic;

namespace Stimulsoft.Accounts.Wpf
{
	public partial class StiUpdateShowMoreWindow
	{
		#region Methods
		/// <summary>
		/// Asks the cloud, through the account's connection, for the changes of the build of the given version;
		/// an empty list where the answer holds none.
		/// </summary>
		private List<StiDeveloperBuildModification> RetrieveModifications(string version)
		{
			var command = StiUserInfo.Connection.RunCommand(new StiDeveloperBuildCommands.GetModifications { BuildVersion = version })
				as StiDeveloperBuildCommands.GetModifications;

			return command?.ResultModifications ?? new List<StiDeveloperBuildModification>();
		}
		#endregion
	}
}
