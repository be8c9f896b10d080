/*
 * Builds the export and snapshot entries of a dashboard element's context menu and runs the chosen
 * action. CreateItems clears the shared menu and calls each Create method, which may append one
 * item. An export item, when clicked, uses the format settings stored in the report, or asks for
 * them in a setup form, and passes them to ExportDocument. Both ExportDocument and the snapshot
 * handler find the viewer through the Control given to the constructor. They disable that viewer
 * while the work runs and enable it again afterwards. The order of the Create calls is the order
 * in which the items appear in the menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Export.Settings;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Export;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data.Engine;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
	public class StiActionsMenu
	{
		#region Methods
		/// <summary>
		/// Rebuilds the menu from scratch on each call, so calling it twice does not duplicate
		/// items. The dark-mode flag follows the style of the element.
		/// </summary>
		public virtual void CreateItems(IStiElement element)
		{
			ExpressionMenu.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);
			ExpressionMenu.Items.Clear();

            // The snapshot item appears only when all of these hold: an account is present, the
            // element is a dashboard, its report runs in interpretation mode, and the viewer
            // settings include the snapshot button flag.
            if (StiAccountSettings.CurrentAccount != null &&
                element is IStiDashboard &&
                element.Report.CalculationMode == StiCalculationMode.Interpretation &&
                element.Report.DashboardViewerSettings.HasFlag(StiDashboardViewerSettings.ShowReportSnapshotButton))
                CreateSaveToReportSnapshot(element);

            // Export items are appended in a fixed order: PDF, Excel, HTML, data, image. Each
            // creator can still skip itself because of viewer options or the report's export
            // settings, so this block adds from zero to five items.
            if (IsExportsVisible(element))
            {
                CreateSaveToPdfMenuItem(element);
                CreateSaveToExcelMenuItem(element);
                CreateSaveToHtmlMenuItem(element);
                CreateSaveToDataMenuItem(element);
                CreateSaveToImageMenuItem(element);
            }
		}

        /// <summary>
        /// Adds an item that saves a snapshot of the report to an .mrt file. The item is disabled
        /// when the dashboard export assembly is not loaded, so its click handler cannot run then.
        /// </summary>
        protected virtual void CreateSaveToReportSnapshot(IStiElement element)
        {
            var menuItem = new StiContextMenuItem()
            {
                Text = Loc.Get("Dashboard", "ReportSnapshot"),
                Tag = element,
                Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
            };

            menuItem.Click += (s, e) =>
            {
                try
                {
                    // Each account check can end the handler before the save dialog opens. The
                    // checks run only when an account is present.
                    if (StiAccountSettings.CurrentAccount != null)
                    {
                        var viewer = StiDashboardViewerHelper.FindViewer(Control);
                        var handle = viewer.Handle;
                        
                        var isUserActivated = StiAccountSettings.CurrentAccount.AccountChecker.CheckUserActivated(handle);
                        if (!isUserActivated)
                            return;

                        var isTrialExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckTrialExpired();
                        if (!isTrialExpired)
                            return;

                        var isProductExpired = StiAccountSettings.CurrentAccount.AccountChecker.CheckProductExpired();
                        if (!isProductExpired)
                            return;
                    }

                    using (var sfd = new SaveFileDialog())
                    {
                        // Closes the menu and disables the viewer before the modal dialog is
                        // shown. The finally block below turns the viewer back on.
                        ExpressionMenu.Close();

                        var viewer = StiDashboardViewerHelper.FindViewer(Control);
                        if (viewer != null)
                            viewer.Enabled = false;
                        try
                        {

                        var fileName = GetFileName(element);

                        sfd.Filter = StiLocalization.Get("FileFilters", "ReportEmbededDataFiles");
                        sfd.RestoreDirectory = true;
                        sfd.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                        sfd.FileName = StiDashboardExportDialog.CorrectFileName(fileName);
                        sfd.DefaultExt = "mrt";

                        // Reuses the filter index stored under Viewer/SaveDialogFilterIndex,
                        // falling back to 1 (the first filter) when nothing is stored.
                        sfd.FilterIndex = StiSettings.GetInt("Viewer", "SaveDialogFilterIndex", 1);

                        // Cancelling the dialog, or confirming an empty file name, saves nothing.
                        if (sfd.ShowDialog() == DialogResult.OK && sfd.FileName.Length > 0)
                        {
                            // The snapshot is written from a clone of the report, and that clone
                            // is disposed after the save.
                            var report = element.Report.Clone() as StiReport;
                            report.SaveSnapshot(sfd.FileName);
                            report.Dispose();
                        }

                        }
                        finally
                        {
                        // The viewer is re-enabled on every path, including when saving throws.
                        if (viewer != null)
                            viewer.Enabled = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the account checks, the dialog or the save is logged and
                    // shown to the user, so it does not escape the click handler.
                    ex.Log(this, "Save document...ERROR");
                    StiExceptionProvider.Show(ex);
                }
            };

            ExpressionMenu.Items.Add(menuItem);

            // The separator is added only when the export group is allowed to follow. Each export
            // creator may still add nothing.
            if (IsExportsVisible(element))
                ExpressionMenu.Items.Add(new StiSeparatorContextMenuItem());
        }

        /// <summary>
        /// Any element that is not a StiDashboard instance always allows exports. A StiDashboard
        /// allows them only when its report's viewer settings include ShowDashboardExports.
        /// </summary>
        private static bool IsExportsVisible(IStiElement element)
        {
            return !(element is StiDashboard) ||
                   element.Report.DashboardViewerSettings.HasFlag(StiDashboardViewerSettings.ShowDashboardExports);
        }

        /// <summary>
        /// Picks the default file name in this order: the interaction's FileName expression parsed
        /// against the element, the report file name without extension, ReportName, ReportAlias,
        /// and finally the localized component name. Example: with no interaction name and
        /// ReportFile "Sales.mrt", the result is "Sales".
        /// </summary>
        private string GetFileName(IStiElement element)
        {
            string result;

            var layoutInteraction = (element as IStiElementInteraction)?.DashboardInteraction as IStiInteractionLayout;
            // A blank parse result is not returned; the code falls through to the names taken from
            // the report.
            if (!string.IsNullOrWhiteSpace(layoutInteraction?.FileName))
            {
                result = StiReportParser.Parse(layoutInteraction.FileName, (IStiReportComponent)element, true, null, true, false);
                if (!string.IsNullOrWhiteSpace(result))
                    return result;
            }

            var report = element.Report;

            result = Path.GetFileNameWithoutExtension(report.ReportFile);

            if (string.IsNullOrEmpty(result))
                result = report.ReportName;

            if (string.IsNullOrEmpty(result))
                result = report.ReportAlias;

            if (string.IsNullOrEmpty(result))
                result = StiLocalization.Get("Components", "StiReport");

            return result;
        }

        /// <summary>
        /// Adds the PDF item. It is shown when the report holds no dashboard export settings, or
        /// its ReportExportSetting preview flag is off, or its settings include a PDF entry.
        /// Example: a report with that flag on whose dashboard settings hold only an Excel entry
        /// gets no PDF item.
        /// </summary>
        protected virtual void CreateSaveToPdfMenuItem(IStiElement element)
        {
            if (!StiOptions.Viewer.Windows.Exports.ShowPdf)
                return;

            var exportSettings = element.Report.ExportSettings;

            var hasDefaultSettings = exportSettings == null || !exportSettings.Any(c => c is IStiDashboardExportSettings);
            var hasReportExportSetting = element.Report.PreviewSettings.HasFlag(StiPreviewSettings.ReportExportSetting);
            var hasPdfSetting = exportSettings?.Any(s => s is StiPdfDashboardExportSettings) == true;

            if (hasDefaultSettings || !hasReportExportSetting || hasPdfSetting)
            {
                var menuItem = new StiContextMenuItem()
                {
                    Text = "Adobe PDF",
                    Tag = element,
                    Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };

                menuItem.Click += (s, e) =>
                {
                    try
                    {
                        // Hides the drop-down before a setup form or save dialog opens.
                        menuItem.HideDropDown();

                        // Settings stored in the report skip the setup form. The form is shown
                        // only when none are found, and a cancelled form exports nothing.
                        var settings = StiDashboardExportServiceHelper.GetExportSettings(element.Report, StiDashboardExportFormat.Pdf);
                        if (settings != null)
                        {
                            ExportDocument(element, menuItem, settings);
                        }

                        else using (var exportSetupForm = new StiDashboardPdfExportSetupForm(element))
                        {
                            if (exportSetupForm.ShowDialog() == DialogResult.OK)
                                ExportDocument(element, menuItem, exportSetupForm.GetExportSettings());
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Log(this, "Export document...ERROR");
                        StiExceptionProvider.Show(ex);
                    }
                };

                ExpressionMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Adds the Excel item under the same visibility rule as the PDF item, checked against
        /// Excel export settings.
        /// </summary>
        protected virtual void CreateSaveToExcelMenuItem(IStiElement element)
        {
            if (!StiOptions.Viewer.Windows.Exports.ShowExcel)
                return;

            var exportSettings = element.Report.ExportSettings;

            var hasDefaultSettings = exportSettings == null || !exportSettings.Any(c => c is IStiDashboardExportSettings);
            var hasReportExportSetting = element.Report.PreviewSettings.HasFlag(StiPreviewSettings.ReportExportSetting);
            var hasExcelSetting = exportSettings?.Any(s => s is StiExcelDashboardExportSettings) == true;

            if (hasDefaultSettings || !hasReportExportSetting || hasExcelSetting)
            {
                var menuItem = new StiContextMenuItem()
                {
                    Text = "Microsoft Excel",
                    Tag = element,
                    Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };

                menuItem.Click += (s, e) =>
                {
                    try
                    {
                        var settings = StiDashboardExportServiceHelper.GetExportSettings(element.Report, StiDashboardExportFormat.Excel);
                        if (settings != null)
                        {
                            ExportDocument(element, menuItem, settings);
                        }

                        else using (var exportSetupForm = new StiDashboardExcelExportSetupForm(element))
                        {
                            // When the report is open in a designer, the setup form becomes an
                            // owned form of the designer control. The null-conditional chain skips
                            // this step in every other case.
                            element?.Report?.Designer?.DesignerControl?.AddOwnedForm(exportSetupForm);
                            if (exportSetupForm.ShowDialog() == DialogResult.OK)
                                ExportDocument(element, menuItem, exportSetupForm.GetExportSettings());
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Log(this, "Export document...ERROR");
                        StiExceptionProvider.Show(ex);
                    }
                };

                ExpressionMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Adds the HTML item under the same visibility rule, checked against HTML settings. Stored
        /// settings are looked up under the Html5 format.
        /// </summary>
        protected virtual void CreateSaveToHtmlMenuItem(IStiElement element)
        {
            if (!StiOptions.Viewer.Windows.Exports.ShowHtml)
                return;

            var exportSettings = element.Report.ExportSettings;

            var hasDefaultSettings = exportSettings == null || !exportSettings.Any(c => c is IStiDashboardExportSettings);
            var hasReportExportSetting = element.Report.PreviewSettings.HasFlag(StiPreviewSettings.ReportExportSetting);
            var hasHtmlSetting = exportSettings?.Any(s => s is StiHtmlDashboardExportSettings) == true;

            if (hasDefaultSettings || !hasReportExportSetting || hasHtmlSetting)
            {
                var menuItem = new StiContextMenuItem()
                {
                    Text = "HTML",
                    Tag = element,
                    Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };

                menuItem.Click += (s, e) =>
                {
                    try
                    {
                        menuItem.HideDropDown();

                        var settings = StiDashboardExportServiceHelper.GetExportSettings(element.Report, StiDashboardExportFormat.Html5);
                        if (settings != null)
                        {
                            ExportDocument(element, menuItem, settings);
                        }

                        else using (var exportSetupForm = new StiDashboardHtmlExportSetupForm(element))
                        {
                            element?.Report?.Designer?.DesignerControl?.AddOwnedForm(exportSetupForm);
                            if (exportSetupForm.ShowDialog() == DialogResult.OK)
                                ExportDocument(element, menuItem, exportSetupForm.GetExportSettings());
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Log(this, "Export document...ERROR");
                        StiExceptionProvider.Show(ex);
                    }
                };

                ExpressionMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Adds the data item only for table elements, and only when the CSV export option is on.
        /// It then applies the same visibility rule, checked against data export settings.
        /// </summary>
        protected virtual void CreateSaveToDataMenuItem(IStiElement element)
        {
            if (!(element is IStiTableElement) || !StiOptions.Viewer.Windows.Exports.ShowCsv)
                return;

            var exportSettings = element.Report.ExportSettings;

            var hasDefaultSettings = exportSettings == null || !exportSettings.Any(c => c is IStiDashboardExportSettings);
            var hasReportExportSetting = element.Report.PreviewSettings.HasFlag(StiPreviewSettings.ReportExportSetting);
            var hasDataSetting = exportSettings?.Any(s => s is StiDataDashboardExportSettings) == true;

            if (hasDefaultSettings || !hasReportExportSetting || hasDataSetting)
            {
                var menuItem = new StiContextMenuItem()
                {
                    Text = Loc.Get("PropertyMain", "Data"),
                    Tag = element,
                    Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };

                menuItem.Click += (s, e) =>
                {
                    try
                    {
                        var settings = StiDashboardExportServiceHelper.GetExportSettings(element.Report, StiDashboardExportFormat.Data);
                        if (settings != null)
                        {
                            ExportDocument(element, menuItem, settings);
                        }

                        else using (var exportSetupForm = new StiDashboardDataExportSetupForm())
                        {
                            element?.Report?.Designer?.DesignerControl?.AddOwnedForm(exportSetupForm);
                            if (exportSetupForm.ShowDialog() == DialogResult.OK)
                                ExportDocument(element, menuItem, exportSetupForm.GetExportSettings());
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Log(this, "Export document...ERROR");
                        StiExceptionProvider.Show(ex);
                    }
                };

                ExpressionMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Adds the image item under the same visibility rule, checked against image export
        /// settings.
        /// </summary>
        protected virtual void CreateSaveToImageMenuItem(IStiElement element)
        {
            var showImage = StiOptions.Viewer.Windows.Exports.ShowImage;
            if (!showImage)
                return;

            var exportSettings = element.Report.ExportSettings;
            var hasDefaultSettings = exportSettings == null || !exportSettings.Any(c => c is IStiDashboardExportSettings);

            var hasReportExportSetting = element.Report.PreviewSettings.HasFlag(StiPreviewSettings.ReportExportSetting);
            var hasImageSetting = exportSettings?.Any(s => s is StiImageDashboardExportSettings) == true;

            if (hasDefaultSettings || !hasReportExportSetting || hasImageSetting)
            {
                var menuItem = new StiContextMenuItem()
                {
                    Text = Loc.Get("PropertyMain", "Image"),
                    Tag = element,
                    Enabled = StiDashboardExportAssembly.IsAssemblyLoaded
                };

                menuItem.Click += (s, e) =>
                {
                    try
                    {
                        menuItem.HideDropDown();

                        var settings = StiDashboardExportServiceHelper.GetExportSettings(element.Report, StiDashboardExportFormat.Image);
                        if (settings != null)
                        {
                            ExportDocument(element, menuItem, settings);
                        }

                        else using (var exportSetupForm = new StiDashboardImageExportSetupForm(element))
                        {
                            element?.Report?.Designer?.DesignerControl?.AddOwnedForm(exportSetupForm);
                            if (exportSetupForm.ShowDialog() == DialogResult.OK)
                                ExportDocument(element, menuItem, exportSetupForm.GetExportSettings());
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.Log(this, "Export document...ERROR");
                        StiExceptionProvider.Show(ex);
                    }
                };
                ExpressionMenu.Items.Add(menuItem);
            }
        }

        /// <summary>
        /// Runs one export. It lets each IStiExportState control in the viewer's elements panel
        /// prepare, disables the viewer, fits the viewport for stretched dashboards, and hands the
        /// element and settings to the export dialog. The finally block undoes the preparation and
        /// re-enables the viewer even when the export throws. Because of that, the click handler's
        /// catch sees a restored viewer.
        /// </summary>
        private void ExportDocument(IStiElement element, StiContextMenuItem item, StiDashboardExportSettings settings)
        {
            try
            {
                // Null entries in the list are skipped.
                var childStateControls = GetExportStateControls();
                childStateControls?.ForEach(c =>
                {
                    if (c != null)
                        c.PrepareForExport();
                });

                var viewer = StiDashboardViewerHelper.FindViewer(Control);
                if (viewer != null)
                    viewer.Enabled = false;

                // Only a dashboard stretched on both axes with settings in ByTheSmallestRatio
                // scale mode gets its viewport set from the panel size. All other settings keep
                // their own viewport.
                if (element is IStiDashboard &&
                    viewer != null &&
                    ((IStiDashboard)element).ContentAlignment == StiDashboardContentAlignment.StretchXY)
                {
                    var drEx = settings as IStiDashboardScaleMode;
                    if (drEx != null && drEx.ScaleMode == StiDashboardScaleMode.ByTheSmallestRatio)
                    {
                        // Converts the panel size from scaled screen pixels to unscaled units, one
                        // pixel smaller. Example: a panel 1601 wide at factor 2 gives a viewport
                        // width of 800.
                        settings.ViewportWidth = (viewer.panelElements.Width - 1) / StiScaleUI.Factor;
                        settings.ViewportHeight = (viewer.panelElements.Height - 1) / StiScaleUI.Factor;
                    }
                }

                // The element is read from the item's Tag, which each creator sets to the element
                // whose handler calls this method.
                StiDashboardExportDialog.Save((item.Tag as IStiElement), settings);

                if (viewer != null)
                    viewer.Enabled = true;
            }
            finally
            {
                // Collects the controls again, because the list from the try block is out of scope
                // here.
                var childStateControls = GetExportStateControls();
                childStateControls?.ForEach(c =>
                {
                    if (c != null)
                        c.UnprepareAfterExport();
                });

                var viewer = StiDashboardViewerHelper.FindViewer(Control);
                if (viewer != null)
                    viewer.Enabled = true;
            }
        }

        /// <summary>
        /// Walks every control nested in the viewer's elements panel and keeps those that implement
        /// IStiExportState.
        /// </summary>
        private List<IStiExportState> GetExportStateControls()
        {
            var viewer = StiDashboardViewerHelper.FindViewer(Control);
            return StiDashboardViewerHelper.GetAllControls(viewer.GetElementsPanel().Controls)
                .Where(c => c is IStiExportState).Cast<IStiExportState>().ToList();
        }
        #endregion

        #region Properties
        protected IStiElement Element { get; }

        /// <summary>
        /// StiDashboardViewerHelper.FindViewer starts from this control to reach the viewer when an
        /// item is clicked.
        /// </summary>
        protected Control Control { get; }

        /// <summary>
        /// The menu that all created items are added to. CreateItems clears and refills it.
        /// </summary>
        protected StiContextMenu ExpressionMenu { get; }
        #endregion

        public StiActionsMenu(StiContextMenu expressionMenu, Control control, IStiElement element)
        {
            this.ExpressionMenu = expressionMenu;
            this.Element = element;
            this.Control = control;
        }
    }
}
