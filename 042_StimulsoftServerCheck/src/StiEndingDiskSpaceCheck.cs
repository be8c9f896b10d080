using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The disk of the server is about to run out of space: less than 1 % of it (or less than 100 MB) is free.
    /// </summary>
    public class StiEndingDiskSpaceCheck : StiServerCheck
    {
        public override string ShortMessage => "Disk space is running out.";

        public override string LongMessage => "Less than 1 percent of the disk that holds the server's data is free. The server stops saving reports, files and resources when the disk is full. Please, free some disk space.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Error;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (!IsEnding()) return null;

            var check = new StiEndingDiskSpaceCheck { Element = obj };
            check.Actions.Add(new StiRunDiskCleanerAction());
            return check;
        }

        private static bool IsEnding()
        {
            var drive = StiLowDiskSpaceCheck.GetServerDrive();
            if (drive == null || !drive.IsReady || drive.TotalSize <= 0) return false;

            return drive.AvailableFreeSpace < 100L * 1024 * 1024 || drive.AvailableFreeSpace * 100 < drive.TotalSize;
        }
    }
}
