using System.Collections.Generic;
using System.Linq;
using Avalonia.Controls;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer.Avalonia.Viewer;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// The export items of the viewer's save menu: an item for each enabled export service that the viewer's export
    /// options allow (grouped by category, a separator before each group), shown or hidden by the report's export
    /// settings each time the menu opens.
    /// </summary>
    internal static class StiExportMenuHelper
    {
        #region Methods
        public static void BuildExportMenu(StiViewerControl viewerControl, MenuItem menuSave)
        {
            foreach (var group in StiOptions.Services.Exports.Where(s => s.ServiceEnabled && StiViewerControl.AllowExportService(s)).GroupBy(s => s.GroupCategory))
            {
                var items = new List<MenuItem>();
                menuSave.Items.Add(new Separator { Tag = items });

                foreach (var service in group)
                {
                    // Each image or data format is chosen in the setup window of the image or data service.
                    if (service.GroupCategory == "Image" && !(service is StiImageExportService) ||
                        service.GroupCategory == "Data" && !(service is StiDataExportService) ||
                        service.GroupCategory == "Meta")
                        continue;

                    var item = new MenuItem
                    {
                        Header = service.ExportNameInMenu.Replace("...", ""),
                        Tag = service,
                        Icon = StiViewerControl.GetExportImage(service)
                    };
                    item.Click += viewerControl.MenuItemExport_Click;
                    menuSave.Items.Add(item);
                    items.Add(item);
                }
            }
        }

        public static void UpdateExportSettings(StiViewerControl viewerControl, MenuItem menuSave)
        {
            var report = viewerControl.Report;
            if (report == null)
                return;

            var settings = report.ExportSettings;
            var restrictions = (report.PreviewSettings & (int)StiPreviewSettings.OnlyExportSettings) > 0;
            var useExportSettings = settings != null && settings.Any(c => !(c is IStiDashboardExportSettings));

            foreach (var menuItem in menuSave.Items.OfType<MenuItem>())
            {
                if (menuItem.Tag is StiExportService service)
                    menuItem.IsVisible = !useExportSettings || !restrictions || settings.ContainsService(service);
            }

            foreach (var separator in menuSave.Items.OfType<Separator>())
            {
                if (separator.Tag is List<MenuItem> items)
                    separator.IsVisible = items.Any(x => x.IsVisible);
            }
        }
        #endregion
    }
}
