/*
 * Recovers a SqlConnectionStringBuilder from connection string text that the builder itself might
 * reject. TryExtractValidPropertiesToBuilder parses the raw text with the private
 * StiSqlConnectionStringBuilder, whose string properties each list the keyword spellings they
 * accept. It then clears the target builder and copies values across one property at a time. Each
 * value passes through a Try helper or a range check first, so text that cannot be understood is
 * skipped and that property keeps its default, while the rest of the string is still used.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Stimulsoft.Base;

namespace Stimulsoft.Database.Connection.Helpers
{
    // this class tries to search for as many properties in SQL Connection string as possible.
    // it uses longer keywords and some keywords that are not defined in SqlConnectionStringBuilder class.
    // your data after using this class won't look the same - class tries to keep as much data as possible.
    // The best way is to try to build SqlConnection string manually, using SqlConnectionStringBuilder.
    // This class is used only to build SqlConnectionStringBuilder because not every SqlConnection string,
    // not generated automatically, will pass Sql connection string builder filter.
    internal static class StiSqlConnectionStringParseHelper
    {
        #region Fields

        /// <summary>
        /// Accepted spellings for ordinary boolean keywords, compared after trimming and ignoring
        /// case. Anything else, such as "1" or "on", is treated as unreadable, and that property is
        /// skipped.
        /// </summary>
        private static readonly string[] BoolTrueStrings = { "true", "yes" };
        private static readonly string[] BoolFalseStrings = { "false", "no" };

        /// <summary>
        /// Integrated Security has its own tables because it also takes "sspi" as true. Plain
        /// boolean keywords would reject that value.
        /// </summary>
        private static readonly string[] IntegratedSecurityTrueStrings = { "true", "yes", "sspi" };
        private static readonly string[] IntegratedSecurityFalseStrings = { "false", "no" };

        /// <summary>
        /// Maps Authentication text to the enum, ignoring case. It holds both the spaced and the
        /// run-together form of each method, so "Active Directory Password" and
        /// "activedirectorypassword" resolve to the same value. Other methods are absent, so the
        /// lookup rejects them and the Authentication property is left unset.
        /// </summary>
        private static readonly Dictionary<string, SqlAuthenticationMethod> stringToAuthMethod =
            new Dictionary<string, SqlAuthenticationMethod>(StringComparer.InvariantCultureIgnoreCase)
            {
                { "sql password", SqlAuthenticationMethod.SqlPassword },
                { "sqlpassword", SqlAuthenticationMethod.SqlPassword },
                { "active directory password", SqlAuthenticationMethod.ActiveDirectoryPassword },
                { "activedirectorypassword", SqlAuthenticationMethod.ActiveDirectoryPassword },
                { "active directory integrated", SqlAuthenticationMethod.ActiveDirectoryIntegrated },
                { "activedirectoryintegrated", SqlAuthenticationMethod.ActiveDirectoryIntegrated },
                { "active directory interactive", SqlAuthenticationMethod.ActiveDirectoryInteractive },
                { "activedirectoryinteractive", SqlAuthenticationMethod.ActiveDirectoryInteractive },
            };
        #endregion
        #region Methods

        /// <summary>
        /// Fills builderToFill with every value from incorrectString that can be parsed and
        /// validated. Values that cannot be parsed or are out of range are dropped silently, so the
        /// caller gets a partially filled builder rather than an exception.
        /// </summary>
        internal static void TryExtractValidPropertiesToBuilder(string incorrectString,
            SqlConnectionStringBuilder builderToFill)
        {
            // Null, empty or whitespace-only input returns here, before Clear, so builderToFill
            // keeps whatever it held before the call.
            if (string.IsNullOrWhiteSpace(incorrectString))
                return;

            // Assigning ConnectionString is what fills the keyword-tagged string properties of the
            // fuzzy builder. Every value read below is raw text that still has to be checked.
            StiSqlConnectionStringBuilder fuzzyBuilder = new StiSqlConnectionStringBuilder {
                ConnectionString = incorrectString
            };

            // Clearing comes before any copying, so values from a previous connection string
            // cannot survive into the result. Every property that is later skipped stays at its
            // default.
            builderToFill.Clear();

            // These three helpers only set properties that the checks below never touch, so their
            // position in the sequence does not change the result.
            ExtractPropertiesForNetFramework(fuzzyBuilder, builderToFill);
            ExtractPropertiesForNotNetFramework452(fuzzyBuilder, builderToFill);
            ExtractPropertiesForNetFramework472(fuzzyBuilder, builderToFill);

            System.Data.SqlClient.ApplicationIntent intent;
            // Only the exact words "readwrite" and "readonly" are accepted, so "Read Only" with a
            // space is dropped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ApplicationIntent) &&
                TryExtractApplicationIntent(fuzzyBuilder.ApplicationIntent, out intent))
            {
                builderToFill.ApplicationIntent = intent;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.ApplicationName))
                builderToFill.ApplicationName = fuzzyBuilder.ApplicationName;

            if (!string.IsNullOrEmpty(fuzzyBuilder.AttachDBFilename))
                builderToFill.AttachDBFilename = fuzzyBuilder.AttachDBFilename;

            // One intValue is reused for every numeric property. Each property is assigned only
            // inside the branch whose TryParse just wrote that value.
            int intValue;
            // The retry count must lie in 0..255. For example, "3" is copied, while "300" or "-1"
            // is dropped and the builder keeps its default.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectRetryCount) &&
                int.TryParse(fuzzyBuilder.ConnectRetryCount, out intValue) && 0 <= intValue && intValue <= 255)
            {
                builderToFill.ConnectRetryCount = intValue;
            }

            // The retry interval is kept only in 1..60, so "0" and "61" are dropped but "10" is
            // copied.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectRetryInterval) &&
                int.TryParse(fuzzyBuilder.ConnectRetryInterval, out intValue) && 1 <= intValue && intValue <= 60)
            {
                builderToFill.ConnectRetryInterval = intValue;
            }

            // Timeouts only need to be non-negative. Text such as "30s" fails TryParse and is
            // dropped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.ConnectTimeout) &&
                int.TryParse(fuzzyBuilder.ConnectTimeout, out intValue) && 0 <= intValue)
            {
                builderToFill.ConnectTimeout = intValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.CurrentLanguage))
                builderToFill.CurrentLanguage = fuzzyBuilder.CurrentLanguage;

            if (!string.IsNullOrEmpty(fuzzyBuilder.DataSource)) builderToFill.DataSource = fuzzyBuilder.DataSource;

            // One boolValue is shared by every boolean property in the same way as intValue. It is
            // read only after a successful Try call.
            bool boolValue;
            if (!string.IsNullOrEmpty(fuzzyBuilder.Encrypt) && TryExtractBoolValue(fuzzyBuilder.Encrypt, out boolValue))
            {
                builderToFill.Encrypt = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.Enlist) && TryExtractBoolValue(fuzzyBuilder.Enlist, out boolValue))
                builderToFill.Enlist = boolValue;

            if (!string.IsNullOrEmpty(fuzzyBuilder.FailoverPartner))
                builderToFill.FailoverPartner = fuzzyBuilder.FailoverPartner;

            if (!string.IsNullOrEmpty(fuzzyBuilder.InitialCatalog))
                builderToFill.InitialCatalog = fuzzyBuilder.InitialCatalog;

            // Uses the Integrated Security parser, so "SSPI" becomes true here even though the
            // shared bool parser would reject it.
            if (!string.IsNullOrEmpty(fuzzyBuilder.IntegratedSecurity) &&
                TryExtractIntegratedSecurityValue(fuzzyBuilder.IntegratedSecurity, out boolValue))
            {
                builderToFill.IntegratedSecurity = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.LoadBalanceTimeout) &&
                int.TryParse(fuzzyBuilder.LoadBalanceTimeout, out intValue) && 0 <= intValue)
            {
                builderToFill.LoadBalanceTimeout = intValue;
            }

            // The maximum pool size must be at least 1, while the minimum below may be 0. The code
            // does not compare the two with each other.
            if (!string.IsNullOrEmpty(fuzzyBuilder.MaxPoolSize) && int.TryParse(fuzzyBuilder.MaxPoolSize, out intValue) &&
                1 <= intValue)
            {
                builderToFill.MaxPoolSize = intValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MinPoolSize) && int.TryParse(fuzzyBuilder.MinPoolSize, out intValue) &&
                0 <= intValue)
            {
                builderToFill.MinPoolSize = intValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MultipleActiveResultSets) &&
                TryExtractBoolValue(fuzzyBuilder.MultipleActiveResultSets, out boolValue))
            {
                builderToFill.MultipleActiveResultSets = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.MultiSubnetFailover) &&
                TryExtractBoolValue(fuzzyBuilder.MultiSubnetFailover, out boolValue))
            {
                builderToFill.MultiSubnetFailover = boolValue;
            }

            // Packet size is accepted in 512..32768. For example, "4096" is copied, but "256" and
            // "65536" are dropped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.PacketSize) &&
                int.TryParse(fuzzyBuilder.PacketSize, out intValue) && 512 <= intValue && intValue <= 32768)
            {
                builderToFill.PacketSize = intValue;
            }

            // Text values such as the password are copied exactly as the fuzzy builder parsed
            // them. Only empty text is skipped.
            if (!string.IsNullOrEmpty(fuzzyBuilder.Password))
                builderToFill.Password = fuzzyBuilder.Password;

            if (!string.IsNullOrEmpty(fuzzyBuilder.PersistSecurityInfo) &&
                TryExtractBoolValue(fuzzyBuilder.PersistSecurityInfo, out boolValue))
            {
                builderToFill.PersistSecurityInfo = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.Pooling) && TryExtractBoolValue(fuzzyBuilder.Pooling, out boolValue))
                builderToFill.Pooling = boolValue;

            if (!string.IsNullOrEmpty(fuzzyBuilder.Replication) &&
                TryExtractBoolValue(fuzzyBuilder.Replication, out boolValue))
            {
                builderToFill.Replication = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.TransactionBinding))
                builderToFill.TransactionBinding = fuzzyBuilder.TransactionBinding;

            if (!string.IsNullOrEmpty(fuzzyBuilder.TrustServerCertificate) &&
                TryExtractBoolValue(fuzzyBuilder.TrustServerCertificate, out boolValue))
            {
                builderToFill.TrustServerCertificate = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.TypeSystemVersion))
                builderToFill.TypeSystemVersion = fuzzyBuilder.TypeSystemVersion;

            if (!string.IsNullOrEmpty(fuzzyBuilder.UserID)) builderToFill.UserID = fuzzyBuilder.UserID;

            if (!string.IsNullOrEmpty(fuzzyBuilder.UserInstance) &&
                TryExtractBoolValue(fuzzyBuilder.UserInstance, out boolValue))
            {
                builderToFill.UserInstance = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.WorkstationID))
                builderToFill.WorkstationID = fuzzyBuilder.WorkstationID;
        }

        /// <summary>
        /// Trims the input and matches it exactly against the two intent names, ignoring case.
        /// </summary>
        private static bool TryExtractApplicationIntent(string possibleIntentString, out System.Data.SqlClient.ApplicationIntent intent)
        {
            possibleIntentString = possibleIntentString.Trim();
            if ("readwrite".Equals(possibleIntentString, StringComparison.OrdinalIgnoreCase))
            {
                intent = System.Data.SqlClient.ApplicationIntent.ReadWrite;
                return true;
            }

            if ("readonly".Equals(possibleIntentString, StringComparison.OrdinalIgnoreCase))
            {
                intent = System.Data.SqlClient.ApplicationIntent.ReadOnly;
                return true;
            }

            // The out value has to be assigned on failure as well. The caller ignores it when
            // false is returned.
            intent = System.Data.SqlClient.ApplicationIntent.ReadWrite;
            return false;
        }

        /// <summary>
        /// Trims, then looks the text up in BoolTrueStrings and BoolFalseStrings, ignoring case.
        /// For example, " Yes " becomes "Yes" and gives true, " no" gives false, and "1" returns
        /// false with value false.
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
        /// Works like TryExtractBoolValue but uses the Integrated Security tables, so " sspi "
        /// gives true.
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
        #endregion
        #region Methods.NetFramework

        /// <summary>
        /// Copies Transparent Network IP Resolution when its text is one of the accepted boolean
        /// words.
        /// </summary>
        private static void ExtractPropertiesForNetFramework472(StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            bool boolValue;
            if (!string.IsNullOrEmpty(fuzzyBuilder.TransparentNetworkIPResolution) &&
                TryExtractBoolValue(fuzzyBuilder.TransparentNetworkIPResolution, out boolValue))
            {
                builderToFill.TransparentNetworkIPResolution = boolValue;
            }
        }
        #endregion
        #region Methods.NetStandard_2_0

        /// <summary>
        /// Copies the authentication method, the column encryption setting, the enclave attestation
        /// URL and the pool blocking period. Each goes through its own parser, except the URL,
        /// which is copied as text.
        /// </summary>
        private static void ExtractPropertiesForNotNetFramework452(StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            SqlAuthenticationMethod method;
            if (!string.IsNullOrEmpty(fuzzyBuilder.Authentication) &&
                TryExtractAuthenticationMethod(fuzzyBuilder.Authentication, out method))
            {
                builderToFill.Authentication = method;
            }

            System.Data.SqlClient.SqlConnectionColumnEncryptionSetting encryption;
            if (!string.IsNullOrEmpty(fuzzyBuilder.ColumnEncryptionSetting) &&
                TryExtractColumnEncryption(fuzzyBuilder.ColumnEncryptionSetting, out encryption))
            {
                builderToFill.ColumnEncryptionSetting = encryption;
            }

            // The attestation URL is copied without any format check.
            if (!string.IsNullOrEmpty(fuzzyBuilder.EnclaveAttestationUrl)) builderToFill.EnclaveAttestationUrl = fuzzyBuilder.EnclaveAttestationUrl;

            System.Data.SqlClient.PoolBlockingPeriod period;
            if (!string.IsNullOrEmpty(fuzzyBuilder.PoolBlockingPeriod) &&
                TryExtractPoolBlockingPeriodValue(fuzzyBuilder.PoolBlockingPeriod, out period))
            {
                builderToFill.PoolBlockingPeriod = period;
            }
        }
        #endregion
        #region Methods.NetFramework45

        /// <summary>
        /// Copies Asynchronous Processing, Context Connection and Network Library. The first two go
        /// through the shared bool parser, and the library goes through TryExtractNetworkLibrary.
        /// </summary>
        private static void ExtractPropertiesForNetFramework(StiSqlConnectionStringBuilder fuzzyBuilder,
            SqlConnectionStringBuilder builderToFill)
        {
            bool boolValue;
            if (!string.IsNullOrEmpty(fuzzyBuilder.AsynchronousProcessing) &&
                TryExtractBoolValue(fuzzyBuilder.AsynchronousProcessing, out boolValue))
            {
                builderToFill.AsynchronousProcessing = boolValue;
            }

            if (!string.IsNullOrEmpty(fuzzyBuilder.ContextConnection) &&
                TryExtractBoolValue(fuzzyBuilder.ContextConnection, out boolValue))
            {
                builderToFill.ContextConnection = boolValue;
            }

            string networkLibraryValue;
            if (!string.IsNullOrEmpty(fuzzyBuilder.NetworkLibrary) &&
                TryExtractNetworkLibrary(fuzzyBuilder.NetworkLibrary, out networkLibraryValue))
            {
                builderToFill.NetworkLibrary = networkLibraryValue;
            }
        }

        /// <summary>
        /// Accepts a network library only when its name is in the fixed list below.
        /// </summary>
        private static bool TryExtractNetworkLibrary(string possibleLibraryString, out string networkLibrary)
        {
            // The value is trimmed and lower-cased before the lookup. The lower-cased form is what
            // gets returned, so " DBMSSOCN " becomes "dbmssocn".
            possibleLibraryString = possibleLibraryString.Trim().ToLower(CultureInfo.InvariantCulture);
            string[] validLibraries = {
                "dbmsadsn", "dbmsvinn", "dbmsspxn", "dbmsrpcn", "dbnmpntw",
                "dbmslpcn", "dbmssocn", "dbmsgnet"
            };

            if (validLibraries.Contains(possibleLibraryString))
            {
                networkLibrary = possibleLibraryString;
                return true;
            }

            networkLibrary = null;
            return false;
        }

        /// <summary>
        /// Strips one pair of surrounding double quotes, then looks the text up in
        /// stringToAuthMethod.
        /// </summary>
        private static bool TryExtractAuthenticationMethod(string possibleMethodString,
            out SqlAuthenticationMethod method)
        {
            possibleMethodString = possibleMethodString.Trim();
            const string quot = "\"";
            // Only a pair of quotes at both ends is removed. A value quoted at one end only is
            // looked up unchanged and fails.
            if (possibleMethodString.StartsWith(quot) && possibleMethodString.EndsWith(quot))
            {
                // A single quote character both starts and ends with a quote, but it has no inner
                // text to keep. It is rejected here before Substring runs.
                if (possibleMethodString.Length == 1)
                {
                    method = SqlAuthenticationMethod.NotSpecified;
                    return false;
                }
                // For example, "\"Sql Password\"" becomes "Sql Password", which maps to
                // SqlPassword. An empty pair "\"\"" becomes an empty string, which the lookup
                // rejects.
                possibleMethodString = possibleMethodString.Substring(1, possibleMethodString.Length - 2);
            }

            return stringToAuthMethod.TryGetValue(possibleMethodString, out method);
        }

        /// <summary>
        /// Matches "enabled" or "disabled" after trimming. On failure it returns false with
        /// Disabled, which the caller ignores.
        /// </summary>
        private static bool TryExtractColumnEncryption(string possibleEncryptionString,
            out SqlConnectionColumnEncryptionSetting columnEncryption)
        {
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

        /// <summary>
        /// Matches "auto", "alwaysblock" or "neverblock" after trimming, ignoring case. A spaced
        /// form such as "Never Block" is rejected.
        /// </summary>
        private static bool TryExtractPoolBlockingPeriodValue(string possiblePeriodString,
            out PoolBlockingPeriod poolBlockingPeriod)
        {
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

            // Auto here is only a placeholder required by the out parameter. It is never applied,
            // because the caller checks the return value first.
            poolBlockingPeriod = PoolBlockingPeriod.Auto;
            return false;
        }
        #endregion
        #region Classes

        // Accepts several alternative spellings of each keyword, for example "Network Library", "net", "network",
        // and keeps their values so they can be passed properly to the original SqlConnectionStringBuilder.
        private class StiSqlConnectionStringBuilder : StiConnectionStringBuilderBase
        {
            [KeywordAttribute("Failover Partner SPN")]
            [KeywordAttribute("FailoverPartnerSPN")]
            public string FailoverPartnerSPN { get; set; }

            [KeywordAttribute("Host Name In Certificate")]
            [KeywordAttribute("HostNameInCertificiate")]
            public string HostNameInCertificate { get; set; }

            [KeywordAttribute("Server SPN")]
            [KeywordAttribute("ServerSPN")]
            public string ServerSPN { get; set; }

            [KeywordAttribute("Server Certificate")]
            [KeywordAttribute("ServerCertificate")]
            public string ServerCertificate { get; set; }

            [KeywordAttribute("Attestation Protocol")]
            public string AttestationProtocol { get; set; }

            [KeywordAttribute("Command Timeout")]
            public string CommandTimeout { get; set; }

            [KeywordAttribute("IP Address Preference")]
            [KeywordAttribute("IPAddressPreference")]
            public string IPAddressPreference { get; set; }

            /// <summary>
            /// Both "Asynchronous Processing" and the short "async" fill this property.
            /// </summary>
            [KeywordAttribute("Asynchronous Processing")]
            [KeywordAttribute("async")]
            public string AsynchronousProcessing { get; set; }

            [KeywordAttribute("Context Connection")]
            public string ContextConnection { get; set; }

            /// <summary>
            /// The names "net" and "network" are accepted as well as the full keyword. The value
            /// still has to match one of the known library names before it is copied.
            /// </summary>
            [KeywordAttribute("Network Library")]
            [KeywordAttribute("net")]
            [KeywordAttribute("network")]
            public string NetworkLibrary { get; set; }

            [KeywordAttribute("Authentication")]
            public string Authentication { get; set; }

            [KeywordAttribute("Column Encryption Setting")]
            public string ColumnEncryptionSetting { get; set; }

            [KeywordAttribute("Enclave Attestation Url")]
            public string EnclaveAttestationUrl { get; set; }

            [KeywordAttribute("PoolBlockingPeriod")]
            [KeywordAttribute("Pool Blocking Period")]
            public string PoolBlockingPeriod { get; set; }

            [KeywordAttribute("TransparentNetworkIPResolution")]
            [KeywordAttribute("Transparent Network IP Resolution")]
            public string TransparentNetworkIPResolution { get; set; }

            [KeywordAttribute("ApplicationIntent")]
            [KeywordAttribute("Application Intent")]
            public string ApplicationIntent { get; set; }

            [KeywordAttribute("Application Name")]
            [KeywordAttribute("app")]
            public string ApplicationName { get; set; }

            /// <summary>
            /// Three keywords fill AttachDBFilename, including "extended properties" and "initial
            /// file name".
            /// </summary>
            [KeywordAttribute("AttachDbFilename")]
            [KeywordAttribute("extended properties")]
            [KeywordAttribute("initial file name")]
            public string AttachDBFilename { get; set; }

            [KeywordAttribute("ConnectRetryCount")]
            [KeywordAttribute("Connect Retry Count")]
            public string ConnectRetryCount { get; set; }

            [KeywordAttribute("ConnectRetryInterval")]
            [KeywordAttribute("Connect Retry Interval")]
            public string ConnectRetryInterval { get; set; }

            /// <summary>
            /// "Connect Timeout", "connection timeout" and "timeout" all fill this property, which
            /// is then range-checked as a non-negative integer.
            /// </summary>
            [KeywordAttribute("Connect Timeout")]
            [KeywordAttribute("connection timeout")]
            [KeywordAttribute("timeout")]
            public string ConnectTimeout { get; set; }

            [KeywordAttribute("Current Language")]
            [KeywordAttribute("language")]
            public string CurrentLanguage { get; set; }

            /// <summary>
            /// Any of these five keywords, for example "server" or "addr", fills DataSource.
            /// </summary>
            [KeywordAttribute("Data Source")]
            [KeywordAttribute("addr")]
            [KeywordAttribute("address")]
            [KeywordAttribute("network address")]
            [KeywordAttribute("server")]
            public string DataSource { get; set; }

            [KeywordAttribute("Encrypt")]
            public string Encrypt { get; set; }

            [KeywordAttribute("Enlist")]
            public string Enlist { get; set; }

            [KeywordAttribute("Failover Partner")]
            public string FailoverPartner { get; set; }

            [KeywordAttribute("Initial Catalog")]
            [KeywordAttribute("database")]
            public string InitialCatalog { get; set; }

            /// <summary>
            /// "trusted_connection" is accepted as a second name for Integrated Security, so its
            /// value also goes through the parser that accepts "sspi".
            /// </summary>
            [KeywordAttribute("Integrated Security")]
            [KeywordAttribute("trusted_connection")]
            public string IntegratedSecurity { get; set; }

            [KeywordAttribute("Load Balance Timeout")]
            [KeywordAttribute("connection lifetime")]
            public string LoadBalanceTimeout { get; set; }

            [KeywordAttribute("Max Pool Size")]
            public string MaxPoolSize { get; set; }

            [KeywordAttribute("Min Pool Size")]
            public string MinPoolSize { get; set; }

            [KeywordAttribute("MultipleActiveResultSets")]
            [KeywordAttribute("Multiple Active Result Sets")]
            public string MultipleActiveResultSets { get; set; }

            [KeywordAttribute("MultiSubnetFailover")]
            [KeywordAttribute("Multi Subnet Failover")]
            public string MultiSubnetFailover { get; set; }

            [KeywordAttribute("Packet Size")]
            public string PacketSize { get; set; }

            [KeywordAttribute("Password")]
            [KeywordAttribute("pwd")]
            public string Password { get; set; }

            [KeywordAttribute("Persist Security Info")]
            [KeywordAttribute("persistsecurityinfo")]
            public string PersistSecurityInfo { get; set; }

            [KeywordAttribute("Pooling")]
            public string Pooling { get; set; }

            [KeywordAttribute("Replication")]
            public string Replication { get; set; }

            [KeywordAttribute("Transaction Binding")]
            public string TransactionBinding { get; set; }

            [KeywordAttribute("TrustServerCertificate")]
            [KeywordAttribute("Trust Server Certificate")]
            public string TrustServerCertificate { get; set; }

            [KeywordAttribute("Type System Version")]
            public string TypeSystemVersion { get; set; }

            /// <summary>
            /// "User ID", "uid" and "user" all fill UserID.
            /// </summary>
            [KeywordAttribute("User ID")]
            [KeywordAttribute("uid")]
            [KeywordAttribute("user")]
            public string UserID { get; set; }

            [KeywordAttribute("User Instance")]
            public string UserInstance { get; set; }

            [KeywordAttribute("Workstation ID")]
            [KeywordAttribute("wsid")]
            public string WorkstationID { get; set; }
        }
        #endregion
    }
}
