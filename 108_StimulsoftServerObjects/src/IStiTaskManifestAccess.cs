using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Defines interface for working with TaskManifest in the Core.
    /// </summary>
    public interface IStiTaskManifestAccess
    {
        /// <summary>
        /// Returns a list of the all task manifests.
        /// </summary>
        List<StiTaskManifest> FetchAll();

        /// <summary>
        /// Returns a list of task manifests from specified index and count.
        /// </summary>
        List<StiTaskManifest> FetchAll(int index, int count);

        /// <summary>
        /// Saves a task manifest.
        /// </summary>
        /// <param name="manifest">A manifest for a task.</param>
        void NewThreadTask(StiTaskManifest manifest);

        /// <summary>
        /// Creates a new task manifest with an established queue.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="manifest">A task manifest.</param>
        void NewQueueTask(StiTask task, StiTaskManifest manifest = null);

        /// <summary>
        /// Saves a resource of the task manifest.
        /// </summary>
        /// <param name="key">The task key.</param>
        /// <param name="bytes">A binary information.</param>
        void SaveResource(string key, byte[] bytes);

        /// <summary>
        /// Returns a resource of the task manifest.
        /// </summary>
        /// <param name="key">The task key.</param>
        byte[] GetResource(string key);

        /// <summary>
        /// Returns a task manifest by key.
        /// </summary>
        /// <param name="key">The task key.</param>
        StiTaskManifest Get(string key);
    }
}
