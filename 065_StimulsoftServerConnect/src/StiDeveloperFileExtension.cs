/*
 * Extension methods that find the server connection for a developer file through
 * StiServerConnection.GetConnection, and the Developers connection inside it, which the file's
 * other operations use.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static partial class StiDeveloperFileExtension
    {
        public static StiServerConnection Connection(this StiDeveloperFile file)
        {
            return StiServerConnection.GetConnection(file);
        }

        /// <summary>
        /// Returns the Developers connection.
        /// </summary>
        public static StiDeveloperConnection DeveloperConnection(this StiDeveloperFile file)
        {
            return StiServerConnection.GetConnection(file).Developers;
        }
    }
}
