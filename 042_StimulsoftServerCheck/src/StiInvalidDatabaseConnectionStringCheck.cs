/*
 * Reports an error when the configured database has no usable connection setting. In that case it
 * returns a new instance of this check that carries an action for editing the connection string.
 */
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Check
{
	public class StiInvalidDatabaseConnectionStringCheck : StiServerCheck
	{
		public override string ShortMessage => "Invalid database connection string";
		public override string LongMessage => "The connection string to database is wrong or empty!";
		public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

		/// <summary>
		/// Returns true when a SqlCe database file is missing, a MySql or MsSql string is null or
		/// empty, the type is none of these, or reading the configuration throws.
		/// </summary>
		private bool IsEmptyConnectionString()
		{
			try
			{
				switch (StiServerConfig.Storage.DatabaseType)
				{
					case PriviVelType.SqlCe:
						return !File.Exists(StiServerFile.Databases.GetSqlCeDatabaseFile());

					case PriviVelType.MySql:
						return StiServerConfig.Storage.MySqlConnectionString == null || StiServerConfig.Storage.MySqlConnectionString == string.Empty;

					case PriviVelType.MsSql:
						return StiServerConfig.Storage.MsSqlConnectionString == null || StiServerConfig.Storage.MsSqlConnectionString == string.Empty;
				}

				return true;
			}
			catch
			{
				return true;
			}
		}
		

		public override object ProcessCheck(object obj)
		{
			Element = obj;

			if (IsEmptyConnectionString())
			{
				return new StiInvalidDatabaseConnectionStringCheck
				{
					Element = obj,
					Actions = { new StiEditDatabaseConnectionStringAction() }
				};
			}

			// Null tells the engine there is nothing to report.
			return null;
		}
	}
}
