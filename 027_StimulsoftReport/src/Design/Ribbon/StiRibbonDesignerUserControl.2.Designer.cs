namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : 
        System.Windows.Forms.UserControl, 
        Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        #region ISurface
        private void InitializeComponentPart4()
        {
            this.biLoginMenu.Shape = new Stimulsoft.Controls.Win.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.biLoginMenu.Name = "biLoginMenu";
            this.biLoginMenu.SpecialName = "RibbonStipLoginMenu";
            this.biLoginMenu.Text = "  Login Menu  ";
            this.biLoginMenu.Visible = false;
            this.biLoginMenu.Click += new System.EventHandler(this.biLoginMenu_Click);
            // 
            // buttonItemEmpty
            // 
            this.buttonItemEmpty.Name = "buttonItemEmpty";
            this.buttonItemEmpty.Text = "buttonItemEmpty";
            // 
            // biLogin
            // 
            this.biLogin.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Far;
            this.biLogin.Name = "biLogin";
            this.biLogin.SpecialName = "RibbonStipLoginMenu";
            this.biLogin.Text = "Login";
            this.biLogin.Visible = false;
            this.biLogin.Click += new System.EventHandler(this.biLogin_Click);
            // 
            // OfficeStartButton
            // 
            this.OfficeStartButton.AutoExpandOnClick = true;
            this.OfficeStartButton.CanCustomize = false;
            this.OfficeStartButton.HotTrackingStyle = Stimulsoft.Controls.Win.DotNetBar.eHotTrackingStyle.Image;
            this.OfficeStartButton.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.OfficeStartButton.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.OfficeStartButton.ImagePaddingHorizontal = 2;
            this.OfficeStartButton.ImagePaddingVertical = 2;
            this.OfficeStartButton.KeyTips = "F";
            this.OfficeStartButton.Name = "OfficeStartButton";
            this.OfficeStartButton.Office2007StartButton = true;
            this.OfficeStartButton.ShowSubItems = false;
            this.OfficeStartButton.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainerMainMenu});
            this.OfficeStartButton.Text = "&File";
            this.OfficeStartButton.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.OfficeStartButton_PopupOpen);
            // 
            // itemContainerMainMenu
            // 
            this.itemContainerMainMenu.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.itemContainerMainMenu.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainerMainMenu.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainerMainMenu.Name = "itemContainerMainMenu";
            this.itemContainerMainMenu.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainerMainMenu2,
            this.itemContainer4});
            this.itemContainerMainMenu.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainerMainMenu2
            // 
            this.itemContainerMainMenu2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainerMainMenu2.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainerMainMenu2.ItemSpacing = 0;
            this.itemContainerMainMenu2.Name = "itemContainerMainMenu2";
            this.itemContainerMainMenu2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainerMainMenu3,
            this.galleryRecentFiles});
            this.itemContainerMainMenu2.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainerMainMenu3
            // 
            this.itemContainerMainMenu3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.itemContainerMainMenu3.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainerMainMenu3.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainerMainMenu3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainerMainMenu3.Name = "itemContainerMainMenu3";
            this.itemContainerMainMenu3.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biNew,
            this.biReportOpen,
            this.biReportSave,
            this.biSaveAs,
            this.biReportPreview,
            this.biCheckIssues,
            this.biReportSetup,
            this.biAbout,
            this.biClose});
            this.itemContainerMainMenu3.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biNew
            // 
            this.biNew.AutoExpandOnClick = true;
            this.biNew.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biNew.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biNew.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biNew.ImageSmall = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biNew.ImageSmall.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biNew.KeyTips = "N";
            this.biNew.Name = "biNew";
            this.biNew.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biBlankReport,
            this.biBlankDashboard,
            this.biBlankScreen});
            this.biNew.Text = "New";
            // 
            // biBlankReport
            // 
            this.biBlankReport.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biBlankReport.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankReport(Stimulsoft.Base.StiImageSize.Large, true);
            this.biBlankReport.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankReport(Stimulsoft.Base.StiImageSize.Small, true);
            this.biBlankReport.KeyTips = "B";
            this.biBlankReport.Name = "biBlankReport";
            this.biBlankReport.SubItemsExpandWidth = 24;
            this.biBlankReport.Text = "&Blank Report";
            this.biBlankReport.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N))));
            this.biBlankReport.Click += new System.EventHandler(this.biReportNew_Click);
            // 
            // biBlankDashboard
            // 
            this.biBlankDashboard.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biBlankDashboard.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankDashboard(Stimulsoft.Base.StiImageSize.Large, true);
            this.biBlankDashboard.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankDashboard(Stimulsoft.Base.StiImageSize.Small, true);
            this.biBlankDashboard.Name = "biBlankDashboard";
            this.biBlankDashboard.SubItemsExpandWidth = 24;
            this.biBlankDashboard.Text = "&Blank Dashboard";
            this.biBlankDashboard.Click += new System.EventHandler(this.biDashboardNew_Click);
            // 
            // biBlankScreen
            // 
            this.biBlankScreen.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biBlankScreen.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankDashboard(Stimulsoft.Base.StiImageSize.Large, true);
            this.biBlankScreen.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Wizard.BlankDashboard(Stimulsoft.Base.StiImageSize.Small, true);
            this.biBlankScreen.Name = "biBlankScreen";
            this.biBlankScreen.SubItemsExpandWidth = 24;
            this.biBlankScreen.Text = "&Blank Screen";
            this.biBlankScreen.Click += new System.EventHandler(this.biScreenNew_Click);
            // 
            // biReportOpen
            // 
            this.biReportOpen.BeginGroup = true;
            this.biReportOpen.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biReportOpen.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.OpenFile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biReportOpen.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.OpenFile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biReportOpen.KeyTips = "O";
            this.biReportOpen.Name = "biReportOpen";
            this.biReportOpen.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O))));
            this.biReportOpen.SubItemsExpandWidth = 24;
            this.biReportOpen.Text = "&Open Report...";
            this.biReportOpen.Click += new System.EventHandler(this.biReportOpen_Click);
            // 
            // biReportSave
            // 
            this.biReportSave.BeginGroup = true;
            this.biReportSave.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biReportSave.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.BigReportSave.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biReportSave.ImageSmall = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biReportSave.ImageSmall.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biReportSave.KeyTips = "S";
            this.biReportSave.Name = "biReportSave";
            this.biReportSave.SubItemsExpandWidth = 24;
            this.biReportSave.Text = "&Save...";
            this.biReportSave.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.biReportSave.Click += new System.EventHandler(this.biReportSave_Click);
            // 
            // biSaveAs
            // 
            this.biSaveAs.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSaveAs.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.SaveFile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSaveAs.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.SaveFile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSaveAs.KeyTips = "A";
            this.biSaveAs.Name = "biSaveAs";
            this.biSaveAs.Text = "Save As";
            this.biReportSave.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F12))));
            this.biSaveAs.Click += new System.EventHandler(this.biReportSaveAs_Click);
            // 
            // biReportPreview
            // 
            this.biReportPreview.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biReportPreview.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biReportPreview.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biReportPreview.KeyTips = "P";
            this.biReportPreview.Name = "biReportPreview";
            this.biReportPreview.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)(System.Windows.Forms.Keys.F5)));
            this.biReportPreview.Shortcuts.Add(((Stimulsoft.Controls.Win.DotNetBar.eShortcut)((System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F5))));
            this.biReportPreview.Text = "Preview";
            this.biReportPreview.Click += new System.EventHandler(this.biReportPreview_Click);
            // 
            // biCheckIssues
            // 
            this.biCheckIssues.BeginGroup = true;
            this.biCheckIssues.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biCheckIssues.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biCheckIssues.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biCheckIssues.KeyTips = "C";
            this.biCheckIssues.Name = "biCheckIssues";
            this.biCheckIssues.Text = "Check for Issues";
            this.biCheckIssues.Click += new System.EventHandler(this.BiCheckIssues_Click);
            // 
            // biReportSetup
            // 
            this.biReportSetup.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biReportSetup.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biReportSetup.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biReportSetup.ImageSmall = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biReportSetup.ImageSmall.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biReportSetup.KeyTips = "RS";
            this.biReportSetup.Name = "biReportSetup";
            this.biReportSetup.Text = "Report Setup";
            this.biReportSetup.Click += new System.EventHandler(this.biReportSetup_Click);
            // 
            // biAbout
            // 
            this.biAbout.BeginGroup = true;
            this.biAbout.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biAbout.Name = "biAbout";
            this.biAbout.SubItemsExpandWidth = 24;
            this.biAbout.Text = "About";
            this.biAbout.Click += new System.EventHandler(this.biAbout_Click);
            // 
            // biClose
            // 
            this.biClose.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biClose.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biClose.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biClose.ImageSmall = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biClose.ImageSmall.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biClose.KeyTips = "C";
            this.biClose.Name = "biClose";
            this.biClose.SubItemsExpandWidth = 24;
            this.biClose.Text = "&Close";
            this.biClose.Click += new System.EventHandler(this.biClose_Click);
            // 
            // galleryRecentFiles
            // 
            this.galleryRecentFiles.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.galleryRecentFiles.BackgroundStyle.Class = "RibbonFileMenuColumnTwoContainer";
            this.galleryRecentFiles.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.galleryRecentFiles.DefaultSize = new System.Drawing.Size(200, 58);
            this.galleryRecentFiles.EnableGalleryPopup = false;
            this.galleryRecentFiles.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.galleryRecentFiles.MinimumSize = new System.Drawing.Size(180, 240);
            this.galleryRecentFiles.MultiLine = false;
            this.galleryRecentFiles.Name = "galleryRecentFiles";
            this.galleryRecentFiles.PopupUsesStandardScrollbars = false;
            this.galleryRecentFiles.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liRecentDocuments,
            this.biRecentFile01,
            this.biRecentFile02,
            this.biRecentFile03,
            this.biRecentFile04,
            this.biRecentFile05,
            this.biRecentFile06,
            this.biRecentFile07,
            this.biRecentFile08,
            this.biRecentFile09});
            this.galleryRecentFiles.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // liRecentDocuments
            // 
            this.liRecentDocuments.BorderSide = Stimulsoft.Controls.Win.DotNetBar.eBorderSide.Bottom;
            this.liRecentDocuments.BorderType = Stimulsoft.Controls.Win.DotNetBar.eBorderType.Etched;
            this.liRecentDocuments.CanCustomize = false;
            this.liRecentDocuments.Name = "liRecentDocuments";
            this.liRecentDocuments.PaddingBottom = 2;
            this.liRecentDocuments.PaddingTop = 2;
            this.liRecentDocuments.Stretch = true;
            this.liRecentDocuments.Text = "Recent Documents";
            // 
            // biRecentFile01
            // 
            this.biRecentFile01.FixedSize = new System.Drawing.Size(200, 0);
            this.biRecentFile01.Name = "biRecentFile01";
            this.biRecentFile01.Text = "&1. File";
            this.biRecentFile01.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile02
            // 
            this.biRecentFile02.Name = "biRecentFile02";
            this.biRecentFile02.Text = "&2. File";
            this.biRecentFile02.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile03
            // 
            this.biRecentFile03.Name = "biRecentFile03";
            this.biRecentFile03.Text = "&3. File";
            this.biRecentFile03.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile04
            // 
            this.biRecentFile04.Name = "biRecentFile04";
            this.biRecentFile04.Text = "&4. File";
            this.biRecentFile04.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile05
            // 
            this.biRecentFile05.Name = "biRecentFile05";
            this.biRecentFile05.Text = "&5. File";
            this.biRecentFile05.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile06
            // 
            this.biRecentFile06.Name = "biRecentFile06";
            this.biRecentFile06.Text = "&6. File";
            this.biRecentFile06.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile07
            // 
            this.biRecentFile07.Name = "biRecentFile07";
            this.biRecentFile07.Text = "&7. File";
            this.biRecentFile07.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile08
            // 
            this.biRecentFile08.Name = "biRecentFile08";
            this.biRecentFile08.Text = "&8. File";
            this.biRecentFile08.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // biRecentFile09
            // 
            this.biRecentFile09.Name = "biRecentFile09";
            this.biRecentFile09.Text = "&9. File";
            this.biRecentFile09.Click += new System.EventHandler(this.biRecentFile_Click);
            // 
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            this.itemContainer4.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer4.HorizontalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.ItemSpacing = 4;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biOptions,
            this.biExit});
            this.itemContainer4.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biOptions
            // 
            this.biOptions.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biOptions.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.biOptions.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biOptions.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biOptions.KeyTips = "I";
            this.biOptions.Name = "biOptions";
            this.biOptions.SubItemsExpandWidth = 24;
            this.biOptions.Text = "Opt&ions";
            this.biOptions.Click += new System.EventHandler(this.biOptions_Click);
            // 
            // biExit
            // 
            this.biExit.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biExit.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.biExit.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.biExit.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.biExit.KeyTips = "X";
            this.biExit.Name = "biExit";
            this.biExit.SubItemsExpandWidth = 24;
            this.biExit.Text = "E&xit";
            this.biExit.Click += new System.EventHandler(this.biExit_Click);
            // 
            // biQuickReportSave
            // 
            this.biQuickReportSave.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Ribbon.SaveFile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biQuickReportSave.Name = "biQuickReportSave";
            this.biQuickReportSave.Click += new System.EventHandler(this.biReportSave_Click);
            // 
            // biQuickUndo
            // 
            this.biQuickUndo.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Ribbon.Undo(Stimulsoft.Base.StiImageSize.Small, true);
            this.biQuickUndo.KeyTips = "U";
            this.biQuickUndo.Name = "biQuickUndo";
            this.biQuickUndo.Click += new System.EventHandler(this.biQuickUndo_Click);
            // 
            // biQuickRedo
            // 
            this.biQuickRedo.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Ribbon.Redo(Stimulsoft.Base.StiImageSize.Small, true);
            this.biQuickRedo.KeyTips = "R";
            this.biQuickRedo.Name = "biQuickRedo";
            this.biQuickRedo.Click += new System.EventHandler(this.biQuickRedo_Click);
            // 
            // qatCustomizeItem1
            // 
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            this.qatCustomizeItem1.Tooltip = "qat_customizetooltip";
            // 
            // applicationButton1
            // 
            this.applicationButton1.AutoExpandOnClick = true;
            this.applicationButton1.CanCustomize = false;
            this.applicationButton1.HotTrackingStyle = Stimulsoft.Controls.Win.DotNetBar.eHotTrackingStyle.Image;
            this.applicationButton1.ImagePaddingHorizontal = 2;
            this.applicationButton1.ImagePaddingVertical = 2;
            this.applicationButton1.Name = "applicationButton1";
            this.applicationButton1.Office2007StartButton = true;
            this.applicationButton1.ShowSubItems = false;
            this.applicationButton1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.applicationButton1.Text = "&File";
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
            this.itemContainer1.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer1.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer2});
            this.itemContainer1.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer2
            // 
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            this.itemContainer2.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.galleryContainer1});
            this.itemContainer2.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            this.itemContainer3.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer3.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonItem2,
            this.buttonItem3,
            this.buttonItem4,
            this.buttonItem5,
            this.buttonItem6,
            this.buttonItem7});
            this.itemContainer3.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // buttonItem2
            // 
            this.buttonItem2.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem2.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem2.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.SubItemsExpandWidth = 24;
            this.buttonItem2.Text = "&New";
            // 
            // buttonItem3
            // 
            this.buttonItem3.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem3.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem3.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.SubItemsExpandWidth = 24;
            this.buttonItem3.Text = "&Open...";
            // 
            // buttonItem4
            // 
            this.buttonItem4.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem4.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem4.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.SubItemsExpandWidth = 24;
            this.buttonItem4.Text = "&Save...";
            // 
            // buttonItem5
            // 
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem5.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.SubItemsExpandWidth = 24;
            this.buttonItem5.Text = "S&hare...";
            // 
            // buttonItem6
            // 
            this.buttonItem6.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem6.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.SubItemsExpandWidth = 24;
            this.buttonItem6.Text = "&Print...";
            // 
            // buttonItem7
            // 
            this.buttonItem7.BeginGroup = true;
            this.buttonItem7.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem7.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem7.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.SubItemsExpandWidth = 24;
            this.buttonItem7.Text = "&Close";
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.BackgroundStyle.Class = "RibbonFileMenuColumnTwoContainer";
            this.galleryContainer1.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.galleryContainer1.EnableGalleryPopup = false;
            this.galleryContainer1.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(180, 240);
            this.galleryContainer1.MultiLine = false;
            this.galleryContainer1.Name = "galleryContainer1";
            this.galleryContainer1.PopupUsesStandardScrollbars = false;
            this.galleryContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.labelItem8,
            this.buttonItem8,
            this.buttonItem9,
            this.buttonItem10,
            this.buttonItem11});
            this.galleryContainer1.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // labelItem8
            // 
            this.labelItem8.BorderSide = Stimulsoft.Controls.Win.DotNetBar.eBorderSide.Bottom;
            this.labelItem8.BorderType = Stimulsoft.Controls.Win.DotNetBar.eBorderType.Etched;
            this.labelItem8.CanCustomize = false;
            this.labelItem8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.PaddingBottom = 2;
            this.labelItem8.PaddingTop = 2;
            this.labelItem8.Stretch = true;
            this.labelItem8.Text = "Recent Documents";
            // 
            // buttonItem8
            // 
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Text = "&1. Short News 5-7.rtf";
            // 
            // buttonItem9
            // 
            this.buttonItem9.Name = "buttonItem9";
            this.buttonItem9.Text = "&2. Prospect Email.rtf";
            // 
            // buttonItem10
            // 
            this.buttonItem10.Name = "buttonItem10";
            this.buttonItem10.Text = "&3. Customer Email.rtf";
            // 
            // buttonItem11
            // 
            this.buttonItem11.Name = "buttonItem11";
            this.buttonItem11.Text = "&4. example.rtf";
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "buttonItem1";
            // 
            // buttonItem12
            // 
            this.buttonItem12.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem12.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem12.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem12.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem12.Name = "buttonItem12";
            this.buttonItem12.SubItemsExpandWidth = 24;
            this.buttonItem12.Text = "Opt&ions";
            // 
            // buttonItem13
            // 
            this.buttonItem13.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem13.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem13.Image = (System.Drawing.Image)Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiRibbonDesignerUserControl.buttonItem13.Image.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Null);
            this.buttonItem13.Name = "buttonItem13";
            this.buttonItem13.SubItemsExpandWidth = 24;
            this.buttonItem13.Text = "E&xit";
            // 
            // itemContainer37
            // 
            this.itemContainer37.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer37.BeginGroup = true;
            this.itemContainer37.HorizontalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer37.Name = "itemContainer37";
            this.itemContainer37.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // ribbonBarView
            // 
            this.ribbonBarView.AutoOverflowEnabled = true;
            this.ribbonBarView.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarView.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarView.ContainerControlProcessDialogKey = true;
            this.ribbonBarView.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarView.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biSurfaceViewDesktop,
            this.biSurfaceViewMobile,
            this.biSurfaceViewRemoveMobileSurface,
            this.biSurfaceViewComponents});
            this.ribbonBarView.Location = new System.Drawing.Point(310, 0);
            this.ribbonBarView.Name = "ribbonBarView";
            this.ribbonBarView.Size = new System.Drawing.Size(112, 89);
            this.ribbonBarView.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ribbonBarView.TabIndex = 1;
            this.ribbonBarView.Text = "View";
            this.ribbonBarView.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarView.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarView.Visible = false;
            this.ribbonBarView.AutoSizeItems = false;
            // 
            // biSurfaceViewDesktop
            // 
            this.biSurfaceViewDesktop.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSurfaceViewDesktop.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ViewDesktop(Stimulsoft.Base.StiImageSize.Large, true);
            this.biSurfaceViewDesktop.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSurfaceViewDesktop.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ViewDesktop(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSurfaceViewDesktop.Name = "biSurfaceViewDesktop";
            this.biSurfaceViewDesktop.Stretch = true;
            this.biSurfaceViewDesktop.SubItemsExpandWidth = 14;
            this.biSurfaceViewDesktop.Text = "Desktop";
            this.biSurfaceViewDesktop.Click += new System.EventHandler(this.biSurfaceViewDesktop_Click);
            // 
            // biSurfaceViewMobile
            // 
            this.biSurfaceViewMobile.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSurfaceViewMobile.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ViewMobile(Stimulsoft.Base.StiImageSize.Large, true);
            this.biSurfaceViewMobile.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSurfaceViewMobile.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ViewMobile(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSurfaceViewMobile.Name = "biSurfaceViewMobile";
            this.biSurfaceViewMobile.Stretch = true;
            this.biSurfaceViewMobile.SubItemsExpandWidth = 14;
            this.biSurfaceViewMobile.Text = "Mobile";
            this.biSurfaceViewMobile.Click += new System.EventHandler(this.biSurfaceViewMobile_Click);
            // 
            // biSurfaceViewRemoveMobileSurface
            // 
            this.biSurfaceViewRemoveMobileSurface.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSurfaceViewRemoveMobileSurface.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.RemoveMobileSurface(Stimulsoft.Base.StiImageSize.Large, true);
            this.biSurfaceViewRemoveMobileSurface.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSurfaceViewRemoveMobileSurface.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.RemoveMobileSurface(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSurfaceViewRemoveMobileSurface.Name = "biSurfaceViewRemoveMobileSurface";
            this.biSurfaceViewRemoveMobileSurface.BeginGroup = true;
            this.biSurfaceViewRemoveMobileSurface.Stretch = true;
            this.biSurfaceViewRemoveMobileSurface.SubItemsExpandWidth = 14;
            this.biSurfaceViewRemoveMobileSurface.Text = "Remove Mobile Surface";
            this.biSurfaceViewRemoveMobileSurface.Click += new System.EventHandler(this.biSurfaceViewRemoveMobileSurface_Click);
            this.biSurfaceViewRemoveMobileSurface.Enabled = false;
            // 
            // biSurfaceViewComponents
            // 
            this.biSurfaceViewComponents.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSurfaceViewComponents.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Components(Stimulsoft.Base.StiImageSize.Large, true);
            this.biSurfaceViewComponents.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSurfaceViewComponents.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Components(Stimulsoft.Base.StiImageSize.Small, true);
            this.biSurfaceViewComponents.Name = "biSurfaceViewComponents";
            this.biSurfaceViewComponents.Stretch = true;
            this.biSurfaceViewComponents.SubItemsExpandWidth = 14;
            this.biSurfaceViewComponents.Text = "Components";
            this.biSurfaceViewComponents.Click += new System.EventHandler(this.biSurfaceViewComponents_Click);
            // 
            // StiRibbonDesignerUserControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.ribbonControl);
            this.Name = "StiRibbonDesignerUserControl";
            this.Size = new System.Drawing.Size(1125, 173);
            this.ribbonControl.ResumeLayout(false);
            this.ribbonControl.PerformLayout();
            this.ribbonPanelHome.ResumeLayout(false);
            this.ribbonPanelPage.ResumeLayout(false);
            this.ribbonPanelReport.ResumeLayout(false);
            this.ribbonPanelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
