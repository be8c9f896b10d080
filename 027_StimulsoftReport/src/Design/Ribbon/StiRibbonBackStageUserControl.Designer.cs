namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonBackStageUserControl : System.Windows.Forms.UserControl, Stimulsoft.Base.Wpf.SaveLoad.IStiRibbonMenuControl
    {
        #region Method
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackStage = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControl();
            this.superTabControlPanel2 = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.buttonBack = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.superTabControlPanelOpen = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.superTabControlPanelSchedule = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.superTabControlPanelHelp = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.tabControl = new Stimulsoft.Controls.Win.StiCloudTabulator();
            this.panelScheduleData = new System.Windows.Forms.Panel();
            this.pageRecent = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panelLocations = new Stimulsoft.Controls.StiPanel();
            this.biRecentLocation09 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.labelRecentLocations = new Stimulsoft.Controls.StiLabel();
            this.biRecentLocation08 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation01 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation07 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation02 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation06 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation03 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation05 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentLocation04 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.panelRecent = new Stimulsoft.Controls.StiPanel();
            this.biRecentFile09 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile08 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile07 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile06 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile05 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile04 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile03 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile02 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biRecentFile01 = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.labelRecentDocuments = new Stimulsoft.Controls.StiLabel();
            this.pageImport = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panelImport = new Stimulsoft.Controls.StiPanel();
            this.labelImport = new Stimulsoft.Controls.StiLabel();
            this.buttonVisualFoxPro = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonXtraReports = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonListAndLabel = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonTelerikReporting = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonMSRS = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonRTF = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonReportSharpShooter = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonFastReport = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonCrystalReports = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonComponentOne = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonActiveReports = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.pageCloud = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panelCloud = new System.Windows.Forms.Panel();
            this.pageOpen = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelScheduleTitle = new System.Windows.Forms.Panel();
            this.panelHelp = new Stimulsoft.Controls.StiPanel();
            this.labelTitleOpen = new Stimulsoft.Controls.StiLabel();
            this.labelTitleSchedule = new Stimulsoft.Controls.StiLabel();
            this.labelTitleHelp = new Stimulsoft.Controls.StiLabel();
            this.buttonReportOpen = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.superTabControlPanelNew = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.panelItems = new Stimulsoft.Controls.StiPanel();
            this.panelGetStarted = new Stimulsoft.Controls.StiPanel();
            this.reportFlowItems = new System.Windows.Forms.FlowLayoutPanel();
            this.dashboardFlowItems = new System.Windows.Forms.FlowLayoutPanel();
            this.formFlowItems = new System.Windows.Forms.FlowLayoutPanel();
            this.panelNewTitleHolder = new System.Windows.Forms.Panel();
            this.labelTitleNew = new Stimulsoft.Controls.StiLabel();
            this.labelTitleGetStarted = new Stimulsoft.Controls.StiLabel();
            this.buttonNew = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.superTabControlPanelInfo = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.labelCheckIssues = new Stimulsoft.Controls.StiLabel();
            this.labelProtectDocument = new Stimulsoft.Controls.StiLabel();
            this.labelReportOptions = new Stimulsoft.Controls.StiLabel();
            this.labelCheckIssuesTitle = new Stimulsoft.Controls.StiLabel();
            this.labelProtectDocumentTitle = new Stimulsoft.Controls.StiLabel();
            this.labelReportOptionsTitle = new Stimulsoft.Controls.StiLabel();
            this.buttonCheckIssue = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.buttonProtectDocument = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.buttonReportOptions = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelTitleInfo = new Stimulsoft.Controls.StiLabel();
            this.buttonInfo = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.superTabControlPanelSaveAs = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.superTabControlPanelGetStarted = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.tabControlSaveAs = new Stimulsoft.Controls.Win.StiCloudTabulator();
            this.tabControlHelp = new Stimulsoft.Controls.Win.StiCloudTabulator();
            this.pageCloudSave = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageSaveAs = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpDocumentation = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpSupport = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpVideos = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpSamples = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpForum = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpDemos = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.pageHelpTrainingCourses = new Stimulsoft.Controls.Win.StiCloudTabulatorPage();
            this.panelSaveAs = new System.Windows.Forms.Panel();
            this.labelTitleSaveAs = new Stimulsoft.Controls.StiLabel();
            this.buttonReportSaveAs = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.labelBackSeparator = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.buttonReportSave = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonPreview = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonSchedule = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonShare = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonPublish = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonGetStarted = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonClose = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonOptions = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonAbout = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.buttonHelp = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.labelRecentSeparator = new Stimulsoft.Controls.Win.DotNetBar.LabelX();
            this.buttonAccount = new Stimulsoft.Controls.Win.DotNetBar.SuperTabItem();
            this.superTabControlPanelAccount = new Stimulsoft.Controls.Win.DotNetBar.SuperTabControlPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.labelTitleAccount = new Stimulsoft.Controls.StiLabel();
            this.panelAccount = new Stimulsoft.Controls.StiPanel();

            ((System.ComponentModel.ISupportInitialize)(this.BackStage)).BeginInit();
            this.BackStage.SuspendLayout();
            this.superTabControlPanelOpen.SuspendLayout();
            this.superTabControlPanelSchedule.SuspendLayout();
            this.superTabControlPanelHelp.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.panelScheduleData.SuspendLayout();
            this.pageRecent.SuspendLayout();
            this.panelLocations.SuspendLayout();
            this.panelRecent.SuspendLayout();
            this.pageImport.SuspendLayout();
            this.panelImport.SuspendLayout();
            this.pageCloud.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelScheduleTitle.SuspendLayout();
            this.superTabControlPanelNew.SuspendLayout();
            this.panelItems.SuspendLayout();
            this.panelGetStarted.SuspendLayout();
            this.panelNewTitleHolder.SuspendLayout();
            this.superTabControlPanelInfo.SuspendLayout();
            this.panel2.SuspendLayout();
            this.superTabControlPanelSaveAs.SuspendLayout();
            this.superTabControlPanelGetStarted.SuspendLayout();
            this.tabControlSaveAs.SuspendLayout();
            this.tabControlHelp.SuspendLayout();
            this.panelSaveAs.SuspendLayout();
            this.superTabControlPanelAccount.SuspendLayout();

            this.SuspendLayout();
            //
            // BackStage
            //
            this.BackStage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BackStage.ControlBox.CloseBox.Name = "";
            this.BackStage.ControlBox.MenuBox.Name = "";
            this.BackStage.ControlBox.Name = "";
            this.BackStage.ControlBox.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.BackStage.ControlBox.MenuBox,
            this.BackStage.ControlBox.CloseBox});
            this.BackStage.ControlBox.Visible = false;
            this.BackStage.Controls.Add(this.superTabControlPanelAccount);
            this.BackStage.Controls.Add(this.superTabControlPanel2);
            this.BackStage.Controls.Add(this.superTabControlPanelSchedule);
            this.BackStage.Controls.Add(this.superTabControlPanelOpen);
            this.BackStage.Controls.Add(this.superTabControlPanelHelp);
            this.BackStage.Controls.Add(this.superTabControlPanelNew);
            this.BackStage.Controls.Add(this.superTabControlPanelInfo);
            this.BackStage.Controls.Add(this.superTabControlPanelSaveAs);
            this.BackStage.Controls.Add(this.superTabControlPanelGetStarted);
            this.BackStage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackStage.Font = new System.Drawing.Font("Arial", 9F);
            this.BackStage.ForeColor = System.Drawing.Color.Black;
            this.BackStage.ItemPadding.Left = 6;
            this.BackStage.ItemPadding.Right = 4;
            this.BackStage.ItemPadding.Top = 4;
            this.BackStage.Location = new System.Drawing.Point(0, 0);
            this.BackStage.Name = "BackStage";
            this.BackStage.ReorderTabsEnabled = false;
            this.BackStage.SelectedTabIndex = 1;
            this.BackStage.Size = new System.Drawing.Size(1115, 813);
            this.BackStage.TabAlignment = Stimulsoft.Controls.Win.DotNetBar.eTabStripAlignment.Left;
            this.BackStage.TabHorizontalSpacing = 10;
            this.BackStage.TabIndex = 2;
            this.BackStage.Tabs.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.labelBackSeparator,
            this.buttonBack,
            this.buttonInfo,
            this.buttonNew,
            this.buttonReportOpen,
            this.buttonReportSave,
            this.buttonReportSaveAs,
            this.buttonPreview,
            this.buttonSchedule,
            this.buttonShare,
            this.buttonPublish,
            this.buttonHelp,
            this.buttonGetStarted,
            this.buttonClose,
            this.buttonAccount,
            this.buttonOptions,
            this.buttonAbout});
            this.BackStage.TabStyle = Stimulsoft.Controls.Win.DotNetBar.eSuperTabStyle.Flat;
            this.BackStage.TabVerticalSpacing = 8;
            this.BackStage.Text = "superTabControl1";
            this.BackStage.Visible = false;
            this.BackStage.VisibleChanged += new System.EventHandler(this.BackStage_VisibleChanged);
            this.BackStage.SelectedTabChanged += new System.EventHandler<Stimulsoft.Controls.Win.DotNetBar.SuperTabStripSelectedTabChangedEventArgs>(this.BackStage_SelectedTabChanged);
            //
            // superTabControlPanel2
            //
            this.superTabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanel2.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.superTabControlPanel2.Name = "superTabControlPanel2";
            this.superTabControlPanel2.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanel2.TabIndex = 0;
            this.superTabControlPanel2.TabItem = this.buttonBack;
            //
            // buttonBack
            //
            this.buttonBack.AttachedControl = this.superTabControlPanel2;
            this.buttonBack.FixedTabSize = new System.Drawing.Size(0, 42);
            this.buttonBack.GlobalItem = false;
            this.buttonBack.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.SystemParts.Back(Stimulsoft.Base.StiImageSize.Size16x16, true);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            //
            // superTabControlPanelOpen
            //
            this.superTabControlPanelOpen.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelOpen.Controls.Add(this.tabControl);
            this.superTabControlPanelOpen.Controls.Add(this.panel1);
            this.superTabControlPanelOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelOpen.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelOpen.Name = "superTabControlPanelOpen";
            this.superTabControlPanelOpen.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelOpen.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelOpen.TabIndex = 1;
            this.superTabControlPanelOpen.TabItem = this.buttonReportOpen;
            //
            // superTabControlPanelSchedule
            //
            this.superTabControlPanelSchedule.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelSchedule.Controls.Add(this.panelScheduleData);
            this.superTabControlPanelSchedule.Controls.Add(this.panelScheduleTitle);
            this.superTabControlPanelSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelSchedule.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelSchedule.Name = "superTabControlPanelSchedule";
            this.superTabControlPanelSchedule.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelSchedule.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelSchedule.TabIndex = 1;
            this.superTabControlPanelSchedule.TabItem = this.buttonSchedule;
            //
            // superTabControlPanelHelp
            //
            this.superTabControlPanelHelp.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelHelp.Controls.Add(this.tabControlHelp);
            this.superTabControlPanelHelp.Controls.Add(this.panelHelp);
            this.superTabControlPanelHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelHelp.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelHelp.Name = "superTabControlPanelHelp";
            this.superTabControlPanelHelp.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelHelp.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelHelp.TabIndex = 1;
            this.superTabControlPanelHelp.TabItem = this.buttonHelp;
            //
            // tabControl
            //
            this.tabControl.Controls.Add(this.pageRecent);
            this.tabControl.Controls.Add(this.pageImport);
            this.tabControl.Controls.Add(this.pageCloud);
            this.tabControl.Controls.Add(this.pageOpen);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(40, 102);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Windows.Forms.Padding(253, 0, 0, 0);
            this.tabControl.ScrollHeight = 0;
            this.tabControl.ScrollWidth = 100;
            this.tabControl.Size = new System.Drawing.Size(974, 709);
            this.tabControl.TabIndex = 4;
            this.tabControl.TitleBackColor = System.Drawing.Color.Transparent;
            this.tabControl.IsRibbon = true;
            this.tabControl.ShowSelection = false;
            this.tabControl.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.tabControl.TitleWidth = 250;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabControl_SelectedIndexChangedAsync);
            //
            // panelScheduleData
            //
            this.panelScheduleData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelScheduleData.BackColor = System.Drawing.Color.White;
            this.panelScheduleData.Location = new System.Drawing.Point(0, 102);
            this.panelScheduleData.Name = "panelScheduleData";
            this.panelScheduleData.Size = new System.Drawing.Size(974, 709);
            this.panelScheduleData.TabIndex = 4;
            //
            // pageRecent
            //
            this.pageRecent.Controls.Add(this.panelLocations);
            this.pageRecent.Controls.Add(this.panelRecent);
            this.pageRecent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageRecent.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageRecent.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.pageRecent.InvisibleVisible = true;
            this.pageRecent.Location = new System.Drawing.Point(253, 0);
            this.pageRecent.Name = "pageRecent";
            this.pageRecent.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageRecent.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageRecent.Size = new System.Drawing.Size(721, 709);
            this.pageRecent.TabIndex = 0;
            this.pageRecent.Text = "Recent";
            this.pageRecent.Visible = false;
            //
            // panelLocations
            //
            this.panelLocations.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelLocations.Controls.Add(this.biRecentLocation09);
            this.panelLocations.Controls.Add(this.labelRecentLocations);
            this.panelLocations.Controls.Add(this.biRecentLocation08);
            this.panelLocations.Controls.Add(this.biRecentLocation01);
            this.panelLocations.Controls.Add(this.biRecentLocation07);
            this.panelLocations.Controls.Add(this.biRecentLocation02);
            this.panelLocations.Controls.Add(this.biRecentLocation06);
            this.panelLocations.Controls.Add(this.biRecentLocation03);
            this.panelLocations.Controls.Add(this.biRecentLocation05);
            this.panelLocations.Controls.Add(this.biRecentLocation04);
            this.panelLocations.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelLocations.Location = new System.Drawing.Point(399, 0);
            this.panelLocations.Name = "panelLocations";
            this.panelLocations.Size = new System.Drawing.Size(398, 709);
            this.panelLocations.TabIndex = 6;
            //
            // biRecentLocation09
            //
            this.biRecentLocation09.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation09.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation09.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation09.Location = new System.Drawing.Point(9, 440);
            this.biRecentLocation09.Name = "biRecentLocation09";
            this.biRecentLocation09.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation09.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation09.TabIndex = 8;
            this.biRecentLocation09.Text = "File";
            this.biRecentLocation09.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation09.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // labelRecentLocations
            //
            this.labelRecentLocations.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelRecentLocations.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRecentLocations.Location = new System.Drawing.Point(9, 27);
            this.labelRecentLocations.Name = "labelRecentLocations";
            this.labelRecentLocations.Size = new System.Drawing.Size(343, 23);
            this.labelRecentLocations.TabIndex = 1;
            this.labelRecentLocations.Text = "Recent Locations";
            //
            // biRecentLocation08
            //
            this.biRecentLocation08.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation08.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation08.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation08.Location = new System.Drawing.Point(9, 392);
            this.biRecentLocation08.Name = "biRecentLocation08";
            this.biRecentLocation08.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation08.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation08.TabIndex = 7;
            this.biRecentLocation08.Text = "File";
            this.biRecentLocation08.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation08.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation01
            //
            this.biRecentLocation01.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation01.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation01.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation01.Location = new System.Drawing.Point(9, 56);
            this.biRecentLocation01.Name = "biRecentLocation01";
            this.biRecentLocation01.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation01.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation01.TabIndex = 0;
            this.biRecentLocation01.Text = "File";
            this.biRecentLocation01.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation01.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation07
            //
            this.biRecentLocation07.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation07.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation07.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation07.Location = new System.Drawing.Point(9, 344);
            this.biRecentLocation07.Name = "biRecentLocation07";
            this.biRecentLocation07.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation07.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation07.TabIndex = 6;
            this.biRecentLocation07.Text = "File";
            this.biRecentLocation07.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation07.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation02
            //
            this.biRecentLocation02.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation02.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation02.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation02.Location = new System.Drawing.Point(9, 104);
            this.biRecentLocation02.Name = "biRecentLocation02";
            this.biRecentLocation02.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation02.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation02.TabIndex = 1;
            this.biRecentLocation02.Text = "File";
            this.biRecentLocation02.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation02.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation06
            //
            this.biRecentLocation06.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation06.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation06.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation06.Location = new System.Drawing.Point(9, 296);
            this.biRecentLocation06.Name = "biRecentLocation06";
            this.biRecentLocation06.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation06.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation06.TabIndex = 5;
            this.biRecentLocation06.Text = "File";
            this.biRecentLocation06.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation06.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation03
            //
            this.biRecentLocation03.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation03.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation03.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation03.Location = new System.Drawing.Point(9, 152);
            this.biRecentLocation03.Name = "biRecentLocation03";
            this.biRecentLocation03.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation03.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation03.TabIndex = 2;
            this.biRecentLocation03.Text = "File";
            this.biRecentLocation03.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation03.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation05
            //
            this.biRecentLocation05.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation05.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation05.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation05.Location = new System.Drawing.Point(9, 248);
            this.biRecentLocation05.Name = "biRecentLocation05";
            this.biRecentLocation05.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation05.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation05.TabIndex = 4;
            this.biRecentLocation05.Text = "File";
            this.biRecentLocation05.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation05.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // biRecentLocation04
            //
            this.biRecentLocation04.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentLocation04.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentLocation04.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentLocation04.Location = new System.Drawing.Point(9, 200);
            this.biRecentLocation04.Name = "biRecentLocation04";
            this.biRecentLocation04.Size = new System.Drawing.Size(343, 42);
            this.biRecentLocation04.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentLocation04.TabIndex = 3;
            this.biRecentLocation04.Text = "File";
            this.biRecentLocation04.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentLocation04.Click += new System.EventHandler(this.ButtonRecentLocation_Click);
            //
            // panelRecent
            //
            this.panelRecent.Controls.Add(this.biRecentFile09);
            this.panelRecent.Controls.Add(this.biRecentFile08);
            this.panelRecent.Controls.Add(this.biRecentFile07);
            this.panelRecent.Controls.Add(this.biRecentFile06);
            this.panelRecent.Controls.Add(this.biRecentFile05);
            this.panelRecent.Controls.Add(this.biRecentFile04);
            this.panelRecent.Controls.Add(this.biRecentFile03);
            this.panelRecent.Controls.Add(this.biRecentFile02);
            this.panelRecent.Controls.Add(this.biRecentFile01);
            this.panelRecent.Controls.Add(this.labelRecentDocuments);
            this.panelRecent.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelRecent.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelRecent.Location = new System.Drawing.Point(1, 0);
            this.panelRecent.Name = "panelRecent";
            this.panelRecent.Size = new System.Drawing.Size(398, 709);
            this.panelRecent.TabIndex = 5;
            //
            // biRecentFile09
            //
            this.biRecentFile09.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile09.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile09.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile09.Location = new System.Drawing.Point(27, 440);
            this.biRecentFile09.Name = "biRecentFile09";
            this.biRecentFile09.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile09.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile09.TabIndex = 8;
            this.biRecentFile09.Text = "File";
            this.biRecentFile09.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile09.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile08
            //
            this.biRecentFile08.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile08.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile08.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile08.Location = new System.Drawing.Point(27, 392);
            this.biRecentFile08.Name = "biRecentFile08";
            this.biRecentFile08.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile08.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile08.TabIndex = 7;
            this.biRecentFile08.Text = "File";
            this.biRecentFile08.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile08.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile07
            //
            this.biRecentFile07.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile07.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile07.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile07.Location = new System.Drawing.Point(27, 344);
            this.biRecentFile07.Name = "biRecentFile07";
            this.biRecentFile07.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile07.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile07.TabIndex = 6;
            this.biRecentFile07.Text = "File";
            this.biRecentFile07.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile07.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile06
            //
            this.biRecentFile06.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile06.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile06.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile06.Location = new System.Drawing.Point(27, 296);
            this.biRecentFile06.Name = "biRecentFile06";
            this.biRecentFile06.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile06.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile06.TabIndex = 5;
            this.biRecentFile06.Text = "File";
            this.biRecentFile06.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile06.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile05
            //
            this.biRecentFile05.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile05.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile05.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile05.Location = new System.Drawing.Point(27, 248);
            this.biRecentFile05.Name = "biRecentFile05";
            this.biRecentFile05.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile05.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile05.TabIndex = 4;
            this.biRecentFile05.Text = "File";
            this.biRecentFile05.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile05.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile04
            //
            this.biRecentFile04.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile04.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile04.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile04.Location = new System.Drawing.Point(27, 200);
            this.biRecentFile04.Name = "biRecentFile04";
            this.biRecentFile04.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile04.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile04.TabIndex = 3;
            this.biRecentFile04.Text = "File";
            this.biRecentFile04.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile04.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile03
            //
            this.biRecentFile03.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile03.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile03.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile03.Location = new System.Drawing.Point(27, 152);
            this.biRecentFile03.Name = "biRecentFile03";
            this.biRecentFile03.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile03.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile03.TabIndex = 2;
            this.biRecentFile03.Text = "File";
            this.biRecentFile03.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile03.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile02
            //
            this.biRecentFile02.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile02.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile02.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile02.Location = new System.Drawing.Point(27, 104);
            this.biRecentFile02.Name = "biRecentFile02";
            this.biRecentFile02.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile02.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile02.TabIndex = 1;
            this.biRecentFile02.Text = "File";
            this.biRecentFile02.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile02.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // biRecentFile01
            //
            this.biRecentFile01.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biRecentFile01.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.biRecentFile01.FillButton = Stimulsoft.Controls.StiFill.None;
            this.biRecentFile01.Location = new System.Drawing.Point(27, 56);
            this.biRecentFile01.Name = "biRecentFile01";
            this.biRecentFile01.Size = new System.Drawing.Size(343, 42);
            this.biRecentFile01.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.biRecentFile01.TabIndex = 0;
            this.biRecentFile01.Text = "File";
            this.biRecentFile01.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.biRecentFile01.Click += new System.EventHandler(this.ButtonRecentFile_Click);
            //
            // labelRecentDocuments
            //
            this.labelRecentDocuments.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelRecentDocuments.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRecentDocuments.Location = new System.Drawing.Point(27, 27);
            this.labelRecentDocuments.Name = "labelRecentDocuments";
            this.labelRecentDocuments.Size = new System.Drawing.Size(343, 23);
            this.labelRecentDocuments.TabIndex = 1;
            this.labelRecentDocuments.Text = "Recent Documents";
            //
            // pageImport
            //
            this.pageImport.Controls.Add(this.panelImport);
            this.pageImport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageImport.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.pageImport.InvisibleVisible = false;
            this.pageImport.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageImport.Location = new System.Drawing.Point(253, 0);
            this.pageImport.Name = "pageImport";
            this.pageImport.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.pageImport.Size = new System.Drawing.Size(636, 763);
            this.pageImport.TabIndex = 2;
            this.pageImport.Text = "Import";
            this.pageImport.Visible = false;
            //
            // panelImport
            //
            this.panelImport.Controls.Add(this.labelImport);
            this.panelImport.Controls.Add(this.buttonVisualFoxPro);
            this.panelImport.Controls.Add(this.buttonXtraReports);
            this.panelImport.Controls.Add(this.buttonListAndLabel);
            this.panelImport.Controls.Add(this.buttonTelerikReporting);
            this.panelImport.Controls.Add(this.buttonMSRS);
            this.panelImport.Controls.Add(this.buttonRTF);
            this.panelImport.Controls.Add(this.buttonReportSharpShooter);
            this.panelImport.Controls.Add(this.buttonFastReport);
            this.panelImport.Controls.Add(this.buttonCrystalReports);
            this.panelImport.Controls.Add(this.buttonComponentOne);
            this.panelImport.Controls.Add(this.buttonActiveReports);
            this.panelImport.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelImport.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelImport.Location = new System.Drawing.Point(1, 0);
            this.panelImport.Name = "panelImport";
            this.panelImport.Size = new System.Drawing.Size(398, 763);
            this.panelImport.TabIndex = 6;
            //
            // labelImport
            //
            this.labelImport.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelImport.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelImport.Location = new System.Drawing.Point(27, 27);
            this.labelImport.Name = "labelImport";
            this.labelImport.Size = new System.Drawing.Size(343, 23);
            this.labelImport.TabIndex = 9;
            this.labelImport.Text = "Import";
            //
            // buttonVisualFoxPro
            //
            this.buttonVisualFoxPro.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonVisualFoxPro.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonVisualFoxPro.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonVisualFoxPro.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonVisualFoxPro.Location = new System.Drawing.Point(27, 490);
            this.buttonVisualFoxPro.Name = "buttonVisualFoxPro";
            this.buttonVisualFoxPro.Size = new System.Drawing.Size(343, 42);
            this.buttonVisualFoxPro.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonVisualFoxPro.TabIndex = 9;
            this.buttonVisualFoxPro.Text = "Visual FoxPro";
            this.buttonVisualFoxPro.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonVisualFoxPro.Click += new System.EventHandler(this.ButtonVisualFoxPro_Click);
            //
            // buttonXtraReports
            //
            this.buttonXtraReports.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonXtraReports.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonXtraReports.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonXtraReports.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonXtraReports.Location = new System.Drawing.Point(27, 200);
            this.buttonXtraReports.Name = "buttonXtraReports";
            this.buttonXtraReports.Size = new System.Drawing.Size(343, 42);
            this.buttonXtraReports.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonXtraReports.TabIndex = 9;
            this.buttonXtraReports.Text = "DevExpress XtraReports";
            this.buttonXtraReports.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonXtraReports.Click += new System.EventHandler(this.ButtonXtraReports_Click);
            //
            // buttonListAndLabel
            //
            this.buttonListAndLabel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonListAndLabel.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonListAndLabel.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonListAndLabel.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonListAndLabel.Location = new System.Drawing.Point(27, 541);
            this.buttonListAndLabel.Name = "buttonListAndLabel";
            this.buttonListAndLabel.Size = new System.Drawing.Size(343, 42);
            this.buttonListAndLabel.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonListAndLabel.TabIndex = 9;
            this.buttonListAndLabel.Text = "Combit ListAndLabel";
            this.buttonListAndLabel.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonListAndLabel.Click += new System.EventHandler(this.ButtonListAndLabel_Click);
            //
            // buttonTelerikReporting
            //
            this.buttonTelerikReporting.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonTelerikReporting.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonTelerikReporting.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonTelerikReporting.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonTelerikReporting.Location = new System.Drawing.Point(27, 441);
            this.buttonTelerikReporting.Name = "buttonTelerikReporting";
            this.buttonTelerikReporting.Size = new System.Drawing.Size(343, 42);
            this.buttonTelerikReporting.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonTelerikReporting.TabIndex = 7;
            this.buttonTelerikReporting.Text = "Telerik Reporting";
            this.buttonTelerikReporting.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonTelerikReporting.Click += new System.EventHandler(this.ButtonTelerikReporting_Click);
            //
            // buttonMSRS
            //
            this.buttonMSRS.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonMSRS.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonMSRS.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonMSRS.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonMSRS.Location = new System.Drawing.Point(27, 296);
            this.buttonMSRS.Name = "buttonMSRS";
            this.buttonMSRS.Size = new System.Drawing.Size(343, 42);
            this.buttonMSRS.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonMSRS.TabIndex = 4;
            this.buttonMSRS.Text = "Microsoft Reporting Service";
            this.buttonMSRS.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonMSRS.Click += new System.EventHandler(this.ButtonMicrosoftReportingServices_Click);
            //
            // buttonRTF
            //
            this.buttonRTF.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRTF.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonRTF.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonRTF.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonRTF.Location = new System.Drawing.Point(27, 392);
            this.buttonRTF.Name = "buttonRTF";
            this.buttonRTF.Size = new System.Drawing.Size(343, 42);
            this.buttonRTF.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonRTF.TabIndex = 6;
            this.buttonRTF.Text = "Rich Text (RTF)";
            this.buttonRTF.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonRTF.Click += new System.EventHandler(this.ButtonRTF_Click);
            //
            // buttonReportSharpShooter
            //
            this.buttonReportSharpShooter.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonReportSharpShooter.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonReportSharpShooter.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonReportSharpShooter.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonReportSharpShooter.Location = new System.Drawing.Point(27, 344);
            this.buttonReportSharpShooter.Name = "buttonReportSharpShooter";
            this.buttonReportSharpShooter.Size = new System.Drawing.Size(343, 42);
            this.buttonReportSharpShooter.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonReportSharpShooter.TabIndex = 5;
            this.buttonReportSharpShooter.Text = "Report Sharp Shooter";
            this.buttonReportSharpShooter.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonReportSharpShooter.Click += new System.EventHandler(this.ButtonReportSharpShooter_Click);
            //
            // buttonFastReport
            //
            this.buttonFastReport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonFastReport.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonFastReport.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonFastReport.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonFastReport.Location = new System.Drawing.Point(27, 248);
            this.buttonFastReport.Name = "buttonFastReport";
            this.buttonFastReport.Size = new System.Drawing.Size(343, 42);
            this.buttonFastReport.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonFastReport.TabIndex = 3;
            this.buttonFastReport.Text = "Fast Reports";
            this.buttonFastReport.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonFastReport.Click += new System.EventHandler(this.ButtonFastReport_Click);
            //
            // buttonCrystalReports
            //
            this.buttonCrystalReports.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCrystalReports.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonCrystalReports.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonCrystalReports.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonCrystalReports.Location = new System.Drawing.Point(27, 152);
            this.buttonCrystalReports.Name = "buttonCrystalReports";
            this.buttonCrystalReports.Size = new System.Drawing.Size(343, 42);
            this.buttonCrystalReports.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonCrystalReports.TabIndex = 2;
            this.buttonCrystalReports.Text = "Crystal Reports";
            this.buttonCrystalReports.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonCrystalReports.Click += new System.EventHandler(this.ButtonCrystalReports_Click);
            //
            // buttonComponentOne
            //
            this.buttonComponentOne.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonComponentOne.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonComponentOne.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonComponentOne.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonComponentOne.Location = new System.Drawing.Point(27, 103);
            this.buttonComponentOne.Name = "buttonComponentOne";
            this.buttonComponentOne.Size = new System.Drawing.Size(343, 42);
            this.buttonComponentOne.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonComponentOne.TabIndex = 2;
            this.buttonComponentOne.Text = "Component One Reports";
            this.buttonComponentOne.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonComponentOne.Click += new System.EventHandler(this.ButtonComponentOne_Click);
            //
            // buttonActiveReports
            //
            this.buttonActiveReports.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonActiveReports.FillBackground = Stimulsoft.Controls.StiFill.Control;
            this.buttonActiveReports.FillButton = Stimulsoft.Controls.StiFill.None;
            this.buttonActiveReports.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageImport.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonActiveReports.Location = new System.Drawing.Point(27, 56);
            this.buttonActiveReports.Name = "buttonActiveReports";
            this.buttonActiveReports.Size = new System.Drawing.Size(343, 42);
            this.buttonActiveReports.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.buttonActiveReports.TabIndex = 1;
            this.buttonActiveReports.Text = "Active Reports";
            this.buttonActiveReports.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            this.buttonActiveReports.Click += new System.EventHandler(this.ButtonActiveReports_Click);
            //
            // pageCloud
            //
            this.pageCloud.Controls.Add(this.panelCloud);
            this.pageCloud.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCloud.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageCloud.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.pageCloud.Invisible = true;
            this.pageCloud.InvisibleVisible = false;
            this.pageCloud.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageCloud.Location = new System.Drawing.Point(253, 0);
            this.pageCloud.Name = "pageCloud";
            this.pageCloud.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.pageCloud.Size = new System.Drawing.Size(636, 713);
            this.pageCloud.TabIndex = 2;
            this.pageCloud.Text = "Stimulsoft Cloud";
            this.pageCloud.Visible = false;
            //
            // panelCloud
            //
            this.panelCloud.BackColor = System.Drawing.Color.White;
            this.panelCloud.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCloud.Location = new System.Drawing.Point(1, 0);
            this.panelCloud.Name = "panelCloud";
            this.panelCloud.Size = new System.Drawing.Size(398, 713);
            this.panelCloud.TabIndex = 7;
            //
            // pageOpen
            //
            this.pageOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageOpen.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.FolderOpened(Stimulsoft.Base.StiImageSize.Size16x16, true);
            this.pageOpen.InvisibleVisible = false;
            this.pageOpen.Location = new System.Drawing.Point(169, 0);
            this.pageOpen.Name = "pageOpen";
            this.pageOpen.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.pageOpen.Size = new System.Drawing.Size(739, 713);
            this.pageOpen.TabIndex = 2;
            this.pageOpen.Text = "Open";
            this.pageOpen.Visible = false;
            //
            // panel1
            //
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.labelTitleOpen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(40, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(974, 100);
            this.panel1.TabIndex = 9;
            //
            // panelScheduleTitle
            //
            this.panelScheduleTitle.BackColor = System.Drawing.Color.Transparent;
            this.panelScheduleTitle.Controls.Add(this.labelTitleSchedule);
            this.panelScheduleTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelScheduleTitle.Location = new System.Drawing.Point(40, 2);
            this.panelScheduleTitle.Name = "panelScheduleTitle";
            this.panelScheduleTitle.Size = new System.Drawing.Size(974, 100);
            this.panelScheduleTitle.TabIndex = 9;
            //
            // labelTitleOpen
            //
            this.labelTitleOpen.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleOpen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleOpen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleOpen.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleOpen.Location = new System.Drawing.Point(0, 0);
            this.labelTitleOpen.Name = "labelTitleOpen";
            this.labelTitleOpen.Size = new System.Drawing.Size(974, 100);
            this.labelTitleOpen.TabIndex = 1;
            this.labelTitleOpen.Text = "Open";
            //
            // labelTitleSchedule
            //
            this.labelTitleSchedule.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleSchedule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleSchedule.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleSchedule.Location = new System.Drawing.Point(0, 0);
            this.labelTitleSchedule.Name = "labelTitleSchedule";
            this.labelTitleSchedule.Size = new System.Drawing.Size(974, 100);
            this.labelTitleSchedule.TabIndex = 1;
            this.labelTitleSchedule.Text = "Schedule";
            //
            // labelTitleHelp
            //
            this.labelTitleHelp.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleHelp.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleHelp.Location = new System.Drawing.Point(0, 0);
            this.labelTitleHelp.Name = "labelTitleHelp";
            this.labelTitleHelp.Size = new System.Drawing.Size(974, 100);
            this.labelTitleHelp.TabIndex = 1;
            this.labelTitleHelp.Text = "Help";
            //
            // buttonReportOpen
            //
            this.buttonReportOpen.EndGroup = true;
            this.buttonReportOpen.AttachedControl = this.superTabControlPanelOpen;
            this.buttonReportOpen.GlobalItem = false;
            this.buttonReportOpen.Name = "buttonReportOpen";
            this.buttonReportOpen.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportOpen.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportOpen.Text = "Open";
            //
            // superTabControlPanelNew
            //
            this.superTabControlPanelNew.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelNew.Controls.Add(this.panelItems);
            this.superTabControlPanelNew.Controls.Add(this.panelNewTitleHolder);
            this.superTabControlPanelNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelNew.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelNew.Name = "superTabControlPanel1";
            this.superTabControlPanelNew.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelNew.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelNew.TabIndex = 1;
            this.superTabControlPanelNew.TabItem = this.buttonNew;
            //
            // panelItems
            //
            this.panelItems.AutoScroll = true;
            this.panelItems.AutoSize = true;
            this.panelItems.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelItems.Controls.Add(this.formFlowItems);
            this.panelItems.Controls.Add(this.dashboardFlowItems);
            this.panelItems.Controls.Add(this.reportFlowItems);
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItems.Location = new System.Drawing.Point(40, 102);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new System.Drawing.Size(974, 709);
            this.panelItems.TabIndex = 8;
            //
            // reportFlowItems
            //
            this.reportFlowItems.AutoSize = true;
            this.reportFlowItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportFlowItems.Location = new System.Drawing.Point(0, 0);
            this.reportFlowItems.MinimumSize = new System.Drawing.Size(0, 10);
            this.reportFlowItems.Name = "reportFlowItems";
            this.reportFlowItems.Size = new System.Drawing.Size(974, 10);
            this.reportFlowItems.TabIndex = 7;
            this.reportFlowItems.Paint += new System.Windows.Forms.PaintEventHandler(this.ReportFlowItems_Paint);
            //
            // dashboardFlowItems
            //
            this.dashboardFlowItems.AutoSize = true;
            this.dashboardFlowItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.dashboardFlowItems.Location = new System.Drawing.Point(0, 0);
            this.dashboardFlowItems.MinimumSize = new System.Drawing.Size(0, 10);
            this.dashboardFlowItems.Name = "dashboardFlowItems";
            this.dashboardFlowItems.Size = new System.Drawing.Size(974, 10);
            this.dashboardFlowItems.TabIndex = 7;
            this.dashboardFlowItems.Paint += new System.Windows.Forms.PaintEventHandler(this.ReportFlowItems_Paint);
            //
            // formFlowItems
            //
            this.formFlowItems.AutoSize = true;
            this.formFlowItems.Dock = System.Windows.Forms.DockStyle.Top;
            this.formFlowItems.Location = new System.Drawing.Point(0, 0);
            this.formFlowItems.MinimumSize = new System.Drawing.Size(0, 10);
            this.formFlowItems.Name = "formFlowItems";
            this.formFlowItems.Size = new System.Drawing.Size(974, 10);
            this.formFlowItems.TabIndex = 7;
            this.formFlowItems.Paint += new System.Windows.Forms.PaintEventHandler(this.ReportFlowItems_Paint);
            //
            // panelNewTitleHolder
            //
            this.panelNewTitleHolder.BackColor = System.Drawing.Color.Transparent;
            this.panelNewTitleHolder.Controls.Add(this.labelTitleNew);
            this.panelNewTitleHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNewTitleHolder.Location = new System.Drawing.Point(40, 2);
            this.panelNewTitleHolder.Name = "panelNewTitleHolder";
            this.panelNewTitleHolder.Size = new System.Drawing.Size(974, 100);
            this.panelNewTitleHolder.TabIndex = 9;
            this.labelTitleNew.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleNew.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleNew.Location = new System.Drawing.Point(0, 0);
            this.labelTitleNew.Name = "labelTitleNew";
            this.labelTitleNew.Size = new System.Drawing.Size(974, 100);
            this.labelTitleNew.TabIndex = 3;
            this.labelTitleNew.Text = "New";
            //
            // buttonNew
            //
            this.buttonNew.AttachedControl = this.superTabControlPanelNew;
            this.buttonNew.GlobalItem = false;
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonNew.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonNew.Text = "New";
            //
            // superTabControlPanelInfo
            //
            this.superTabControlPanelInfo.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelInfo.Controls.Add(this.labelCheckIssues);
            this.superTabControlPanelInfo.Controls.Add(this.labelProtectDocument);
            this.superTabControlPanelInfo.Controls.Add(this.labelReportOptions);
            this.superTabControlPanelInfo.Controls.Add(this.labelCheckIssuesTitle);
            this.superTabControlPanelInfo.Controls.Add(this.labelProtectDocumentTitle);
            this.superTabControlPanelInfo.Controls.Add(this.labelReportOptionsTitle);
            this.superTabControlPanelInfo.Controls.Add(this.buttonCheckIssue);
            this.superTabControlPanelInfo.Controls.Add(this.buttonProtectDocument);
            this.superTabControlPanelInfo.Controls.Add(this.buttonReportOptions);
            this.superTabControlPanelInfo.Controls.Add(this.panel2);
            this.superTabControlPanelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelInfo.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelInfo.Name = "superTabControlPanelInfo";
            this.superTabControlPanelInfo.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelInfo.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelInfo.TabIndex = 1;
            this.superTabControlPanelInfo.TabItem = this.buttonInfo;
            //
            // labelCheckIssues
            //
            this.labelCheckIssues.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelCheckIssues.Location = new System.Drawing.Point(145, 375);
            this.labelCheckIssues.Name = "labelCheckIssues";
            this.labelCheckIssues.Size = new System.Drawing.Size(626, 23);
            this.labelCheckIssues.TabIndex = 8;
            this.labelCheckIssues.Text = "labelX2";
            //
            // labelProtectDocument
            //
            this.labelProtectDocument.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelProtectDocument.Location = new System.Drawing.Point(145, 263);
            this.labelProtectDocument.Name = "labelProtectDocument";
            this.labelProtectDocument.Size = new System.Drawing.Size(626, 19);
            this.labelProtectDocument.TabIndex = 8;
            this.labelProtectDocument.Text = "labelX2";
            //
            // labelReportOptions
            //
            this.labelReportOptions.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelReportOptions.Location = new System.Drawing.Point(145, 145);
            this.labelReportOptions.Name = "labelReportOptions";
            this.labelReportOptions.Size = new System.Drawing.Size(626, 23);
            this.labelReportOptions.TabIndex = 8;
            this.labelReportOptions.Text = "labelX2";
            //
            // labelCheckIssuesTitle
            //
            this.labelCheckIssuesTitle.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelCheckIssuesTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelCheckIssuesTitle.Location = new System.Drawing.Point(145, 350);
            this.labelCheckIssuesTitle.Name = "labelCheckIssuesTitle";
            this.labelCheckIssuesTitle.Size = new System.Drawing.Size(626, 23);
            this.labelCheckIssuesTitle.TabIndex = 7;
            this.labelCheckIssuesTitle.Text = "labelX1";
            //
            // labelProtectDocumentTitle
            //
            this.labelProtectDocumentTitle.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelProtectDocumentTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelProtectDocumentTitle.Location = new System.Drawing.Point(145, 238);
            this.labelProtectDocumentTitle.Name = "labelProtectDocumentTitle";
            this.labelProtectDocumentTitle.Size = new System.Drawing.Size(626, 19);
            this.labelProtectDocumentTitle.TabIndex = 7;
            this.labelProtectDocumentTitle.Text = "labelX1";
            //
            // labelReportOptionsTitle
            //
            this.labelReportOptionsTitle.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelReportOptionsTitle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.labelReportOptionsTitle.Location = new System.Drawing.Point(145, 120);
            this.labelReportOptionsTitle.Name = "labelReportOptionsTitle";
            this.labelReportOptionsTitle.Size = new System.Drawing.Size(626, 23);
            this.labelReportOptionsTitle.TabIndex = 7;
            this.labelReportOptionsTitle.Text = "labelX1";
            //
            // buttonCheckIssue
            //
            this.buttonCheckIssue.DrawBorder = true;
            this.buttonCheckIssue.TextInLine = false;
            this.buttonCheckIssue.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.CheckForIssues(Stimulsoft.Base.StiImageSize.Size16x16, true);
            this.buttonCheckIssue.Location = new System.Drawing.Point(40, 331);
            this.buttonCheckIssue.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCheckIssue.Name = "buttonCheckIssue";
            this.buttonCheckIssue.Size = new System.Drawing.Size(94, 94);
            this.buttonCheckIssue.TabIndex = 6;
            this.buttonCheckIssue.Text = "Check for Issues";
            this.buttonCheckIssue.Click += new System.EventHandler(this.ButtonCheckIssues_Click);
            //
            // buttonProtectDocument
            //
            this.buttonProtectDocument.DrawBorder = true;
            this.buttonProtectDocument.TextInLine = false;
            this.buttonProtectDocument.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.Encrypt.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.buttonProtectDocument.Location = new System.Drawing.Point(40, 217);
            this.buttonProtectDocument.Margin = new System.Windows.Forms.Padding(0);
            this.buttonProtectDocument.Name = "buttonProtectDocument";
            this.buttonProtectDocument.Size = new System.Drawing.Size(94, 94);
            this.buttonProtectDocument.TabIndex = 6;
            this.buttonProtectDocument.Text = "Encrypt with Password";
            this.buttonProtectDocument.Click += new System.EventHandler(this.ButtonProtectDocument_Click);
            //
            // buttonReportOptions
            //
            this.buttonReportOptions.DrawBorder = true;
            this.buttonReportOptions.TextInLine = false;
            this.buttonReportOptions.Location = new System.Drawing.Point(40, 103);
            this.buttonReportOptions.Margin = new System.Windows.Forms.Padding(0);
            this.buttonReportOptions.Name = "buttonReportOptions";
            this.buttonReportOptions.Size = new System.Drawing.Size(94, 94);
            this.buttonReportOptions.TabIndex = 6;
            this.buttonReportOptions.Text = "Report Options";
            this.buttonReportOptions.Click += new System.EventHandler(this.ButtonReportOptions_Click);
            //
            // panelHelp
            //
            this.panelHelp.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelHelp.Controls.Add(this.labelTitleHelp);
            this.panelHelp.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHelp.Location = new System.Drawing.Point(40, 2);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Size = new System.Drawing.Size(974, 100);
            this.panelHelp.TabIndex = 0;
            //
            // panel2
            //
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.labelTitleInfo);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(40, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(974, 100);
            this.panel2.TabIndex = 0;
            //
            // labelTitleInfo
            //
            this.labelTitleInfo.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleInfo.Location = new System.Drawing.Point(0, 0);
            this.labelTitleInfo.Name = "labelTitleInfo";
            this.labelTitleInfo.Size = new System.Drawing.Size(974, 100);
            this.labelTitleInfo.TabIndex = 2;
            this.labelTitleInfo.Text = "Info";
            //
            // buttonInfo
            //
            this.buttonInfo.AttachedControl = this.superTabControlPanelInfo;
            this.buttonInfo.GlobalItem = false;
            this.buttonInfo.Name = "buttonInfo";
            this.buttonInfo.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonInfo.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonInfo.Text = "Info";
            //
            // superTabControlPanelSaveAs
            //
            this.superTabControlPanelSaveAs.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelSaveAs.Controls.Add(this.tabControlSaveAs);
            this.superTabControlPanelSaveAs.Controls.Add(this.panelSaveAs);
            this.superTabControlPanelSaveAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelSaveAs.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelSaveAs.Name = "superTabControlPanelSaveAs";
            this.superTabControlPanelSaveAs.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelSaveAs.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelSaveAs.TabIndex = 1;
            this.superTabControlPanelSaveAs.TabItem = this.buttonReportSaveAs;

            //
            // tabControlSaveAs
            //
            this.tabControlSaveAs.Controls.Add(this.pageCloudSave);
            this.tabControlSaveAs.Controls.Add(this.pageSaveAs);
            this.tabControlSaveAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlSaveAs.Location = new System.Drawing.Point(40, 102);
            this.tabControlSaveAs.Name = "tabControlSaveAs";
            this.tabControlSaveAs.Padding = new System.Windows.Forms.Padding(253, 0, 0, 0);
            this.tabControlSaveAs.ScrollHeight = 0;
            this.tabControlSaveAs.ScrollWidth = 100;
            this.tabControlSaveAs.ShowSelection = false;
            this.tabControlSaveAs.Size = new System.Drawing.Size(974, 709);
            this.tabControlSaveAs.TabIndex = 2;
            this.tabControlSaveAs.TitleBackColor = System.Drawing.Color.Transparent;
            this.tabControlSaveAs.IsRibbon = true;
            this.tabControlSaveAs.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.tabControlSaveAs.TitleWidth = 250;
            //
            // tabControlHelp
            //
            this.tabControlHelp.Controls.Add(this.pageHelpDocumentation);
            this.tabControlHelp.Controls.Add(this.pageHelpSupport);
            this.tabControlHelp.Controls.Add(this.pageHelpVideos);
            this.tabControlHelp.Controls.Add(this.pageHelpSamples);
            this.tabControlHelp.Controls.Add(this.pageHelpForum);
            this.tabControlHelp.Controls.Add(this.pageHelpDemos);
            this.tabControlHelp.Controls.Add(this.pageHelpTrainingCourses);
            this.tabControlHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlHelp.Location = new System.Drawing.Point(40, 102);
            this.tabControlHelp.Name = "tabControlHelp";
            this.tabControlHelp.Padding = new System.Windows.Forms.Padding(253, 0, 0, 0);
            this.tabControlHelp.ScrollHeight = 0;
            this.tabControlHelp.ScrollWidth = 100;
            this.tabControlHelp.Size = new System.Drawing.Size(974, 709);
            this.tabControlHelp.TabIndex = 2;
            this.tabControlHelp.ShowSelection = false;
            this.tabControlHelp.TitleBackColor = System.Drawing.Color.Transparent;
            this.tabControlHelp.IsRibbon = true;
            this.tabControlHelp.TitlePosition = Stimulsoft.Controls.StiTabTitlePosition.Left;
            this.tabControlHelp.TitleWidth = 250;

            //
            // pageCloudSave
            //
            this.pageCloudSave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageCloudSave.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage(
                "Stimulsoft.Report.Design",
                "Stimulsoft.Report.Design.Resources.BackStageCloud.png",
                false,
                Stimulsoft.Base.Drawing.StiErrorProcessing.NoOperated);
            this.pageCloudSave.Invisible = true;
            this.pageCloudSave.InvisibleVisible = true;
            this.pageCloudSave.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageCloudSave.Location = new System.Drawing.Point(253, 0);
            this.pageCloudSave.Name = "pageCloudSave";
            this.pageCloudSave.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageCloudSave.Size = new System.Drawing.Size(721, 709);
            this.pageCloudSave.TabIndex = 0;
            this.pageCloudSave.Text = "Stimulsoft Cloud";
            this.pageCloudSave.Visible = false;
            this.pageCloudSave.ShowSelected = false;
            //
            // pageSaveAs
            //
            this.pageSaveAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageSaveAs.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.SaveFile(Stimulsoft.Base.StiImageSize.Size16x16, true);
            this.pageSaveAs.InvisibleVisible = false;
            this.pageSaveAs.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageSaveAs.Location = new System.Drawing.Point(253, 0);
            this.pageSaveAs.Name = "pageSaveAs";
            this.pageSaveAs.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.pageSaveAs.Size = new System.Drawing.Size(636, 713);
            this.pageSaveAs.TabIndex = 2;
            this.pageSaveAs.Text = "Save As";
            this.pageSaveAs.Visible = false;
            this.pageSaveAs.ShowSelected = false;
            //
            // pageHelpDocumentation
            //
            this.pageHelpDocumentation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpDocumentation.InvisibleVisible = false;
            this.pageHelpDocumentation.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpDocumentation.Location = new System.Drawing.Point(253, 0);
            this.pageHelpDocumentation.Name = "pageHelpDocumentation";
            this.pageHelpDocumentation.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpDocumentation.Size = new System.Drawing.Size(721, 709);
            this.pageHelpDocumentation.TabIndex = 0;
            this.pageHelpDocumentation.BackColor = System.Drawing.Color.Red;
            this.pageHelpDocumentation.Text = "Documentation";
            this.pageHelpDocumentation.Visible = true;
            this.pageHelpDocumentation.ShowSelected = false;
            //
            // pageHelpSupport
            //
            this.pageHelpSupport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpSupport.InvisibleVisible = false;
            this.pageHelpSupport.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpSupport.Location = new System.Drawing.Point(253, 0);
            this.pageHelpSupport.Name = "pageHelpSupport";
            this.pageHelpSupport.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpSupport.Size = new System.Drawing.Size(721, 709);
            this.pageHelpSupport.TabIndex = 0;
            this.pageHelpSupport.Text = "Stimulsoft Support";
            this.pageHelpSupport.Visible = true;
            this.pageHelpSupport.ShowSelected = false;
            this.pageHelpSupport.ShowSeparator = true;
            //
            // pageHelpVideos
            //
            this.pageHelpVideos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpVideos.InvisibleVisible = false;
            this.pageHelpVideos.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpVideos.Location = new System.Drawing.Point(253, 0);
            this.pageHelpVideos.Name = "pageHelpVideos";
            this.pageHelpVideos.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpVideos.Size = new System.Drawing.Size(721, 709);
            this.pageHelpVideos.TabIndex = 0;
            this.pageHelpVideos.Text = "Videos";
            this.pageHelpVideos.Visible = true;
            this.pageHelpVideos.ShowSelected = false;
            //
            // pageHelpSamples
            //
            this.pageHelpSamples.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpSamples.InvisibleVisible = false;
            this.pageHelpSamples.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpSamples.Location = new System.Drawing.Point(253, 0);
            this.pageHelpSamples.Name = "pageHelpSamples";
            this.pageHelpSamples.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpSamples.Size = new System.Drawing.Size(721, 709);
            this.pageHelpSamples.TabIndex = 0;
            this.pageHelpSamples.Text = "Samples";
            this.pageHelpSamples.Visible = true;
            this.pageHelpSamples.ShowSelected = false;
            //
            // pageHelpForum
            //
            this.pageHelpForum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpForum.InvisibleVisible = false;
            this.pageHelpForum.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpForum.Location = new System.Drawing.Point(253, 0);
            this.pageHelpForum.Name = "pageHelpForum";
            this.pageHelpForum.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpForum.Size = new System.Drawing.Size(721, 709);
            this.pageHelpForum.TabIndex = 0;
            this.pageHelpForum.Text = "Forum";
            this.pageHelpForum.Visible = true;
            this.pageHelpForum.ShowSelected = false;
            //
            // pageHelpDemos
            //
            this.pageHelpDemos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpDemos.InvisibleVisible = false;
            this.pageHelpDemos.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpDemos.Location = new System.Drawing.Point(253, 0);
            this.pageHelpDemos.Name = "pageHelpDemos";
            this.pageHelpDemos.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpDemos.Size = new System.Drawing.Size(721, 709);
            this.pageHelpDemos.TabIndex = 0;
            this.pageHelpDemos.Text = "Demos";
            this.pageHelpDemos.Visible = true;
            this.pageHelpDemos.ShowSelected = false;
            //
            // pageHelpTrainingCourses
            //
            this.pageHelpTrainingCourses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pageHelpTrainingCourses.InvisibleVisible = false;
            this.pageHelpTrainingCourses.BackFill = Stimulsoft.Controls.Win.StiFillBackground.Control;
            this.pageHelpTrainingCourses.Location = new System.Drawing.Point(253, 0);
            this.pageHelpTrainingCourses.Name = "pageHelpTrainingCourses";
            this.pageHelpTrainingCourses.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pageHelpTrainingCourses.Size = new System.Drawing.Size(721, 709);
            this.pageHelpTrainingCourses.TabIndex = 0;
            this.pageHelpTrainingCourses.Text = "Training courses";
            this.pageHelpTrainingCourses.Visible = true;
            this.pageHelpTrainingCourses.ShowSelected = false;
            //
            // panelSaveAs
            //
            this.panelSaveAs.BackColor = System.Drawing.Color.Transparent;
            this.panelSaveAs.Controls.Add(this.labelTitleSaveAs);
            this.panelSaveAs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSaveAs.Location = new System.Drawing.Point(40, 2);
            this.panelSaveAs.Name = "panelSaveAs";
            this.panelSaveAs.Size = new System.Drawing.Size(974, 100);
            this.panelSaveAs.TabIndex = 9;
            this.labelTitleSaveAs.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleSaveAs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleSaveAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleSaveAs.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleSaveAs.Location = new System.Drawing.Point(0, 0);
            this.labelTitleSaveAs.Name = "labelTitleSaveAs";
            this.labelTitleSaveAs.Size = new System.Drawing.Size(974, 100);
            this.labelTitleSaveAs.TabIndex = 1;
            this.labelTitleSaveAs.Text = "Save As";
            //
            // buttonReportSaveAs
            //
            this.buttonReportSaveAs.AttachedControl = this.superTabControlPanelSaveAs;
            this.buttonReportSaveAs.GlobalItem = false;
            this.buttonReportSaveAs.Name = "buttonReportSaveAs";
            this.buttonReportSaveAs.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportSaveAs.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportSaveAs.Text = "Save As";
            this.buttonReportSaveAs.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonReportSaveAs_MouseDown);
            //
            // labelBackSeparator
            //
            this.labelBackSeparator.Height = 8;
            this.labelBackSeparator.Name = "labelBackSeparator";
            this.labelBackSeparator.Width = 50;
            //
            // buttonReportSave
            //
            this.buttonReportSave.GlobalItem = false;
            this.buttonReportSave.Name = "buttonReportSave";
            this.buttonReportSave.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportSave.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonReportSave.Text = "Save";
            this.buttonReportSave.MouseDown += new System.Windows.Forms.MouseEventHandler(ButtonReportSave_Click);
            //
            // buttonPreview
            //
            this.buttonPreview.GlobalItem = false;
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonPreview.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonPreview.Text = "Preview";
            this.buttonPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonPreview_Click);
            //
            // buttonSchedule
            //
            this.buttonSchedule.Name = "buttonScheduler";
            this.buttonSchedule.AttachedControl = this.superTabControlPanelSchedule;
            this.buttonSchedule.GlobalItem = false;
            this.buttonSchedule.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonSchedule.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonSchedule.Text = "Scheduler";
            this.buttonSchedule.Visible = false;
            this.buttonSchedule.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonSchedule_MouseDown);
            //
            // buttonShare
            //
            this.buttonShare.GlobalItem = false;
            this.buttonShare.Name = "buttonShare";
            this.buttonShare.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonShare.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonShare.Text = "Share";
            this.buttonShare.Visible = false;
            this.buttonShare.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonShare_Click);
            //
            // buttonPublish
            //
            this.buttonPublish.GlobalItem = false;
            this.buttonPublish.Name = "buttonPublish";
            this.buttonPublish.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonPublish.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonPublish.Text = "Publish";
            this.buttonPublish.Visible = false;
            this.buttonPublish.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonPublish_Click);
            //
            // buttonGetStarted
            //
            this.buttonGetStarted.AttachedControl = this.superTabControlPanelGetStarted;
            this.buttonGetStarted.GlobalItem = false;
            this.buttonGetStarted.Name = "buttonGetStarted";
            this.buttonGetStarted.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonGetStarted.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonGetStarted.Text = "Get Started";
            this.buttonGetStarted.Visible = false;
            this.buttonGetStarted.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonGetStarted_Click);
            //
            // superTabControlPanelGetStarted
            //
            this.superTabControlPanelGetStarted.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelGetStarted.Controls.Add(this.panelGetStarted);
            this.superTabControlPanelGetStarted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelGetStarted.Location = new System.Drawing.Point(99, 0);
            this.superTabControlPanelGetStarted.Name = "superTabControlPanelGetStarted";
            this.superTabControlPanelGetStarted.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.superTabControlPanelGetStarted.Size = new System.Drawing.Size(1016, 813);
            this.superTabControlPanelGetStarted.TabIndex = 10;
            this.superTabControlPanelGetStarted.TabItem = this.buttonGetStarted;
            //
            // labelTitleGetStarted
            //
            this.labelTitleGetStarted.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleGetStarted.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleGetStarted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleGetStarted.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleGetStarted.Location = new System.Drawing.Point(0, 0);
            this.labelTitleGetStarted.Name = "labelTitleGetStarted";
            this.labelTitleGetStarted.Size = new System.Drawing.Size(974, 100);
            this.labelTitleGetStarted.TabIndex = 3;
            this.labelTitleGetStarted.Text = "Get Started";
            //
            // panelGetStarted
            //
            this.panelGetStarted.AutoScroll = true;
            this.panelGetStarted.AutoSize = true;
            this.panelGetStarted.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelGetStarted.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelGetStarted.Location = new System.Drawing.Point(40, 102);
            this.panelGetStarted.Name = "panelGetStarted";
            this.panelGetStarted.Size = new System.Drawing.Size(974, 709);
            this.panelGetStarted.TabIndex = 8;
            //
            // buttonClose
            //
            this.buttonClose.EndGroup = true;
            this.buttonClose.GlobalItem = false;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonClose.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonClose.Text = "Close";
            this.buttonClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonClose_Click);
            //
            // buttonOptions
            //
            this.buttonOptions.GlobalItem = false;
            this.buttonOptions.Name = "buttonOptions";
            this.buttonOptions.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonOptions.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonOptions.Text = "Options";
            this.buttonOptions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonOptions_Click);
            //
            // buttonAbout
            //
            this.buttonAbout.GlobalItem = false;
            this.buttonAbout.Name = "buttonAbout";
            this.buttonAbout.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonAbout.ShowSubItems = false;
            this.buttonAbout.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonAbout.Text = "About";
            this.buttonAbout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonAbout_Click);
            //
            // buttonHelp
            //
            this.buttonHelp.AttachedControl = this.superTabControlPanelHelp;
            this.buttonHelp.GlobalItem = false;
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonHelp.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonHelp.Text = "Help";
            //
            // labelRecentSeparator
            //
            this.labelRecentSeparator.BackColor = System.Drawing.Color.White;
            this.labelRecentSeparator.BackgroundStyle.BorderBottomWidth = 1;
            this.labelRecentSeparator.BackgroundStyle.BorderLeft = Stimulsoft.Controls.Win.DotNetBar.eStyleBorderType.Solid;
            this.labelRecentSeparator.BackgroundStyle.BorderLeftColor = System.Drawing.Color.Gray;
            this.labelRecentSeparator.BackgroundStyle.BorderLeftWidth = 1;
            this.labelRecentSeparator.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.labelRecentSeparator.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelRecentSeparator.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRecentSeparator.Location = new System.Drawing.Point(0, 0);
            this.labelRecentSeparator.Name = "labelRecentSeparator";
            this.labelRecentSeparator.Size = new System.Drawing.Size(17, 687);
            this.labelRecentSeparator.TabIndex = 3;
            //
            // buttonAccount
            //
            this.buttonAccount.AttachedControl = this.superTabControlPanelAccount;
            this.buttonAccount.GlobalItem = false;
            this.buttonAccount.Name = "buttonAccount";
            this.buttonAccount.SelectedTabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonAccount.TabFont = new System.Drawing.Font("Arial", 9F);
            this.buttonAccount.Text = "Account";
            this.buttonAccount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ButtonAccount_Click);
            //
            // superTabControlPanelAccount
            //
            this.superTabControlPanelAccount.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010BackstageBlue;
            this.superTabControlPanelAccount.Controls.Add(this.panelAccount);
            this.superTabControlPanelAccount.Controls.Add(this.panel4);
            this.superTabControlPanelAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabControlPanelAccount.Location = new System.Drawing.Point(105, 0);
            this.superTabControlPanelAccount.Name = "superTabControlPanelAccount";
            this.superTabControlPanelAccount.Padding = new System.Windows.Forms.Padding(40, 2, 2, 2);
            this.superTabControlPanelAccount.Size = new System.Drawing.Size(1010, 813);
            this.superTabControlPanelAccount.TabIndex = 0;
            this.superTabControlPanelAccount.TabItem = this.buttonAccount;
            //
            // panel4
            //
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.labelTitleAccount);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(40, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(968, 100);
            this.panel4.TabIndex = 10;
            this.labelTitleAccount.BackFill = Stimulsoft.Controls.StiFill.None;
            this.labelTitleAccount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTitleAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTitleAccount.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelTitleAccount.Location = new System.Drawing.Point(0, 0);
            this.labelTitleAccount.Name = "labelTitleAccount";
            this.labelTitleAccount.Size = new System.Drawing.Size(968, 100);
            this.labelTitleAccount.TabIndex = 3;
            this.labelTitleAccount.Text = "Account";
            //
            // panelAccount
            //
            this.panelAccount.AutoScroll = true;
            this.panelAccount.AutoSize = true;
            this.panelAccount.BackFill = Stimulsoft.Controls.StiFill.Control;
            this.panelAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAccount.Location = new System.Drawing.Point(40, 102);
            this.panelAccount.Name = "panelAccount";
            this.panelAccount.Size = new System.Drawing.Size(968, 709);
            this.panelAccount.TabIndex = 11;
            //
            // StiRibbonBackStageUserControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BackStage);
            this.Name = "StiRibbonBackStageUserControl";
            this.Size = new System.Drawing.Size(1115, 813);
            ((System.ComponentModel.ISupportInitialize)(this.BackStage)).EndInit();
            this.BackStage.ResumeLayout(false);
            this.superTabControlPanelOpen.ResumeLayout(false);
            this.superTabControlPanelSchedule.ResumeLayout(false);
            this.superTabControlPanelHelp.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.pageRecent.ResumeLayout(false);
            this.panelLocations.ResumeLayout(false);
            this.panelRecent.ResumeLayout(false);
            this.pageImport.ResumeLayout(false);
            this.panelImport.ResumeLayout(false);
            this.pageCloud.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelScheduleTitle.ResumeLayout(false);
            this.panelScheduleData.ResumeLayout(false);
            this.panelHelp.ResumeLayout(false);
            this.superTabControlPanelNew.ResumeLayout(false);
            this.superTabControlPanelNew.PerformLayout();
            this.panelItems.ResumeLayout(false);
            this.panelItems.PerformLayout();
            this.panelNewTitleHolder.ResumeLayout(false);
            this.panelGetStarted.ResumeLayout(false);
            this.panelGetStarted.PerformLayout();
            this.superTabControlPanelInfo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.superTabControlPanelSaveAs.ResumeLayout(false);
            this.superTabControlPanelGetStarted.ResumeLayout(false);
            this.tabControlSaveAs.ResumeLayout(false);
            this.tabControlHelp.ResumeLayout(false);
            this.panelSaveAs.ResumeLayout(false);
            this.superTabControlPanelAccount.ResumeLayout(false);
            this.superTabControlPanelAccount.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
