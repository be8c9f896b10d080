/*
 * Works on SQL Server connection strings in three ways: it finds the keywords a SqlClient
 * SqlConnectionStringBuilder rejects, it merges keyword pairs back into a connection string, and
 * it recovers what it can from a string the SqlClient builder cannot take whole. The recovery path
 * loads the text into the nested string-only builder and clears the target
 * SqlConnectionStringBuilder. It then copies each property across only after a small parser or
 * range check accepts it, so one bad value leaves that setting at its default instead of failing
 * the whole string. The static word lists and the authentication map feed those parsers, and
 * nothing is kept between calls.
 */
using Microsoft.Data.SqlClient;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Stimulsoft.Database.Connection.Helpers
{
    internal static class StiSqlConnectionStringParseHelper
    {
        /// <summary>
        /// Returns the keyword/value pairs of a connection string that a SqlConnectionStringBuilder
        /// will not take. Example: for "Server=db;Foo=1" the result is {Foo: "1"}, because
        /// assigning Server succeeds while Foo throws. The catch takes every exception, so a known
        /// keyword whose value the SqlClient builder rejects, such as a non-numeric Connect
        /// Timeout, is returned as well.
        /// </summary>
        internal static Dictionary<string, string> GetUnsupportedKeywords(string connectionString)
        {
            // Keys compare without regard to case, so a lookup finds an entry whatever case the
            // caller uses.
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Null, empty or whitespace input yields an empty dictionary, never null.
            if (string.IsNullOrWhiteSpace(connectionString))
                return result;

            // The general DbConnectionStringBuilder accepts any keyword, so it splits the text
            // into pairs without judging whether SqlClient knows them.
            var setBuilder = new DbConnectionStringBuilder();

            try
            {
                setBuilder.ConnectionString = connectionString;
            }
            catch (ArgumentException)
            {
                // A string the general builder cannot parse at all also yields an empty dictionary
                // instead of an exception.
                return result;
            }

            // This builder serves only as a probe; what is assigned to it is thrown away.
            var testBuilder = new SqlConnectionStringBuilder();

            foreach (string key in setBuilder.Keys)
            {
                // The general builder returns values as objects; ToString turns them into the text
                // stored in the result, and a null value stays null.
                string value = setBuilder[key]?.ToString();

                try
                {
                    // The SqlClient indexer throws for an unknown keyword or an unacceptable
                    // value, and that throw is what marks a pair as unsupported.
                    testBuilder[key] = value;
                }
                catch (Exception)
                {
                    result[key] = value;
                }
            }

            return result;
        }

        /// <summary>
        /// Adds or overwrites each pair from keywords in connectionString and returns the rebuilt
        /// text. The dictionary has the same shape as the result of GetUnsupportedKeywords, so
        /// pairs taken out there can be put back here. Null or empty keywords return the input
        /// untouched without parsing it; otherwise a malformed connectionString makes the
        /// DbConnectionStringBuilder setter throw, since nothing here catches it.
        /// </summary>
        internal static string AppendKeywords(string connectionString, Dictionary<string, string> keywords)
        {
            if (keywords == null || keywords.Count == 0)
            {
                return connectionString;
            }

            var setBuilder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString
            };

            foreach (var keyValuePair in keywords)
            {
                // The indexer replaces an existing value whose keyword matches without regard to
                // case, instead of adding a second entry.
                setBuilder[keyValuePair.Key] = keyValuePair.Value;
            }

            // The text is regenerated from the parsed pairs, so spacing and quoting can differ
            // from the input even for pairs that were not touched.
            return setBuilder.ConnectionString;
        }

        /// <summary>
        /// Extracts valid properties from an incorrect connection string into an SqlConnectionStringBuilder using a
        /// fuzzy connection string builder.
        /// </summary>
        internal static void TryExtractValidPropertiesToBuilder(string incorrectString, SqlConnectionStringBuilder builderToFill)
        {
            // Empty or whitespace input returns before Clear, so builderToFill keeps whatever it
            // already held.
            if (string.IsNullOrWhiteSpace(incorrectString))
            {
                return;
            }

            // Its properties are plain strings, so values stay unparsed here until the checks
            // below decide which of them can be assigned.
            var fuzzyBuilder = new StiSqlConnectionStringBuilder() { ConnectionString = incorrectString };

            // Clearing first means the result holds only what this string supplies; any setting
            // not recovered below stays at the SqlClient default.
            builderToFill.Clear();

            // These three helpers set properties that the list below never sets, so running them
            // first does not affect what the list assigns.
            ExtractPropertiesForNotNetFramework452(fuzzyBuilder, builderToFill);
            ExtractPropertiesForNetCore(fuzzyBuilder, builderToFill);
            ExtractPropertiesForNet6(fuzzyBuilder, builderToFill);

            // Only the words ReadWrite and ReadOnly, in any case, are taken; anything else leaves
            // the intent at its default.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ApplicationIntent)
                && TryExtractApplicationIntent(fuzzyBuilder.ApplicationIntent, out ApplicationIntent applicationIntent))
            {
                builderToFill.ApplicationIntent = applicationIntent;
            }

            // Application name and attach file name are copied verbatim whenever they are
            // non-empty.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ApplicationName))
            {
                builderToFill.ApplicationName = fuzzyBuilder.ApplicationName;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.AttachDBFilename))
            {
                builderToFill.AttachDBFilename = fuzzyBuilder.AttachDBFilename;
            }

            // The count must parse and lie in 0 to 255; for example "300" parses but fails the
            // range check, so the retry count keeps its default.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectRetryCount)
                && int.TryParse(fuzzyBuilder.ConnectRetryCount, out int valueConnectRetryCount)
                && valueConnectRetryCount >= 0 && valueConnectRetryCount <= 255)
            {
                builderToFill.ConnectRetryCount = valueConnectRetryCount;
            }

            // The interval must lie in 1 to 60, so 0 or 90 is dropped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectRetryInterval)
                && int.TryParse(fuzzyBuilder.ConnectRetryInterval, out int valueConnectRetryInterval)
                && valueConnectRetryInterval >= 1 && valueConnectRetryInterval <= 60)
            {
                builderToFill.ConnectRetryInterval = valueConnectRetryInterval;
            }

            // Negative timeouts are dropped, and int.TryParse also rejects text such as "30s" or a
            // number beyond the Int32 range, leaving the default.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectTimeout)
                && int.TryParse(fuzzyBuilder.ConnectTimeout, out int valueConnectTimeout)
                && valueConnectTimeout >= 0)
            {
                builderToFill.ConnectTimeout = valueConnectTimeout;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.CurrentLanguage))
            {
                builderToFill.CurrentLanguage = fuzzyBuilder.CurrentLanguage;
            }

            // The data source is taken exactly as written, including anything after the host name.
            if (!string.IsNullOrEmpty(fuzzyBuilder.DataSource))
            {
                builderToFill.DataSource = fuzzyBuilder.DataSource;
            }

            // Boolean settings go through TryExtractBoolValue, which knows only true, yes, false
            // and no, so a value such as "1" is skipped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.Encrypt)
                && TryExtractBoolValue(fuzzyBuilder.Encrypt, out bool valueEncrypt))
            {
                builderToFill.Encrypt = valueEncrypt;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.Enlist)
                && TryExtractBoolValue(fuzzyBuilder.Enlist, out bool valueEnlist))
            {
                builderToFill.Enlist = valueEnlist;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.FailoverPartner))
            {
                builderToFill.FailoverPartner = fuzzyBuilder.FailoverPartner;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.InitialCatalog))
            {
                builderToFill.InitialCatalog = fuzzyBuilder.InitialCatalog;
            }

            // Integrated security also takes SSPI, in any case, as true.
            if (!string.IsNullOrEmpty(fuzzyBuilder.IntegratedSecurity)
                && TryExtractIntegratedSecurityValue(fuzzyBuilder.IntegratedSecurity, out bool valueIntegratedSecurity))
            {
                builderToFill.IntegratedSecurity = valueIntegratedSecurity;
            }

            // Load balance timeout and min pool size need zero or more, and max pool size needs at
            // least one.
            if (!string.IsNullOrEmpty(fuzzyBuilder.LoadBalanceTimeout)
                && int.TryParse(fuzzyBuilder.LoadBalanceTimeout, out int valueLoadBalanceTimeout)
                && valueLoadBalanceTimeout >= 0)
            {
                builderToFill.LoadBalanceTimeout = valueLoadBalanceTimeout;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MaxPoolSize)
                && int.TryParse(fuzzyBuilder.MaxPoolSize, out int valueMaxPoolSize)
                && valueMaxPoolSize >= 1)
            {
                builderToFill.MaxPoolSize = valueMaxPoolSize;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MinPoolSize)
                && int.TryParse(fuzzyBuilder.MinPoolSize, out int valueMinPoolSize)
                && valueMinPoolSize >= 0)
            {
                builderToFill.MinPoolSize = valueMinPoolSize;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MultipleActiveResultSets)
                && TryExtractBoolValue(fuzzyBuilder.MultipleActiveResultSets, out bool valueMultipleActiveResultSets))
            {
                builderToFill.MultipleActiveResultSets = valueMultipleActiveResultSets;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MultiSubnetFailover)
                && TryExtractBoolValue(fuzzyBuilder.MultiSubnetFailover, out bool valueMultiSubnetFailover))
            {
                builderToFill.MultiSubnetFailover = valueMultiSubnetFailover;
            }

            // Packet size must lie in 512 to 32768, so 256 or 65536 are skipped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.PacketSize)
                && int.TryParse(fuzzyBuilder.PacketSize, out int valuePacketSize)
                && valuePacketSize >= 512 && valuePacketSize <= 32768)
            {
                builderToFill.PacketSize = valuePacketSize;
            }

            // Text settings such as the password are copied verbatim, with no trimming or
            // checking.
            if (!string.IsNullOrEmpty(fuzzyBuilder.Password))
            {
                builderToFill.Password = fuzzyBuilder.Password;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.PersistSecurityInfo)
                && TryExtractBoolValue(fuzzyBuilder.PersistSecurityInfo, out bool valuePersistSecurityInfo))
            {
                builderToFill.PersistSecurityInfo = valuePersistSecurityInfo;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.Pooling)
                && TryExtractBoolValue(fuzzyBuilder.Pooling, out bool valuePooling))
            {
                builderToFill.Pooling = valuePooling;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.Replication)
                && TryExtractBoolValue(fuzzyBuilder.Replication, out bool valueReplication))
            {
                builderToFill.Replication = valueReplication;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.TransactionBinding))
            {
                builderToFill.TransactionBinding = fuzzyBuilder.TransactionBinding;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.TrustServerCertificate)
                && TryExtractBoolValue(fuzzyBuilder.TrustServerCertificate, out bool valueTrustServerCertificate))
            {
                builderToFill.TrustServerCertificate = valueTrustServerCertificate;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.TypeSystemVersion))
            {
                builderToFill.TypeSystemVersion = fuzzyBuilder.TypeSystemVersion;
            }

            // User ID and password are set independently, so a string carrying only one of them
            // yields a builder with only that one.
            if (!string.IsNullOrEmpty(fuzzyBuilder.UserID))
            {
                builderToFill.UserID = fuzzyBuilder.UserID;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.UserInstance)
                && TryExtractBoolValue(fuzzyBuilder.UserInstance, out bool valueUserInstance))
            {
                builderToFill.UserInstance = valueUserInstance;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.WorkstationID))
            {
                builderToFill.WorkstationID = fuzzyBuilder.WorkstationID;
            }
        }

        /// <summary>
        /// Words that mean true and false for ordinary boolean settings, compared after trimming
        /// and without regard to case.
        /// </summary>
        private static readonly string[] BoolTrueStrings = new string[] { "true", "yes" };

        private static readonly string[] BoolFalseStrings = new string[] { "false", "no" };

        /// <summary>
        /// The integrated-security lists add sspi to the true words; the false words match the
        /// ordinary boolean list.
        /// </summary>
        private static readonly string[] IntegratedSecurityTrueStrings = new string[] { "true", "yes", "sspi" };

        private static readonly string[] IntegratedSecurityFalseStrings = new string[] { "false", "no" };

        /// <summary>
        /// Maps each authentication method, spelled with and without spaces, to its SqlClient
        /// value; lookups ignore case, so "Active Directory Default" and "ACTIVEDIRECTORYDEFAULT"
        /// give the same result.
        /// </summary>
        private static readonly Dictionary<string, SqlAuthenticationMethod> stringToAuthMethod = new Dictionary<string, SqlAuthenticationMethod>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "sql password", SqlAuthenticationMethod.SqlPassword},
            { "sqlpassword", SqlAuthenticationMethod.SqlPassword },
            { "active directory password", SqlAuthenticationMethod.ActiveDirectoryPassword},
            { "activedirectorypassword", SqlAuthenticationMethod.ActiveDirectoryPassword},
            { "active directory integrated", SqlAuthenticationMethod.ActiveDirectoryIntegrated},
            { "activedirectoryintegrated", SqlAuthenticationMethod.ActiveDirectoryIntegrated},
            { "active directory interactive", SqlAuthenticationMethod.ActiveDirectoryInteractive},
            { "activedirectoryinteractive", SqlAuthenticationMethod.ActiveDirectoryInteractive},
            { "active directory service principal", SqlAuthenticationMethod.ActiveDirectoryServicePrincipal},
            { "activedirectoryserviceprincipal", SqlAuthenticationMethod.ActiveDirectoryServicePrincipal},
            { "active directory device code flow", SqlAuthenticationMethod.ActiveDirectoryDeviceCodeFlow },
            { "activedirectorydevicecodeflow", SqlAuthenticationMethod.ActiveDirectoryDeviceCodeFlow },
            { "active directory managed identity", SqlAuthenticationMethod.ActiveDirectoryManagedIdentity},
            { "activedirectorymanagedidentity", SqlAuthenticationMethod.ActiveDirectoryManagedIdentity},
            { "active directory msi", SqlAuthenticationMethod.ActiveDirectoryMSI},
            { "activedirectorymsi", SqlAuthenticationMethod.ActiveDirectoryMSI},
            { "active directory default", SqlAuthenticationMethod.ActiveDirectoryDefault},
            { "activedirectorydefault", SqlAuthenticationMethod.ActiveDirectoryDefault},
        };

        /// <summary>
        /// Holds each recognised setting as an unparsed string. Each property's Keyword attributes
        /// list the names it goes by; for example, DataSource lists Data Source, addr, address,
        /// network address and server. A property left null or empty is treated as absent by the
        /// copy code.
        /// </summary>
        private class StiSqlConnectionStringBuilder : StiConnectionStringBuilderBase
        {
            [Keyword("Failover Partner SPN")]
            [Keyword("FailoverPartnerSPN")]
            public string FailoverPartnerSPN { get; set; }

            [Keyword("Host Name In Certificate")]
            [Keyword("HostNameInCertificiate")]
            public string HostNameInCertificate { get; set; }

            [Keyword("Server SPN")]
            [Keyword("ServerSPN")]
            public string ServerSPN { get; set; }

            [Keyword("Server Certificate")]
            [Keyword("ServerCertificate")]
            public string ServerCertificate { get; set; }

            [Keyword("Attestation Protocol")]
            public string AttestationProtocol { get; set; }

            [Keyword("Command Timeout")]
            public string CommandTimeout { get; set; }

            [Keyword("IP Address Preference")]
            [Keyword("IPAddressPreference")]
            public string IPAddressPreference { get; set; }

            [Keyword("Asynchronous Processing")]
            [Keyword("async")]
            public string AsynchronousProcessing { get; set; }

            [Keyword("Context Connection")]
            public string ContextConnection { get; set; }

            [Keyword("Network Library")]
            [Keyword("net")]
            [Keyword("network")]
            public string NetworkLibrary { get; set; }

            [Keyword("Authentication")]
            public string Authentication { get; set; }

            [Keyword("Column Encryption Setting")]
            public string ColumnEncryptionSetting { get; set; }

            [Keyword("Enclave Attestation Url")]
            public string EnclaveAttestationUrl { get; set; }

            [Keyword("PoolBlockingPeriod")]
            [Keyword("Pool Blocking Period")]
            public string PoolBlockingPeriod { get; set; }

            [Keyword("TransparentNetworkIPResolution")]
            [Keyword("Transparent Network IP Resolution")]
            public string TransparentNetworkIPResolution { get; set; }

            [Keyword("ApplicationIntent")]
            [Keyword("Application Intent")]
            public string ApplicationIntent { get; set; }

            [Keyword("Application Name")]
            [Keyword("app")]
            public string ApplicationName { get; set; }

            [Keyword("AttachDbFilename")]
            [Keyword("extended properties")]
            [Keyword("initial file name")]
            public string AttachDBFilename { get; set; }

            [Keyword("ConnectRetryCount")]
            [Keyword("Connect Retry Count")]
            public string ConnectRetryCount { get; set; }

            [Keyword("ConnectRetryInterval")]
            [Keyword("Connect Retry Interval")]
            public string ConnectRetryInterval { get; set; }

            [Keyword("Connect Timeout")]
            [Keyword("connection timeout")]
            [Keyword("timeout")]
            public string ConnectTimeout { get; set; }

            [Keyword("Current Language")]
            [Keyword("language")]
            public string CurrentLanguage { get; set; }

            [Keyword("Data Source")]
            [Keyword("addr")]
            [Keyword("address")]
            [Keyword("network address")]
            [Keyword("server")]
            public string DataSource { get; set; }

            [Keyword("Encrypt")]
            public string Encrypt { get; set; }

            [Keyword("Enlist")]
            public string Enlist { get; set; }

            [Keyword("Failover Partner")]
            public string FailoverPartner { get; set; }

            [Keyword("Initial Catalog")]
            [Keyword("database")]
            public string InitialCatalog { get; set; }

            [Keyword("Integrated Security")]
            [Keyword("trusted_connection")]
            public string IntegratedSecurity { get; set; }

            [Keyword("Load Balance Timeout")]
            [Keyword("connection lifetime")]
            public string LoadBalanceTimeout { get; set; }

            [Keyword("Max Pool Size")]
            public string MaxPoolSize { get; set; }

            [Keyword("Min Pool Size")]
            public string MinPoolSize { get; set; }

            [Keyword("MultipleActiveResultSets")]
            [Keyword("Multiple Active Result Sets")]
            public string MultipleActiveResultSets { get; set; }

            [Keyword("MultiSubnetFailover")]
            [Keyword("Multi Subnet Failover")]
            public string MultiSubnetFailover { get; set; }

            [Keyword("Packet Size")]
            public string PacketSize { get; set; }

            [Keyword("Password")]
            [Keyword("pwd")]
            public string Password { get; set; }

            [Keyword("Persist Security Info")]
            [Keyword("persistsecurityinfo")]
            public string PersistSecurityInfo { get; set; }

            [Keyword("Pooling")]
            public string Pooling { get; set; }

            [Keyword("Replication")]
            public string Replication { get; set; }

            [Keyword("Transaction Binding")]
            public string TransactionBinding { get; set; }

            [Keyword("TrustServerCertificate")]
            [Keyword("Trust Server Certificate")]
            public string TrustServerCertificate { get; set; }

            [Keyword("Type System Version")]
            public string TypeSystemVersion { get; set; }

            [Keyword("User ID")]
            [Keyword("uid")]
            [Keyword("user")]
            public string UserID { get; set; }

            [Keyword("User Instance")]
            public string UserInstance { get; set; }

            [Keyword("Workstation ID")]
            [Keyword("wsid")]
            public string WorkstationID { get; set; }
        }

        /// <summary>
        /// Accepts the trimmed single words ReadWrite or ReadOnly in any case, so the spaced form
        /// "Read Only" does not match. On failure the out value is ReadWrite, which the caller
        /// ignores because it assigns only when this returns true.
        /// </summary>
        private static bool TryExtractApplicationIntent(string possibleIntentString, out ApplicationIntent intent)
        {
            possibleIntentString = possibleIntentString.Trim();

            if ("readwrite".Equals(possibleIntentString, StringComparison.OrdinalIgnoreCase))
            {
                intent = ApplicationIntent.ReadWrite;
                return true;
            }
            if ("readonly".Equals(possibleIntentString, StringComparison.OrdinalIgnoreCase))
            {
                intent = ApplicationIntent.ReadOnly;
                return true;
            }

            intent = ApplicationIntent.ReadWrite;
            return false;
        }

        /// <summary>
        /// Trims, then tests the true list before the false list; for example " YES " sets true and
        /// returns true, while "1" returns false with value false, so the caller leaves the setting
        /// alone.
        /// </summary>
        private static bool TryExtractBoolValue(string possibleBoolString, out bool value)
        {
            possibleBoolString = possibleBoolString.Trim();

            if (BoolTrueStrings.Contains(possibleBoolString, StringComparer.OrdinalIgnoreCase))
            {
                value = true;
                return true;
            }

            if (BoolFalseStrings.Contains(possibleBoolString, StringComparer.OrdinalIgnoreCase))
            {
                value = false;
                return true;
            }

            value = false;
            return false;
        }

        /// <summary>
        /// Works like TryExtractBoolValue with sspi added to the true words, so "SSPI" gives true.
        /// </summary>
        private static bool TryExtractIntegratedSecurityValue(string possibleSecurityString, out bool integratedSecurity)
        {
            possibleSecurityString = possibleSecurityString.Trim();

            if (IntegratedSecurityTrueStrings.Contains(possibleSecurityString, StringComparer.OrdinalIgnoreCase))
            {
                integratedSecurity = true;
                return true;
            }

            if (IntegratedSecurityFalseStrings.Contains(possibleSecurityString, StringComparer.OrdinalIgnoreCase))
            {
                integratedSecurity = false;
                return true;
            }

            integratedSecurity = false;
            return false;
        }

        /// <summary>
        /// Copies authentication, column encryption and pool blocking period only when their
        /// parsers accept the text; the enclave attestation URL is copied as is.
        /// </summary>
        private static void ExtractPropertiesForNotNetFramework452(
            StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            if (!string.IsNullOrEmpty(fuzzyBuilder.Authentication)
                && TryExtractAuthenticationMethod(fuzzyBuilder.Authentication, out SqlAuthenticationMethod authenticationMethod))
            {
                builderToFill.Authentication = authenticationMethod;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.ColumnEncryptionSetting)
                && TryExtractColumnEncryption(fuzzyBuilder.ColumnEncryptionSetting, out SqlConnectionColumnEncryptionSetting columnEncryptionSetting))
            {
                builderToFill.ColumnEncryptionSetting = columnEncryptionSetting;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.EnclaveAttestationUrl))
            {
                builderToFill.EnclaveAttestationUrl = fuzzyBuilder.EnclaveAttestationUrl;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.PoolBlockingPeriod)
                && TryExtractPoolBlockingPeriodValue(fuzzyBuilder.PoolBlockingPeriod, out PoolBlockingPeriod poolBlockingPeriodValue))
            {
                builderToFill.PoolBlockingPeriod = poolBlockingPeriodValue;
            }
        }

        /// <summary>
        /// Copies the attestation protocol and the IP address preference through their parsers, and
        /// the command timeout when it parses to zero or more.
        /// </summary>
        private static void ExtractPropertiesForNetCore(
            StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            if (!string.IsNullOrEmpty(fuzzyBuilder.AttestationProtocol)
                && TryExtractAttestationProtocol(fuzzyBuilder.AttestationProtocol, out SqlConnectionAttestationProtocol attestationProtocol))
            {
                builderToFill.AttestationProtocol = attestationProtocol;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.CommandTimeout)
                && int.TryParse(fuzzyBuilder.CommandTimeout, out int commandTimeout)
                && commandTimeout >= 0)
            {
                builderToFill.CommandTimeout = commandTimeout;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.IPAddressPreference)
                && TryExtractIpAddressPreference(fuzzyBuilder.IPAddressPreference, out SqlConnectionIPAddressPreference ipAddressPreference))
            {
                builderToFill.IPAddressPreference = ipAddressPreference;
            }
        }

        /// <summary>
        /// Copies four certificate and SPN text settings verbatim whenever they are non-empty.
        /// </summary>
        private static void ExtractPropertiesForNet6(
            StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            if (!string.IsNullOrEmpty(fuzzyBuilder.FailoverPartnerSPN))
            {
                builderToFill.FailoverPartnerSPN = fuzzyBuilder.FailoverPartnerSPN;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.HostNameInCertificate))
            {
                builderToFill.HostNameInCertificate = fuzzyBuilder.HostNameInCertificate;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.ServerSPN))
            {
                builderToFill.ServerSPN = fuzzyBuilder.ServerSPN;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.ServerCertificate))
            {
                builderToFill.ServerCertificate = fuzzyBuilder.ServerCertificate;
            }
        }

        /// <summary>
        /// Trims, removes one pair of enclosing double quotes, then looks up the rest in
        /// stringToAuthMethod. Example: the quoted text "Sql Password" loses its quotes, matches
        /// without regard to case and yields SqlPassword.
        /// </summary>
        private static bool TryExtractAuthenticationMethod(string possibleMethodString, out SqlAuthenticationMethod method)
        {
            possibleMethodString = possibleMethodString.Trim();
            string marks = "\"";

            if (possibleMethodString.StartsWith(marks)
                && possibleMethodString.EndsWith(marks))
            {
                // A lone quote character both starts and ends with a quote; without this check
                // Substring(1, -1) would throw.
                if (possibleMethodString.Length == 1)
                {
                    method = default;
                    return false;
                }

                possibleMethodString = possibleMethodString.Substring(1, possibleMethodString.Length - 2);
            }

            // An unknown name returns false and leaves method at its default.
            return stringToAuthMethod.TryGetValue(possibleMethodString, out method);
        }

        private static bool TryExtractColumnEncryption(string possibleEncryptionString,
            out SqlConnectionColumnEncryptionSetting columnEncryption)
        {
            // Accepts enabled or disabled after trimming, in any case; on failure it reports
            // Disabled and returns false.
            possibleEncryptionString = possibleEncryptionString.Trim().ToLowerInvariant();

            if ("enabled".Equals(possibleEncryptionString, StringComparison.InvariantCultureIgnoreCase))
            {
                columnEncryption = SqlConnectionColumnEncryptionSetting.Enabled;
                return true;
            }

            if ("disabled".Equals(possibleEncryptionString, StringComparison.InvariantCultureIgnoreCase))
            {
                columnEncryption = SqlConnectionColumnEncryptionSetting.Disabled;
                return true;
            }

            columnEncryption = SqlConnectionColumnEncryptionSetting.Disabled;
            return false;
        }

        private static bool TryExtractPoolBlockingPeriodValue(string possiblePeriodString, out PoolBlockingPeriod poolBlockingPeriod)
        {
            // Accepts Auto, AlwaysBlock and NeverBlock as single words after trimming; on failure
            // the out value is Auto.
            possiblePeriodString = possiblePeriodString.Trim();

            if ("auto".Equals(possiblePeriodString, StringComparison.OrdinalIgnoreCase))
            {
                poolBlockingPeriod = PoolBlockingPeriod.Auto;
                return true;
            }
            if ("alwaysblock".Equals(possiblePeriodString, StringComparison.OrdinalIgnoreCase))
            {
                poolBlockingPeriod = PoolBlockingPeriod.AlwaysBlock;
                return true;
            }
            if ("neverblock".Equals(possiblePeriodString, StringComparison.OrdinalIgnoreCase))
            {
                poolBlockingPeriod = PoolBlockingPeriod.NeverBlock;
                return true;
            }

            poolBlockingPeriod = PoolBlockingPeriod.Auto;
            return false;
        }

        private static bool TryExtractAttestationProtocol(string possibleProtocolString, out SqlConnectionAttestationProtocol protocol)
        {
            // Matches AAS, None or HGS in any case against the whole value as received, with no
            // trimming in this method; anything else gives NotSpecified and false.
            if ("aas".Equals(possibleProtocolString, StringComparison.InvariantCultureIgnoreCase))
            {
                protocol = SqlConnectionAttestationProtocol.AAS;
                return true;
            }
            if ("none".Equals(possibleProtocolString, StringComparison.InvariantCultureIgnoreCase))
            {
                protocol = SqlConnectionAttestationProtocol.None;
                return true;
            }
            if ("hgs".Equals(possibleProtocolString, StringComparison.InvariantCultureIgnoreCase))
            {
                protocol = SqlConnectionAttestationProtocol.HGS;
                return true;
            }

            protocol = SqlConnectionAttestationProtocol.NotSpecified;
            return false;
        }

        private static bool TryExtractIpAddressPreference(string possiblePreferenceString,
            out SqlConnectionIPAddressPreference preference)
        {
            // Matches IPv4First, IPv6First or UsePlatformDefault in any case against the value as
            // received; a miss returns false with IPv4First as the out value.
            if ("ipv4first".Equals(possiblePreferenceString, StringComparison.InvariantCultureIgnoreCase))
            {
                preference = SqlConnectionIPAddressPreference.IPv4First;
                return true;
            }
            if ("ipv6first".Equals(possiblePreferenceString, StringComparison.InvariantCultureIgnoreCase))
            {
                preference = SqlConnectionIPAddressPreference.IPv6First;
                return true;
            }
            if ("useplatformdefault".Equals(possiblePreferenceString, StringComparison.InvariantCultureIgnoreCase))
            {
                preference = SqlConnectionIPAddressPreference.UsePlatformDefault;
                return true;
            }

            preference = SqlConnectionIPAddressPreference.IPv4First;
            return false;
        }
    }
}
