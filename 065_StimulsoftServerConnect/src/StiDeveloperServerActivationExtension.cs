/*
 * Server operations for a developer server activation, written as extensions on the object:
 * finding its connection, delete, refresh and save. Delete and refresh use the Developers
 * connection's ServerActivations collection by key, and save sends a Save command through the main
 * connection. The Async variants of refresh and save wrap the synchronous method in Task.Run,
 * while DeleteAsync returns the collection's delete task. IsStored is checked before delete and
 * refresh, and set by Delete and Save.
 */
using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiDeveloperServerActivationExtension
    {
        public static StiServerConnection Connection(this StiDeveloperServerActivation activation)
        {
            return StiServerConnection.GetConnection(activation);
        }

        /// <summary>
        /// Returns the Developers connection.
        /// </summary>
        public static StiDeveloperConnection DeveloperConnection(this StiDeveloperServerActivation activation)
        {
            return StiServerConnection.GetConnection(activation).Developers;
        }

        public static Task DeleteAsync(this StiDeveloperServerActivation activation)
        {
            return activation.DeveloperConnection().ServerActivations.DeleteByKeyAsync(activation.Key);
        }

        /// <summary>
        /// The check runs before any server call, and the flag is cleared only once DeleteByKey has
        /// returned, so a failure keeps the activation marked as stored.
        /// </summary>
        public static void Delete(this StiDeveloperServerActivation activation)
        {
            activation.CheckIsStored();
            activation.DeveloperConnection().ServerActivations.DeleteByKey(activation.Key);
            activation.IsStored = false;
        }

        public static async Task<StiDeveloperServerActivation> RefreshAsync(this StiDeveloperServerActivation activation)
        {
            return await Task.Run(() => activation.Refresh());
        }

        /// <summary>
        /// Loads the server version into this same object through SaveToString and LoadFromString
        /// rather than returning a new instance; a key not found on the server throws
        /// NullReferenceException.
        /// </summary>
        public static StiDeveloperServerActivation Refresh(this StiDeveloperServerActivation activation)
        {
            activation.CheckIsStored();

            var onlineActivation = activation.DeveloperConnection().ServerActivations.GetByKey(activation.Key);
            if (onlineActivation == null) throw new System.NullReferenceException("This server activation is not found on the server!");

            string data = onlineActivation.SaveToString();
            activation.LoadFromString(data);

            return activation;
        }

        public static async Task<StiDeveloperServerActivation> SaveAsync(this StiDeveloperServerActivation activation)
        {
            return await Task.Run(() => activation.Save());
        }

        /// <summary>
        /// Marks the activation stored only after the Save command runs without throwing, and
        /// returns the same instance.
        /// </summary>
        public static StiDeveloperServerActivation Save(this StiDeveloperServerActivation activation)
        {
            var command = new StiDeveloperServerActivationCommands.Save() { Activation = activation };
            activation.Connection().RunCommand(command);
            activation.IsStored = true;

            return activation;
        }
    }
}
