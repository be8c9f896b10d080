using System;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Provides data for the DisplayRecentFileInDesigner event: how the designer shows one recent file in its
    /// menus (a handler may hide it or change the names shown).
    /// </summary>
    public class StiDisplayRecentFileObjectEventArgs : EventArgs
    {
        public StiRecentFile RecentFile { get; }

        public bool Visible { get; set; } = true;

        public string FileName { get; set; }

        public string DisplayName { get; set; }

        public StiDisplayRecentFileObjectEventArgs(StiRecentFile recentFile)
        {
            this.RecentFile = recentFile;
            this.FileName = recentFile?.Path;
            this.DisplayName = recentFile?.Name;
            if (string.IsNullOrEmpty(this.DisplayName) && !string.IsNullOrEmpty(this.FileName))
                this.DisplayName = System.IO.Path.GetFileName(this.FileName);
        }
    }
}
