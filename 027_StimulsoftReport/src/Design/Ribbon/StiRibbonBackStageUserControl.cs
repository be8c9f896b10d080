using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.TaskScheduler;
using Stimulsoft.Base.Wpf.SaveLoad;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Check;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Ribbon
{
    /// <summary>
    /// The back stage of the ribbon (its application menu): new, open (recent files and
    /// folders, browse, import), info, save, save as, preview, schedule, share, publish, get
    /// started, close, options, about, help and account. Its layout is in the .Designer part.
    /// </summary>
    public partial class StiRibbonBackStageUserControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        internal Stimulsoft.Controls.Win.DotNetBar.SuperTabControl BackStage;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanel2;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonBack;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelOpen;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelSchedule;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelHelp;
        private Stimulsoft.Controls.Win.StiCloudTabulator tabControl;
        private System.Windows.Forms.Panel panelScheduleData;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageRecent;
        private Stimulsoft.Controls.StiPanel panelLocations;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation09;
        private Stimulsoft.Controls.StiLabel labelRecentLocations;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation08;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation01;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation07;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation02;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation06;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation03;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation05;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentLocation04;
        private Stimulsoft.Controls.StiPanel panelRecent;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile09;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile08;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile07;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile06;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile05;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile04;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile03;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile02;
        private Stimulsoft.Report.Design.Controls.StiButtonX biRecentFile01;
        private Stimulsoft.Controls.StiLabel labelRecentDocuments;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageImport;
        private Stimulsoft.Controls.StiPanel panelImport;
        private Stimulsoft.Controls.StiLabel labelImport;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonVisualFoxPro;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonXtraReports;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonListAndLabel;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonTelerikReporting;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonMSRS;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonRTF;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonReportSharpShooter;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonFastReport;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonCrystalReports;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonComponentOne;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonActiveReports;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageCloud;
        private System.Windows.Forms.Panel panelCloud;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageOpen;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelScheduleTitle;
        private Stimulsoft.Controls.StiPanel panelHelp;
        private Stimulsoft.Controls.StiLabel labelTitleOpen;
        private Stimulsoft.Controls.StiLabel labelTitleSchedule;
        private Stimulsoft.Controls.StiLabel labelTitleHelp;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonReportOpen;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelNew;
        private Stimulsoft.Controls.StiPanel panelItems;
        private Stimulsoft.Controls.StiPanel panelGetStarted;
        private System.Windows.Forms.FlowLayoutPanel reportFlowItems;
        private System.Windows.Forms.FlowLayoutPanel dashboardFlowItems;
        private System.Windows.Forms.FlowLayoutPanel formFlowItems;
        private System.Windows.Forms.Panel panelNewTitleHolder;
        private Stimulsoft.Controls.StiLabel labelTitleNew;
        private Stimulsoft.Controls.StiLabel labelTitleGetStarted;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonNew;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelInfo;
        private Stimulsoft.Controls.StiLabel labelCheckIssues;
        private Stimulsoft.Controls.StiLabel labelProtectDocument;
        private Stimulsoft.Controls.StiLabel labelReportOptions;
        private Stimulsoft.Controls.StiLabel labelCheckIssuesTitle;
        private Stimulsoft.Controls.StiLabel labelProtectDocumentTitle;
        private Stimulsoft.Controls.StiLabel labelReportOptionsTitle;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonCheckIssue;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonProtectDocument;
        private Stimulsoft.Report.Design.Controls.StiToolButtonX buttonReportOptions;
        private System.Windows.Forms.Panel panel2;
        private Stimulsoft.Controls.StiLabel labelTitleInfo;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonInfo;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelSaveAs;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelGetStarted;
        private Stimulsoft.Controls.Win.StiCloudTabulator tabControlSaveAs;
        private Stimulsoft.Controls.Win.StiCloudTabulator tabControlHelp;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageCloudSave;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageSaveAs;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpDocumentation;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpSupport;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpVideos;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpSamples;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpForum;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpDemos;
        private Stimulsoft.Controls.Win.StiCloudTabulatorPage pageHelpTrainingCourses;
        private System.Windows.Forms.Panel panelSaveAs;
        private Stimulsoft.Controls.StiLabel labelTitleSaveAs;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonReportSaveAs;
        private Stimulsoft.Controls.Win.DotNetBar.LabelItem labelBackSeparator;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonReportSave;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonPreview;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonSchedule;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonShare;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonPublish;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonGetStarted;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonClose;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonOptions;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonAbout;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonHelp;
        private Stimulsoft.Controls.Win.DotNetBar.LabelX labelRecentSeparator;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabItem buttonAccount;
        private Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel superTabControlPanelAccount;
        private System.Windows.Forms.Panel panel4;
        private Stimulsoft.Controls.StiLabel labelTitleAccount;
        private Stimulsoft.Controls.StiPanel panelAccount;
        private System.Drawing.SizeF AutoScaleDimensions;
        private System.Drawing.Size Size;
        #endregion

        #region Properties
        public StiDesignerControl Designer { get; }
        #endregion

        #region IStiRibbonMenuControl
        public bool ShowFileRecentFiles => StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles;

        public bool ShowMainMenuRecentFiles => StiOptions.Designer.Ribbon.ShowMainMenuRecentFiles;

        public object GetDesignerControl() => this.Designer;

        public object GetOwnerWindow() => this.Designer?.FindForm();

        public IntPtr GetOwnerWindowHandle() => this.Designer?.FindForm()?.Handle ?? IntPtr.Zero;

        public void ShowMessage(string message)
        {
            MessageBox.Show(message, StiLocalization.Get("FormDesigner", "title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool GetSettingsBool(string key, string subkey, bool defValue)
        {
            return StiSettings.GetBool(key, subkey, defValue);
        }

        public void SetSettingsBool(string key, string subkey, bool value)
        {
            StiSettings.Load();
            StiSettings.Set(key, subkey, value);
            StiSettings.Save();
        }

        public async Task OpenFileAsync(string path)
        {
            this.Designer.CloseBackStage();
            await StiActions.MainMenu.InvokeReportOpenAsync(this.Designer, path);
        }

        public async Task OpenFileAsync(StiRecentFile recentFile)
        {
            await OpenFileAsync(recentFile.Path);
        }

        /// <summary>
        /// Files of the cloud need a signed-in account of the accounts assembly, which is not
        /// reached: nothing is opened.
        /// </summary>
        public Task<bool> OpenCloudFileAsync(string itemKey) => Task.FromResult(false);

        public Task<bool> OpenCloudFileAsync(StiRecentFile recentFile) => Task.FromResult(false);

        public Task<bool> OpenGoogleDriveFileAsync(string id) => Task.FromResult(false);

        public void CloseMenu() => this.Designer.CloseBackStage();

        public Task<byte[]> SaveReportToByteArray() => Task.FromResult(this.Designer.Report?.SaveToByteArray());

        public string GetReportName() => this.Designer.Report?.ReportName;

        /// <summary>
        /// Shows the open dialog of the designer, starting in the folder given (or its last one).
        /// </summary>
        public async Task ProcessBrowseReportAsync(string initDirectory = null)
        {
            this.Designer.CloseBackStage();

            if (string.IsNullOrEmpty(initDirectory) || !Directory.Exists(initDirectory))
            {
                await StiActions.MainMenu.InvokeReportOpenAsync(this.Designer);
                return;
            }

            using (var dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = initDirectory;
                dialog.Filter = StiLocalization.Get("FileFilters", "ReportFiles") + " (*.mrt;*.mrz;*.mrx)|*.mrt;*.mrz;*.mrx";
                if (dialog.ShowDialog(this.Designer) == DialogResult.OK)
                    await StiActions.MainMenu.InvokeReportOpenAsync(this.Designer, dialog.FileName);
            }
        }

        public void SaveAsBrowse()
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeReportSaveAs(this.Designer);
        }

        public void SaveToLocalFolder(string path)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeReportSaveAs(this.Designer);
        }

        /// <summary>
        /// No importer of other report formats is in the program, so no format is offered and
        /// the import buttons open nothing.
        /// </summary>
        public List<StiImportTag> GetImportData() => new List<StiImportTag>();

        public void ProcessActiveReports()
        {
        }

        public void ProcessComponentOne()
        {
        }

        public void ProcessCrystalReports()
        {
        }

        public void ProcessDevExpress()
        {
        }

        public void ProcessListAndLabel()
        {
        }

        public void ProcessFastReport()
        {
        }

        public void ProcessMicrosoftReportingServices()
        {
        }

        public void ProcessReportSharpShooter()
        {
        }

        public void ProcessRichTextRTF()
        {
        }

        public void ProcessTelerikReporting()
        {
        }

        public void ProcessVisualFoxPro()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// The welcome screen is the Get Started page of the back stage while it shows (the application
        /// button shows the tab control of the back stage, not this control).
        /// </summary>
        public bool IsWelcomeScreenActive()
        {
            return this.BackStage.Visible && this.BackStage.SelectedTab == this.buttonGetStarted;
        }

        /// <summary>
        /// Shows the welcome screen: the back stage opens on its Get Started page (the start's start screen).
        /// </summary>
        public void ShowStartScreen()
        {
            Office2007RibbonControlPainter.IsStartScreenActivated = true;
            this.BackStage.SelectedTab = this.buttonGetStarted;
            var button = this.Designer.GetRibbonApplicationButton();
            if (button != null) button.Expanded = true;
        }

        /// <summary>
        /// Leaves the welcome screen: the back stage closes and the ribbon draws its start
        /// button again.
        /// </summary>
        public void DisableStartScreen()
        {
            Office2007RibbonControlPainter.IsStartScreenActivated = false;
            this.Designer.CloseBackStage();
        }

        /// <summary>
        /// Shows the recent files and folders on the buttons of the open page; buttons without
        /// an entry are hidden.
        /// </summary>
        private void FillRecent()
        {
            var fileButtons = new[] { biRecentFile01, biRecentFile02, biRecentFile03, biRecentFile04, biRecentFile05, biRecentFile06, biRecentFile07, biRecentFile08, biRecentFile09 };
            var files = this.ShowFileRecentFiles
                ? StiRecent.Current.RecentFiles.Where(f => !f.IsCloud && !f.IsGoogleDrive).ToList()
                : new List<StiRecentFile>();

            for (int index = 0; index < fileButtons.Length; index++)
            {
                var file = index < files.Count ? files[index] : null;
                fileButtons[index].Visible = file != null;
                fileButtons[index].Tag = file?.Path;
                fileButtons[index].Text = file != null ? $"{Path.GetFileName(file.Path)}\n{Path.GetDirectoryName(file.Path)}" : string.Empty;
            }

            var locationButtons = new[] { biRecentLocation01, biRecentLocation02, biRecentLocation03, biRecentLocation04, biRecentLocation05, biRecentLocation06, biRecentLocation07, biRecentLocation08, biRecentLocation09 };
            var folders = StiRecent.Current.RecentFolders.Where(f => !f.IsCloud).ToList();

            for (int index = 0; index < locationButtons.Length; index++)
            {
                var folder = index < folders.Count ? folders[index] : null;
                locationButtons[index].Visible = folder != null;
                locationButtons[index].Tag = folder?.Path;
                locationButtons[index].Text = folder != null ? $"{folder.Name}\n{folder.Path}" : string.Empty;
            }
        }

        /// <summary>
        /// Fills the groups of the new page: a blank report and the designer's wizards, and a blank dashboard
        /// where the dashboards' designer is loaded; a group left empty is hidden.
        /// </summary>
        private void FillNewItems()
        {
            AddNewItem(reportFlowItems, StiLocalization.Get("Wizards", "BlankReport"), StiReportDesignImages.Wizard.BlankReport(StiImageSize.Large, true),
                () => StiActions.MainMenu.InvokeReportNewBlank(this.Designer));

            foreach (var wizard in StiDesignerOptions.Wizards.Where(w => w.ServiceEnabled))
            {
                AddNewItem(reportFlowItems, wizard.ServiceName, wizard.Image, () =>
                {
                    if (this.Designer.TestReportSave()) return;
                    var report = wizard.CreateReport(this.Designer.Report);
                    if (report != null) StiActions.MainMenu.InvokeRegNewReport(this.Designer, report);
                });
            }

            if (StiDashboardDesignAssembly.IsAssemblyLoaded)
                AddNewItem(dashboardFlowItems, StiLocalization.Get("FormOptions", "BlankDashboard"), StiReportDesignImages.Wizard.BlankDashboard(StiImageSize.Large, true),
                    () => StiActions.MainMenu.InvokeDashboardNewBlank(this.Designer));

            foreach (var group in new[] { reportFlowItems, dashboardFlowItems, formFlowItems })
                group.Visible = group.Controls.Count > 0;
        }

        /// <summary>
        /// Adds to the group a button of the image over the text that closes the back stage and runs the action.
        /// </summary>
        private void AddNewItem(FlowLayoutPanel group, string text, Image image, Action action)
        {
            var button = new StiToolButtonX
            {
                Text = text,
                Image = image,
                TextInLine = false,
                DrawBorder = true,
                Size = new Size(StiScaleUI.XXI(94), StiScaleUI.YYI(94))
            };
            button.Click += (sender, e) =>
            {
                this.Designer.CloseBackStage();
                action();
            };
            group.Controls.Add(button);
        }

        public void Localize()
        {
            this.buttonNew.Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", "");
            this.buttonReportOpen.Text = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", "").Replace("...", "");
            this.buttonInfo.Text = StiLocalization.Get("MainMenu", "menuInfo");
            this.buttonReportSave.Text = StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", "");
            this.buttonReportSaveAs.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", "").Replace("...", "");
            this.buttonPreview.Text = StiLocalization.Get("MainMenu", "menuViewPreview").Replace("&", "");
            this.buttonSchedule.Text = StiLocalization.Get("Scheduler", "Scheduler");
            this.buttonShare.Text = StiLocalization.Get("Cloud", "ButtonShare");
            this.buttonPublish.Text = StiLocalization.Get("Cloud", "ButtonPublish");
            this.buttonGetStarted.Text = StiLocalization.Get("MainMenu", "menuGetStarted");
            this.buttonClose.Text = StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", "");
            this.buttonOptions.Text = StiLocalization.Get("FormOptions", "title");
            this.buttonAbout.Text = StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", "").Replace("...", "");
            this.buttonHelp.Text = StiLocalization.Get("MainMenu", "menuHelp").Replace("&", "");
            this.buttonAccount.Text = StiLocalization.Get("Cloud", "Account");

            this.labelRecentDocuments.Text = StiLocalization.Get("FormDesigner", "RecentDocuments");
            this.labelRecentLocations.Text = StiLocalization.Get("FormDesigner", "RecentLocations");
            this.labelImport.Text = StiLocalization.Get("MainMenu", "menuFileImport").Replace("&", "");
        }
        #endregion

        #region Handlers
        private void BackStage_VisibleChanged(object sender, EventArgs e)
        {
            if (this.BackStage.Visible)
                FillRecent();
        }

        private void BackStage_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            if (this.BackStage.SelectedTab == this.buttonReportOpen)
                FillRecent();
        }

        private void ButtonBack_Click(object sender, EventArgs e) => this.Designer.CloseBackStage();

        /// <summary>
        /// The browse page of the open tab opens the open dialog at once.
        /// </summary>
        private async void TabControl_SelectedIndexChangedAsync(object sender, EventArgs e)
        {
            if (this.tabControl.SelectedTab == this.pageOpen)
                await ProcessBrowseReportAsync();
        }

        private async void ButtonRecentFile_Click(object sender, EventArgs e)
        {
            var path = (sender as Control)?.Tag as string;
            if (!string.IsNullOrEmpty(path))
                await OpenFileAsync(path);
        }

        private async void ButtonRecentLocation_Click(object sender, EventArgs e)
        {
            await ProcessBrowseReportAsync((sender as Control)?.Tag as string);
        }

        private void ButtonActiveReports_Click(object sender, EventArgs e) => ProcessActiveReports();

        private void ButtonComponentOne_Click(object sender, EventArgs e) => ProcessComponentOne();

        private void ButtonCrystalReports_Click(object sender, EventArgs e) => ProcessCrystalReports();

        private void ButtonXtraReports_Click(object sender, EventArgs e) => ProcessDevExpress();

        private void ButtonListAndLabel_Click(object sender, EventArgs e) => ProcessListAndLabel();

        private void ButtonFastReport_Click(object sender, EventArgs e) => ProcessFastReport();

        private void ButtonMicrosoftReportingServices_Click(object sender, EventArgs e) => ProcessMicrosoftReportingServices();

        private void ButtonReportSharpShooter_Click(object sender, EventArgs e) => ProcessReportSharpShooter();

        private void ButtonRTF_Click(object sender, EventArgs e) => ProcessRichTextRTF();

        private void ButtonTelerikReporting_Click(object sender, EventArgs e) => ProcessTelerikReporting();

        private void ButtonVisualFoxPro_Click(object sender, EventArgs e) => ProcessVisualFoxPro();

        /// <summary>
        /// A line under each group of templates of the new page.
        /// </summary>
        private void ReportFlowItems_Paint(object sender, PaintEventArgs e)
        {
            var control = (Control)sender;
            using (var pen = new Pen(StiUX.Separator))
            {
                e.Graphics.DrawLine(pen, 0, control.Height - 1, control.Width, control.Height - 1);
            }
        }

        private void ButtonCheckIssues_Click(object sender, EventArgs e)
        {
            this.Designer.CloseBackStage();
            StiReportChecker.RunReportChecker(this.Designer.Report, true);
        }

        /// <summary>
        /// The password with which the report is saved as an encrypted .mrx file.
        /// </summary>
        private void ButtonProtectDocument_Click(object sender, EventArgs e)
        {
            using (var form = new StiSavePasswordForm())
            {
                if (form.ShowDialog(this.Designer) == DialogResult.OK)
                    this.Designer.Report.Password = form.Password;
            }
        }

        private void ButtonReportOptions_Click(object sender, EventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeReportSetup(this.Designer);
        }

        private void ButtonReportSave_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeReportSave(this.Designer);
        }

        private void ButtonReportSaveAs_MouseDown(object sender, MouseEventArgs e) => SaveAsBrowse();

        private void ButtonPreview_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();

            var tab = this.Designer.GetRibbonViewerTab();
            if (tab != null)
                this.Designer.RibbonControl.SelectedRibbonTabItem = tab;
            else if (this.Designer.PagePreviewIndex != -1)
                this.Designer.TabControl.SelectedTabIndex = this.Designer.PagePreviewIndex;
        }

        /// <summary>
        /// The report is handed to the task scheduler, when its assembly is there.
        /// </summary>
        private void ButtonSchedule_MouseDown(object sender, MouseEventArgs e)
        {
            StiTaskSchedulerSettings.TryToLoadTaskShedulerAssembly();
            StiTaskSchedulerSettings.Current?.Run(GetOwnerWindowHandle(), this.Designer.Report.ReportGuid,
                StiActions.MainMenu.States.GetReportFile(this.Designer));
        }

        private void ButtonShare_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeShare(this.Designer);
        }

        private void ButtonPublish_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokePublish(this.Designer);
        }

        private void ButtonGetStarted_Click(object sender, MouseEventArgs e)
        {
            Office2007RibbonControlPainter.IsStartScreenActivated = true;
        }

        private void ButtonClose_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeClose(this.Designer);
        }

        private void ButtonOptions_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeOptions(this.Designer);
        }

        private void ButtonAbout_Click(object sender, MouseEventArgs e)
        {
            this.Designer.CloseBackStage();
            StiActions.MainMenu.InvokeAbout(this.Designer);
        }

        /// <summary>
        /// The account page needs the accounts assembly's sign-in, which is not reached: the page
        /// shows its title alone.
        /// </summary>
        private void ButtonAccount_Click(object sender, MouseEventArgs e)
        {
        }
        #endregion

        public StiRibbonBackStageUserControl(StiDesignerControl designer)
        {
            this.Designer = designer;
            InitializeComponent();
            Localize();
            FillNewItems();
        }
    }
}
