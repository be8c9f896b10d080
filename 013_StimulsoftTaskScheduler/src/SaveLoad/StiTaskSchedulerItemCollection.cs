/*
 * Loads every .scheduler file found directly in the scheduler folder into this list, using
 * TryLoadByPath for each, and offers a comparer that orders items by Name. The folder is resolved
 * the same way StiTaskSchedulerItem resolves its file paths, but without creating it.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Report;
using System;
using System.IO;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.TaskScheduler.SaveLoad
{
    public sealed class StiTaskSchedulerItemCollection : List<StiTaskSchedulerItem>
    {
        #region Class StiShedulerComparison
        public class StiShedulerComparison : IComparer<StiTaskSchedulerItem>
        {
            public int Compare(StiTaskSchedulerItem x, StiTaskSchedulerItem y)
            {
                // Uses culture-sensitive string.Compare, where a null Name sorts before any other
                // name.
                return string.Compare(x.Name, y.Name);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gives the local application data folder combined with Stimulsoft/Scheduler when
        /// FullTrust is on, otherwise the relative Stimulsoft/Scheduler; errors keep the relative
        /// path.
        /// </summary>
        private static string GetFolderPath()
        {
            var path = $"Stimulsoft{System.IO.Path.DirectorySeparatorChar}Scheduler";
            try
            {
                if (StiOptions.Engine.FullTrust)
                {
                    var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    if (folder.Length != 0)
                    {
                        path = System.IO.Path.Combine(folder, path);
                    }
                }
            }
            catch
            {
            }
            return path;
        }

        /// <summary>
        /// Clears first, so a missing folder, no files or an error leaves the list empty or holding
        /// only the items read before the error; files that fail to load are skipped.
        /// </summary>
        public void TryLoad()
        {
            this.Clear();

            try
            {
                var folder = GetFolderPath();
                if (!Directory.Exists(folder))
                    return;

                var directoryInfo = new DirectoryInfo(folder);
                var filesInfo = directoryInfo.GetFiles("*.scheduler");
                if (filesInfo == null || filesInfo.Length == 0)
                    return;

                foreach (var fileInfo in filesInfo)
                {
                    var item = StiTaskSchedulerItem.TryLoadByPath(fileInfo.FullName, null);
                    if (item != null)
                    {
                        this.Add(item);
                    }
                }
            }
            catch
            { }
        }
        #endregion
    }
}
