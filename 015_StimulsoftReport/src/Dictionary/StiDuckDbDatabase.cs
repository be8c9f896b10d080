/*
 * Represents a DuckDB database entry in the report dictionary by plugging DuckDB-specific
 * connector, source and adapter types into the generic SQL database base class through overrides.
 * Two static helpers convert between a file path plus read-only flag and a connection string, so
 * output from BuildConnectionString parsed by ParseConnectionString gives back the same flag and
 * path, with a null path coming back as empty. Credentials are never added to the connection
 * string.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;
using System;
using System.ComponentModel;
using System.Data.Common;

namespace Stimulsoft.Report.Dictionary
{
    [TypeConverter(typeof(StiSqlDatabaseConverter))]
    public class StiDuckDbDatabase : StiSqlDatabase
    {
        /// <summary>
        /// Builds a DuckDB connection string from a database file path. 
        /// </summary>
        public static string BuildConnectionString(string path, bool readOnly)
        {
            // Use a proper string builder instead of concatenation so a path
            // containing ';' or unusual characters cannot corrupt the string on round-trip.
            var builder = new DbConnectionStringBuilder();
            // A null path is stored as empty, so it cannot be told apart from an empty path after
            // parsing.
            builder["Data Source"] = path ?? string.Empty;

            // Writable connections omit ACCESS_MODE entirely; the parser treats a missing key as
            // not read-only, so both forms round-trip.
            if (readOnly)
                builder["ACCESS_MODE"] = "READ_ONLY";

            return builder.ConnectionString;
        }

        /// <summary>
        /// Parses a DuckDB connection string back into its component parts.
        /// </summary>
        public static void ParseConnectionString(string connectionString, out string path, out bool readOnly)
        {
            // Out parameters must be assigned before any return, and these defaults are the result
            // for null, empty or malformed input.
            path = string.Empty;
            readOnly = false;

            if (string.IsNullOrEmpty(connectionString))
                return;

            try
            {
                // Assigning ConnectionString parses it and throws on bad syntax, which the catch
                // below absorbs.
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };

                if (builder.ContainsKey("Data Source"))
                    path = builder["Data Source"] as string;

                if (builder.ContainsKey("ACCESS_MODE"))
                {
                    var accessMode = builder["ACCESS_MODE"] as string;
                    // The match ignores case, so "read_only" also counts, while any other value
                    // such as "READ_WRITE" leaves the flag false.
                    readOnly = string.Equals(accessMode, "READ_ONLY", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch
            {
                // Malformed connection string - leave defaults.
            }
        }

        public override StiDataConnector CreateConnector(string connectionString = null)
        {
            return new StiDuckDbConnector(connectionString);
        }

        public override StiSqlSource CreateDataSource(string nameInSource, string name)
        {
            return new StiDuckDbSource(nameInSource, name);
        }

        protected override Type GetDataAdapterType()
        {
            return typeof(StiDuckDbAdapterService);
        }

        public override string GetConnectionStringHelper()
        {
            return "StiDuckDbConnectionHelper";
        }

        public override string MapUserNameAndPassword(string userName, string password)
        {
            // DuckDB is a file database with no user/password concept.
            return string.Empty;
        }

        #region Constructors

        /// <summary>
        /// These constructors only forward to the base class; the type keeps no DuckDB-specific
        /// state.
        /// </summary>
        public StiDuckDbDatabase()
        {
        }

        public StiDuckDbDatabase(string name, string connectionString) : base(name, connectionString)
        {
        }

        public StiDuckDbDatabase(string name, string alias, string connectionString) : base(name, alias, connectionString)
        {
        }

        public StiDuckDbDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword) : base(name, alias, connectionString, promptUserNameAndpassword)
        {
        }

        public StiDuckDbDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword, string key) : base(name, alias, connectionString, promptUserNameAndpassword, key)
        {
        }

        public StiDuckDbDatabase(string name, string alias, string connectionString, bool promptUserNameAndpassword, string key, StiColumnTypeProcessing castToColumnType) : base(name, alias, connectionString, promptUserNameAndpassword, key, castToColumnType)
        {
        }

        #endregion
    }
}
