#region Using
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Base.Wpf.SaveLoad;
#endregion Using

namespace Stimulsoft.Report.Design
{
    public partial class StiDesignerControl : UserControl, IStiDesignerBase, IStiRibbonMenuDesignerControl
    {
        #region Component Designer generated code
        /// <summary>
        /// Order of Controls.Add matters: the last-added control docks outermost, so the banner
        /// sits above the toolbars and TabControl fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerAutoSave = new System.Windows.Forms.Timer(this.components);
            this.TabControl = new Stimulsoft.Controls.StiTabControl();
            this.ContextMenuBar = new Stimulsoft.Report.Design.Controls.StiContextMenuBarX();
            this.cmDesigner = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.cmPageContextMenu = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageNew = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciDashboardNew = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciFormNew = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciScreenNew = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageDuplicate = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageRename = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageDelete = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageViewQuery = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageMoveLeft = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageMoveRight = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageSetup = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageOpen = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciPageSave = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.ciShowCodeTab = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.cmQuickButtons = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.DotNetBarManager = new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager(this.components);
            this.DockSiteBottom = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteLeft = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteRight = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteBottomBars = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteLeftBars = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteRightBars = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteTopBars = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.MainMenu = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.DockSiteTop = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.buttonItem1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.bar1 = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.sbpUnit = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbCentimeters = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbHundredthsOfInch = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbInches = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbMillimeters = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.sbpReportChecker = new Stimulsoft.Controls.Win.DotNetBar.ExtendedButtonItem();
            this.sbpComponent = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.sbpLocation = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.labelItem1 = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.icZoom = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.icPageViewMode = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biZoomPageWidth = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biZoomPageHeight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biZoomOnePage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biZoom100 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.siZoom = new Stimulsoft.Controls.Win.DotNetBar.SliderItem();
            this.liSeparator2 = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.lbZoom = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.timerZoomSlider = new System.Windows.Forms.Timer(this.components);
            this.StyleManager = new Stimulsoft.Controls.Win.DotNetBar.StyleManager(this.components);
            this.panelUpdateLicense = new Stimulsoft.Report.Design.Controls.StiSubscriptionPanel();
            this.buttonUpdate = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuBar)).BeginInit();
            this.DockSiteTopBars.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.panelUpdateLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerAutoSave
            // 
            this.timerAutoSave.Tick += new System.EventHandler(this.TimerAutoSave_Tick);
            // 
            // TabControl
            // 
            this.TabControl.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 67);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabIndex = -1;
            this.TabControl.Size = new System.Drawing.Size(1600, 916);
            this.TabControl.TabIndex = 2;
            this.TabControl.Text = "tabControl1";
            this.TabControl.SelectedTabChanged += new Stimulsoft.Controls.StiSelectedTabPageChangedEventHandler(this.TabControl_SelectedTabChanged);
            // 
            // ContextMenuBar
            // 
            this.ContextMenuBar.DockTabStripHeight = 50;
            this.ContextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.ContextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.cmDesigner,
            this.cmPageContextMenu,
            this.cmQuickButtons});
            this.ContextMenuBar.Location = new System.Drawing.Point(199, 162);
            this.ContextMenuBar.Name = "ContextMenuBar";
            this.ContextMenuBar.Size = new System.Drawing.Size(145, 135);
            this.ContextMenuBar.Stretch = true;
            this.ContextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ContextMenuBar.TabIndex = 1;
            this.ContextMenuBar.TabStop = false;
            this.ContextMenuBar.Text = "ContextMenuBar";
            // 
            // cmDesigner
            // 
            this.cmDesigner.AutoExpandOnClick = true;
            this.cmDesigner.ImagePaddingHorizontal = 16;
            this.cmDesigner.ImagePaddingVertical = 12;
            this.cmDesigner.Name = "cmDesigner";
            this.cmDesigner.Text = "cmDesigner";
            this.cmDesigner.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ContextMenuDesigner_PopupOpen);
            // 
            // cmPageContextMenu
            // 
            this.cmPageContextMenu.AutoExpandOnClick = true;
            this.cmPageContextMenu.ImagePaddingHorizontal = 16;
            this.cmPageContextMenu.ImagePaddingVertical = 12;
            this.cmPageContextMenu.Name = "cmPageContextMenu";
            this.cmPageContextMenu.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlTab);
            this.cmPageContextMenu.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.ciPageNew,
            this.ciDashboardNew,
            this.ciScreenNew,
            this.ciFormNew,
            this.ciPageDuplicate,
            this.ciPageRename,
            this.ciPageDelete,
            this.ciPageViewQuery,
            this.ciPageMoveLeft,
            this.ciPageMoveRight,
            this.ciPageSetup,
            this.ciPageOpen,
            this.ciPageSave,
            this.ciShowCodeTab});
            this.cmPageContextMenu.Text = "cmPageContextMenu";
            this.cmPageContextMenu.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ContextMenuPage_PopupOpen);
            this.cmPageContextMenu.Click += new System.EventHandler(this.ContextMenuPage_Click);
            // 
            // ciPageNew
            // 
            this.ciPageNew.ImagePaddingHorizontal = 16;
            this.ciPageNew.ImagePaddingVertical = 12;
            this.ciPageNew.Name = "ciPageNew";
            this.ciPageNew.Text = "Page New";
            this.ciPageNew.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftN);
            this.ciPageNew.Click += new System.EventHandler(this.OnPageNewClick);
            // 
            // ciDashboardNew
            // 
            this.ciDashboardNew.ImagePaddingHorizontal = 16;
            this.ciDashboardNew.ImagePaddingVertical = 12;
            this.ciDashboardNew.Name = "ciDashboardNew";
            this.ciDashboardNew.Text = "Dashboard New";
            this.ciDashboardNew.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftI);
            this.ciDashboardNew.Click += new System.EventHandler(this.OnDashboardNewClick);
            // 
            // ciFormNew
            // 
            this.ciFormNew.ImagePaddingHorizontal = 16;
            this.ciFormNew.ImagePaddingVertical = 12;
            this.ciFormNew.Name = "ciFormNew";
            this.ciFormNew.Text = "Form New";
            this.ciFormNew.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftF);
            this.ciFormNew.Click += new System.EventHandler(this.OnFormNewClick);
            // 
            // ciScreenNew
            // 
            this.ciScreenNew.ImagePaddingHorizontal = 16;
            this.ciScreenNew.ImagePaddingVertical = 12;
            this.ciScreenNew.Name = "ciScreenNew";
            this.ciScreenNew.Text = "Screen New";
            this.ciScreenNew.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftS);
            this.ciScreenNew.Click += new System.EventHandler(this.OnScreenNewClick);
            // 
            // ciPageDuplicate
            // 
            this.ciPageDuplicate.BeginGroup = true;
            this.ciPageDuplicate.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Duplicate(Stimulsoft.Base.StiImageSize.Small, true);
            this.ciPageDuplicate.ImagePaddingHorizontal = 16;
            this.ciPageDuplicate.ImagePaddingVertical = 12;
            this.ciPageDuplicate.Name = "ciPageDuplicate";
            this.ciPageDuplicate.Text = "Duplicate";
            this.ciPageDuplicate.Click += new System.EventHandler(this.OnPageDuplicateClick);
            // 
            // ciPageRename
            // 
            this.ciPageRename.ImagePaddingHorizontal = 16;
            this.ciPageRename.ImagePaddingVertical = 12;
            this.ciPageRename.Name = "ciPageRename";
            this.ciPageRename.Text = "Rename";
            this.ciPageRename.Click += new System.EventHandler(this.OnPageRenameClick);
            // 
            // ciPageDelete
            // 
            this.ciPageDelete.ImagePaddingHorizontal = 16;
            this.ciPageDelete.ImagePaddingVertical = 12;
            this.ciPageDelete.Name = "ciPageDelete";
            this.ciPageDelete.Text = "Page Delete";
            this.ciPageDelete.Click += new System.EventHandler(this.OnPageDeleteClick);
            // 
            // ciPageViewQuery
            // 
            this.ciPageViewQuery.BeginGroup = true;
            this.ciPageViewQuery.ImagePaddingHorizontal = 16;
            this.ciPageViewQuery.ImagePaddingVertical = 12;
            this.ciPageViewQuery.Name = "ciPageViewQuery";
            this.ciPageViewQuery.Text = "Move Left";
            this.ciPageViewQuery.Click += new System.EventHandler(this.OnPageViewQueryClick);
            // 
            // ciPageMoveLeft
            // 
            this.ciPageMoveLeft.BeginGroup = true;
            this.ciPageMoveLeft.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveLeft(Stimulsoft.Base.StiImageSize.Small, true);
            this.ciPageMoveLeft.ImagePaddingHorizontal = 16;
            this.ciPageMoveLeft.ImagePaddingVertical = 12;
            this.ciPageMoveLeft.Name = "ciPageMoveLeft";
            this.ciPageMoveLeft.Text = "Move Left";
            this.ciPageMoveLeft.Click += new System.EventHandler(this.OnPageMoveLeftClick);
            // 
            // ciPageMoveRight
            // 
            this.ciPageMoveRight.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.MoveRight(Stimulsoft.Base.StiImageSize.Small, true);
            this.ciPageMoveRight.ImagePaddingHorizontal = 16;
            this.ciPageMoveRight.ImagePaddingVertical = 12;
            this.ciPageMoveRight.Name = "ciPageMoveRight";
            this.ciPageMoveRight.Text = "Move Right";
            this.ciPageMoveRight.Click += new System.EventHandler(this.OnPageMoveRightClick);
            // 
            // ciPageSetup
            // 
            this.ciPageSetup.BeginGroup = true;
            this.ciPageSetup.ImagePaddingHorizontal = 16;
            this.ciPageSetup.ImagePaddingVertical = 12;
            this.ciPageSetup.Name = "ciPageSetup";
            this.ciPageSetup.Text = "Page Setup";
            this.ciPageSetup.Click += new System.EventHandler(this.OnPageSetupClick);
            // 
            // ciPageOpen
            // 
            this.ciPageOpen.BeginGroup = true;
            this.ciPageOpen.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ReportOpen.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Ignore);
            this.ciPageOpen.ImagePaddingHorizontal = 16;
            this.ciPageOpen.ImagePaddingVertical = 12;
            this.ciPageOpen.Name = "ciPageOpen";
            this.ciPageOpen.Text = "Open Page";
            this.ciPageOpen.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftO);
            this.ciPageOpen.Click += new System.EventHandler(this.OnPageOpen_Click);
            // 
            // ciPageSave
            // 
            this.ciPageSave.Image = Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ReportSave.png", false, Stimulsoft.Base.Drawing.StiErrorProcessing.Ignore);
            this.ciPageSave.ImagePaddingHorizontal = 16;
            this.ciPageSave.ImagePaddingVertical = 12;
            this.ciPageSave.Name = "ciPageSave";
            this.ciPageSave.Text = "Save Page";
            this.ciPageSave.Click += new System.EventHandler(this.OnPageSave_Click);
            // 
            // ciShowCodeTab
            // 
            this.ciShowCodeTab.AutoCheckOnClick = true;
            this.ciShowCodeTab.AutoCollapseOnClick = false;
            this.ciShowCodeTab.BeginGroup = true;
            this.ciShowCodeTab.ImagePaddingHorizontal = 16;
            this.ciShowCodeTab.ImagePaddingVertical = 12;
            this.ciShowCodeTab.Name = "ciShowCodeTab";
            this.ciShowCodeTab.Text = "Show Code Tab";
            this.ciShowCodeTab.Click += new System.EventHandler(this.ButtonItemShowCodeTab_Click);
            // 
            // cmQuickButtons
            // 
            this.cmQuickButtons.AutoExpandOnClick = true;
            this.cmQuickButtons.ImagePaddingHorizontal = 16;
            this.cmQuickButtons.ImagePaddingVertical = 12;
            this.cmQuickButtons.Name = "cmQuickButtons";
            this.cmQuickButtons.Text = "cmQuickButtons";
            // 
            // DotNetBarManager
            // 
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F1);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlC);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlA);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlV);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlX);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlZ);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlY);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Del);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Ins);
            this.DotNetBarManager.BottomDockSite = this.DockSiteBottom;
            this.DotNetBarManager.EnableFullSizeDock = false;
            this.DotNetBarManager.LeftDockSite = this.DockSiteLeft;
            this.DotNetBarManager.ParentForm = null;
            this.DotNetBarManager.ParentUserControl = this;
            this.DotNetBarManager.RightDockSite = this.DockSiteRight;
            this.DotNetBarManager.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Metro;
            this.DotNetBarManager.ToolbarBottomDockSite = this.DockSiteBottomBars;
            this.DotNetBarManager.ToolbarLeftDockSite = this.DockSiteLeftBars;
            this.DotNetBarManager.ToolbarRightDockSite = this.DockSiteRightBars;
            this.DotNetBarManager.ToolbarTopDockSite = this.DockSiteTopBars;
            this.DotNetBarManager.TopDockSite = this.DockSiteTop;
            // 
            // DockSiteBottom
            // 
            this.DockSiteBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DockSiteBottom.DocumentDockContainer = new Stimulsoft.Controls.Win.DotNetBar.DocumentDockContainer();
            this.DockSiteBottom.Location = new System.Drawing.Point(0, 1031);
            this.DockSiteBottom.Name = "DockSiteBottom";
            this.DockSiteBottom.Size = new System.Drawing.Size(1600, 0);
            this.DockSiteBottom.TabIndex = 6;
            this.DockSiteBottom.TabStop = false;
            // 
            // DockSiteLeft
            // 
            this.DockSiteLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.DockSiteLeft.DocumentDockContainer = new Stimulsoft.Controls.Win.DotNetBar.DocumentDockContainer();
            this.DockSiteLeft.Location = new System.Drawing.Point(0, 67);
            this.DockSiteLeft.Name = "DockSiteLeft";
            this.DockSiteLeft.Size = new System.Drawing.Size(0, 964);
            this.DockSiteLeft.TabIndex = 3;
            this.DockSiteLeft.TabStop = false;
            // 
            // DockSiteRight
            // 
            this.DockSiteRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.DockSiteRight.DocumentDockContainer = new Stimulsoft.Controls.Win.DotNetBar.DocumentDockContainer();
            this.DockSiteRight.Location = new System.Drawing.Point(1600, 67);
            this.DockSiteRight.Name = "DockSiteRight";
            this.DockSiteRight.Size = new System.Drawing.Size(0, 964);
            this.DockSiteRight.TabIndex = 4;
            this.DockSiteRight.TabStop = false;
            // 
            // DockSiteBottomBars
            // 
            this.DockSiteBottomBars.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteBottomBars.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DockSiteBottomBars.Location = new System.Drawing.Point(0, 1031);
            this.DockSiteBottomBars.Name = "DockSiteBottomBars";
            this.DockSiteBottomBars.Size = new System.Drawing.Size(1600, 0);
            this.DockSiteBottomBars.TabIndex = 10;
            this.DockSiteBottomBars.TabStop = false;
            // 
            // DockSiteLeftBars
            // 
            this.DockSiteLeftBars.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteLeftBars.Dock = System.Windows.Forms.DockStyle.Left;
            this.DockSiteLeftBars.Location = new System.Drawing.Point(0, 67);
            this.DockSiteLeftBars.Name = "DockSiteLeftBars";
            this.DockSiteLeftBars.Size = new System.Drawing.Size(0, 964);
            this.DockSiteLeftBars.TabIndex = 7;
            this.DockSiteLeftBars.TabStop = false;
            // 
            // DockSiteRightBars
            // 
            this.DockSiteRightBars.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteRightBars.Dock = System.Windows.Forms.DockStyle.Right;
            this.DockSiteRightBars.Location = new System.Drawing.Point(1600, 67);
            this.DockSiteRightBars.Name = "DockSiteRightBars";
            this.DockSiteRightBars.Size = new System.Drawing.Size(0, 964);
            this.DockSiteRightBars.TabIndex = 8;
            this.DockSiteRightBars.TabStop = false;
            // 
            // DockSiteTopBars
            // 
            this.DockSiteTopBars.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteTopBars.Controls.Add(this.MainMenu);
            this.DockSiteTopBars.Dock = System.Windows.Forms.DockStyle.Top;
            this.DockSiteTopBars.Location = new System.Drawing.Point(0, 42);
            this.DockSiteTopBars.Name = "DockSiteTopBars";
            this.DockSiteTopBars.Size = new System.Drawing.Size(1600, 25);
            this.DockSiteTopBars.TabIndex = 9;
            this.DockSiteTopBars.TabStop = false;
            // 
            // MainMenu
            // 
            this.MainMenu.AccessibleDescription = "DotNetBar Bar (MainMenu)";
            this.MainMenu.AccessibleName = "DotNetBar Bar";
            this.MainMenu.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.MainMenu.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Top;
            this.MainMenu.DockTabStripHeight = 50;
            this.MainMenu.Font = new System.Drawing.Font("Arial", 9F);
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.MenuBar = true;
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(36, 24);
            this.MainMenu.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Metro;
            this.MainMenu.Stretch = true;
            this.MainMenu.TabIndex = 0;
            this.MainMenu.TabStop = false;
            this.MainMenu.Text = "Main Menu";
            // 
            // DockSiteTop
            // 
            this.DockSiteTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.DockSiteTop.DocumentDockContainer = new Stimulsoft.Controls.Win.DotNetBar.DocumentDockContainer();
            this.DockSiteTop.Location = new System.Drawing.Point(0, 67);
            this.DockSiteTop.Name = "DockSiteTop";
            this.DockSiteTop.Size = new System.Drawing.Size(1600, 0);
            this.DockSiteTop.TabIndex = 12;
            this.DockSiteTop.TabStop = false;
            // 
            // buttonItem1
            // 
            this.buttonItem1.ImagePaddingHorizontal = 16;
            this.buttonItem1.ImagePaddingVertical = 12;
            this.buttonItem1.Name = "buttonItem1";
            // 
            // bar1
            // 
            this.bar1.AccessibleDescription = "DotNetBar Bar (bar1)";
            this.bar1.AccessibleName = "DotNetBar Bar";
            this.bar1.AccessibleRole = System.Windows.Forms.AccessibleRole.StatusBar;
            this.bar1.BarType = Stimulsoft.Controls.Win.DotNetBar.eBarType.StatusBar;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bar1.DockTabStripHeight = 50;
            this.bar1.Font = new System.Drawing.Font("Arial", 9F);
            this.bar1.GrabHandleStyle = Stimulsoft.Controls.Win.DotNetBar.eGrabHandleStyle.Caption;
            this.bar1.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.sbpUnit,
            this.sbpReportChecker,
            this.sbpComponent,
            this.sbpLocation,
            this.labelItem1,
            this.icZoom});
            this.bar1.Location = new System.Drawing.Point(0, 983);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(1600, 48);
            this.bar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.bar1.Stretch = true;
            this.bar1.TabIndex = 13;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            this.bar1.Visible = false;
            // 
            // sbpUnit
            // 
            this.sbpUnit.AutoExpandOnClick = true;
            this.sbpUnit.ImagePaddingHorizontal = 16;
            this.sbpUnit.ImagePaddingVertical = 12;
            this.sbpUnit.Name = "sbpUnit";
            this.sbpUnit.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Top;
            this.sbpUnit.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbCentimeters,
            this.tbHundredthsOfInch,
            this.tbInches,
            this.tbMillimeters});
            this.sbpUnit.Text = "Unit";
            this.sbpUnit.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ButtonUnit_PopupOpen);
            // 
            // tbCentimeters
            // 
            this.tbCentimeters.ImagePaddingHorizontal = 16;
            this.tbCentimeters.ImagePaddingVertical = 12;
            this.tbCentimeters.Name = "tbCentimeters";
            this.tbCentimeters.Text = "Centimeters";
            this.tbCentimeters.Click += new System.EventHandler(this.ButtonCentimeters_Click);
            // 
            // tbHundredthsOfInch
            // 
            this.tbHundredthsOfInch.ImagePaddingHorizontal = 16;
            this.tbHundredthsOfInch.ImagePaddingVertical = 12;
            this.tbHundredthsOfInch.Name = "tbHundredthsOfInch";
            this.tbHundredthsOfInch.Text = "HundredthsOfInch";
            this.tbHundredthsOfInch.Click += new System.EventHandler(this.ButtonHundredthsOfInch_Click);
            // 
            // tbInches
            // 
            this.tbInches.ImagePaddingHorizontal = 16;
            this.tbInches.ImagePaddingVertical = 12;
            this.tbInches.Name = "tbInches";
            this.tbInches.Text = "Inches";
            this.tbInches.Click += new System.EventHandler(this.ButtonInches_Click);
            // 
            // tbMillimeters
            // 
            this.tbMillimeters.ImagePaddingHorizontal = 16;
            this.tbMillimeters.ImagePaddingVertical = 12;
            this.tbMillimeters.Name = "tbMillimeters";
            this.tbMillimeters.Text = "Millimeters";
            this.tbMillimeters.Click += new System.EventHandler(this.ButtonMillimeters_Click);
            // 
            // sbpReportChecker
            // 
            this.sbpReportChecker.AutoExpandOnClick = true;
            this.sbpReportChecker.BeginGroup = true;
            this.sbpReportChecker.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.sbpReportChecker.Image = Images.StiReportDesignImages.Actions.Run(Stimulsoft.Base.StiImageSize.Small, true);
            this.sbpReportChecker.ImagePaddingHorizontal = 16;
            this.sbpReportChecker.ImagePaddingVertical = 12;
            this.sbpReportChecker.Name = "sbpReportChecker";
            this.sbpReportChecker.Text = "Report Checker";
            this.sbpReportChecker.Click += new System.EventHandler(this.ButtonReportChecker_Click);
            // 
            // sbpComponent
            // 
            this.sbpComponent.BeginGroup = true;
            this.sbpComponent.ImagePaddingHorizontal = 16;
            this.sbpComponent.ImagePaddingVertical = 12;
            this.sbpComponent.Name = "sbpComponent";
            this.sbpComponent.Text = "Component";
            // 
            // sbpLocation
            // 
            this.sbpLocation.BeginGroup = true;
            this.sbpLocation.Name = "sbpLocation";
            this.sbpLocation.Text = "Location";
            // 
            // labelItem1
            // 
            this.labelItem1.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Far;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Width = 10;
            // 
            // icZoom
            // 
            this.icZoom.BackgroundStyle.Class = "Office2007StatusBarBackground2";
            this.icZoom.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icZoom.HorizontalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eHorizontalItemsAlignment.Right;
            this.icZoom.Name = "icZoom";
            this.icZoom.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.icPageViewMode,
            this.siZoom,
            this.liSeparator2});
            this.icZoom.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // icPageViewMode
            // 
            this.icPageViewMode.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icPageViewMode.BeginGroup = true;
            this.icPageViewMode.Name = "icPageViewMode";
            this.icPageViewMode.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biZoomPageWidth,
            this.biZoomPageHeight,
            this.biZoomOnePage,
            this.biZoom100});
            this.icPageViewMode.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biZoomPageWidth
            // 
            this.biZoomPageWidth.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ZoomWidth(Stimulsoft.Base.StiImageSize.Small, true);
            this.biZoomPageWidth.ImageIndex = 26;
            this.biZoomPageWidth.ImagePaddingHorizontal = 6;
            this.biZoomPageWidth.ImagePaddingVertical = 4;
            this.biZoomPageWidth.Name = "biZoomPageWidth";
            this.biZoomPageWidth.Text = "Page Width";
            this.biZoomPageWidth.Click += new System.EventHandler(this.ButtonZoomPageWidth_Click);
            // 
            // biZoomPageHeight
            // 
            this.biZoomPageHeight.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ZoomHeight(Stimulsoft.Base.StiImageSize.Small, true);
            this.biZoomPageHeight.ImageIndex = 27;
            this.biZoomPageHeight.ImagePaddingHorizontal = 6;
            this.biZoomPageHeight.ImagePaddingVertical = 4;
            this.biZoomPageHeight.Name = "biZoomPageHeight";
            this.biZoomPageHeight.Text = "Page Height";
            this.biZoomPageHeight.Click += new System.EventHandler(this.ButtonZoomPageHeight_Click);
            // 
            // biZoomOnePage
            // 
            this.biZoomOnePage.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ZoomSize(Stimulsoft.Base.StiImageSize.Small, true);
            this.biZoomOnePage.ImageIndex = 28;
            this.biZoomOnePage.ImagePaddingHorizontal = 6;
            this.biZoomOnePage.ImagePaddingVertical = 4;
            this.biZoomOnePage.Name = "biZoomOnePage";
            this.biZoomOnePage.Text = "One Page";
            this.biZoomOnePage.Click += new System.EventHandler(this.ButtonZoomOnePage_Click);
            // 
            // biZoom100
            // 
            this.biZoom100.Image = global::Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Zoom100(Stimulsoft.Base.StiImageSize.Small, true);
            this.biZoom100.ImagePaddingHorizontal = 16;
            this.biZoom100.ImagePaddingVertical = 12;
            this.biZoom100.Name = "biZoom100";
            this.biZoom100.Text = "buttonItem3";
            this.biZoom100.Click += new System.EventHandler(this.ButtonZoom100_Click);
            // 
            // siZoom
            // 
            this.siZoom.ClickRepeatInterval = 50;
            this.siZoom.LabelVisible = false;
            this.siZoom.LabelWidth = 36;
            this.siZoom.Maximum = 400;
            this.siZoom.Minimum = 10;
            this.siZoom.Name = "siZoom";
            this.siZoom.Step = 10;
            this.siZoom.Text = "100%";
            this.siZoom.Value = 100;
            this.siZoom.Width = 130;
            this.siZoom.ValueChanged += new System.EventHandler(this.SliderZoom_ValueChanged);
            // 
            // liSeparator2
            // 
            this.liSeparator2.Name = "liSeparator2";
            this.liSeparator2.Width = 10;
            // 
            // lbZoom
            // 
            this.lbZoom.Name = "lbZoom";
            this.lbZoom.Text = "100%";
            this.lbZoom.TextAlignment = System.Drawing.StringAlignment.Center;
            this.lbZoom.Width = 40;
            // 
            // timerZoomSlider
            // 
            this.timerZoomSlider.Tick += new System.EventHandler(this.TimerZoomSlider_Tick);
            // 
            // StyleManager
            // 
            this.StyleManager.ManagerStyle = Stimulsoft.Controls.Win.DotNetBar.eStyle.Office2007Blue;
            this.StyleManager.MetroColorParameters = new Stimulsoft.Controls.Win.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(43, 87, 154));
            // 
            // panelUpdateLicense
            // 
            this.panelUpdateLicense.BackColor = System.Drawing.Color.FromArgb(251, 244, 225);
            this.panelUpdateLicense.Controls.Add(this.buttonUpdate);
            this.panelUpdateLicense.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUpdateLicense.Location = new System.Drawing.Point(0, 0);
            this.panelUpdateLicense.Name = "panelUpdateLicense";
            this.panelUpdateLicense.Size = new System.Drawing.Size(1600, 42);
            this.panelUpdateLicense.TabIndex = 14;
            this.panelUpdateLicense.Visible = false;
            this.panelUpdateLicense.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelUpdateLicense_Paint);
            this.panelUpdateLicense.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PanelUpdateLicense_MouseClick);
            this.panelUpdateLicense.MouseLeave += new System.EventHandler(this.PanelUpdateLicense_MouseLeave);
            this.panelUpdateLicense.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PanelUpdateLicense_MouseMove);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonUpdate.Location = new System.Drawing.Point(1517, 9);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(80, 23);
            this.buttonUpdate.TabIndex = 2;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
            // 
            // StiDesignerControl
            // 
            this.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.Controls.Add(this.ContextMenuBar);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.DockSiteLeft);
            this.Controls.Add(this.DockSiteRight);
            this.Controls.Add(this.DockSiteBottom);
            this.Controls.Add(this.DockSiteTop);
            this.Controls.Add(this.DockSiteLeftBars);
            this.Controls.Add(this.DockSiteRightBars);
            this.Controls.Add(this.DockSiteBottomBars);
            this.Controls.Add(this.DockSiteTopBars);
            this.Controls.Add(this.panelUpdateLicense);
            this.Name = "StiDesignerControl";
            this.Size = new System.Drawing.Size(1600, 1031);
            this.Load += new System.EventHandler(this.This_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ContextMenuBar)).EndInit();
            this.DockSiteTopBars.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.panelUpdateLicense.ResumeLayout(false);
            this.panelUpdateLicense.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
