using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The disk of the server is low on space: less than 10 % of it is free (but more than the ending limit).
    /// </summary>
    public class StiLowDiskSpaceCheck : StiServerCheck
    {
        public override string ShortMessage => "Low disk space.";

        public override string LongMessage => "Less than 10 percent of the disk that holds the server's data is free. Please, free some disk space.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Warning;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (!IsLow()) return null;

            var check = new StiLowDiskSpaceCheck { Element = obj };
            check.Actions.Add(new StiRunDiskCleanerAction());
            return check;
        }

        /// <summary>
        /// The disk that holds the server's folder (common application data).
        /// </summary>
        internal static DriveInfo GetServerDrive()
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            try
            {
                return new DriveInfo(Path.GetPathRoot(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static bool IsLow()
        {
            var drive = GetServerDrive();
            if (drive == null || !drive.IsReady || drive.TotalSize <= 0) return false;

            return drive.AvailableFreeSpace * 10 < drive.TotalSize && drive.AvailableFreeSpace * 100 >= drive.TotalSize;
        }
    }
}
