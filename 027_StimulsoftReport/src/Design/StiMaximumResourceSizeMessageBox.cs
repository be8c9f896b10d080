/*
 * Checks a resource file's size against the configured maximum for report resources: a size at or
 * below the limit passes with true, and a larger one shows a warning box whose answer is returned.
 */
using System.IO;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
    public static class StiMaximumResourceSizeMessageBox
    {
        public static bool Check(Form owner, string file)
        {
            FileInfo info = new FileInfo(file);
            // FileInfo.Length throws when the file does not exist.
            long fileSize = info.Length;
            return Check(owner, fileSize);
        }

        internal static bool Check(Form owner, long fileSize)
        {
            long maxSize = StiOptions.Engine.ReportResources.MaximumSize;
            // A size exactly equal to the maximum passes.
            if (fileSize > maxSize)
            {
                return StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(owner);
            }

            return true;
        }
    }
}
