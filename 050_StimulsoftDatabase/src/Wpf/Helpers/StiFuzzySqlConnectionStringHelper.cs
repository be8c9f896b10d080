/*
 * Recovers usable settings from SQL Server connection strings that SqlConnectionStringBuilder
 * rejects or only partly understands. GetUnsupportedKeywords parses a string with the generic
 * builder and returns the keys SqlConnectionStringBuilder will not accept. AppendKeywords merges
 * key/value pairs back into a connection string, and its dictionary parameter has the same shape
 * GetUnsupportedKeywords returns. TryExtractValidPropertiesToBuilder reads a possibly malformed
 * string through a lenient builder whose values are all strings. It then copies only the values
 * that pass its checks into a real SqlConnectionStringBuilder, converting them to their proper
 * types.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace Stimulsoft.Database.Wpf.Helpers
{
    internal static class StiFuzzySqlConnectionStringHelper
    {
        /// <summary>
        /// Returns parameters from the connection string that are not supported by the connection string builder.
        /// Parameters are returned as dictionary keys=values.
        /// </summary>
        /// <param name="connectionString">Incoming connection string.</param>
        /// <returns>Dictionary with unsupported parameters.</returns>
        internal static Dictionary<string, string> GetUnsupportedKeywords(string connectionString)
        {
            // Keys compare case-insensitively, so one keyword in different casings is one entry.
            // An empty dictionary is also returned for blank or unparsable input.
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrWhiteSpace(connectionString))
                return result;

            var originalBuilder = new DbConnectionStringBuilder();
            try
            {
                // The generic builder accepts any keyword, so only syntax errors throw here. In
                // that case the method reports nothing rather than failing.
                originalBuilder.ConnectionString = connectionString;
            }
            catch (ArgumentException)
            {
                return result;
            }

            var builder = new SqlConnectionStringBuilder();

            foreach (string key in originalBuilder.Keys)
            {
                // A null value stays null instead of becoming text.
                string value = originalBuilder[key]?.ToString();
                try
                {
                    // Any key whose assignment throws, whether the keyword is unknown or its value
                    // is rejected, is collected. Accepted keys only serve as a test, and this
                    // builder is discarded afterwards. Example: "Server=x;Foo=1" yields one entry,
                    // Foo = 1.
                    builder[key] = value;
                }
                catch (Exception)
                {
                    result[key] = value;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds keywords to the connection string.
        /// </summary>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="keywords">Keywords.</param>
        /// <returns>Connection string with additional keywords.</returns>
        internal static string AppendKeywords(string connectionString, Dictionary<string, string> keywords)
        {
            // A null or empty dictionary returns the input untouched, without reparsing it.
            if (keywords == null || keywords.Count == 0)
                return connectionString;

            // This parse is not guarded, so a malformed connectionString throws ArgumentException
            // to the caller.
            var builder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString
            };

            foreach (var kvp in keywords)
            {
                // The indexer adds new keys and overwrites existing ones, so a keyword already in
                // the string takes the dictionary's value. The output is rebuilt by the builder
                // and may differ from the input in spacing or quoting.
                builder[kvp.Key] = kvp.Value;
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// Checks the passed connection string for values from the list of keywords and passes the valid ones to SqlConnectionStringBuilder.
        /// </summary>
        /// <param name="incorrectString">Incorrect string.</param>
        /// <param name="builderToFill">Builder to fill.</param>
        internal static void TryExtractValidPropertiesToBuilder(string incorrectString, SqlConnectionStringBuilder builderToFill)
        {
            // The lenient builder keeps every value as text, so a bad value is held as plain text
            // instead of being rejected as a SqlConnectionStringBuilder setter would. Each value
            // is validated below before being converted and copied.
            var builder = new FuzzySqlConnectionStringBuilder() { ConnectionString = incorrectString };
            // Cleared first, so afterwards builderToFill holds only what this method copies and
            // nothing from its earlier contents.
            builderToFill.Clear();

            if (!string.IsNullOrEmpty(builder.DataSource))
            {
                builderToFill.DataSource = builder.DataSource;
            }

            // Boolean keys are trimmed and lower-cased, then matched against the accepted
            // spellings. A value such as " SSPI " sets IntegratedSecurity, while false, no or any
            // unrecognised text leaves the builder's default.
            if (!string.IsNullOrEmpty(builder.IntegratedSecurity))
            {
                string value = builder.IntegratedSecurity.Trim().ToLowerInvariant();
                ReadOnlySpan<string> trueValues = ["true", "yes", "sspi"];
                if (trueValues.Contains(value))
                {
                    builderToFill.IntegratedSecurity = true;
                }
            }

            // Text-valued keys are copied as given whenever they are non-empty, with no further
            // checks. These are the user, password, catalog, file name, application and
            // workstation names, and failover partner.
            if (!string.IsNullOrEmpty(builder.UserID))
            {
                builderToFill.UserID = builder.UserID;
            }

            if (!string.IsNullOrEmpty(builder.Password))
            {
                builderToFill.Password = builder.Password;
            }

            if (!string.IsNullOrEmpty(builder.PersistSecurityInfo))
            {
                string value = builder.PersistSecurityInfo.Trim().ToLowerInvariant();
                ReadOnlySpan<string> trueValues = ["true", "yes"];
                if (trueValues.Contains(value))
                {
                    builderToFill.PersistSecurityInfo = true;
                }
            }

            if (!string.IsNullOrEmpty(builder.InitialCatalog))
            {
                builderToFill.InitialCatalog = builder.InitialCatalog;
            }

            if (!string.IsNullOrEmpty(builder.AttachDBFilename))
            {
                builderToFill.AttachDBFilename = builder.AttachDBFilename;
            }

            // Only the word true is accepted here; yes leaves the default.
            if (!string.IsNullOrEmpty(builder.MultipleActiveResultSets))
            {
                string value = builder.MultipleActiveResultSets.Trim().ToLowerInvariant();
                if (value.Equals("true"))
                {
                    builderToFill.MultipleActiveResultSets = true;
                }
            }

            // The packet size must parse as an integer from 512 to 32768. For example, 256 or
            // 40000 is skipped and the builder keeps its default.
            if (!string.IsNullOrEmpty(builder.PacketSize) && int.TryParse(builder.PacketSize, out var packetSize) && 512 <= packetSize && packetSize <= 32768)
            {
                builderToFill.PacketSize = packetSize;
            }

            if (!string.IsNullOrEmpty(builder.TypeSystemVersion))
            {
                // Matching uses the trimmed, lower-cased text, but the original value, untrimmed
                // and in its original case, is what gets assigned.
                string value = builder.TypeSystemVersion.Trim().ToLowerInvariant();
                ReadOnlySpan<string> knownVersions = ["sql server 2005", "sql server 2008", "latest"];
                if (knownVersions.Contains(value))
                {
                    builderToFill.TypeSystemVersion = builder.TypeSystemVersion;
                }
            }

            if (!string.IsNullOrEmpty(builder.ApplicationName))
            {
                builderToFill.ApplicationName = builder.ApplicationName;
            }

            if (!string.IsNullOrEmpty(builder.WorkstationID))
            {
                builderToFill.WorkstationID = builder.WorkstationID;
            }

            // ConnectTimeout, LoadBalanceTimeout and MinPoolSize accept zero or more, and
            // MaxPoolSize accepts one or more. Non-numeric or out-of-range text is dropped.
            if (!string.IsNullOrEmpty(builder.ConnectTimeout) && int.TryParse(builder.ConnectTimeout, out var connectTimeout) && 0 <= connectTimeout)
            {
                builderToFill.ConnectTimeout = connectTimeout;
            }

            // Enlist and Pooling are copied only when turned off, because only false or no sets
            // them. Any other text leaves them at the builder's default after Clear.
            if (!string.IsNullOrEmpty(builder.Enlist))
            {
                string value = builder.Enlist.Trim().ToLowerInvariant();
                ReadOnlySpan<string> falseValues = ["false", "no"];
                if (falseValues.Contains(value))
                {
                    builderToFill.Enlist = false;
                }
            }

            if (!string.IsNullOrEmpty(builder.LoadBalanceTimeout) && int.TryParse(builder.LoadBalanceTimeout, out var loadBalanceTimeout) && 0 <= loadBalanceTimeout)
            {
                builderToFill.LoadBalanceTimeout = loadBalanceTimeout;
            }

            if (!string.IsNullOrEmpty(builder.MinPoolSize) && int.TryParse(builder.MinPoolSize, out var minPoolSize) && 0 <= minPoolSize)
            {
                builderToFill.MinPoolSize = minPoolSize;
            }

            if (!string.IsNullOrEmpty(builder.MaxPoolSize) && int.TryParse(builder.MaxPoolSize, out var maxPoolSize) && 1 <= maxPoolSize)
            {
                builderToFill.MaxPoolSize = maxPoolSize;
            }

            if (!string.IsNullOrEmpty(builder.Pooling))
            {
                string value = builder.Pooling.Trim().ToLowerInvariant();
                ReadOnlySpan<string> falseValues = ["false", "no"];
                if (falseValues.Contains(value))
                {
                    builderToFill.Pooling = false;
                }
            }

            if (!string.IsNullOrEmpty(builder.Replication))
            {
                string value = builder.Replication.Trim().ToLowerInvariant();
                ReadOnlySpan<string> trueValues = ["true", "yes"];
                if (trueValues.Contains(value))
                {
                    builderToFill.Replication = true;
                }
            }

            if (!string.IsNullOrEmpty(builder.TrustServerCertificate))
            {
                string value = builder.TrustServerCertificate.Trim().ToLowerInvariant();
                ReadOnlySpan<string> trueValues = ["true", "yes"];
                if (trueValues.Contains(value))
                {
                    builderToFill.TrustServerCertificate = true;
                }
            }

            if (!string.IsNullOrEmpty(builder.FailoverPartner))
            {
                builderToFill.FailoverPartner = builder.FailoverPartner;
            }

            if (!string.IsNullOrEmpty(builder.UserInstance))
            {
                string value = builder.UserInstance.Trim().ToLowerInvariant();
                ReadOnlySpan<string> trueValues = ["true", "yes"];
                if (trueValues.Contains(value))
                {
                    builderToFill.UserInstance = true;
                }
            }
        }

        /// <summary>
        /// Lists the SQL Server keywords with every property typed as string, so the text read from
        /// the string is held without conversion. Each KeywordAttribute gives one spelling tied to
        /// its property, for example server and addr for DataSource.
        /// </summary>
        private class FuzzySqlConnectionStringBuilder : Stimulsoft.Database.StiConnectionStringBuilderBase
        {
            [KeywordAttribute("Data Source")]
            [KeywordAttribute("addr")]
            [KeywordAttribute("address")]
            [KeywordAttribute("network address")]
            [KeywordAttribute("server")]
            public string DataSource { get; set; }

            [KeywordAttribute("Integrated Security")]
            [KeywordAttribute("trusted_connection")]
            public string IntegratedSecurity { get; set; }

            [KeywordAttribute("User ID")]
            [KeywordAttribute("uid")]
            [KeywordAttribute("user")]
            public string UserID { get; internal set; }

            [KeywordAttribute("Password")]
            [KeywordAttribute("pwd")]
            public string Password { get; internal set; }

            [KeywordAttribute("Persist Security Info")]
            [KeywordAttribute("persistsecurityinfo")]
            public string PersistSecurityInfo { get; internal set; }

            [KeywordAttribute("Initial Catalog")]
            [KeywordAttribute("database")]
            public string InitialCatalog { get; internal set; }

            [KeywordAttribute("AttachDBFilename")]
            [KeywordAttribute("extended properties")]
            [KeywordAttribute("initial file name")]
            public string AttachDBFilename { get; internal set; }

            [KeywordAttribute("MultipleActiveResultSets")]
            public string MultipleActiveResultSets { get; internal set; }

            [KeywordAttribute("Network Library")]
            [KeywordAttribute("net")]
            [KeywordAttribute("network")]
            public string NetworkLibrary { get; internal set; }

            [KeywordAttribute("Packet Size")]
            public string PacketSize { get; internal set; }

            [KeywordAttribute("Type System Version")]
            public string TypeSystemVersion { get; internal set; }

            [KeywordAttribute("Application Name")]
            [KeywordAttribute("app")]
            public string ApplicationName { get; internal set; }

            [KeywordAttribute("Workstation ID")]
            [KeywordAttribute("wsid")]
            public string WorkstationID { get; internal set; }

            [KeywordAttribute("Asynchronous Processing")]
            [KeywordAttribute("async")]
            public string AsynchronousProcessing { get; internal set; }

            [KeywordAttribute("Connect Timeout")]
            [KeywordAttribute("connection timeout")]
            [KeywordAttribute("timeout")]
            public string ConnectTimeout { get; internal set; }

            [KeywordAttribute("Enlist")]
            public string Enlist { get; internal set; }

            [KeywordAttribute("Load Balance Timeout")]
            [KeywordAttribute("connection lifetime")]
            public string LoadBalanceTimeout { get; internal set; }

            [KeywordAttribute("Min Pool Size")]
            public string MinPoolSize { get; internal set; }

            [KeywordAttribute("Max Pool Size")]
            public string MaxPoolSize { get; internal set; }

            [KeywordAttribute("Pooling")]
            public string Pooling { get; internal set; }

            [KeywordAttribute("Replication")]
            public string Replication { get; internal set; }

            [KeywordAttribute("TrustServerCertificate")]
            public string TrustServerCertificate { get; internal set; }

            [KeywordAttribute("Context Connection")]
            public string ContextConnection { get; internal set; }

            [KeywordAttribute("Failover Partner")]
            public string FailoverPartner { get; internal set; }

            [KeywordAttribute("User Instance")]
            public string UserInstance { get; internal set; }
        }
    }
}
