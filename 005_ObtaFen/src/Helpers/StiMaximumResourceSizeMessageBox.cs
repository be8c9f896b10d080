/*
 * Lets the user decide whether to keep a file larger than the configured report-resource limit.
 * Check returns false only when the file exceeds StiOptions.Engine.ReportResources.MaximumSize and
 * the user answers No; a file at or under the limit passes without a prompt.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report;
using System.IO;
using System.Windows;

namespace ObtaFen.Helpers
{
    internal static class StiMaximumResourceSizeMessageBox
    {
        public static bool Check(Window owner, string file)
        {
            var fi = new FileInfo(file);

            if (fi.Length > StiOptions.Engine.ReportResources.MaximumSize)
            {
                var res = StiMessageBox.Show(owner,
                    Loc.Get("Notices", "MessageMaximumFileSizeExceeded"),
                    StiOptions.Designer.GetDesignerTitle(),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);
                if (res == MessageBoxResult.No)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
