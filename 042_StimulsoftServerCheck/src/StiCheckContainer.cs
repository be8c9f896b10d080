/*
 * Holds one shared, lazily built list of check instances, and the engine walks it in list order.
 * The list is created on the first read of Checks, and the same instance is returned after that. A
 * new check is added by adding an entry here. Its position decides when it runs, which matters
 * because a check that returns a list ends the engine's pass.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Check
{
	public static class StiCheckContainer
	{
		private static List<StiCheck> checks;

        public static List<StiCheck> Checks
		{
			get
			{
				// The null-coalescing assignment builds the list only while the field is still
				// null.
				return checks ?? (checks = new List<StiCheck>
				{
					new PriviVelServiceIsNotInstalledCheck(),

					new StiInvalidAzureRedisConnectionStringCheck(),
					new StiInvalidAzureServiceBusConnectionStringCheck(),
					new StiInvalidDatabaseConnectionStringCheck(),
					new StiInvalidBinaryStorageConnectionStringCheck(),

					new StiTestConnectionToAzureRedisFailCheck(),
					new StiTestConnectionToAzureServiceBusFailCheck(),
					new StiTestConnectionToAzureBlobStorageFailCheck(),
					new StiTestConnectionToAzureFileStorageFailCheck(),

					new StiEndingDiskSpaceCheck(),
					new StiLowDiskSpaceCheck(),

					new StiSystemWorkerCannotAccessBinaryStorageCheck(),
					new StiSystemWorkerCannotAccessDatabaseCheck(),
					new StiSystemWorkerCannotAccessAzureServiceBusCheck(),
					new StiSystemWorkerCannotAccessAzureRedisCheck(),

					new DorlaRelNavigatorCannotAccessBinaryStorageCheck(),
					new DorlaRelNavigatorCannotAccessDatabaseCheck(),
					new DorlaRelNavigatorCannotAccessAzureServiceBusCheck(),
					new DorlaRelNavigatorCannotAccessAzureRedisCheck(),

					new StiNotEnoughDiskSpaceCheck(),

					new StiIisIsNotInstalledCheck(),
					new StiIisIsNotRunningCheck(),
					new StiLicenceIsNotFoundCheck(),
					new StiSmtpSettingsIsNotCorrectCheck(),

					new StiWindowsServiceIsNotRunningCheck(),
					new StiWindowsServiceIsNotInstalledCheck(),
					new StiEmailProcessorErrorCheck(),
					new StiTaskProcessorErrorCheck()
				});
			}
		}
	}
}
