using System;
using System.Diagnostics;
using Microsoft.Win32;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Export
{
    /// <summary>
    /// Asks for a file name and exports the element there with the given settings.
    /// </summary>
    internal static class StiWpfDashboardExportDialog
    {
        public static void Save(IStiElement element, StiDashboardExportSettings settings)
        {
            var ext = GetDefaultExtension(settings);
            var title = (element as IStiTitleElement)?.Title?.Text;
            var dialog = new SaveFileDialog
            {
                Title = StiLocalization.Get("Buttons", "Export"),
                FileName = CorrectFileName(string.IsNullOrWhiteSpace(title) ? element?.Report?.ReportAlias ?? "Dashboard" : title),
                DefaultExt = ext,
                Filter = $"*.{ext}|*.{ext}"
            };
            if (dialog.ShowDialog() != true || dialog.FileName.Length == 0) return;

            if (StiDashboardExportTools.ExportToFile(element, dialog.FileName, settings, true) && settings.OpenAfterExport)
                Process.Start(dialog.FileName);
        }

        private static string GetDefaultExtension(StiDashboardExportSettings settings)
        {
            switch (settings.Format)
            {
                case StiDashboardExportFormat.Excel: return "xlsx";
                case StiDashboardExportFormat.Data:
                    var type = ((StiDataDashboardExportSettings)settings).DataType;
                    return type == StiDataType.Sylk ? "slk" : type.ToString().ToLower();
                case StiDashboardExportFormat.Image:
                    var image = ((StiImageDashboardExportSettings)settings).ImageType;
                    return image == StiImageType.Jpeg ? "jpg" : image.ToString().ToLower();
                default: return settings.Format.ToString().ToLower();
            }
        }

        /// <summary>
        /// Replaces each character that a file name cannot hold with '_'.
        /// </summary>
        internal static string CorrectFileName(string str)
        {
            foreach (var c in @"/\:*?""<>|")
                str = str.Replace(c, '_');
            return str;
        }
    }
}
