/*
 * Edits a report's list of export settings in two tabs, one for report exports and one for
 * dashboard exports, and writes the result back to the report only when OK is pressed. The
 * constructor stores the report, finds its designer control and activates the properties panel,
 * then Localize, DoScaling and Build set texts and icons and fill both list boxes from the report.
 * Each Add button's menu is rebuilt when it holds a single item and otherwise only re-enabled;
 * picking an entry adds settings to the matching list. Selecting a list entry or a tab shows that
 * entry, or else the report, in the designer's properties panel, and closing the window gives the
 * panel back to the report. Open and Save replace or write the contents of both lists through a
 * JSON file.
 */
using System.Linq;

namespace ObtaFen.Viewer
{
    /// <summary>
    /// Provides methods for display and processing the collection of export options.
    /// </summary>
    public partial class StiExportSettingsEditorWindow : Designer.StiWpfInplaceToolWindow
    {
        #region Enums
        /// <summary>
        /// Passed to the constructor and kept in the startTab field; its two members match the
        /// Report and Dashboard pages of the window.
        /// </summary>
        public enum StartTab
        {
            Report,
            Dashboard
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the title, button captions, the hide-unlisted check box text, the two tab labels
        /// and the open/save tooltips from the localization tables; the OK and Cancel captions have
        /// every '&amp;' removed so the marker character is not shown as text.
        /// </summary>
        public override void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.Loc.Get("Export", "title");

            this.buttonOk.Content = Stimulsoft.Base.Localization.Loc.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = Stimulsoft.Base.Localization.Loc.Get("Buttons", "Cancel").Replace("&", "");

            this.buttonAddReportLabel.Text = Stimulsoft.Base.Localization.Loc.Get("Buttons", "Add");
            this.buttonAddDashboardLabel.Text = Stimulsoft.Base.Localization.Loc.Get("Buttons", "Add");

            this.checkBoxHideUnlistedExportsInViewer.Content = Stimulsoft.Base.Localization.Loc.GetReport("HideUnlistedExportsInTheViewer");

            this.pageReportLabel.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("Components", "StiReport");
            this.pageDashboardLabel.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("Components", "StiDashboard");

            this.buttonOpenReport.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonSaveReport.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonOpenDashboard.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonSaveDashboard.ToolTip = Stimulsoft.Controls.Wpf.Helpers.StiToolTipHelper.Get(Stimulsoft.Base.Localization.Loc.Get("Buttons", "Save"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
        }

        /// <summary>
        /// Puts the open and save images into the four file buttons and sets the Medium-size report
        /// and dashboard images on the two tab headers.
        /// </summary>
        private void DoScaling()
        {
            this.buttonOpenReport.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile());
            this.buttonSaveReport.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.Actions.SaveFile());
            this.buttonOpenDashboard.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile());
            this.buttonSaveDashboard.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.Actions.SaveFile());

            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(ObtaFen.Images.StiDesignerWpfImages.Tasks.Report(Stimulsoft.Base.StiImageSize.Medium), this.imageTabReport);
            Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitImage(ObtaFen.Images.StiDesignerWpfImages.Tasks.Dashboard(Stimulsoft.Base.StiImageSize.Medium), this.imageTabDashboard);
        }

        /// <summary>
        /// Loads the report's current state into the controls: the hide-unlisted check box, then
        /// the report list and the dashboard list.
        /// </summary>
        private void Build()
        {
            // PreviewSettings is an int bit field; masking it with the
            // HideUnlistedExportsInTheViewer flag gives a non-zero value only when that bit is
            // set, so any other bits have no effect on the check box.
            this.checkBoxHideUnlistedExportsInViewer.IsChecked = (report.PreviewSettings & (int)Stimulsoft.Report.StiPreviewSettings.HideUnlistedExportsInTheViewer) > 0;

            // The check box is set before this early return, so it reflects the report even when
            // no export settings are stored; both lists then stay as they are.
            if (string.IsNullOrWhiteSpace(report.ExportSettingsString)) return;

            var exportSettings = report.ExportSettings.ToArray();
            if (exportSettings == null) return;

            this.listBoxReportItems.BeginInit();
            this.listBoxReportItems.Items.Clear();
            // Settings that implement IStiDashboardExportSettings go to the dashboard list and
            // every other settings object goes to the report list, so each entry lands in exactly
            // one list.
            var reports = exportSettings.Where(s => !(s is Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings)).ToArray();
            foreach (var adp in reports)
            {
                this.listBoxReportItems.AddItem(adp);
            }
            // Selects the first entry so one item is current whenever the list is not empty.
            if (this.listBoxReportItems.Items.Count > 0)
            {
                this.listBoxReportItems.SelectedIndex = 0;
            }
            this.listBoxReportItems.EndInit();

            // Same fill as the report list, using the complementary type test.
            this.listBoxDashboardItems.BeginInit();
            this.listBoxDashboardItems.Items.Clear();
            var dashboards = exportSettings.Where(s => s is Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings).ToArray();
            foreach (var adp in dashboards)
            {
                this.listBoxDashboardItems.AddItem(adp);
            }
            if (this.listBoxDashboardItems.Items.Count > 0)
            {
                this.listBoxDashboardItems.SelectedIndex = 0;
            }
            this.listBoxDashboardItems.EndInit();
        }

        /// <summary>
        /// Decides whether a report export service may appear in the Add menu: each known service
        /// type is allowed only when its matching viewer option is on, and any type not matched
        /// below returns false.
        /// </summary>
        internal bool AllowExportService(Stimulsoft.Report.Export.StiExportService service)
        {
            if (service is Stimulsoft.Report.Export.StiPdfExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowPdf) return true;
            if (service is Stimulsoft.Report.Export.StiXpsExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowXps) return true;
            if (service is Stimulsoft.Report.Export.StiPowerPointExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowPowerPoint) return true;
            if (service is Stimulsoft.Report.Export.StiHtmlExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowHtml) return true;
            if (service is Stimulsoft.Report.Export.StiHtml5ExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowHtml5) return true;
            if (service is Stimulsoft.Report.Export.StiMhtExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowMht) return true;
            if (service is Stimulsoft.Report.Export.StiTxtExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowText) return true;
            if (service is Stimulsoft.Report.Export.StiRtfExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowRtf) return true;
            if (service is Stimulsoft.Report.Export.StiWordExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowWord) return true;
            if (service is Stimulsoft.Report.Export.StiOdtExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowOdt) return true;
            // Excel2007 and ExcelXml are rejected before the StiExcelExportService test, so
            // whatever their relation to that type they never pass here.
            if (service is Stimulsoft.Report.Export.StiExcel2007ExportService) return false;
            if (service is Stimulsoft.Report.Export.StiExcelXmlExportService) return false;
            // A plain Excel service is offered when any one of the three Excel viewer options is
            // on.
            if (service is Stimulsoft.Report.Export.StiExcelExportService && (Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcelBiff || Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcel || Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowExcelXml)) return true;
            if (service is Stimulsoft.Report.Export.StiOdsExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowOds) return true;
            if (service is Stimulsoft.Report.Export.StiDataExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowData) return true;
            if (service is Stimulsoft.Report.Export.StiImageExportService && Stimulsoft.Report.StiOptions.Viewer.Windows.Exports.ShowImage) return true;

            return false;
        }

        /// <summary>
        /// Fills the report Add menu from the enabled export services, grouped by GroupCategory,
        /// with separators between groups.
        /// </summary>
        private void BuildReportExportMenu()
        {
            this.buttonAddReport.Items.Clear();

            // With no enabled service the menu is left empty.
            if (Stimulsoft.Report.StiOptions.Services.Exports.Any(s => s.ServiceEnabled) == false) return;

            // The Hashtable only records which categories are already seen, while the list keeps
            // them in first-seen order, so menu groups follow the order of the services
            // collection.
            var groups = new System.Collections.Hashtable();
            var categories = new System.Collections.Generic.List<string>();

            foreach (Stimulsoft.Report.Export.StiExportService service in Stimulsoft.Report.StiOptions.Services.Exports.Where(s => s.ServiceEnabled))
            {
                if (groups[service.GroupCategory] == null)
                {
                    groups.Add(service.GroupCategory, service.GroupCategory);
                    categories.Add(service.GroupCategory);
                }
            }

            // Second pass: for each category, walks the enabled services again and keeps those of
            // that category that AllowExportService admits.
            foreach (string category in categories)
            {
                int index = 0;
                foreach (Stimulsoft.Report.Export.StiExportService service in Stimulsoft.Report.StiOptions.Services.Exports.Where(s => s.ServiceEnabled))
                    if (category == service.GroupCategory && AllowExportService(service))
                    {
                        // index counts services before the category filters below, so
                        // isFirstInCategory refers to the first admitted service of the category
                        // whether or not that service is then kept.
                        var isFirstInCategory = index++ == 0;

                        string text;
                        // Image and data services get a generic localized label; every other
                        // service uses its own ExportNameInMenu text.
                        if (service is Stimulsoft.Report.Export.StiImageExportService)
                            text = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "ExportTypeImageFile");
                        else if (service is Stimulsoft.Report.Export.StiDataExportService)
                            text = Stimulsoft.Base.Localization.StiLocalization.Get("Export", "ExportTypeDataFile");
                        else
                            text = service.ExportNameInMenu;

                        // Narrows some categories to a single entry type: Image keeps only the
                        // image service, Meta is dropped entirely, Excel keeps ODS and the Excel
                        // service, Web keeps the HTML service and Data keeps the data service. For
                        // example, an HTML5 service admitted because ShowHtml5 is on is still
                        // skipped if its category is Web.
                        if (category == "Image" && !(service is Stimulsoft.Report.Export.StiImageExportService)) continue;
                        if (category == "Meta") continue;
                        if (category == "Excel" && !(service is Stimulsoft.Report.Export.StiOdsExportService || service is Stimulsoft.Report.Export.StiExcelExportService)) continue;
                        if (category == "Web" && !(service is Stimulsoft.Report.Export.StiHtmlExportService)) continue;
                        if (category == "Data" && !(service is Stimulsoft.Report.Export.StiDataExportService)) continue;

                        // Strips the "..." suffix so menu headers read as plain format names.
                        text = text.Replace("...", "");

                        // A separator goes before the first entry of a group only when the menu
                        // already holds something, so the menu never starts with a separator.
                        if (isFirstInCategory && this.buttonAddReport.Items.Count != 0)
                        {
                            this.buttonAddReport.Items.Add(new System.Windows.Controls.Separator());
                        }

                        // The entry starts disabled when the report list already holds settings
                        // equal to this service's export; Tag keeps the service so the click and
                        // refresh handlers can read it back.
                        var buttonItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
                        {
                            Header = text,
                            Icon = Stimulsoft.Report.Wpf.Helpers.StiWpfComponentImageHelper.GetExportImage(service),
                            IsEnabled = !this.listBoxReportItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, service)),
                            Tag = service
                        };

                        buttonItem.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
                        this.buttonAddReport.Items.Add(buttonItem);
                    }
            }
        }

        /// <summary>
        /// Builds the dashboard Add menu with a fixed set of five entries: PDF, Excel, HTML, Data
        /// and Image. Each entry's Tag holds a settings object created by
        /// StiDashboardExportSettingsHelper, and that Tag type is what ItemExport_Click uses to
        /// tell dashboard entries from report entries.
        /// </summary>
        private void BuildDashboardExportMenu()
        {
            this.buttonAddDashboard.Items.Clear();

            #region PDF
            // The settings variable is reused for each format; the Any call in IsEnabled runs
            // while the item is initialized, and Tag receives the object current at that moment,
            // so later reassignment does not change earlier items.
            var settings = Stimulsoft.Report.Export.StiDashboardExportSettingsHelper.CreatePdfSettings();

            var item1 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.Loc.Get("Export", "ExportTypePdfFile").Replace("...", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourcePdf(Stimulsoft.Base.StiImageSize.Small)),
                IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings)),
                Tag = settings
            };
            item1.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
            this.buttonAddDashboard.Items.Add(item1);
            #endregion

            #region Excel
            // Excel entry, built the same way as PDF.
            settings = Stimulsoft.Report.Export.StiDashboardExportSettingsHelper.CreateExcelSettings();

            var item2 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.Loc.Get("Export", "ExportTypeExcelFile").Replace("...", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourceExcel(Stimulsoft.Base.StiImageSize.Small)),
                IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings)),
                Tag = settings
            };
            item2.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
            this.buttonAddDashboard.Items.Add(item2);
            #endregion

            #region HTML
            // HTML entry, built the same way as PDF.
            settings = Stimulsoft.Report.Export.StiDashboardExportSettingsHelper.CreateHtmlSettings();

            var item3 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.Loc.Get("Export", "ExportTypeHtmlFile").Replace("...", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourceHtml(Stimulsoft.Base.StiImageSize.Small)),
                IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings)),
                Tag = settings
            };
            item3.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
            this.buttonAddDashboard.Items.Add(item3);
            #endregion

            #region Data
            // Data entry, built the same way as PDF.
            settings = Stimulsoft.Report.Export.StiDashboardExportSettingsHelper.CreateDataSettings();

            var item4 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.Loc.Get("Export", "ExportTypeDataFile").Replace("...", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourceData(Stimulsoft.Base.StiImageSize.Small)),
                IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings)),
                Tag = settings
            };
            item4.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
            this.buttonAddDashboard.Items.Add(item4);
            #endregion

            #region Image
            // Image entry, built the same way as PDF.
            settings = Stimulsoft.Report.Export.StiDashboardExportSettingsHelper.CreateImageSettings();

            var item5 = new Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem
            {
                Header = Stimulsoft.Base.Localization.Loc.Get("Export", "ExportTypeImageFile").Replace("...", ""),
                Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.ResourceImage(Stimulsoft.Base.StiImageSize.Small)),
                IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings)),
                Tag = settings
            };
            item5.Click += new System.Windows.RoutedEventHandler(ItemExport_Click);
            this.buttonAddDashboard.Items.Add(item5);
            #endregion
        }

        /// <summary>
        /// Returns the properties panel to the report so it no longer shows an export settings
        /// object from this window.
        /// </summary>
        private void This_Closed(object sender, System.EventArgs e)
        {
            this.Designer.PropertiesPanelService.SetSelectedObject(this.report);
        }

        /// <summary>
        /// Commits the window's state to the report and closes it.
        /// </summary>
        private void ButtonOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Records an undo step before any property changes, so undo restores the previous
            // preview flags and export settings together.
            this.Designer.UndoRedoSave(Stimulsoft.Base.Localization.Loc.GetMain("ExportSettings"), true);

            // Clears only the HideUnlistedExportsInTheViewer bit and keeps all other bits. For
            // example, if PreviewSettings holds that flag plus two others, the result holds just
            // the two others, and the flag is added back below only if the box is checked.
            var previewSettings = (Stimulsoft.Report.StiPreviewSettings)(report.PreviewSettings & ~(int)Stimulsoft.Report.StiPreviewSettings.HideUnlistedExportsInTheViewer);
            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked.
            if (this.checkBoxHideUnlistedExportsInViewer.IsChecked == true)
                previewSettings |= Stimulsoft.Report.StiPreviewSettings.HideUnlistedExportsInTheViewer;
            report.PreviewSettings = (int)previewSettings;

            // With both lists empty the report ends up with no export settings list at all rather
            // than an empty one.
            report.ExportSettings = null;
            if (this.listBoxReportItems.Items.Count > 0 || this.listBoxDashboardItems.Items.Count > 0)
            {
                report.ExportSettings = new Stimulsoft.Report.Export.StiExportSettingsList();

                // Report entries are stored first and dashboard entries after them; Build and the
                // Open handler split them again by type, so the order within each group survives a
                // round trip.
                report.ExportSettings.AddRange(this.listBoxReportItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Select(x => x.ExportSettings));
                report.ExportSettings.AddRange(this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Select(x => x.ExportSettings));
            }

            this.Close();
        }

        /// <summary>
        /// Closes without writing the flag or the lists back to the report.
        /// </summary>
        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When the report Add menu holds exactly one item it is cleared and fully rebuilt;
        /// otherwise the existing entries are kept and only their enabled state is updated.
        /// </summary>
        private void ButtonAddReport_SubmenuOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.buttonAddReport.Items.Count == 1)
            {
                this.buttonAddReport.Items.Clear();
                BuildReportExportMenu();
            }
            else
            {
                foreach (object obj in this.buttonAddReport.Items)
                {
                    // Separators fail the cast and are skipped; each menu item's Tag is the export
                    // service it was built for.
                    var buttonItem = obj as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
                    if (buttonItem != null)
                    {
                        var service = buttonItem.Tag as Stimulsoft.Report.Export.StiExportService;
                        // Disables an entry whose export is already in the report list, so the
                        // same format cannot be added twice; removing it from the list re-enables
                        // it the next time the menu opens.
                        buttonItem.IsEnabled = !this.listBoxReportItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, service));
                    }
                }
            }
        }

        /// <summary>
        /// Same rebuild-or-refresh logic as the report menu, except the Tag holds a settings object
        /// instead of a service.
        /// </summary>
        private void ButtonAddDashboard_SubmenuOpened(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.buttonAddDashboard.Items.Count == 1)
            {
                this.buttonAddDashboard.Items.Clear();
                BuildDashboardExportMenu();
            }
            else
            {
                foreach (object obj in this.buttonAddDashboard.Items)
                {
                    var buttonItem = obj as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem;
                    if (buttonItem != null)
                    {
                        var settings = buttonItem.Tag as Stimulsoft.Report.Export.StiExportSettings;
                        buttonItem.IsEnabled = !this.listBoxDashboardItems.Items.Cast<ObtaFen.Controls.StiExportSettingsListBoxItem>().Any(c => Stimulsoft.Report.Export.StiExportSettingsList.IsEqualExport(c.ExportSettings, settings));
                    }
                }
            }
        }

        /// <summary>
        /// Handles a click on any Add menu entry from either menu; the Tag type decides which list
        /// receives the new item.
        /// </summary>
        private void ItemExport_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var menuItem = (Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItem)sender;

            #region Dashboard
            // Only dashboard entries carry a StiExportSettings Tag, so a successful cast means the
            // dashboard menu.
            var settings = menuItem.Tag as Stimulsoft.Report.Export.StiExportSettings;
            if (settings != null)
            {
                this.listBoxDashboardItems.AddItem(settings);
                // Selects the newly added last item so it becomes the current entry.
                this.listBoxDashboardItems.SelectedIndex = this.listBoxDashboardItems.Items.Count - 1;
                return;
            }
            #endregion

            #region Report
            // Any other Tag is cast directly to a service, so an entry carrying another kind of
            // Tag would throw here.
            var service = (Stimulsoft.Report.Export.StiExportService)menuItem.Tag;
            // A new settings object is made from the service and appended to the report list.
            this.listBoxReportItems.AddItem(Stimulsoft.Report.Export.StiExportServiceHelper.GetSettingsFromService(service));
            this.listBoxReportItems.SelectedIndex = this.listBoxReportItems.Items.Count - 1;
            #endregion
        }

        /// <summary>
        /// Shows the selected report entry in the properties panel, or the report itself when
        /// nothing is selected, for example after the list is cleared.
        /// </summary>
        private void ListBoxReportItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.Designer.PropertiesPanelService.Activate();

            var item = this.listBoxReportItems.SelectedItem as ObtaFen.Controls.StiExportSettingsListBoxItem;
            if (item != null)
            {
                this.Designer.PropertiesPanelService.SetSelectedObject(item.ExportSettings);
            }
            else
            {
                this.Designer.PropertiesPanelService.SetSelectedObject(this.report);
            }
        }

        /// <summary>
        /// Dashboard counterpart of the report list handler, with the same fallback to the report.
        /// </summary>
        private void ListBoxDashboardItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.Designer.PropertiesPanelService.Activate();

            var item = this.listBoxDashboardItems.SelectedItem as ObtaFen.Controls.StiExportSettingsListBoxItem;
            if (item != null)
            {
                this.Designer.PropertiesPanelService.SetSelectedObject(item.ExportSettings);
            }
            else
            {
                this.Designer.PropertiesPanelService.SetSelectedObject(this.report);
            }
        }

        /// <summary>
        /// Replaces both lists with the settings read from a chosen JSON file; the report itself
        /// changes only if OK is pressed afterwards.
        /// </summary>
        private void ButtonOpen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var ofd = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = Stimulsoft.Base.Localization.Loc.Get("FileFilters", "JsonFiles"),
                    Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.Loc.GetMain("ExportSettings")),
                    RestoreDirectory = true
                };

                // A cancelled dialog or an empty file name leaves both lists untouched.
                if (ofd.ShowDialog() == true && !string.IsNullOrEmpty(ofd.FileName))
                {
                    var exportSettings = new Stimulsoft.Report.Export.StiExportSettingsList();
                    // Loading happens before either list is cleared, so a file that fails to load
                    // leaves both lists as they were and the error is shown by the catch below.
                    exportSettings.LoadFromFile(ofd.FileName);

                    this.listBoxReportItems.BeginInit();
                    this.listBoxReportItems.Items.Clear();
                    // Splits the loaded entries with the same dashboard-type test used in Build.
                    var reports = exportSettings.Where(s => !(s is Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings)).ToArray();
                    foreach (var adp in reports)
                    {
                        this.listBoxReportItems.AddItem(adp);
                    }
                    if (this.listBoxReportItems.Items.Count > 0)
                    {
                        this.listBoxReportItems.SelectedIndex = 0;
                    }
                    this.listBoxReportItems.EndInit();

                    this.listBoxDashboardItems.BeginInit();
                    this.listBoxDashboardItems.Items.Clear();
                    var dashboards = exportSettings.Where(s => s is Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings).ToArray();
                    foreach (var adp in dashboards)
                    {
                        this.listBoxDashboardItems.AddItem(adp);
                    }
                    if (this.listBoxDashboardItems.Items.Count > 0)
                    {
                        this.listBoxDashboardItems.SelectedIndex = 0;
                    }
                    this.listBoxDashboardItems.EndInit();
                }
            }
            catch (System.Exception ex)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Writes the entries of both lists, report ones first, to a JSON file without changing the
        /// report.
        /// </summary>
        private void ButtonSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var sfd = new Microsoft.Win32.SaveFileDialog
                {
                    Filter = Stimulsoft.Base.Localization.Loc.Get("FileFilters", "JsonFiles"),
                    RestoreDirectory = true,
                    Title = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.Loc.GetMain("ExportSettings")),
                    FileName = Stimulsoft.Base.Localization.Loc.GetMain("ExportSettings"),
                    DefaultExt = "json"
                };

                if (sfd.ShowDialog() == true && !string.IsNullOrEmpty(sfd.FileName))
                {
                    var exportSettings = new Stimulsoft.Report.Export.StiExportSettingsList();
                    foreach (ObtaFen.Controls.StiExportSettingsListBoxItem item in this.listBoxReportItems.Items)
                    {
                        exportSettings.Add(item.ExportSettings);
                    }
                    foreach (ObtaFen.Controls.StiExportSettingsListBoxItem item in this.listBoxDashboardItems.Items)
                    {
                        exportSettings.Add(item.ExportSettings);
                    }

                    exportSettings.SaveToFile(sfd.FileName);
                }
            }
            catch (System.Exception ex)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// On a tab switch, shows the current page's selected entry in the properties panel, or the
        /// report when that page has no selection; any page other than the report page is treated
        /// as the dashboard page.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.Designer.PropertiesPanelService.Activate();

            if (this.tabControl.SelectedItem == this.pageReport)
            {
                var item = this.listBoxReportItems.SelectedItem as ObtaFen.Controls.StiExportSettingsListBoxItem;
                if (item != null)
                {
                    this.Designer.PropertiesPanelService.SetSelectedObject(item.ExportSettings);
                }
                else
                {
                    this.Designer.PropertiesPanelService.SetSelectedObject(this.report);
                }
            }
            else
            {
                var item = this.listBoxDashboardItems.SelectedItem as ObtaFen.Controls.StiExportSettingsListBoxItem;
                if (item != null)
                {
                    this.Designer.PropertiesPanelService.SetSelectedObject(item.ExportSettings);
                }
                else
                {
                    this.Designer.PropertiesPanelService.SetSelectedObject(this.report);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The tool window cannot be resized.
        /// </summary>
        public override bool AllowResize => false;

        /// <summary>
        /// Designer control that owns the properties panel used throughout this window.
        /// </summary>
        private ObtaFen.StiDesignerControl Designer { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Report being edited; only ButtonOk_Click writes to it, changing PreviewSettings and
        /// ExportSettings.
        /// </summary>
        private Stimulsoft.Report.StiReport report;
        private StartTab startTab;
        #endregion

        #region Constructor
        /// <summary>
        /// Requires a report open in a designer whose DesignerControl is a StiDesignerControl;
        /// otherwise Designer is null and the Activate call below throws.
        /// </summary>
        public StiExportSettingsEditorWindow(Stimulsoft.Report.StiReport report, StartTab startTab)
        {
            // InitializeComponent must run first so the named controls used by the calls below
            // exist.
            this.InitializeComponent();

            this.startTab = startTab;
            this.report = report;
            this.Designer = report?.Designer?.DesignerControl as ObtaFen.StiDesignerControl;

            this.Designer.PropertiesPanelService.Activate();

            // Localize and DoScaling set texts and images before Build fills the lists from the
            // report.
            this.Localize();
            this.DoScaling();
            this.Build();
        }
        #endregion
    }
}
