/*
 * Builds the designer's ribbon: creates every tab, bar and button, suspends layout, sets
 * properties and click handlers, then continues in three more steps.
 */
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Ribbon;

public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
{
    /// <summary>
    /// All items are created first because containers add sub-items, such as biConditions, before
    /// those items are configured.
    /// </summary>
    private void InitializeComponent()
    {
        ribbonControl = new RibbonControl();
        ribbonPanelHome = new RibbonPanel();
        ribbonBarStyle = new RibbonBar();
        ribbonBarAssistant = new RibbonBar();
        ribbonBarReport = new RibbonBar();
        itemContainer26 = new ItemContainer();
        biConditions = new StiRibbonItemX();
        biDraleBex = new StiRibbonItemX();
        biReportOptions = new StiRibbonItemX();
        biGlobalization = new StiRibbonItemX();
        biReportProperties = new StiRibbonItemX();
        biPreviewSettings = new StiRibbonItemX();
        biExportSettings = new StiRibbonItemX();
        biInteraction = new StiRibbonItemX();
        biCopyStyle = new StiRibbonItemX();
        biStyleDesigner = new StiRibbonItemX();
        galleryStyles = new StiStyleItem();
        buttonItem16 = new ButtonItem();
        buttonItem17 = new ButtonItem();
        ribbonBarTextFormat = new RibbonBar();
        itemContainer34 = new ItemContainer();
        itemContainer50 = new ItemContainer();
        biTextFormat = new StiRibbonItemX();
        biFormatGeneral = new StiButtonItemX();
        biFormatNumber = new StiButtonItemX();
        biFormatCurrency = new StiButtonItemX();
        biFormatDate = new StiButtonItemX();
        biFormatTime = new StiButtonItemX();
        biFormatPercentage = new StiButtonItemX();
        biFormatBoolean = new StiButtonItemX();
        itemContainer35 = new ItemContainer();
        itemContainer36 = new ItemContainer();
        biCurrencySymbol = new StiRibbonItemX();
        biCurrencySymbolTemp = new ButtonItem();
        biDateTimeFormat = new StiRibbonItemX();
        biDateTimeFormatTemp = new ButtonItem();
        ribbonBarBorders = new RibbonBar();
        itemContainer19 = new ItemContainer();
        itemContainer20 = new ItemContainer();
        itemContainer22 = new ItemContainer();
        biBorderAll = new StiRibbonItemX();
        biBorderNone = new StiRibbonItemX();
        itemContainer23 = new ItemContainer();
        biBorderTop = new StiRibbonItemX();
        biBorderLeft = new StiRibbonItemX();
        biBorderBottom = new StiRibbonItemX();
        biBorderRight = new StiRibbonItemX();
        itemContainer21 = new ItemContainer();
        itemContainer24 = new ItemContainer();
        biBorderShadow = new StiRibbonItemX();
        itemContainer25 = new ItemContainer();
        biFillBrush = new StiColorPickerItem();
        biBorderColor = new StiColorPickerItem();
        ribbonBarAlignment = new RibbonBar();
        itemContainer17 = new ItemContainer();
        itemContainer14 = new ItemContainer();
        itemContainer15 = new ItemContainer();
        biContentAlignTop = new StiRibbonItemX();
        biContentAlignMiddle = new StiRibbonItemX();
        biContentAlignBottom = new StiRibbonItemX();
        itemContainer16 = new ItemContainer();
        biRotateText = new StiRibbonItemX();
        cmRotateAngle0 = new StiButtonItemX();
        cmRotateAngle45 = new StiButtonItemX();
        cmRotateAngle90 = new StiButtonItemX();
        cmRotateAngle180 = new StiButtonItemX();
        cmRotateAngle270 = new StiButtonItemX();
        biWordWrap = new ButtonItem();
        itemContainer18 = new ItemContainer();
        itemContainer9 = new ItemContainer();
        biContentAlignLeft = new StiRibbonItemX();
        biContentAlignCenter = new StiRibbonItemX();
        biContentAlignRight = new StiRibbonItemX();
        biContentAlignWidth = new StiRibbonItemX();
        itemContainer40 = new ItemContainer();
        biLineSpacing = new StiRibbonItemX();
        cmLineSpacing1 = new StiButtonItemX();
        cmLineSpacing115 = new StiButtonItemX();
        cmLineSpacing15 = new StiButtonItemX();
        cmLineSpacing2 = new StiButtonItemX();
        cmLineSpacing25 = new StiButtonItemX();
        cmLineSpacing3 = new StiButtonItemX();
        ribbonBarFont = new RibbonBar();
        itemContainer10 = new ItemContainer();
        itemContainer7 = new ItemContainer();
        cbFont = new ComboBoxItem();
        cbFontSize = new ComboBoxItem();
        itemContainer11 = new ItemContainer();
        itemContainer12 = new ItemContainer();
        biFontBold = new StiRibbonItemX();
        biFontItalic = new StiRibbonItemX();
        biFontUnderline = new StiRibbonItemX();
        biFontStrikeout = new StiRibbonItemX();
        itemContainer13 = new ItemContainer();
        biTextBrush = new StiColorPickerItem();
        itemContainer8 = new ItemContainer();
        biFontGrow = new StiRibbonItemX();
        biFontShrink = new StiRibbonItemX();
        itemContainer28 = new ItemContainer();
        biClearContents = new StiRibbonItemX();
        ribbonBarClipboard = new RibbonBar();
        itemContainer5 = new ItemContainer();
        biPaste = new StiRibbonItemX();
        itemContainer6 = new ItemContainer();
        biCut = new StiRibbonItemX();
        biCopy = new StiRibbonItemX();
        biDelete = new StiRibbonItemX();
        ribbonPanelInsert = new RibbonPanel();
        ribbonPanelPage = new RibbonPanel();
        ribbonPanelReport = new RibbonPanel();
        ribbonBarViewOptions = new RibbonBar();
        itemContainer38 = new ItemContainer();
        biViewShowGrid = new StiRibbonItemX();
        biViewAlignToGrid = new StiRibbonItemX();
        biGridMode = new StiRibbonItemX();
        biGridModeLines = new StiButtonItemX();
        biGridModeDotes = new StiButtonItemX();
        itemContainer39 = new ItemContainer();
        biViewShowHeaders = new StiRibbonItemX();
        biViewShowOrder = new StiRibbonItemX();
        biViewShowRulers = new StiRibbonItemX();
        biViewShowSmartGuides = new StiRibbonItemX();
        biQuickInfo = new StiRibbonItemX();
        biQuickInfoNone = new StiButtonItemX();
        biQuickInfoShowComponentsNames = new StiButtonItemX();
        biQuickInfoShowAliases = new StiButtonItemX();
        biQuickInfoShowContent = new StiButtonItemX();
        biQuickInfoShowFields = new StiButtonItemX();
        biQuickInfoShowFieldsOnly = new StiButtonItemX();
        biQuickInfoShowEvents = new StiButtonItemX();
        biQuickInfoOverlay = new StiButtonItemX();
        biDockingPanels = new StiRibbonItemX();
        biDockingPanelsTemp = new ButtonItem();
        ribbonBarPageSetup = new RibbonBar();
        biMargins = new StiRibbonItemX();
        biMarginsNormal = new StiPageMarginItemX();
        biMarginsNarrow = new StiPageMarginItemX();
        biMarginsWide = new StiPageMarginItemX();
        biOrientation = new StiRibbonItemX();
        biOrientationPortrait = new StiButtonItemX();
        biOrientationLandscape = new StiButtonItemX();
        biPageSize = new StiRibbonItemX();
        biPageSizeTemp = new ButtonItem();
        biColumns = new StiRibbonItemX();
        biColumnsOne = new StiButtonItemX();
        biColumnsTwo = new StiButtonItemX();
        biColumnsThree = new StiButtonItemX();
        biWatermarkSettings = new StiRibbonItemX();
        biPageSetup = new StiRibbonItemX();
        ribbonPanelLayout = new RibbonPanel();
        ribbonBarArrange = new RibbonBar();
        biAlignToGrid = new StiRibbonItemX();
        biAlign = new StiRibbonItemX();
        biAlignLeft = new StiButtonItemX();
        biAlignCenter = new StiButtonItemX();
        biAlignRight = new StiButtonItemX();
        biAlignTop = new StiButtonItemX();
        biAlignMiddle = new StiButtonItemX();
        biAlignBottom = new StiButtonItemX();
        biMakeHorizontalSpacingEqual = new StiButtonItemX();
        biMakeVerticalSpacingEqual = new StiButtonItemX();
        biCenterHorizontally = new StiButtonItemX();
        biCenterVertically = new StiButtonItemX();
        biBringToFront = new StiRibbonItemX();
        biSendToBack = new StiRibbonItemX();
        biMoveForward = new StiRibbonItemX();
        biMoveBackward = new StiRibbonItemX();
        biSize = new StiRibbonItemX();
        biMakeSameSize = new StiButtonItemX();
        biMakeSameWidth = new StiButtonItemX();
        biMakeSameHeight = new StiButtonItemX();
        itemContainer29 = new ItemContainer();
        biLock = new StiRibbonItemX();
        biLink = new StiRibbonItemX();
        ribbonTabHome = new RibbonTabItem();
        ribbonTabInsert = new RibbonTabItem();
        ribbonTabPage = new RibbonTabItem();
        ribbonTabReport = new RibbonTabItem();
        ribbonTabLayout = new RibbonTabItem();
        biPublish = new ButtonItem();
        biShare = new ButtonItem();
        biSelectLanguage = new ButtonItem();
        buttonItem14 = new ButtonItem();
        itemContainerLogin = new ItemContainer();
        biLoginMenu = new ButtonItem();
        buttonItemEmpty = new ButtonItem();
        biLogin = new ButtonItem();
        OfficeStartButton = new Office2007StartButton();
        itemContainerMainMenu = new ItemContainer();
        itemContainerMainMenu2 = new ItemContainer();
        itemContainerMainMenu3 = new ItemContainer();
        biNew = new ButtonItem();
        biBlankReport = new ButtonItem();
        biBlankDashboard = new ButtonItem();
        biBlankScreen = new ButtonItem();
        biReportOpen = new ButtonItem();
        biReportSave = new ButtonItem();
        biSaveAs = new ButtonItem();
        biReportPreview = new ButtonItem();
        biCheckIssues = new ButtonItem();
        biReportSetup = new ButtonItem();
        biAbout = new ButtonItem();
        biClose = new ButtonItem();
        galleryRecentFiles = new GalleryContainer();
        liRecentDocuments = new LabelItem();
        biRecentFile01 = new ButtonItem();
        biRecentFile02 = new ButtonItem();
        biRecentFile03 = new ButtonItem();
        biRecentFile04 = new ButtonItem();
        biRecentFile05 = new ButtonItem();
        biRecentFile06 = new ButtonItem();
        biRecentFile07 = new ButtonItem();
        biRecentFile08 = new ButtonItem();
        biRecentFile09 = new ButtonItem();
        itemContainer4 = new ItemContainer();
        biOptions = new ButtonItem();
        biExit = new ButtonItem();
        biQuickReportSave = new StiQuickRibbonItemX();
        biQuickUndo = new StiQuickRibbonItemX();
        biQuickRedo = new StiQuickRibbonItemX();
        qatCustomizeItem1 = new QatCustomizeItem();
        applicationButton1 = new ApplicationButton();
        itemContainer1 = new ItemContainer();
        itemContainer2 = new ItemContainer();
        itemContainer3 = new ItemContainer();
        buttonItem2 = new ButtonItem();
        buttonItem3 = new ButtonItem();
        buttonItem4 = new ButtonItem();
        buttonItem5 = new ButtonItem();
        buttonItem6 = new ButtonItem();
        buttonItem7 = new ButtonItem();
        galleryContainer1 = new GalleryContainer();
        labelItem8 = new LabelItem();
        buttonItem8 = new ButtonItem();
        buttonItem9 = new ButtonItem();
        buttonItem10 = new ButtonItem();
        buttonItem11 = new ButtonItem();
        buttonItem1 = new ButtonItem();
        buttonItem12 = new ButtonItem();
        buttonItem13 = new ButtonItem();
        itemContainer37 = new ItemContainer();
        ribbonBarView = new RibbonBar();
        biSurfaceViewDesktop = new StiRibbonItemX();
        biSurfaceViewMobile = new StiRibbonItemX();
        biSurfaceViewRemoveMobileSurface = new StiRibbonItemX();
        biSurfaceViewComponents = new StiRibbonItemX();
        ribbonControl.SuspendLayout();
        ribbonPanelHome.SuspendLayout();
        ribbonPanelPage.SuspendLayout();
        ribbonPanelReport.SuspendLayout();
        ribbonPanelLayout.SuspendLayout();
        SuspendLayout();
        // 
        // ribbonControl
        // 
        ribbonControl.BackColor = Color.FromArgb(255, 255, 255);
        ribbonControl.BackgroundStyle.CornerType = eCornerType.Square;
        ribbonControl.CaptionVisible = true;
        ribbonControl.Controls.Add(ribbonPanelPage);
        ribbonControl.Controls.Add(ribbonPanelReport);
        ribbonControl.Controls.Add(ribbonPanelInsert);
        ribbonControl.Controls.Add(ribbonPanelHome);
        ribbonControl.Controls.Add(ribbonPanelLayout);
        ribbonControl.Dock = DockStyle.Top;
        ribbonControl.ForeColor = Color.Black;
        ribbonControl.Items.AddRange([ribbonTabHome, ribbonTabInsert, ribbonTabReport, ribbonTabPage, ribbonTabLayout]);
        ribbonControl.KeyTipsFont = new Font("Arial", 7F);
        ribbonControl.Location = new Point(0, 0);
        ribbonControl.Name = "ribbonControl";
        ribbonControl.Office2007ColorTable = Stimulsoft.Controls.Win.DotNetBar.Rendering.eOffice2007ColorScheme.Blue;
        ribbonControl.QuickToolbarItems.AddRange([OfficeStartButton, biQuickReportSave, biQuickUndo, biQuickRedo, biShare, biPublish, biSelectLanguage, itemContainerLogin]);
        ribbonControl.Size = new Size(1125, 153);
        ribbonControl.Style = eDotNetBarStyle.Office2016;
        ribbonControl.SystemText.MaximizeRibbonText = "&Maximize the Ribbon";
        ribbonControl.SystemText.MinimizeRibbonText = "Mi&nimize the Ribbon";
        ribbonControl.SystemText.QatAddItemText = "&Add to Quick Access Toolbar";
        ribbonControl.SystemText.QatCustomizeMenuLabel = "<b>Customize Quick Access Toolbar</b>";
        ribbonControl.SystemText.QatCustomizeText = "&Customize Quick Access Toolbar...";
        ribbonControl.SystemText.QatDialogAddButton = "&Add >>";
        ribbonControl.SystemText.QatDialogCancelButton = "Cancel";
        ribbonControl.SystemText.QatDialogCaption = "Customize Quick Access Toolbar";
        ribbonControl.SystemText.QatDialogCategoriesLabel = "&Choose commands from:";
        ribbonControl.SystemText.QatDialogOkButton = "OK";
        ribbonControl.SystemText.QatDialogPlacementCheckbox = "&Place Quick Access Toolbar below the Ribbon";
        ribbonControl.SystemText.QatDialogRemoveButton = "&Remove";
        ribbonControl.SystemText.QatPlaceAboveRibbonText = "&Place Quick Access Toolbar above the Ribbon";
        ribbonControl.SystemText.QatPlaceBelowRibbonText = "&Place Quick Access Toolbar below the Ribbon";
        ribbonControl.SystemText.QatRemoveItemText = "&Remove from Quick Access Toolbar";
        ribbonControl.TabGroupHeight = 14;
        ribbonControl.TabGroupsVisible = true;
        ribbonControl.TabIndex = 0;
        ribbonControl.Text = "ribbonControl1";
        ribbonControl.AfterAddItemToQuickAccessToolbar += RibbonControl_AfterAddItemToQuickAccessToolbar;
        ribbonControl.AfterRemoveItemFromQuickAccessToolbar += RibbonControl_AfterRemoveItemFromQuickAccessToolbar;
        ribbonControl.SizeChanged += RibbonControl_SizeChanged;
        ribbonControl.RibbonTypeChanged += RibbonControl_RibbonTypeChanged;
        // 
        // ribbonPanelHome
        // 
        ribbonPanelHome.ColorSchemeStyle = eDotNetBarStyle.Office2016;
        ribbonPanelHome.Controls.Add(ribbonBarStyle);
        ribbonPanelHome.Controls.Add(ribbonBarAssistant);
        ribbonPanelHome.Controls.Add(ribbonBarTextFormat);
        ribbonPanelHome.Controls.Add(ribbonBarBorders);
        ribbonPanelHome.Controls.Add(ribbonBarAlignment);
        ribbonPanelHome.Controls.Add(ribbonBarFont);
        ribbonPanelHome.Controls.Add(ribbonBarClipboard);
        ribbonPanelHome.Dock = DockStyle.Fill;
        ribbonPanelHome.Location = new Point(0, 57);
        ribbonPanelHome.Name = "ribbonPanelHome";
        ribbonPanelHome.Padding = new Padding(3, 0, 3, 3);
        ribbonPanelHome.Size = new Size(1125, 96);
        ribbonPanelHome.Style.CornerType = eCornerType.Square;
        ribbonPanelHome.StyleMouseOver.CornerType = eCornerType.Square;
        ribbonPanelHome.TabIndex = 1;
        // 
        // ribbonBarReport
        // 
        ribbonBarReport.AutoOverflowEnabled = true;
        ribbonBarReport.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
        ribbonBarReport.BackgroundStyle.CornerType = eCornerType.Square;
        ribbonBarReport.ContainerControlProcessDialogKey = true;
        ribbonBarReport.DialogLauncherVisible = true;
        ribbonBarReport.Dock = DockStyle.Left;
        ribbonBarReport.Items.AddRange([biReportOptions, biPreviewSettings, biExportSettings, biGlobalization, biReportProperties]);
        ribbonBarReport.Location = new Point(922, 0);
        ribbonBarReport.Name = "ribbonBarReport";
        ribbonBarReport.Size = new Size(324, 93);
        ribbonBarReport.Style = eDotNetBarStyle.Office2016;
        ribbonBarReport.TabIndex = 6;
        ribbonBarReport.Text = "Report";
        ribbonBarReport.AutoSizeItems = false;
        ribbonBarReport.TitleStyle.CornerType = eCornerType.Square;
        ribbonBarReport.TitleStyleMouseOver.CornerType = eCornerType.Square;
        ribbonBarReport.VerticalItemAlignment = eVerticalItemsAlignment.Middle;
        ribbonBarReport.LaunchDialog += ribbonBarReport_LaunchDialog;
        // 
        // ribbonBarStyle
        // 
        ribbonBarStyle.AutoOverflowEnabled = true;
        ribbonBarStyle.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
        ribbonBarStyle.BackgroundStyle.CornerType = eCornerType.Square;
        ribbonBarStyle.ContainerControlProcessDialogKey = true;
        ribbonBarStyle.DialogLauncherVisible = true;
        ribbonBarStyle.Dock = DockStyle.Left;
        ribbonBarStyle.Items.AddRange([itemContainer26, galleryStyles]);
        ribbonBarStyle.Location = new Point(722, 0);
        ribbonBarStyle.Name = "ribbonBarStyle";
        ribbonBarStyle.Size = new Size(324, 93);
        ribbonBarStyle.Style = eDotNetBarStyle.Office2016;
        ribbonBarStyle.TabIndex = 5;
        ribbonBarStyle.Text = "Style";
        ribbonBarStyle.AutoSizeItems = false;
        ribbonBarStyle.TitleStyle.CornerType = eCornerType.Square;
        ribbonBarStyle.TitleStyleMouseOver.CornerType = eCornerType.Square;
        ribbonBarStyle.VerticalItemAlignment = eVerticalItemsAlignment.Middle;
        ribbonBarStyle.LaunchDialog += ribbonBarStyle_LaunchDialog;
        // 
        // ribbonBarAssistant
        // 
        ribbonBarAssistant.AutoOverflowEnabled = true;
        ribbonBarAssistant.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
        ribbonBarAssistant.BackgroundStyle.CornerType = eCornerType.Square;
        ribbonBarAssistant.ContainerControlProcessDialogKey = true;
        ribbonBarAssistant.DialogLauncherVisible = false;
        ribbonBarAssistant.Dock = DockStyle.Left;
        ribbonBarAssistant.Items.AddRange([biDraleBex]);
        ribbonBarAssistant.Location = new Point(722, 0);
        ribbonBarAssistant.Name = "ribbonBarAssistant";
        ribbonBarAssistant.Size = new Size(324, 93);
        ribbonBarAssistant.Style = eDotNetBarStyle.Office2016;
        ribbonBarAssistant.TabIndex = 5;
        ribbonBarAssistant.Text = "Assistant";
        ribbonBarAssistant.AutoSizeItems = false;
        ribbonBarAssistant.TitleStyle.CornerType = eCornerType.Square;
        ribbonBarAssistant.TitleStyleMouseOver.CornerType = eCornerType.Square;
        ribbonBarAssistant.VerticalItemAlignment = eVerticalItemsAlignment.Middle;
        // 
        // itemContainer26
        // 
        itemContainer26.BackgroundStyle.CornerType = eCornerType.Square;
        itemContainer26.Name = "itemContainer26";
        itemContainer26.SubItems.AddRange([biConditions, biInteraction, biCopyStyle, biStyleDesigner]);
        itemContainer26.TitleStyle.CornerType = eCornerType.Square;
        // 
        // biReportOptions
        // 
        biReportOptions.ButtonStyle = eButtonStyle.ImageAndText;
        biReportOptions.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ReportSetup(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biReportOptions.ImagePosition = eImagePosition.Top;
        biReportOptions.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ReportSetup(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biReportOptions.KeyTips = "L";
        biReportOptions.Name = "biReportOptions";
        biReportOptions.Stretch = true;
        biReportOptions.SubItemsExpandWidth = 14;
        biReportOptions.Text = "Report Setup";
        biReportOptions.Click += biReportSetup_Click;
        // 
        // biGlobalization
        // 
        biGlobalization.ButtonStyle = eButtonStyle.ImageAndText;
        biGlobalization.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Globalization(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biGlobalization.ImagePosition = eImagePosition.Top;
        biGlobalization.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Globalization(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biGlobalization.KeyTips = "G";
        biGlobalization.Name = "biGlobalization";
        biGlobalization.Stretch = true;
        biGlobalization.SubItemsExpandWidth = 14;
        biGlobalization.Text = "Globalization";
        biGlobalization.Click += biGlobalization_Click;
        // 
        // biReportProperties
        // 
        biReportProperties.ButtonStyle = eButtonStyle.ImageAndText;
        biReportProperties.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Properties(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biReportProperties.ImagePosition = eImagePosition.Top;
        biReportProperties.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Properties(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biReportProperties.BeginGroup = true;
        biReportProperties.KeyTips = "P";
        biReportProperties.Name = "biReportProperties";
        biReportProperties.Stretch = true;
        biReportProperties.SubItemsExpandWidth = 14;
        biReportProperties.Text = "Report Properties";
        biReportProperties.Click += biReportProperties_Click;
        // 
        // biPreviewSettings
        // 
        biPreviewSettings.ButtonStyle = eButtonStyle.ImageAndText;
        biPreviewSettings.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Preview(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biPreviewSettings.ImagePosition = eImagePosition.Top;
        biPreviewSettings.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Preview(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biPreviewSettings.KeyTips = "S";
        biPreviewSettings.BeginGroup = true;
        biPreviewSettings.Name = "biPreviewSettings";
        biPreviewSettings.Stretch = true;
        biPreviewSettings.SubItemsExpandWidth = 14;
        biPreviewSettings.Text = "Preview Settings";
        biPreviewSettings.Click += biPreviewSettings_Click;
        // 
        // biExportSettings
        // 
        biExportSettings.ButtonStyle = eButtonStyle.ImageAndText;
        biExportSettings.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ExportSettings(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biExportSettings.ImagePosition = eImagePosition.Top;
        biExportSettings.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ExportSettings(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biExportSettings.KeyTips = "E";
        biExportSettings.Name = "biExportSettings";
        biExportSettings.Stretch = true;
        biExportSettings.SubItemsExpandWidth = 14;
        biExportSettings.Text = "Export Settings";
        biExportSettings.Click += biExportSettings_Click;
        // 
        // biInteraction
        // 
        biInteraction.ButtonStyle = eButtonStyle.ImageAndText;
        biInteraction.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Interaction(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biInteraction.ImagePosition = eImagePosition.Top;
        biInteraction.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Interaction(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biInteraction.KeyTips = "L";
        biInteraction.Name = "biInteraction";
        biInteraction.Stretch = true;
        biInteraction.SubItemsExpandWidth = 14;
        biInteraction.Text = "Interaction";
        biInteraction.Click += biInteraction_Click;
        // 
        // biCopyStyle
        // 
        biCopyStyle.ButtonStyle = eButtonStyle.ImageAndText;
        biCopyStyle.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.CopyStyle(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biCopyStyle.ImagePosition = eImagePosition.Top;
        biCopyStyle.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.CopyStyle(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biCopyStyle.KeyTips = "C";
        biCopyStyle.Name = "biCopyStyle";
        biCopyStyle.SubItemsExpandWidth = 14;
        biCopyStyle.Text = "Copy Style";
        biCopyStyle.Click += biCopyStyle_Click;
        // 
        // biConditions
        // 
        biConditions.ButtonStyle = eButtonStyle.ImageAndText;
        biConditions.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Conditions(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biConditions.ImagePosition = eImagePosition.Top;
        biConditions.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Conditions(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biConditions.KeyTips = "L";
        biConditions.Name = "biConditions";
        biConditions.Stretch = true;
        biConditions.SubItemsExpandWidth = 14;
        biConditions.Text = "Conditions";
        biConditions.Click += biConditions_Click;
        // 
        // biDraleBex
        // 
        biDraleBex.ButtonStyle = eButtonStyle.ImageAndText;
        biDraleBex.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.ReportEditing(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biDraleBex.ImagePosition = eImagePosition.Top;
        biDraleBex.RibbonWordWrap = false;
        biDraleBex.Name = "biReportEditing";
        biDraleBex.SubItemsExpandWidth = 14;
        biDraleBex.Text = "DraleBex";
        biDraleBex.Click += biDraleBex_Click;
        // 
        // biStyleDesigner
        // 
        biStyleDesigner.ButtonStyle = eButtonStyle.ImageAndText;
        biStyleDesigner.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.RunStyleDesigner(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biStyleDesigner.ImagePosition = eImagePosition.Top;
        biStyleDesigner.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.RunStyleDesigner(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biStyleDesigner.KeyTips = "G";
        biStyleDesigner.Name = "biStyleDesigner";
        biStyleDesigner.SubItemsExpandWidth = 14;
        biStyleDesigner.Text = "Style Designer";
        biStyleDesigner.Click += biStyleDesigner_Click;
        // 
        // galleryStyles
        // 
        galleryStyles.FixedSize = new Size(160, 0);
        galleryStyles.GaugeType = null;
        galleryStyles.ImagePosition = eImagePosition.Top;
        galleryStyles.IndicatorFontIcons = Stimulsoft.Report.Helpers.StiFontIcons.Style;
        galleryStyles.IsDashboardAutoStyle = false;
        galleryStyles.IsOnRibbonBar = false;
        galleryStyles.IsRootItem = false;
        galleryStyles.IsShowMore = false;
        galleryStyles.ShowArrowIfNoSubItems = true;
        galleryStyles.MapIdent = "USA";
        galleryStyles.Name = "galleryStyles";
        galleryStyles.ProgressMode = Stimulsoft.Report.Dashboard.StiProgressElementMode.Circle;
        galleryStyles.SubItemsExpandWidth = 14;
        galleryStyles.Click += GalleryStyles_Click;
        // 
        // buttonItem16
        // 
        buttonItem16.Name = "buttonItem16";
        buttonItem16.SubItems.AddRange([buttonItem17]);
        buttonItem16.Text = "buttonItem16";
        // 
        // buttonItem17
        // 
        buttonItem17.Name = "buttonItem17";
        buttonItem17.Text = "buttonItem17";
        // 
        // ribbonBarTextFormat
        // 
        ribbonBarTextFormat.AutoOverflowEnabled = true;
        ribbonBarTextFormat.BackgroundMouseOverStyle.CornerType = eCornerType.Square;
        ribbonBarTextFormat.BackgroundStyle.CornerType = eCornerType.Square;
        ribbonBarTextFormat.ContainerControlProcessDialogKey = true;
        ribbonBarTextFormat.DialogLauncherKeyTip = "FM";
        ribbonBarTextFormat.DialogLauncherVisible = true;
        ribbonBarTextFormat.Dock = DockStyle.Left;
        ribbonBarTextFormat.Items.AddRange([itemContainer34]);
        ribbonBarTextFormat.Location = new Point(612, 0);
        ribbonBarTextFormat.Name = "ribbonBarTextFormat";
        ribbonBarTextFormat.Size = new Size(110, 93);
        ribbonBarTextFormat.Style = eDotNetBarStyle.Office2016;
        ribbonBarTextFormat.TabIndex = 4;
        ribbonBarTextFormat.Text = "Text Format";
        ribbonBarTextFormat.AutoSizeItems = false;
        ribbonBarTextFormat.TitleStyle.CornerType = eCornerType.Square;
        ribbonBarTextFormat.TitleStyleMouseOver.CornerType = eCornerType.Square;
        ribbonBarTextFormat.VerticalItemAlignment = eVerticalItemsAlignment.Middle;
        ribbonBarTextFormat.LaunchDialog += ribbonBarTextFormat_LaunchDialog;
        // 
        // itemContainer34
        // 
        itemContainer34.BackgroundStyle.CornerType = eCornerType.Square;
        itemContainer34.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
        itemContainer34.ItemSpacing = 8;
        itemContainer34.LayoutOrientation = eOrientation.Vertical;
        itemContainer34.MinimumSize = new Size(102, 0);
        itemContainer34.Name = "itemContainer34";
        itemContainer34.SubItems.AddRange([itemContainer50, itemContainer35]);
        itemContainer34.TitleStyle.CornerType = eCornerType.Square;
        itemContainer34.VerticalItemAlignment = eVerticalItemsAlignment.Top;
        // 
        // itemContainer50
        // 
        itemContainer50.BackgroundStyle.CornerType = eCornerType.Square;
        itemContainer50.BeginGroup = true;
        itemContainer50.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
        itemContainer50.Name = "itemContainer50";
        itemContainer50.SubItems.AddRange([biTextFormat]);
        itemContainer50.TitleStyle.CornerType = eCornerType.Square;
        // 
        // biTextFormat
        // 
        biTextFormat.AutoExpandOnClick = true;
        biTextFormat.ButtonStyle = eButtonStyle.ImageAndText;
        biTextFormat.CanCustomize = false;
        biTextFormat.FixedSize = new Size(100, 24);
        biTextFormat.KeyTips = "N";
        biTextFormat.DrawBorder = true;
        biTextFormat.TextAlignment = eButtonTextAlignment.Left;
        biTextFormat.Name = "biTextFormat";
        biTextFormat.Stretch = true;
        biTextFormat.SubItems.AddRange([biFormatGeneral, biFormatNumber, biFormatCurrency, biFormatDate, biFormatTime, biFormatPercentage, biFormatBoolean]);
        biTextFormat.Text = "TextFormat";
        biTextFormat.PopupOpen += biTextFormat_PopupOpen;
        // 
        // biFormatGeneral
        // 
        biFormatGeneral.CanCustomize = false;
        biFormatGeneral.Image = Stimulsoft.Report.Images.StiReportImages.Formats.General(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatGeneral.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.General(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatGeneral.Name = "biFormatGeneral";
        biFormatGeneral.Text = "General";
        biFormatGeneral.Click += biFormatGeneral_Click;
        // 
        // biFormatNumber
        // 
        biFormatNumber.CanCustomize = false;
        biFormatNumber.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Number(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatNumber.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Number(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatNumber.Name = "biFormatNumber";
        biFormatNumber.Text = "Number";
        biFormatNumber.Click += biFormatNumber_Click;
        // 
        // biFormatCurrency
        // 
        biFormatCurrency.CanCustomize = false;
        biFormatCurrency.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Currency(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatCurrency.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Currency(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatCurrency.Name = "biFormatCurrency";
        biFormatCurrency.Text = "Currency";
        biFormatCurrency.Click += biFormatCurrency_Click;
        // 
        // biFormatDate
        // 
        biFormatDate.CanCustomize = false;
        biFormatDate.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Date(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatDate.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Date(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatDate.Name = "biFormatDate";
        biFormatDate.Text = "Date";
        biFormatDate.Click += biFormatDate_Click;
        // 
        // biFormatTime
        // 
        biFormatTime.CanCustomize = false;
        biFormatTime.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Time(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatTime.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Time(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatTime.Name = "biFormatTime";
        biFormatTime.Text = "Time";
        biFormatTime.Click += biFormatTime_Click;
        // 
        // biFormatPercentage
        // 
        biFormatPercentage.CanCustomize = false;
        biFormatPercentage.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Percentage(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatPercentage.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Percentage(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatPercentage.Name = "biFormatPercentage";
        biFormatPercentage.Text = "Percentage";
        biFormatPercentage.Click += biFormatPercentage_Click;
        // 
        // biFormatBoolean
        // 
        biFormatBoolean.CanCustomize = false;
        biFormatBoolean.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Boolean(Stimulsoft.Base.StiImageSize.Size24x24, true);
        biFormatBoolean.ImageSmall = Stimulsoft.Report.Images.StiReportImages.Formats.Boolean(Stimulsoft.Base.StiImageSize.Size16x16, true);
        biFormatBoolean.Name = "biFormatBoolean";
        biFormatBoolean.Text = "Boolean";
        biFormatBoolean.Click += biFormatBoolean_Click;
        // 
        // itemContainer35
        // 
        itemContainer35.BackgroundStyle.CornerType = eCornerType.Square;
        itemContainer35.HorizontalItemAlignment = eHorizontalItemsAlignment.Center;
        itemContainer35.Name = "itemContainer35";
        InitializeComponentPart2();
        InitializeComponentPart3();
        InitializeComponentPart4();
    }
}
