using System;
using System.IO;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// The disk of the server has less free space than the server needs for its work (1 GB: rendered reports, caches and resources).
    /// </summary>
    public class StiNotEnoughDiskSpaceCheck : StiServerCheck
    {
        public override string ShortMessage => "Not enough disk space.";

        public override string LongMessage => "Less than 1 GB is free on the disk that holds the server's data, which the server needs for its reports, caches and resources.";

        public override StiCheckServerStatus ServerStatus => StiCheckServerStatus.Warning;

        public override object ProcessCheck(object obj)
        {
            this.Element = obj;
            if (!IsNotEnough()) return null;

            var check = new StiNotEnoughDiskSpaceCheck { Element = obj };
            check.Actions.Add(new StiRunDiskCleanerAction());
            return check;
        }

        private static bool IsNotEnough()
        {
            var drive = StiLowDiskSpaceCheck.GetServerDrive();
            return drive != null && drive.IsReady && drive.AvailableFreeSpace < 1024L * 1024 * 1024;
        }
    }
}
