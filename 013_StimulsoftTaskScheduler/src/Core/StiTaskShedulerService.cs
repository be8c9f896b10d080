using Microsoft.Win32.TaskScheduler;

namespace Stimulsoft.TaskScheduler.Core
{
    /// <summary>
    /// Registers the scheduled jobs with the Task Scheduler of Windows, in its "Stimulsoft" folder:
    /// each job a task that starts the designer with the job's arguments at its trigger.
    /// </summary>
    public sealed class StiTaskShedulerService
    {
        #region Properties
        public static StiTaskShedulerService Instance { get; } = new StiTaskShedulerService();

        /// <summary>
        /// The "Stimulsoft" folder of the Task Scheduler; it is created when it does not exist.
        /// </summary>
        public TaskFolder StimulsoftFolder
        {
            get
            {
                var rootFolder = TaskService.Instance.RootFolder;
                return rootFolder.SubFolders.Exists(FolderName)
                    ? rootFolder.SubFolders[FolderName]
                    : rootFolder.CreateFolder(FolderName);
            }
        }
        #endregion

        #region Consts
        private const string FolderName = "Stimulsoft";
        #endregion

        #region Methods
        /// <summary>
        /// Registers (or replaces) the task of the specified name in the Stimulsoft folder.
        /// </summary>
        public Task AddTask(string name, string description, StiTrigger trigger, string path, string arguments,
            string userId, string password, TaskLogonType logonType)
        {
            var definition = TaskService.Instance.NewTask();
            definition.RegistrationInfo.Description = description;
            definition.Triggers.Add(trigger);
            definition.Actions.Add(new ExecAction(path, arguments));

            return StimulsoftFolder.RegisterTaskDefinition(name, definition, TaskCreation.CreateOrUpdate, userId, password, logonType);
        }
        #endregion
    }
}
