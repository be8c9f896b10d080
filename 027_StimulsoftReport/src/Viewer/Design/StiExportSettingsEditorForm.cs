/*
 * Edits the list of export settings stored on a report, split across a report tab and a dashboard
 * tab that each hold their own list box. The constructor locks designer refreshing, fills both
 * lists from the report, and seeds each Add button with a placeholder so its popup menu is built
 * lazily on first open. Menu items carry either an export service (report tab) or a ready settings
 * object (dashboard tab) in their Tag, and a click turns that Tag into a new list entry whose
 * panel the designer then activates. Open and Save read and write both lists as one JSON file. OK
 * records an undo step, writes the checkbox bit into PreviewSettings and replaces the report's
 * ExportSettings with both lists combined; every close path clears the designer's display value
 * and unlocks refreshing.
 */
namespace Stimulsoft.Report.Viewer.Design {
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Services;
    using Stimulsoft.Controls;
    using Stimulsoft.Report.Dashboard.Export;
    using Stimulsoft.Report.Design;
    using Stimulsoft.Report.Design.Controls;
    using Stimulsoft.Report.Design.Inplace;
    using Stimulsoft.Report.Design.Images;
    using Stimulsoft.Report.Export;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Stimulsoft.Report.Images;
    using Stimulsoft.Report.Design.Panels;
    using Stimulsoft.Report.Design.PropertyGrid;

    /// <summary>
    /// In-place tool window of the report designer; the report and its designer control come in
    /// through the constructor, and nothing is written back to the report except in the OK handler.
    /// </summary>
    public class StiExportSettingsEditorForm : StiInplaceToolForm {

        #region Enums
        /// <summary>
        /// Chooses the tab shown on opening; Dashboard's value 1 matches the tab index that
        /// This_Load selects.
        /// </summary>
        public enum StartTab {
            Report = 0,
            Dashboard = 1
        }
        #endregion

        #region Fields
        /// <summary>
        /// The report whose PreviewSettings and ExportSettings are read by Build and replaced on
        /// OK.
        /// </summary>
        private StiReport report = null;
        /// <summary>
        /// Read once in This_Load to decide whether to switch to the dashboard tab.
        /// </summary>
        private StartTab startTab;
        private IContainer components;
        /// <summary>
        /// Runs every 500 ms from construction until OnFormClosed stops it, refreshing the tab
        /// markers.
        /// </summary>
        private Timer timerMarker;
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        /// <summary>
        /// Holds every setting that does not implement IStiDashboardExportSettings; entries are the
        /// settings objects themselves.
        /// </summary>
        private StiExportSettingsListBox listBoxReportItems;
        private StiButtonX buttonAddReport;
        private StiToolButton separatorButtons;
        private StiToolBar barReport;
        private StiToolButton buttonSaveReport;
        private StiToolButtonX buttonOpenReport;
        private StiToolButton separatorReport;
        private ToolTip toolTip1;
        private StiTabControl TabControl;
        private StiTabPage pageReport;
        private StiGroupPanel stiGroupPanel3;
        private StiTabPage pageDashboard;
        private StiGroupPanel panelBottom;
        private StiGroupPanel stiGroupPanel1;
        /// <summary>
        /// Holds only settings implementing IStiDashboardExportSettings; Build, Open and Save all
        /// split on that interface.
        /// </summary>
        private StiExportSettingsListBox listBoxDashboardItems;
        private StiGroupPanel stiGroupPanel2;
        private StiGroupPanel stiGroupPanel4;
        private StiToolBar barDashboard;
        private StiToolButton buttonSaveDashboard;
        private StiToolButtonX buttonOpenDashboard;
        private StiToolButton separatorDashboard;
        private StiButtonX buttonAddDashboard;
        /// <summary>
        /// Mirrors the HideUnlistedExportsInTheViewer bit of report.PreviewSettings; its designer
        /// default of checked is overwritten by Build.
        /// </summary>
        private StiCheckBox checkBoxHideUnlistedExportsInViewer;
        #endregion

        #region Properties
        /// <summary>
        /// Fixed size; matches the FixedDialog border style set in InitializeComponent.
        /// </summary>
        public override bool AllowResize {
            get {
                return false;
            }
        }

        /// <summary>
        /// The report's designer control; used to activate panels for selected entries, show the
        /// editor title and lock or unlock refreshing.
        /// </summary>
        StiDesignerControl Designer { get; set; }

        /// <summary>
        /// Property grid of the designer's properties panel; this form listens to its value changes
        /// and points it back at the report when no entry is selected or on close.
        /// </summary>
        private Stimulsoft.Report.Design.PropertyGrid.StiReportPropertyGrid PropertyGrid { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the form state from the report; the checkbox is set first so it reflects the
        /// report even when no export settings exist.
        /// </summary>
        private void Build() {
            // PreviewSettings is an int of flag bits, so any nonzero result of the mask means the
            // bit is set.
            this.checkBoxHideUnlistedExportsInViewer.Checked = (this.report.PreviewSettings & (int)StiPreviewSettings.HideUnlistedExportsInTheViewer) > 0;

            // An empty or whitespace settings string leaves both lists empty as created by
            // InitializeComponent.
            if (string.IsNullOrWhiteSpace(this.report.ExportSettingsString))
                return;

            var settings = ((StiExportSettingsList)this.report.ExportSettings).ToArray();
            if (settings == null)
                return;

            this.listBoxReportItems.BeginUpdate();
            this.listBoxReportItems.Items.Clear();
            // Report list gets every non-dashboard setting in the report's order.
            this.listBoxReportItems.Items.AddRange(settings.Where(s => !(s is IStiDashboardExportSettings)).ToArray());
            if (this.listBoxReportItems.Items.Count > 0) {
                // Setting SelectedIndex raises SelectedIndexChanged, which hands the first entry
                // to Designer.ActivatePanel, so Designer must already be assigned.
                this.listBoxReportItems.SelectedIndex = 0;
            }
            this.listBoxReportItems.EndUpdate();

            this.listBoxDashboardItems.BeginUpdate();
            this.listBoxDashboardItems.Items.Clear();
            // Dashboard list gets the remaining settings, those implementing
            // IStiDashboardExportSettings.
            this.listBoxDashboardItems.Items.AddRange(settings.Where(s => s is IStiDashboardExportSettings).ToArray());
            if (this.listBoxDashboardItems.Items.Count > 0) {
                this.listBoxDashboardItems.SelectedIndex = 0;
            }
            this.listBoxDashboardItems.EndUpdate();
        }

        /// <summary>
        /// Builds the report Add menu from the registered export services. A count above one means
        /// the menu was built already; one means only the constructor's placeholder is present. If
        /// no enabled service exists the menu is left empty, so the next popup open calls this
        /// method again.
        /// </summary>
        private void BuildReportExportMenu() {
            if (this.buttonAddReport.SubItems.Count > 1)
                return;

            this.buttonAddReport.SubItems.Clear();
            if (!StiOptions.Services.Exports.Any(s => s.ServiceEnabled))
                return;

            // The Hashtable acts as a set of seen categories while groupCategories keeps their
            // first-seen order; for services in categories A, B, A the groups become A then B.
            var exportGroups = new Hashtable();
            var groupCategories = new StiStringCollection();
            foreach (var service in StiOptions.Services.Exports.Where(s => s.ServiceEnabled)) {
                if (exportGroups[service.GroupCategory] == null) {
                    exportGroups.Add(service.GroupCategory, service.GroupCategory);
                    groupCategories.Add(service.GroupCategory);
                }
            }

            foreach (string groupCategory in groupCategories) {
                int groupIndex = 0;
                // Within a group, items follow the order of StiOptions.Services.Exports.
                foreach (var service in StiOptions.Services.Exports.Where(s => s.ServiceEnabled)) {
                    if (groupCategory == service.GroupCategory && AllowExportService(service)) {
                        // groupIndex counts every service that passes AllowExportService,
                        // including ones dropped by the category filters below, so BeginGroup
                        // lands on an item only when the group's first allowed service is also
                        // kept.
                        var isFirstInGroup = groupIndex++ == 0;

                        string serviceName;
                        // Image and data services share one generic localized caption because each
                        // stands for a whole family of formats.
                        if (service is StiImageExportService)
                            serviceName = StiLocalization.Get("Export", "ExportTypeImageFile");
                        else if (service is StiDataExportService)
                            serviceName = StiLocalization.Get("Export", "ExportTypeDataFile");
                        else
                            serviceName = service.ExportNameInMenu;

                        // Each category is reduced to a single representative type: only the image
                        // service for Image, nothing for Meta, Ods or Excel services for Excel,
                        // the HTML service for Web and the data service for Data; other categories
                        // keep every allowed service.
                        if ((service.GroupCategory == "Image") && !(service is StiImageExportService))
                            continue;
                        if (service.GroupCategory == "Meta")
                            continue;
                        if ((service.GroupCategory == "Excel") && !((service is StiOdsExportService) ||
                            (service is StiExcelExportService)))
                            continue;
                        if ((service.GroupCategory == "Web") && !(service is StiHtmlExportService))
                            continue;
                        if ((service.GroupCategory == "Data") && !(service is StiDataExportService))
                            continue;

                        // Menu captions drop the ellipsis, so "Name..." becomes "Name".
                        serviceName = serviceName.Replace("...", "");

                        // The item is disabled when an entry in the report list already matches
                        // this service by IsEqualExport; the service in Tag is converted to a
                        // settings object only when the item is clicked.
                        StiButtonItemX itemExportToAdd = new StiButtonItemX(StiExportServiceHelper.GetServiceString(service), serviceName) {
							Image = StiExportServiceHelper.GetImageExport(service),
							ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                            BeginGroup = isFirstInGroup,
                            Enabled = !this.listBoxReportItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, service)),
                            Tag = service
                        };
                        itemExportToAdd.Click += new EventHandler(this.ItemExport_Click);
                        this.buttonAddReport.SubItems.Add(itemExportToAdd);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the dashboard Add menu from a fixed set of five formats, each shown only when the
        /// matching viewer option is on; the same placeholder guard as the report menu applies.
        /// Each item's Tag is a settings object created here, and ItemExport_Click adds that very
        /// object to the list rather than a copy.
        /// </summary>
        private void BuildDashboardExportMenu() {
            if (this.buttonAddDashboard.SubItems.Count > 1)
                return;

            this.buttonAddDashboard.SubItems.Clear();

            if (StiOptions.Viewer.Windows.Exports.ShowPdf) {
                var settings = StiDashboardExportSettingsHelper.CreatePdfSettings();
                var itemSettingsToAdd = new StiButtonItemX("Adobe PDF", Loc.Get("Export", "ExportTypePdfFile").Replace("...", "")) {
                    Image = StiReportImages.Dictionary.ResourcePdf(StiImageSize.Small),
                    ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                    Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings)),
                    Tag = settings,
                };
                itemSettingsToAdd.Click += new EventHandler(this.ItemExport_Click);
                this.buttonAddDashboard.SubItems.Add(itemSettingsToAdd);
            }

            if (StiOptions.Viewer.Windows.Exports.ShowExcel) {
                var settings = StiDashboardExportSettingsHelper.CreateExcelSettings();
                var itemSettingsToAdd = new StiButtonItemX("Microsoft Excel", Loc.Get("Export", "ExportTypeExcelFile").Replace("...", "")) {
                    Image = StiReportImages.Dictionary.ResourceExcel(StiImageSize.Small),
                    ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                    Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings)),
                    Tag = settings,
                };
                itemSettingsToAdd.Click += new EventHandler(this.ItemExport_Click);
                this.buttonAddDashboard.SubItems.Add(itemSettingsToAdd);
            }

            if (StiOptions.Viewer.Windows.Exports.ShowHtml) {
                var settings = StiDashboardExportSettingsHelper.CreateHtmlSettings();
                var itemSettingsToAdd = new StiButtonItemX("HTML", Loc.Get("Export", "ExportTypeHtmlFile").Replace("...", "")) {
                    Image = StiReportImages.Dictionary.ResourceHtml(StiImageSize.Small),
                    ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                    Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings)),
                    Tag = settings,
                };
                itemSettingsToAdd.Click += new EventHandler(this.ItemExport_Click);
                this.buttonAddDashboard.SubItems.Add(itemSettingsToAdd);
            }

            if (StiOptions.Viewer.Windows.Exports.ShowData) {
                var settings = StiDashboardExportSettingsHelper.CreateDataSettings();
                var itemSettingsToAdd = new StiButtonItemX("Data", Loc.Get("Export", "ExportTypeDataFile").Replace("...", "")) {
                    Image = StiReportImages.Dictionary.ResourceData(StiImageSize.Small),
                    ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                    Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings)),
                    Tag = settings,
                };
                itemSettingsToAdd.Click += new EventHandler(this.ItemExport_Click);
                this.buttonAddDashboard.SubItems.Add(itemSettingsToAdd);
            }

            if (StiOptions.Viewer.Windows.Exports.ShowImage) {
                var settings = StiDashboardExportSettingsHelper.CreateImageSettings();
                var itemSettingsToAdd = new StiButtonItemX("Image", Loc.Get("Export", "ExportTypeImageFile").Replace("...", "")) {
                    Image = StiReportImages.Dictionary.ResourceImage(StiImageSize.Small),
                    ImageFixedSize = new Size(StiScaleUI.XXI(16), StiScaleUI.YYI(16)),
                    Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings)),
                    Tag = settings,
                };
                itemSettingsToAdd.Click += new EventHandler(this.ItemExport_Click);
                this.buttonAddDashboard.SubItems.Add(itemSettingsToAdd);
            }
        }

        /// <summary>
        /// Decides from the viewer's per-format options whether a service may appear in the report
        /// Add menu; any service type not listed here is refused.
        /// </summary>
        internal bool AllowExportService(StiExportService service) {
            if ((service is StiPdfExportService && StiOptions.Viewer.Windows.Exports.ShowPdf))
                return true;
            if ((service is StiXpsExportService && StiOptions.Viewer.Windows.Exports.ShowXps))
                return true;
            if ((service is StiPowerPointExportService && StiOptions.Viewer.Windows.Exports.ShowPowerPoint))
                return true;

            if ((service is StiHtmlExportService && StiOptions.Viewer.Windows.Exports.ShowHtml))
                return true;
            if ((service is StiHtml5ExportService && StiOptions.Viewer.Windows.Exports.ShowHtml5))
                return true;
            if ((service is StiMhtExportService && StiOptions.Viewer.Windows.Exports.ShowMht))
                return true;

            if ((service is StiTxtExportService && StiOptions.Viewer.Windows.Exports.ShowText))
                return true;
            if ((service is StiRtfExportService && StiOptions.Viewer.Windows.Exports.ShowRtf))
                return true;
            if ((service is StiWordExportService && StiOptions.Viewer.Windows.Exports.ShowWord))
                return true;
            if ((service is StiOdtExportService && StiOptions.Viewer.Windows.Exports.ShowOdt))
                return true;

            // Excel 2007 and Excel XML services are refused before the StiExcelExportService test,
            // so they are excluded even if that test would also match them.
            if (service is StiExcel2007ExportService)
                return false;
            if (service is StiExcelXmlExportService)
                return false;
            // The Excel service is accepted when any one of the three Excel flags is on.
            if (service is StiExcelExportService &&
                (StiOptions.Viewer.Windows.Exports.ShowExcelBiff || StiOptions.Viewer.Windows.Exports.ShowExcel || StiOptions.Viewer.Windows.Exports.ShowExcelXml))
                return true;
            if ((service is StiOdsExportService && StiOptions.Viewer.Windows.Exports.ShowOds))
                return true;

            if ((service is StiDataExportService && StiOptions.Viewer.Windows.Exports.ShowData))
                return true;

            if ((service is StiImageExportService && StiOptions.Viewer.Windows.Exports.ShowImage))
                return true;

            return false;
        }

        /// <summary>
        /// Applies DPI-dependent sizes and images; the tab control's refresh is locked while its
        /// header height and page images change and unlocked afterwards.
        /// </summary>
        public override void DoScaling() {
            // Only the report list's item height is set here, scaled from 24.
            this.listBoxReportItems.ItemHeight = StiScaleUI.I(24);

            this.buttonOpenReport.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small);
            this.buttonSaveReport.Image = StiReportDesignImages.Actions.SaveFile(StiImageSize.Small);

            this.buttonOpenDashboard.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small);
            this.buttonSaveDashboard.Image = StiReportDesignImages.Actions.SaveFile(StiImageSize.Small);

            this.TabControl.LockRefresh();

            this.TabControl.TabHeaderHeight = StiUX.EditorTabHeaderHeight;

            this.pageDashboard.Image = StiReportDesignImages.Tasks.Dashboard(StiImageSize.Medium);
            this.pageReport.Image = StiReportDesignImages.Tasks.Report(StiImageSize.Medium);

            this.TabControl.UnlockRefresh();
        }

        /// <summary>
        /// Sets all visible texts from the current localization.
        /// </summary>
        public override void Localize() {
            this.Text = Loc.Get("Export", "title");

            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");

            this.buttonAddReport.Text = Loc.Get("Buttons", "Add");
            this.buttonAddDashboard.Text = Loc.Get("Buttons", "Add");

            this.checkBoxHideUnlistedExportsInViewer.Text = Loc.GetReport("HideUnlistedExportsInTheViewer");

            // Tab captions are changed under a refresh lock so the headers redraw once.
            this.TabControl.LockRefresh();
            this.pageReport.Text = Loc.GetCleaned("Components", "StiReport");
            this.pageDashboard.Text = Loc.GetCleaned("Components", "StiDashboard");
            this.TabControl.UnlockRefresh();

            this.toolTip1.SetToolTip(this.buttonOpenReport, Loc.Get("Buttons", "Open"));
            this.toolTip1.SetToolTip(this.buttonSaveReport, Loc.Get("Buttons", "Save"));

            this.toolTip1.SetToolTip(this.buttonOpenDashboard, Loc.Get("Buttons", "Open"));
            this.toolTip1.SetToolTip(this.buttonSaveDashboard, Loc.Get("Buttons", "Save"));

            // Redraws the report list so its items repaint with the new texts.
            this.listBoxReportItems.Invalidate();

            // Shows the editor's title in the designer; OnFormClosed resets it to null.
            Designer.SetDisplayValue(Loc.GetMain("ExportSettings"));
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Polls the two lists and marks each tab whose list has at least one entry.
        /// </summary>
        private void TimerMarker_Tick(object sender, EventArgs e) {
            this.pageReport.ShowMarker = this.listBoxReportItems.Items.Count > 0;
            this.pageDashboard.ShowMarker = this.listBoxDashboardItems.Items.Count > 0;
        }

        /// <summary>
        /// Shared click handler for both Add menus; the Tag's type decides the target list. A
        /// settings Tag only comes from the dashboard menu, so it goes to the dashboard list as is.
        /// </summary>
        private void ItemExport_Click(object sender, EventArgs e) {
            var item = sender as StiButtonItemX;
            var exportSettings = item.Tag as StiExportSettings;
            if (exportSettings != null) {
                this.listBoxDashboardItems.Items.Add(exportSettings);
                this.listBoxDashboardItems.SelectedIndex = this.listBoxDashboardItems.Items.Count - 1;
                return;
            }

            // Any other Tag is an export service from the report menu, turned into a new settings
            // object by GetSettingsFromService.
            var exportService = item.Tag as StiExportService;

            this.listBoxReportItems.Items.Add(StiExportServiceHelper.GetSettingsFromService(exportService));
            // Selecting the new last entry raises SelectedIndexChanged and activates its panel in
            // the designer.
            this.listBoxReportItems.SelectedIndex = this.listBoxReportItems.Items.Count - 1;
        }

        /// <summary>
        /// A selected entry is opened in the designer; with nothing selected the property grid goes
        /// back to the report.
        /// </summary>
        private void ListBoxReportItems_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.listBoxReportItems.SelectedItem != null) {
                Designer.ActivatePanel(this.listBoxReportItems.SelectedItem);
            }
            else {
                this.PropertyGrid.SelectedObject = this.report;
            }
        }

        private void ListBoxDashboardItems_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.listBoxDashboardItems.SelectedItem != null) {
                Designer.ActivatePanel(this.listBoxDashboardItems.SelectedItem);
            }
            else {
                this.PropertyGrid.SelectedObject = this.report;
            }
        }

        /// <summary>
        /// Repaints the report list so its entries reflect property values edited in the grid.
        /// </summary>
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            this.listBoxReportItems.Invalidate();
        }

        /// <summary>
        /// Shared by the Open buttons of both tabs; a loaded file replaces both lists whatever tab
        /// is active.
        /// </summary>
        private void ButtonOpen_Click(object sender, EventArgs e) {
            try {
                using (OpenFileDialog ofd = new OpenFileDialog()) {
                    ofd.Filter = Loc.Get("FileFilters", "JsonFiles");
                    ofd.Title = StiHint.CreateHint(Loc.GetMain("ExportSettings"));
                    ofd.RestoreDirectory = true;
                    if (ofd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(ofd.FileName)) {
                        var settingsList = new StiExportSettingsList();
                        // Loading happens before either list is cleared, so a file that fails to
                        // load leaves both lists as they were and the error is shown by the catch
                        // below.
                        settingsList.LoadFromFile(ofd.FileName);

                        this.listBoxReportItems.BeginUpdate();
                        this.listBoxReportItems.Items.Clear();
                        // The loaded list is split on IStiDashboardExportSettings exactly as Build
                        // splits the report's settings.
                        this.listBoxReportItems.Items.AddRange(settingsList.Where(c => !(c is IStiDashboardExportSettings)).ToArray());
                        if (this.listBoxReportItems.Items.Count > 0) {
                            this.listBoxReportItems.SelectedIndex = 0;
                        }
                        this.listBoxReportItems.EndUpdate();

                        this.listBoxDashboardItems.BeginUpdate();
                        this.listBoxDashboardItems.Items.Clear();
                        this.listBoxDashboardItems.Items.AddRange(settingsList.Where(c => c is IStiDashboardExportSettings).ToArray());
                        if (this.listBoxDashboardItems.Items.Count > 0) {
                            this.listBoxDashboardItems.SelectedIndex = 0;
                        }
                        this.listBoxDashboardItems.EndUpdate();
                    }
                }
            }
            catch (Exception exception) {
                StiExceptionProvider.Show(exception);
            }
        }

        /// <summary>
        /// Shared by the Save buttons of both tabs; writes report entries followed by dashboard
        /// entries into one list, the same combined form that Open splits again.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e) {
            try {
                using (SaveFileDialog ofd = new SaveFileDialog()) {
                    ofd.Filter = Loc.Get("FileFilters", "JsonFiles");
                    ofd.RestoreDirectory = true;
                    ofd.Title = StiHint.CreateHint(Loc.GetMain("ExportSettings"));
                    // The file name defaults to the localized editor title with a json extension.
                    ofd.FileName = Loc.GetMain("ExportSettings");
                    ofd.DefaultExt = "json";
                    if (ofd.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(ofd.FileName)) {
                        var settingsList = new StiExportSettingsList();
                        settingsList.AddRange(this.listBoxReportItems.Items.Cast<StiExportSettings>().ToArray());
                        settingsList.AddRange(this.listBoxDashboardItems.Items.Cast<StiExportSettings>().ToArray());

                        settingsList.SaveToFile(ofd.FileName);
                    }
                }
            }
            catch (Exception exception) {
                StiExceptionProvider.Show(exception);
            }
        }
        #endregion

        /// <summary>
        /// Runs after every close path (OK, Cancel, Escape). The lock on the shared
        /// FormClosingObject keeps closing editor forms from running this block at the same time.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e) {
            base.OnFormClosed(e);

            lock (StiInplaceEditorForm.FormClosingObject) {
                // These three steps run on each call; IsFormClosed guards only the steps after it.
                this.timerMarker.Stop();
                Designer.SetDisplayValue(null);
                // Pairs with LockRefreshing in the constructor.
                Designer.UnlockRefreshing();

                if (this.IsFormClosed)
                    return;

                this.IsFormClosed = true;
                // Points the property grid back at the report and detaches the handler added in
                // the constructor, so later grid edits no longer touch this form.
                this.PropertyGrid.SelectedObject = this.report;
                this.PropertyGrid.PropertyValueChanged -= this.PropertyGrid_PropertyValueChanged;
            }
            (this.report.Designer?.DesignerControl as Control)?.FindForm()?.Activate();
            this.report.Designer?.Refresh();
        }

        #region Events
        /// <summary>
        /// Escape closes the form without applying changes, the same as Cancel.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// For StartTab.Dashboard, a one-shot 100 ms timer switches to tab index 1 on its first
        /// tick, after Load has returned, then stops and disposes itself.
        /// </summary>
        private void This_Load(object sender, EventArgs e) {
            if (this.startTab == StartTab.Dashboard) {
                var timer = new Timer() {
                    Interval = 100
                };
                timer.Start();
                timer.Tick += (a, b) => {
                    timer.Stop();
                    this.TabControl.SelectedIndex = 1;
                    timer.Dispose();
                };
            }
        }

        /// <summary>
        /// Applies the edits to the report. The undo point is recorded before anything changes, so
        /// undoing restores the previous settings.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e) {
            Designer.UndoRedoSave(Loc.GetMain("ExportSettings"), true);

            StiPreviewSettings settings = (StiPreviewSettings)this.report.PreviewSettings;
            // The bit is cleared and then set only if checked, leaving all other preview bits
            // untouched; with the bit set and the box unchecked, only that bit turns off.
            settings &= ~StiPreviewSettings.HideUnlistedExportsInTheViewer;
            if (this.checkBoxHideUnlistedExportsInViewer.Checked)
                settings |= StiPreviewSettings.HideUnlistedExportsInTheViewer;
            this.report.PreviewSettings = (int)settings;

            // ExportSettings is always replaced by a new list; when both lists are empty the
            // report ends up with an empty list.
            report.ExportSettings = new StiExportSettingsList();
            if (this.listBoxReportItems.Items.Count > 0 || this.listBoxDashboardItems.Items.Count > 0) {
                // Report entries go first and dashboard entries after them, matching the order
                // used by Save.
                report.ExportSettings.AddRange(this.listBoxReportItems.Items.Cast<StiExportSettings>().ToArray());
                report.ExportSettings.AddRange(this.listBoxDashboardItems.Items.Cast<StiExportSettings>().ToArray());
            }
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e) {
            Close();
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the components container, which owns timerMarker and toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a tab control with a report page and a dashboard page, each holding a
        /// toolbar with Add, Open and Save and a list box, above a bottom strip with the checkbox
        /// and OK and Cancel. The Open and Save buttons of both pages share one handler each, and
        /// timerMarker is enabled here, so it ticks from construction on.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.timerMarker = new Timer(this.components);
            this.stiGroupLine1 = new StiButtonPanel();
            this.checkBoxHideUnlistedExportsInViewer = new StiCheckBox();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.buttonAddReport = new StiButtonX();
            this.listBoxReportItems = new StiExportSettingsListBox();
            this.barReport = new StiToolBar();
            this.buttonSaveReport = new StiToolButton();
            this.buttonOpenReport = new StiToolButtonX();
            this.separatorReport = new StiToolButton();
            this.toolTip1 = new ToolTip(this.components);
            this.TabControl = new StiTabControl();
            this.pageReport = new StiTabPage();
            this.stiGroupPanel1 = new StiGroupPanel();
            this.stiGroupPanel3 = new StiGroupPanel();
            this.pageDashboard = new StiTabPage();
            this.listBoxDashboardItems = new StiExportSettingsListBox();
            this.stiGroupPanel2 = new StiGroupPanel();
            this.stiGroupPanel4 = new StiGroupPanel();
            this.barDashboard = new StiToolBar();
            this.buttonSaveDashboard = new StiToolButton();
            this.buttonOpenDashboard = new StiToolButtonX();
            this.separatorDashboard = new StiToolButton();
            this.buttonAddDashboard = new StiButtonX();
            this.panelBottom = new StiGroupPanel();
            this.stiGroupLine1.SuspendLayout();
            this.barReport.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.pageReport.SuspendLayout();
            this.pageDashboard.SuspendLayout();
            this.barDashboard.SuspendLayout();
            this.SuspendLayout();
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.checkBoxHideUnlistedExportsInViewer);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 492);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(530, 50);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // checkBoxHideUnlistedExportsInViewer
            // 
            this.checkBoxHideUnlistedExportsInViewer.AutoWidth = true;
            this.checkBoxHideUnlistedExportsInViewer.BackFill = StiFill.None;
            this.checkBoxHideUnlistedExportsInViewer.Checked = true;
            this.checkBoxHideUnlistedExportsInViewer.CheckState = CheckState.Checked;
            this.checkBoxHideUnlistedExportsInViewer.Dock = DockStyle.Left;
            this.checkBoxHideUnlistedExportsInViewer.Location = new Point(12, 12);
            this.checkBoxHideUnlistedExportsInViewer.Name = "checkBoxHideUnlistedExportsInViewer";
            this.checkBoxHideUnlistedExportsInViewer.Size = new Size(195, 26);
            this.checkBoxHideUnlistedExportsInViewer.TabIndex = 0;
            this.checkBoxHideUnlistedExportsInViewer.Text = "Hide Unlisted Exports in The Viewer";
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(360, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(435, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(443, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // buttonAddReport
            // 
            this.buttonAddReport.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAddReport.AutoExpandOnClick = true;
            this.buttonAddReport.AutoWidth = true;
            this.buttonAddReport.Dock = DockStyle.Left;
            this.buttonAddReport.FixedHeight = true;
            this.buttonAddReport.Location = new Point(12, 12);
            this.buttonAddReport.LockClosePopup = false;
            this.buttonAddReport.MinAutoWidth = 80;
            this.buttonAddReport.Name = "buttonAddReport";
            this.buttonAddReport.Size = new Size(80, 26);
            this.buttonAddReport.TabIndex = 0;
            this.buttonAddReport.Text = "Add";
            // 
            // listBoxReportItems
            // 
            this.listBoxReportItems.AllowDrop = true;
            this.listBoxReportItems.BackColor = Color.FromArgb(255, 255, 255);
            this.listBoxReportItems.Dock = DockStyle.Fill;
            this.listBoxReportItems.Location = new Point(12, 50);
            this.listBoxReportItems.Margin = new Padding(3, 3, 3, 0);
            this.listBoxReportItems.Name = "listBoxReportItems";
            this.listBoxReportItems.Size = new Size(362, 430);
            this.listBoxReportItems.TabIndex = 0;
            this.listBoxReportItems.SelectedIndexChanged += new EventHandler(this.ListBoxReportItems_SelectedIndexChanged);
            // 
            // barReport
            // 
            this.barReport.BottomMargin = 12;
            this.barReport.Controls.Add(this.buttonSaveReport);
            this.barReport.Controls.Add(this.buttonOpenReport);
            this.barReport.Controls.Add(this.separatorReport);
            this.barReport.Controls.Add(this.buttonAddReport);
            this.barReport.Dock = DockStyle.Top;
            this.barReport.IsMouseOverMoreButton = false;
            this.barReport.LeftMargin = 12;
            this.barReport.Location = new Point(0, 0);
            this.barReport.MinimumSize = new Size(0, 30);
            this.barReport.Name = "barReport";
            this.barReport.Size = new Size(386, 50);
            this.barReport.TabIndex = 20;
            this.barReport.Text = "bar1";
            this.barReport.TopMargin = 12;
            // 
            // buttonSaveReport
            // 
            this.buttonSaveReport.AccessibleRole = AccessibleRole.PushButton;
            this.buttonSaveReport.AutoWidth = true;
            this.buttonSaveReport.Dock = DockStyle.Left;
            this.buttonSaveReport.Image = StiReportDesignImages.Actions.SaveFile(StiImageSize.Small);
            this.buttonSaveReport.Location = new Point(133, 12);
            this.buttonSaveReport.Name = "buttonSaveReport";
            this.buttonSaveReport.Size = new Size(33, 26);
            this.buttonSaveReport.TabIndex = 2;
            this.buttonSaveReport.Click += new EventHandler(this.ButtonSave_Click);
            // 
            // buttonOpenReport
            // 
            this.buttonOpenReport.AccessibleRole = AccessibleRole.PushButton;
            this.buttonOpenReport.AutoExpandOnClick = true;
            this.buttonOpenReport.AutoWidth = true;
            this.buttonOpenReport.Dock = DockStyle.Left;
            this.buttonOpenReport.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small);
            this.buttonOpenReport.Location = new Point(100, 12);
            this.buttonOpenReport.LockClosePopup = false;
            this.buttonOpenReport.Name = "buttonOpenReport";
            this.buttonOpenReport.Size = new Size(33, 26);
            this.buttonOpenReport.TabIndex = 1;
            this.buttonOpenReport.Click += new EventHandler(this.ButtonOpen_Click);
            // 
            // separatorReport
            // 
            this.separatorReport.Dock = DockStyle.Left;
            this.separatorReport.Location = new Point(92, 12);
            this.separatorReport.Name = "separatorReport";
            this.separatorReport.Size = new Size(8, 26);
            this.separatorReport.Style = StiToolBarButtonStyle.Separator;
            this.separatorReport.TabIndex = 6;
            // 
            // TabControl
            // 
            this.TabControl.AllowDrop = true;
            this.TabControl.Controls.Add(this.pageReport);
            this.TabControl.Controls.Add(this.pageDashboard);
            this.TabControl.Dock = DockStyle.Fill;
            this.TabControl.Location = new Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.Size = new Size(530, 480);
            this.TabControl.TabIndex = 1;
            this.TabControl.TitlePosition = StiTabControlTitlePosition.LeftHorizontal;
            this.TabControl.TitleWidth = 120;
            // 
            // pageReport
            // 
            this.pageReport.Controls.Add(this.listBoxReportItems);
            this.pageReport.Controls.Add(this.stiGroupPanel1);
            this.pageReport.Controls.Add(this.stiGroupPanel3);
            this.pageReport.Controls.Add(this.barReport);
            this.pageReport.Dock = DockStyle.Fill;
            this.pageReport.Location = new Point(144, 0);
            this.pageReport.Margin = new Padding(1, 1, 1, 1);
            this.pageReport.Name = "pageReport";
            this.pageReport.Size = new Size(386, 480);
            this.pageReport.TabIndex = 0;
            this.pageReport.Text = "Report";
            // 
            // stiGroupPanel1
            // 
            this.stiGroupPanel1.Dock = DockStyle.Left;
            this.stiGroupPanel1.LinePosition = StiLinePosition.None;
            this.stiGroupPanel1.Location = new Point(0, 50);
            this.stiGroupPanel1.Margin = new Padding(2, 2, 2, 2);
            this.stiGroupPanel1.Name = "stiGroupPanel1";
            this.stiGroupPanel1.Size = new Size(12, 430);
            this.stiGroupPanel1.TabIndex = 37;
            // 
            // stiGroupPanel3
            // 
            this.stiGroupPanel3.Dock = DockStyle.Right;
            this.stiGroupPanel3.LinePosition = StiLinePosition.None;
            this.stiGroupPanel3.Location = new Point(374, 50);
            this.stiGroupPanel3.Margin = new Padding(2, 2, 2, 2);
            this.stiGroupPanel3.Name = "stiGroupPanel3";
            this.stiGroupPanel3.Size = new Size(12, 430);
            this.stiGroupPanel3.TabIndex = 36;
            // 
            // pageDashboard
            // 
            this.pageDashboard.Controls.Add(this.listBoxDashboardItems);
            this.pageDashboard.Controls.Add(this.stiGroupPanel2);
            this.pageDashboard.Controls.Add(this.stiGroupPanel4);
            this.pageDashboard.Controls.Add(this.barDashboard);
            this.pageDashboard.Dock = DockStyle.Fill;
            this.pageDashboard.Location = new Point(144, 0);
            this.pageDashboard.Name = "pageDashboard";
            this.pageDashboard.Size = new Size(386, 480);
            this.pageDashboard.TabIndex = 1;
            this.pageDashboard.Text = "Dashboard";
            // 
            // listBoxDashboardItems
            // 
            this.listBoxDashboardItems.AllowDrop = true;
            this.listBoxDashboardItems.BackColor = Color.FromArgb(255, 255, 255);
            this.listBoxDashboardItems.Dock = DockStyle.Fill;
            this.listBoxDashboardItems.Location = new Point(12, 50);
            this.listBoxDashboardItems.Margin = new Padding(3, 3, 3, 0);
            this.listBoxDashboardItems.Name = "listBoxDashboardItems";
            this.listBoxDashboardItems.Size = new Size(362, 430);
            this.listBoxDashboardItems.TabIndex = 0;
            this.listBoxDashboardItems.SelectedIndexChanged += new EventHandler(this.ListBoxDashboardItems_SelectedIndexChanged);
            // 
            // stiGroupPanel2
            // 
            this.stiGroupPanel2.Dock = DockStyle.Left;
            this.stiGroupPanel2.LinePosition = StiLinePosition.None;
            this.stiGroupPanel2.Location = new Point(0, 50);
            this.stiGroupPanel2.Margin = new Padding(2, 2, 2, 2);
            this.stiGroupPanel2.Name = "stiGroupPanel2";
            this.stiGroupPanel2.Size = new Size(12, 430);
            this.stiGroupPanel2.TabIndex = 40;
            // 
            // stiGroupPanel4
            // 
            this.stiGroupPanel4.Dock = DockStyle.Right;
            this.stiGroupPanel4.LinePosition = StiLinePosition.None;
            this.stiGroupPanel4.Location = new Point(374, 50);
            this.stiGroupPanel4.Margin = new Padding(2, 2, 2, 2);
            this.stiGroupPanel4.Name = "stiGroupPanel4";
            this.stiGroupPanel4.Size = new Size(12, 430);
            this.stiGroupPanel4.TabIndex = 39;
            // 
            // barDashboard
            // 
            this.barDashboard.BottomMargin = 12;
            this.barDashboard.Controls.Add(this.buttonSaveDashboard);
            this.barDashboard.Controls.Add(this.buttonOpenDashboard);
            this.barDashboard.Controls.Add(this.separatorDashboard);
            this.barDashboard.Controls.Add(this.buttonAddDashboard);
            this.barDashboard.Dock = DockStyle.Top;
            this.barDashboard.IsMouseOverMoreButton = false;
            this.barDashboard.LeftMargin = 12;
            this.barDashboard.Location = new Point(0, 0);
            this.barDashboard.MinimumSize = new Size(0, 30);
            this.barDashboard.Name = "barDashboard";
            this.barDashboard.Size = new Size(386, 50);
            this.barDashboard.TabIndex = 21;
            this.barDashboard.Text = "bar1";
            this.barDashboard.TopMargin = 12;
            // 
            // buttonSaveDashboard
            // 
            this.buttonSaveDashboard.AccessibleRole = AccessibleRole.PushButton;
            this.buttonSaveDashboard.AutoWidth = true;
            this.buttonSaveDashboard.Dock = DockStyle.Left;
            this.buttonSaveDashboard.Image = StiReportDesignImages.Actions.SaveFile(StiImageSize.Small);
            this.buttonSaveDashboard.Location = new Point(133, 12);
            this.buttonSaveDashboard.Name = "buttonSaveDashboard";
            this.buttonSaveDashboard.Size = new Size(33, 26);
            this.buttonSaveDashboard.TabIndex = 2;
            this.buttonSaveDashboard.Click += new EventHandler(this.ButtonSave_Click);
            // 
            // buttonOpenDashboard
            // 
            this.buttonOpenDashboard.AccessibleRole = AccessibleRole.PushButton;
            this.buttonOpenDashboard.AutoExpandOnClick = true;
            this.buttonOpenDashboard.AutoWidth = true;
            this.buttonOpenDashboard.Dock = DockStyle.Left;
            this.buttonOpenDashboard.Image = StiReportDesignImages.Actions.OpenFile(StiImageSize.Small);
            this.buttonOpenDashboard.Location = new Point(100, 12);
            this.buttonOpenDashboard.LockClosePopup = false;
            this.buttonOpenDashboard.Name = "buttonOpenDashboard";
            this.buttonOpenDashboard.Size = new Size(33, 26);
            this.buttonOpenDashboard.TabIndex = 1;
            this.buttonOpenDashboard.Click += new EventHandler(this.ButtonOpen_Click);
            // 
            // separatorDashboard
            // 
            this.separatorDashboard.Dock = DockStyle.Left;
            this.separatorDashboard.Location = new Point(92, 12);
            this.separatorDashboard.Name = "separatorDashboard";
            this.separatorDashboard.Size = new Size(8, 26);
            this.separatorDashboard.Style = StiToolBarButtonStyle.Separator;
            this.separatorDashboard.TabIndex = 6;
            // 
            // buttonAddDashboard
            // 
            this.buttonAddDashboard.AccessibleRole = AccessibleRole.PushButton;
            this.buttonAddDashboard.AutoExpandOnClick = true;
            this.buttonAddDashboard.AutoWidth = true;
            this.buttonAddDashboard.Dock = DockStyle.Left;
            this.buttonAddDashboard.FixedHeight = true;
            this.buttonAddDashboard.Location = new Point(12, 12);
            this.buttonAddDashboard.LockClosePopup = false;
            this.buttonAddDashboard.MinAutoWidth = 80;
            this.buttonAddDashboard.Name = "buttonAddDashboard";
            this.buttonAddDashboard.Size = new Size(80, 26);
            this.buttonAddDashboard.TabIndex = 0;
            this.buttonAddDashboard.Text = "Add";
            // 
            // timerMarker
            // 
            this.timerMarker.Enabled = true;
            this.timerMarker.Interval = 500;
            this.timerMarker.Tick += new EventHandler(this.TimerMarker_Tick);
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = DockStyle.Bottom;
            this.panelBottom.LinePosition = StiLinePosition.None;
            this.panelBottom.Location = new Point(0, 480);
            this.panelBottom.Margin = new Padding(2, 2, 2, 2);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new Size(530, 12);
            this.panelBottom.TabIndex = 34;
            // 
            // StiExportSettingsEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(530, 542);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(3, 3, 3, 3);
            this.MinimumSize = new Size(280, 345);
            this.Name = "StiExportSettingsEditorForm";
            this.Text = "Export Settings";
            this.Load += new EventHandler(this.This_Load);
            this.KeyDown += new KeyEventHandler(this.This_KeyDown);
            this.stiGroupLine1.ResumeLayout(false);
            this.stiGroupLine1.PerformLayout();
            this.barReport.ResumeLayout(false);
            this.barReport.PerformLayout();
            this.TabControl.ResumeLayout(false);
            this.pageReport.ResumeLayout(false);
            this.pageDashboard.ResumeLayout(false);
            this.barDashboard.ResumeLayout(false);
            this.barDashboard.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets up the editor for a report and the tab to show first. The order of steps matters:
        /// Designer and PropertyGrid must be set before Build, whose list selection calls
        /// Designer.ActivatePanel.
        /// </summary>
        public StiExportSettingsEditorForm(StiReport report, StartTab startTab) {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();
            // In the forms designer only the generated layout is built; report-dependent setup is
            // skipped.
            if (this.DesignMode) return;

            this.startTab = startTab;
            this.report = report;
            this.Designer = report?.Designer?.DesignerControl as StiDesignerControl;
            this.PropertyGrid = Stimulsoft.Report.Design.Panels.StiPropertiesPanelHelper.GetPropertyGrid(Designer);
            // Designer refreshing stays locked while the form is open and is unlocked in
            // OnFormClosed.
            this.Designer.LockRefreshing();
            this.DoScaling();
            this.Build();
            // Localize runs after Build and also sets the designer's display value through
            // Designer.
            this.Localize();

            this.ShowIcon = false;

            // Removed again in OnFormClosed.
            this.PropertyGrid.PropertyValueChanged += this.PropertyGrid_PropertyValueChanged;

            // The placeholder item makes the Add button show its arrow and open a popup; while it
            // is the only item, the count stays below two and the first open builds the real menu
            // instead.
            this.buttonAddReport.SubItems.Add(new StiButtonItemX("Temp"));
            this.buttonAddReport.ShowArrow = true;
            this.buttonAddReport.PopupOpen += (a, b) => {
                if (this.buttonAddReport.SubItems.Count < 2) {
                    this.BuildReportExportMenu();
                    return;
                }
                // On later opens each item is disabled if the report list already holds a matching
                // export, so the same service cannot be added twice.
                foreach (StiButtonItemX item in this.buttonAddReport.SubItems) {
                    var service = item.Tag as StiExportService;
                    item.Enabled = !this.listBoxReportItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, service));
                }
            };


            // Same placeholder scheme for the dashboard Add menu.
            this.buttonAddDashboard.SubItems.Add(new StiButtonItemX("Temp"));
            this.buttonAddDashboard.ShowArrow = true;
            this.buttonAddDashboard.PopupOpen += (a, b) => {
                if (this.buttonAddDashboard.SubItems.Count < 2) {
                    this.BuildDashboardExportMenu();
                    return;
                }
                // Dashboard items are compared through their settings Tag rather than a service.
                foreach (StiButtonItemX item in this.buttonAddDashboard.SubItems) {
                    var settings = item.Tag as StiExportSettings;
                    item.Enabled = !this.listBoxDashboardItems.Items.Cast<StiExportSettings>().Any(c => StiExportSettingsList.IsEqualExport(c, settings));
                }
            };
        }
        #endregion
    }
}
