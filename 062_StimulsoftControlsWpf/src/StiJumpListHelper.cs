using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Shell;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// The designer programs' jump list: the recent local report files, each opened by starting the program with its path.
    /// </summary>
    public static class StiJumpListHelper
    {
        #region Methods
        /// <summary>
        /// Gives the application its jump list and keeps it in step with the recent files.
        /// </summary>
        public static void Init(Application application)
        {
            if (application == null) return;

            Update(application);
            StiRecent.Current.RecentFilesChanged += (sender, e) => application.Dispatcher.BeginInvoke(new System.Action(() => Update(application)));
        }

        private static void Update(Application application)
        {
            var exePath = Assembly.GetEntryAssembly()?.Location;
            if (string.IsNullOrEmpty(exePath)) return;

            var jumpList = new JumpList { ShowRecentCategory = false, ShowFrequentCategory = false };

            foreach (var file in StiRecent.Current.RecentFiles.Where(f => !f.IsCloud && !f.IsGoogleDrive && !string.IsNullOrEmpty(f.Path)))
            {
                jumpList.JumpItems.Add(new JumpTask
                {
                    Title = string.IsNullOrEmpty(file.Name) ? Path.GetFileName(file.Path) : file.Name,
                    Description = file.Path,
                    ApplicationPath = exePath,
                    Arguments = "\"" + file.Path + "\""
                });
            }

            JumpList.SetJumpList(application, jumpList);
            jumpList.Apply();
        }
        #endregion
    }
}
