/*
 * Fills a viewer's save or send menu with one entry per enabled, allowed export service, grouped
 * by category, and later hides entries and group separators according to the report's export
 * settings. BuildExportMenu must run before UpdateExportSettings, because each separator's Tag
 * holds the list of items in its group, and UpdateExportSettings uses that list to decide whether
 * the separator stays visible.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf
{
    internal static class StiExportMenuHelper
    {

        #region Methods
        public static void BuildExportMenu(StiWpfViewerControl viewerControl, MenuItem menuSave, bool isSendEMail = false)
        {
            if (!StiOptions.Services.Exports.Any(s => s.ServiceEnabled)) 
                return;
            
            // Groups services by GroupCategory, keeping the order in which each category is first
            // seen, so groups appear in that order.
            var localizationCategories = new Dictionary<string, List<StiExportService>>();
            foreach (var service in StiOptions.Services.Exports.Where(s => s.ServiceEnabled))
            {
                if (!StiWpfViewerControl.AllowExportService(service))
                    continue;

                if (!localizationCategories.ContainsKey(service.GroupCategory))
                {
                    localizationCategories.Add(service.GroupCategory, new List<StiExportService> { service });
                }
                else
                {
                    localizationCategories[service.GroupCategory].Add(service);
                }
            }

            foreach (var pair in localizationCategories)
            {
                var listMenuItems = new List<StiMenuItem>();
                // The separator is added before its group is filtered, so a category whose
                // services are all skipped (every "Meta" service, for example) leaves a separator
                // with an empty list.
                menuSave.Items.Add(new StiMenuItemSeparator() { Tag = listMenuItems });

                foreach (var service in pair.Value)
                {
                    if (pair.Key != service.GroupCategory)
                        continue;

                    // In these categories, only the listed service types get a menu entry; other
                    // services in the same category are left out.
                    if (service.GroupCategory == "Image" && !(service is StiImageExportService))
                        continue;

                    if (service.GroupCategory == "Meta")
                        continue;

                    if (service.GroupCategory == "Excel" && !(service is StiOdsExportService || service is StiExcelExportService))
                        continue;

                    if (service.GroupCategory == "Web" && !(service is StiHtmlExportService))
                        continue;

                    if (service.GroupCategory == "Data" && !(service is StiDataExportService))
                        continue;

                    var item = new StiMenuItem
                    {
                        Header = service.ExportNameInMenu.Replace("...", ""),
                        Tag = service,
                        Icon = StiWpfComponentImageHelper.GetExportImage(service)
                    };

                    // The same menu layout serves both export and e-mail sending; only the click
                    // handler differs.
                    if (isSendEMail)
                    {
                        item.Click += viewerControl.ItemSendEMail_Click;
                    }
                    else
                    {
                        item.Click += viewerControl.ItemExport_Click;
                    }

                    menuSave.Items.Add(item);
                    listMenuItems.Add(item);
                }
            }
        }

        public static void UpdateExportSettings(StiWpfViewerControl viewerControl, MenuItem menuSave)
        {
            var settings = viewerControl.Report.ExportSettings;
            // Restrictions apply only when bit 32768 of PreviewSettings is set.
            var restrictions = (viewerControl.Report.PreviewSettings & 32768) > 0;
            // Dashboard-only export settings do not count, so a list holding only those leaves
            // every item visible.
            var useExportSettings = settings != null && settings.Any(c => !(c is IStiDashboardExportSettings));

            foreach (var item in menuSave.Items)
            {
                if (item is StiMenuItem menuItem)
                {
                    if (menuItem.Tag is StiExportService service)
                    {
                        // An item is hidden only when usable settings exist, the restriction bit
                        // is set, and the settings do not contain its service.
                        menuItem.Visibility = (!useExportSettings || !restrictions ||
                            settings.ContainsService(service)).ToVisibility();
                    }
                }
            }

            foreach (var item in menuSave.Items)
            {
                if (item is StiMenuItemSeparator separatorMenuItem)
                {
                    if (separatorMenuItem.Tag is List<StiMenuItem> listMenuItems)
                    {
                        // All returns true on an empty list, so separators added for groups with
                        // no items are collapsed.
                        var allItemsHidden = listMenuItems.All(x => x.Visibility == Visibility.Collapsed);
                        if (allItemsHidden)
                        {
                            separatorMenuItem.Visibility = Visibility.Collapsed;
                            continue;
                        }

                        // Set explicitly so that a separator collapsed by an earlier call
                        // reappears once one of its items becomes visible again.
                        separatorMenuItem.Visibility = Visibility.Visible;
                    }
                }
            }

        }
        #endregion
    }
}
