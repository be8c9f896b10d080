/*
 * Extension methods that find the server connection for a developer release through
 * StiServerConnection.GetConnection, and the Developers connection taken from it; no other release
 * operations are defined here.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiDeveloperReleaseExtension
    {
        public static StiServerConnection Connection(this StiDeveloperRelease release)
        {
            return StiServerConnection.GetConnection(release);
        }

        /// <summary>
        /// Returns the Developers connection.
        /// </summary>
        public static StiDeveloperConnection DeveloperConnection(this StiDeveloperRelease release)
        {
            return StiServerConnection.GetConnection(release).Developers;
        }
    }
}
