using System;
using System.IO;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WCFService
{
    /// <summary>
    /// The requests that the designer hands to a program's report service (WCF) when the program handles the
    /// StiOptions.WCFService events: each is the kind of the request's object and its settings, written by
    /// StiBinaryWriter.
    /// </summary>
    public static class StiParseResultsHelper
    {
        public static class ToServer
        {
            /// <summary>
            /// The connection to test: the connection's type and its connection string.
            /// </summary>
            public static byte[] GetTestConnectionSettings(PriviVel database, string connectionString)
            {
                return Write(writer =>
                {
                    writer.WriteNullableString(database?.GetType().FullName);
                    writer.WriteNullableString(connectionString);
                });
            }

            /// <summary>
            /// The connection whose tables, views and procedures are asked for: its type, name and connection string.
            /// </summary>
            public static byte[] GetBuildObjectsSettings(PriviVel database)
            {
                return Write(writer =>
                {
                    writer.WriteNullableString(database?.GetType().FullName);
                    writer.WriteNullableString(database?.Name);
                    writer.WriteNullableString((database as StiSqlDatabase)?.ConnectionString);
                });
            }

            /// <summary>
            /// The report to check: its saved form.
            /// </summary>
            public static byte[] GetBinaryBuildChecks(StiReport report)
            {
                return report?.SaveToByteArray();
            }

            private static byte[] Write(Action<StiBinaryWriter> write)
            {
                using (var stream = new MemoryStream())
                {
                    using (var writer = new StiBinaryWriter(stream))
                        write(writer);
                    return stream.ToArray();
                }
            }
        }
    }
}
