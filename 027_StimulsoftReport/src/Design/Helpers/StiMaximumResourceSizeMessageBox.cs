using System.Windows.Forms;
using System.IO;

namespace Stimulsoft.Report.Design.Helpers
{
    /// <summary>
    /// Checks resource files against the maximum allowable size and shows a message when it is exceeded.
    /// </summary>
    public static class StiMaximumResourceSizeMessageBox
    {
        /// <summary>
        /// Checks whether the specified file exceeds the maximum allowable size.
        /// </summary>
        /// <param name="owner">The <see cref="Form"/> used as the owner of the message box.</param>
        /// <param name="file">The file whose size is being checked.</param>
        /// <returns>Returns <b>true</b> if the file size is acceptable; otherwise returns the result of the message box.</returns>
        public static bool Check(Form owner, string @file)
        {
            // A file exactly at the maximum size is accepted; throws if the file does not exist.
            if (new FileInfo(@file).Length <= StiOptions.Engine.ReportResources.MaximumSize)
                return true;

            // When the size limit is exceeded, the caller gets the user's answer from the message
            // box.
            return StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(owner);
        }

        /// <summary>
        /// Checks whether the file with specified size exceeds the maximum allowable size.
        /// </summary>
        /// <param name="owner">The <see cref="Form"/> used as the owner of the message box.</param>
        /// <param name="fileSize">The size of the file being checked.</param>
        /// <returns>Returns <b>true</b> if the file size is acceptable; otherwise returns the result of the message box.</returns>
        internal static bool Check(Form owner, long fileSize)
        {
            // Same rule as the file overload for a size already known, in bytes as measured by
            // FileInfo.
            if (fileSize <= StiOptions.Engine.ReportResources.MaximumSize)
                return true;

            return StiMessageBoxes.ShowMaximumFileSizeExceededMessageBox(owner);
        }
    }
}
