/*
 * Builds the export submenu that a WPF dashboard viewer shows for one dashboard element.
 * CreateItems empties the supplied parent MenuItem and then appends entries in a fixed order: an
 * optional report-snapshot entry, then PDF, Excel, HTML, Data and Image. Each format entry depends
 * on a global viewer option and on the report's own export settings. Clicking an entry opens that
 * format's setup window, owned by the viewer's window, and then disables the viewer while
 * StiWpfDashboardExportDialog.Save writes the file, enabling it again afterwards.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Viewer.Wpf.Export;
using ThemeControls = Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;
using StiControls = Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers
{
    /// <summary>
    /// Each Create method is virtual, so a subclass can replace, extend or drop a single entry
    /// without changing the order CreateItems sets.
    /// </summary>
    public class StiWpfActionsMenu
    {
        #region Fields
        /// <summary>
        /// Used to find the owner window for setup dialogs, to block input while an export runs,
        /// and to read the current panel size for stretched dashboards.
        /// </summary>
        private StiWpfDashboardViewerControl Viewer { get; }
        #endregion
        #region Properties
        protected IStiElement Element { get; }
        /// <summary>
        /// Parent item whose Items collection is rebuilt on every CreateItems call.
        /// </summary>
        protected MenuItem MenuItem { get; }
        #endregion

        #region Methods
        public virtual void CreateItems(IStiElement element)
        {
            // Clearing first means calling CreateItems again for another element rebuilds the
            // submenu instead of appending a second set of entries.
            MenuItem.Items.Clear();

            // The snapshot entry needs a current account; without one, only the format entries
            // below can appear.
            if (StiAccountSettings.CurrentAccount != null)
            {
                // All three conditions must hold: the element is a dashboard, the report runs in
                // interpretation mode, and the ShowSaveToReportSnapshotButton bit is set in the
                // viewer settings flags.
                if (element is IStiDashboard && element.Report.CalculationMode == StiCalculationMode.Interpretation && (element.Report.DashboardViewerSettings & StiDashboardViewerSettings.ShowSaveToReportSnapshotButton) > 0)
                    CreateSaveToReportSnapshot(element);
            }

            // The order of these calls is the order the entries appear in the menu.
            CreateSaveToPdfMenuItem(element);
            CreateSaveToExcelMenuItem(element);
            CreateSaveToHtmlMenuItem(element);
            CreateSaveToDataMenuItem(element);
            CreateSaveToImageMenuItem(element);
        }

        protected virtual void CreateSaveToReportSnapshot(IStiElement element)
        {
            // The entry is still added when the dashboard export assembly is not loaded, but it is
            // shown disabled.
            var menuItem = new ThemeControls.StiDbsMenuItem
            {
                Header = Loc.Get("Dashboard", "ReportSnapshot"),
                Tag = element,
                IsEnabled = StiDashboardExportAssembly.IsAssemblyLoaded
            };
            menuItem.Click += (a, b) =>
            {
                using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
                {
                    // The viewer stays disabled while the save dialog is open and while the
                    // snapshot is written.
                    this.Viewer.IsEnabled = false;

                    var fileName = this.GetFileName(element);

                    saveFileDialog.Filter = StiLocalization.Get("FileFilters", "ReportEmbededDataFiles");
                    saveFileDialog.RestoreDirectory = true;
                    saveFileDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                    // The suggested name comes from GetFileName and is passed through
                    // CorrectFileName before being shown.
                    saveFileDialog.FileName = StiWpfDashboardExportDialog.CorrectFileName(fileName);
                    saveFileDialog.DefaultExt = "mrt";
                    // The last-used filter index is read from settings, with 1 as the default when
                    // nothing is stored.
                    saveFileDialog.FilterIndex = StiSettings.GetInt("Viewer", "SaveDialogFilterIndex", 1);

                    // Nothing is saved when the dialog is cancelled or returns an empty name.
                    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && saveFileDialog.FileName.Length > 0)
                    {
                        // The snapshot is written from a clone, and only that clone is disposed
                        // afterwards, so the report shown in the viewer is not disposed.
                        var report = element.Report.Clone() as StiReport;
                        report.SaveSnapshot(saveFileDialog.FileName);
                        report.Dispose();
                    }

                    this.Viewer.IsEnabled = true;
                }
            };

            this.MenuItem.Items.Add(menuItem);

            // The separator after the snapshot entry is added only when IsExportsVisible says the
            // format entries may follow.
            if (IsExportsVisible(element)) 
                this.MenuItem.Items.Add(new ThemeControls.StiDbsSeparator());
        }

        /// <summary>
        /// Returns true for any element that is not a StiDashboard. For a StiDashboard it returns
        /// true only when the ShowExportsToolbar bit is set in the report's viewer settings.
        /// </summary>
        private static bool IsExportsVisible(IStiElement element)
        {
            return !(element is StiDashboard) || (element.Report.DashboardViewerSettings & StiDashboardViewerSettings.ShowExportsToolbar) > 0;
        }

        /// <summary>
        /// Picks a default export name. An interaction layout's FileName expression is tried first,
        /// then the report file name without extension, then ReportName, then ReportAlias, and
        /// finally the localized report label. For example, a ReportFile of "Sales.mrt" with no
        /// layout file name yields "Sales".
        /// </summary>
        private string GetFileName(IStiElement element)
        {
            string fileName;

            var interactionLayout = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            if (!string.IsNullOrWhiteSpace(interactionLayout?.FileName))
            {
                // The layout's FileName is parsed as an expression against the element. If the
                // result is blank, the method falls through to the report-based names instead of
                // returning it.
                fileName = StiReportParser.Parse(interactionLayout.FileName, element, true, null, true, false);
                if (!string.IsNullOrWhiteSpace(fileName))
                    return fileName;
            }

            var report = element.Report;
            // Each later fallback is used only when every name before it is null or empty.
            fileName = Path.GetFileNameWithoutExtension(report.ReportFile);
            if (string.IsNullOrEmpty(fileName))
                fileName = report.ReportName;
            if (string.IsNullOrEmpty(fileName))
                fileName = report.ReportAlias;
            if (string.IsNullOrEmpty(fileName))
                fileName = StiLocalization.Get("Components", "StiReport");

            return fileName;
        }

        protected virtual void CreateSaveToPdfMenuItem(IStiElement element)
        {
            // The global PDF option hides the entry regardless of report settings.
            if (!StiOptions.Viewer.Windows.Exports.ShowPdf) return;

            // The entry is added when the report has no dashboard export settings, or when bit
            // 32768 of PreviewSettings is clear, or when PDF dashboard settings are present. For
            // example, a report that holds only Excel dashboard settings and has that bit set gets
            // an Excel entry but no PDF entry.
            var settings = element.Report.ExportSettings;
            var elementSettings = settings == null || !settings.Any(c => c is IStiDashboardExportSettings);
            var useDashboardViewportSize = (element.Report.PreviewSettings & 32768) > 0;
            if (elementSettings || !useDashboardViewportSize || settings.Any(s => s is StiPdfDashboardExportSettings))
            {
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = "Adobe PDF",
                    Tag = element
                };
                menuItem.Click += (a, b) =>
                {
                    // The dialog's owner is the window that contains the viewer, so the dialog
                    // stays on top of that window.
                    var window = new StiWpfDashboardPdfExportSetupWindow(element)
                    {
                        Owner = StiControls.Wpf.Helpers.StiWindowHelper.FindWindow(Viewer)
                    };

                    // Nothing is exported unless the setup window returns true.
                    if (window.ShowDialog() == true)
                    {
                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = false;

                        var exportSettings = (StiPdfDashboardExportSettings)window.GetExportSettings();

                        // For a dashboard stretched on both axes and exported with ScaleToFill,
                        // the export viewport is taken from the live panel size minus one pixel.
                        // For example, a 1200 by 800 panel gives a 1199 by 799 viewport.
                        if (element is IStiDashboard && this.Viewer != null && ((IStiDashboard)element).ContentAlignment == StiDashboardContentAlignment.StretchXY && exportSettings.ScaleMode == StiDashboardScaleMode.ScaleToFill)
                        {
                            exportSettings.ViewportWidth = this.Viewer.panelElements.ActualWidth - 1;
                            exportSettings.ViewportHeight = this.Viewer.panelElements.ActualHeight - 1;
                        }

                        // The element is read back from the clicked item's Tag, which was set to
                        // the element passed to this method.
                        StiWpfDashboardExportDialog.Save(((MenuItem)a).Tag as IStiElement, exportSettings);

                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = true;
                    }
                };

                this.MenuItem.Items.Add(menuItem);
            }
        }

        protected virtual void CreateSaveToExcelMenuItem(IStiElement element)
        {
            // The Excel entry follows the same visibility rules as PDF: the global option first,
            // then the report's export settings.
            if (!StiOptions.Viewer.Windows.Exports.ShowExcel)
                return;

            var settings = element.Report.ExportSettings;
            var elementSettings = settings == null || !settings.Any(c => c is IStiDashboardExportSettings);
            var useDashboardViewportSize = (element.Report.PreviewSettings & 32768) > 0;

            // Here the format-specific check looks for Excel dashboard export settings.
            if (elementSettings || !useDashboardViewportSize || settings.Any(s => s is StiExcelDashboardExportSettings))
            {
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = "Microsoft Excel",
                    Tag = element
                };
                menuItem.Click += (a, b) =>
                {
                    var window = new StiWpfDashboardExcelExportSetupWindow(element)
                    {
                        Owner = StiControls.Wpf.Helpers.StiWindowHelper.FindWindow(Viewer)
                    };

                    if (window.ShowDialog() == true)
                    {
                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = false;

                        var exportSettings = (StiExcelDashboardExportSettings)window.GetExportSettings();

                        // The same stretched-dashboard viewport adjustment as for PDF applies to
                        // Excel exports.
                        if (element is IStiDashboard && this.Viewer != null && ((IStiDashboard)element).ContentAlignment == StiDashboardContentAlignment.StretchXY && exportSettings.ScaleMode == StiDashboardScaleMode.ScaleToFill)
                        {
                            exportSettings.ViewportWidth = this.Viewer.panelElements.ActualWidth - 1;
                            exportSettings.ViewportHeight = this.Viewer.panelElements.ActualHeight - 1;
                        }

                        StiWpfDashboardExportDialog.Save(((MenuItem)a).Tag as IStiElement, exportSettings);

                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = true;
                    }
                };

                this.MenuItem.Items.Add(menuItem);
            }
        }

        protected virtual void CreateSaveToHtmlMenuItem(IStiElement element)
        {
            // The global HTML option is checked before any report settings are read.
            if (!StiOptions.Viewer.Windows.Exports.ShowHtml)
                return;

            var settings = element.Report.ExportSettings;
            var elementSettings = settings == null || !settings.Any(c => c is IStiDashboardExportSettings);
            var useDashboardViewportSize = (element.Report.PreviewSettings & 32768) > 0;

            // Here the format-specific check looks for HTML dashboard export settings.
            if (elementSettings || !useDashboardViewportSize || settings.Any(s => s is StiHtmlDashboardExportSettings))
            {
                // As with the snapshot entry, the HTML entry is disabled, not removed, when the
                // dashboard export assembly is not loaded.
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = "HTML",
                    Tag = element,
                    IsEnabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };
                menuItem.Click += (a, b) =>
                {
                    var window = new StiWpfDashboardHtmlExportSetupWindow(element)
                    {
                        Owner = StiControls.Wpf.Helpers.StiWindowHelper.FindWindow(Viewer)
                    };

                    if (window.ShowDialog() == true)
                    {
                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = false;

                        var exportSettings = (StiHtmlDashboardExportSettings)window.GetExportSettings();

                        // The same stretched-dashboard viewport adjustment applies to HTML
                        // exports.
                        if (element is IStiDashboard && this.Viewer != null && ((IStiDashboard)element).ContentAlignment == StiDashboardContentAlignment.StretchXY && exportSettings.ScaleMode == StiDashboardScaleMode.ScaleToFill)
                        {
                            exportSettings.ViewportWidth = this.Viewer.panelElements.ActualWidth - 1;
                            exportSettings.ViewportHeight = this.Viewer.panelElements.ActualHeight - 1;
                        }

                        StiWpfDashboardExportDialog.Save(((MenuItem)a).Tag as IStiElement, exportSettings);

                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = true;
                    }
                };

                this.MenuItem.Items.Add(menuItem);
            }
        }

        protected virtual void CreateSaveToDataMenuItem(IStiElement element)
        {
            // Data export is offered only for table elements, and only when the global CSV option
            // is on.
            if (!(element is IStiTableElement) || !StiOptions.Viewer.Windows.Exports.ShowCsv)
                return;

            var settings = element.Report.ExportSettings;
            var elementSettings = settings == null || !settings.Any(c => c is IStiDashboardExportSettings);
            var useDashboardViewportSize = (element.Report.PreviewSettings & 32768) > 0;

            // Here the format-specific check looks for data dashboard export settings.
            if (elementSettings || !useDashboardViewportSize || settings.Any(s => s is StiDataDashboardExportSettings))
            {
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = Loc.Get("PropertyMain", "Data"),
                    Tag = element
                };
                menuItem.Click += (a, b) =>
                {
                    var window = new StiWpfDashboardDataExportSetupWindow(element)
                    {
                        Owner = StiControls.Wpf.Helpers.StiWindowHelper.FindWindow(Viewer)
                    };

                    if (window.ShowDialog() == true)
                    {
                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = false;

                        // The settings are passed to Save without a cast and without any viewport
                        // adjustment.
                        var exportSettings = window.GetExportSettings();
                        StiWpfDashboardExportDialog.Save(((MenuItem)a).Tag as IStiElement, exportSettings);

                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = true;
                    }
                };

                this.MenuItem.Items.Add(menuItem);
            }
        }

        protected virtual void CreateSaveToImageMenuItem(IStiElement element)
        {
            // The global image option is checked before any report settings are read.
            if (!StiOptions.Viewer.Windows.Exports.ShowImage) return;

            var settings = element.Report.ExportSettings;
            var elementSettings = settings == null || !settings.Any(c => c is IStiDashboardExportSettings);
            var useDashboardViewportSize = (element.Report.PreviewSettings & 32768) > 0;
            // Here the format-specific check looks for image dashboard export settings.
            if (elementSettings || !useDashboardViewportSize || settings.Any(s => s is StiImageDashboardExportSettings))
            {
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = Loc.Get("PropertyMain", "Image"),
                    Tag = element
                };
                menuItem.Click += (a, b) =>
                {
                    var window = new StiWpfDashboardImageExportSetupWindow(element)
                    {
                        Owner = StiControls.Wpf.Helpers.StiWindowHelper.FindWindow(Viewer)
                    };

                    if (window.ShowDialog() == true)
                    {
                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = false;

                        var exportSettings = (StiImageDashboardExportSettings)window.GetExportSettings();

                        // The same stretched-dashboard viewport adjustment as for PDF applies to
                        // image exports.
                        if (element is IStiDashboard && this.Viewer != null && ((IStiDashboard)element).ContentAlignment == StiDashboardContentAlignment.StretchXY && exportSettings.ScaleMode == StiDashboardScaleMode.ScaleToFill)
                        {
                            exportSettings.ViewportWidth = this.Viewer.panelElements.ActualWidth - 1;
                            exportSettings.ViewportHeight = this.Viewer.panelElements.ActualHeight - 1;
                        }

                        StiWpfDashboardExportDialog.Save(((MenuItem)a).Tag as IStiElement, exportSettings);

                        if (this.Viewer != null)
                            this.Viewer.IsEnabled = true;
                    }
                };

                this.MenuItem.Items.Add(menuItem);
            }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The constructor only stores its arguments; no menu entries exist until CreateItems is
        /// called.
        /// </summary>
        public StiWpfActionsMenu(StiWpfDashboardViewerControl viewer, MenuItem menuItem, IStiElement element)
        {
            this.Viewer = viewer;
            this.MenuItem = menuItem;
            this.Element = element;
        }
        #endregion
    }
}
