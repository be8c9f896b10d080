using Microsoft.Win32.TaskScheduler;

namespace Stimulsoft.TaskScheduler.Core
{
    public static class StiTaskFolderExt
    {
        #region Methods
        /// <summary>
        /// Deletes the task of the specified name from the folder; a task that does not exist is
        /// no error.
        /// </summary>
        public static void TryDeleteTask(this TaskFolder folder, string name)
        {
            folder.DeleteTask(name, false);
        }
        #endregion
    }
}
