/*
 * Builds a ribbon bar in code and routes its buttons, menus and toggles to the designer logic held
 * in the ribbon field. InitializeComponent makes rootPanel the content and fills each drop-down by
 * adding menu items to a RibbonMenuItem2, which for several drop-downs is itself nested in a
 * StiMenu. It then subscribes the handlers. Most handlers forward straight to a matching method on
 * ribbon with null sender and arguments; a few pass the sender or key arguments through. Other
 * handlers work locally: the quick info submenu syncs its check marks from
 * designerControl.Report.Info, the margins submenu redraws preview icons, the show-more button
 * reveals help controls one group at a time, and PaperImage draws a paper thumbnail. ribbon and
 * designerControl are dereferenced without null checks, so both must be assigned before any of
 * these events fire.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using DrawingBrush = System.Drawing.Brush;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Represents a ribbon bar.
    /// </summary>
    public sealed partial class StiRibbonMenuControl : UserControl
    {
        #region Layout
        /// <summary>
        /// InitializeComponent sets this panel as the control's Content, so anything this control
        /// displays sits beneath it.
        /// </summary>
        internal StackPanel rootPanel = new StackPanel();

        /// <summary>
        /// Each of the five ribbon tab fields (tabDesign, tabDesignInsert, tabDesignReport,
        /// tabDesignPage, tabDesignLayout) gets its own Checked handler in InitializeComponent.
        /// </summary>
        internal StiRibbonTabItem tabDesign = new StiRibbonTabItem();
        internal StackPanel panelTabDesign = new StackPanel();

        internal StiRibbonGroup ribbonBarActions = new StiRibbonGroup();
        internal StiButton3 buttonUndo = new StiButton3();
        internal StiButton3 buttonRedo = new StiButton3();

        internal StiRibbonGroup ribbonBarClipboard = new StiRibbonGroup();
        internal StiButton3 buttonPaste = new StiButton3();
        internal StiDisabledImage buttonPasteImage = new StiDisabledImage();
        internal TextBlock buttonPasteLabel = new TextBlock();
        internal StiButton3 buttonCut = new StiButton3();
        internal StiDisabledImage buttonCutImage = new StiDisabledImage();
        internal TextBlock buttonCutLabel = new TextBlock();
        internal StiButton3 buttonCopy = new StiButton3();
        internal StiDisabledImage buttonCopyImage = new StiDisabledImage();
        internal TextBlock buttonCopyLabel = new TextBlock();
        internal StiButton3 buttonDelete = new StiButton3();
        internal StiDisabledImage buttonDeleteImage = new StiDisabledImage();
        internal TextBlock buttonDeleteLabel = new TextBlock();

        internal StiRibbonGroup ribbonBarFont = new StiRibbonGroup();
        /// <summary>
        /// Selection changes go through ComboBoxFont_SelectionChanged, which ignores changes raised
        /// while the ribbon is still handling an earlier one.
        /// </summary>
        internal FontBox comboBoxFont = new FontBox();
        /// <summary>
        /// Both selection changes and key presses are forwarded to the ribbon with this combo box
        /// as the sender, not null.
        /// </summary>
        internal StiComboBox comboBoxFontSize = new StiComboBox();
        internal StiToggleButton4 buttonFontBold = new StiToggleButton4();
        internal StiToggleButton4 buttonFontItalic = new StiToggleButton4();
        internal StiToggleButton4 buttonFontUnderline = new StiToggleButton4();
        internal StiToggleButton4 buttonFontStrikeout = new StiToggleButton4();
        /// <summary>
        /// A colour change only notifies the ribbon; the chosen colour is not passed in the call.
        /// </summary>
        internal StiColorButtonWithIcon colorButtonTextBrush = new StiColorButtonWithIcon();
        internal StiButton3 buttonFontGrow = new StiButton3();
        internal StiButton3 buttonFontShrink = new StiButton3();
        internal StiButton3 buttonClearContents = new StiButton3();

        internal StiRibbonGroup ribbonBarAlignment = new StiRibbonGroup();
        internal StiToggleButton4 buttonContentAlignTop = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignMiddle = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignBottom = new StiToggleButton4();
        /// <summary>
        /// The submenu holds the five fixed-angle items, added in ascending order 0, 45, 90, 180,
        /// 270; each has its own ribbon handler.
        /// </summary>
        internal RibbonMenuItem2 buttonRotateText = new RibbonMenuItem2();
        internal StiDisabledImage imageRotateText = new StiDisabledImage();
        internal StiMenuItem menuItemRotateAngle0 = new StiMenuItem();
        internal StiMenuItem menuItemRotateAngle45 = new StiMenuItem();
        internal StiMenuItem menuItemRotateAngle90 = new StiMenuItem();
        internal StiMenuItem menuItemRotateAngle180 = new StiMenuItem();
        internal StiMenuItem menuItemRotateAngle270 = new StiMenuItem();
        internal StiToggleButton4 buttonWordWrap = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignLeft = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignCenter = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignRight = new StiToggleButton4();
        internal StiToggleButton4 buttonContentAlignWidth = new StiToggleButton4();
        /// <summary>
        /// Children are added in this order: six preset spacing items, the separator, then the
        /// custom item, giving the submenu eight entries.
        /// </summary>
        internal RibbonMenuItem2 buttonLineSpacing = new RibbonMenuItem2();
        internal StiDisabledImage imageLineSpacing = new StiDisabledImage();
        internal StiMenuItem menuItemLineSpacing1 = new StiMenuItem();
        internal StiMenuItem menuItemLineSpacing115 = new StiMenuItem();
        internal StiMenuItem menuItemLineSpacing15 = new StiMenuItem();
        internal StiMenuItem menuItemLineSpacing2 = new StiMenuItem();
        internal StiMenuItem menuItemLineSpacing25 = new StiMenuItem();
        internal StiMenuItem menuItemLineSpacing3 = new StiMenuItem();
        internal StiMenuItemSeparator separatorLineSpacingCustom = new StiMenuItemSeparator();
        internal RibbonCustomMenuItem menuItemLineSpacingCustom = new RibbonCustomMenuItem();
        /// <summary>
        /// Key, focus-loss and text-change events of this box are forwarded with the box itself as
        /// sender, unlike most handlers, which pass null.
        /// </summary>
        internal StiTextBox textBoxLineSpacingCustom = new StiTextBox();

        internal StiRibbonGroup ribbonBarBorders = new StiRibbonGroup();
        internal StiToggleButton4 buttonBorderAll = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderNone = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderTop = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderLeft = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderBottom = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderRight = new StiToggleButton4();
        internal StiToggleButton4 buttonBorderShadow = new StiToggleButton4();
        internal StiColorButtonWithIcon colorButtonFillBrush = new StiColorButtonWithIcon();
        internal StiColorButtonWithIcon colorButtonBorderColor = new StiColorButtonWithIcon();
        /// <summary>
        /// The seven style items do not hang directly under this menu: InitializeComponent creates
        /// an unnamed RibbonMenuItem2 as its single child and adds the styles under that, so no
        /// field refers to the intermediate item.
        /// </summary>
        internal StiMenu buttonBorderStyle = new StiMenu();
        internal ContentControl buttonBorderStyleImage = new ContentControl();
        internal StiMenuItem menuItemBorderStyleSolid = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleDash = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleDashDot = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleDashDotDot = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleDot = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleDouble = new StiMenuItem();
        internal StiMenuItem menuItemBorderStyleNone = new StiMenuItem();

        internal StiRibbonGroup ribbonBarTextFormat = new StiRibbonGroup();
        /// <summary>
        /// Uses the same layout as buttonBorderStyle: a locally created RibbonMenuItem2 is the only
        /// child, and the seven format items sit under it.
        /// </summary>
        internal StiMenu buttonTextFormat = new StiMenu();
        internal TextBlock buttonTextFormatLabel = new TextBlock();
        internal StiMenuItem menuItemFormatGeneral = new StiMenuItem();
        internal StiMenuItem menuItemFormatNumber = new StiMenuItem();
        internal StiMenuItem menuItemFormatCurrency = new StiMenuItem();
        internal StiMenuItem menuItemFormatDate = new StiMenuItem();
        internal StiMenuItem menuItemFormatTime = new StiMenuItem();
        internal StiMenuItem menuItemFormatPercentage = new StiMenuItem();
        internal StiMenuItem menuItemFormatBoolean = new StiMenuItem();
        /// <summary>
        /// The currency and date-time menus each receive one RibbonMenuItem2 with a submenu-opened
        /// handler; InitializeComponent adds no child items to either.
        /// </summary>
        internal StiMenu buttonCurrencySymbol = new StiMenu();
        internal RibbonMenuItem2 menuItemCurrencySymbol = new RibbonMenuItem2();
        internal StiDisabledImage menuItemCurrencySymbolImage = new StiDisabledImage();
        internal StiMenu buttonDateTimeFormat = new StiMenu();
        internal RibbonMenuItem2 menuItemDateTimeFormat = new RibbonMenuItem2();
        internal StiDisabledImage menuItemDateTimeFormatImage = new StiDisabledImage();

        internal StiRibbonGroup ribbonBarStyle = new StiRibbonGroup();
        internal StiButton3 buttonConditions = new StiButton3();
        internal StiDisabledImage imageBigConditions = new StiDisabledImage();
        internal TextBlock biConditionsLabel = new TextBlock();
        internal System.Windows.Shapes.Ellipse biConditionsMarker = new System.Windows.Shapes.Ellipse();
        internal StiButton3 buttonInteraction = new StiButton3();
        internal StiDisabledImage imageBigInteraction = new StiDisabledImage();
        internal TextBlock biInteractionLabel = new TextBlock();
        internal System.Windows.Shapes.Ellipse biInteractionMarker = new System.Windows.Shapes.Ellipse();
        /// <summary>
        /// Checked and Unchecked both go to the same ribbon handler, so the call itself does not
        /// tell which way the toggle moved.
        /// </summary>
        internal StiToggleButton4 buttonCopyStyle = new StiToggleButton4();
        internal StiDisabledImage imageBigCopyStyle = new StiDisabledImage();
        internal TextBlock biCopyStyleLabel = new TextBlock();
        internal StiButton3 buttonStyleDesigner = new StiButton3();
        internal StiDisabledImage imageBigStyleDesigner = new StiDisabledImage();
        internal TextBlock biStyleDesignerLabel = new TextBlock();
        internal DropDownStyleButton buttonStyles = new DropDownStyleButton();
        internal System.Windows.Controls.Image buttonStylesCurrentImage = new System.Windows.Controls.Image();
        internal WrapPanel galleryStylesCollection = new WrapPanel();
        internal StiHorizontalSeparator separatorGalleryStyles = new StiHorizontalSeparator();
        internal WrapPanel galleryStyles = new WrapPanel();
        internal ProgressWithoutDelayControl galleryStylesProgress = new ProgressWithoutDelayControl();
        /// <summary>
        /// ButtonShowMore_Click collapses this button and separatorGalleryStyles after revealing
        /// the remaining controls, so it takes effect once.
        /// </summary>
        internal StiButton buttonStylesShowMore = new StiButton();

        internal StiRibbonTabItem tabDesignInsert = new StiRibbonTabItem();
        internal StiSimpleScrollViewer scrollViewer = new StiSimpleScrollViewer();
        internal Grid panelTabDesignInsert = new Grid();
        internal StiRibbonGroup ribbonBarNewItemGroups = new StiRibbonGroup();
        internal StackPanel ribbonBarNewItemPanel = new StackPanel();
        internal StiRibbonGroup ribbonBarInsertGroups = new StiRibbonGroup();
        internal StackPanel ribbonBarInsertGroupsMenu = new StackPanel();
        internal StiRibbonGroup ribbonBarOtherGroups = new StiRibbonGroup();
        internal StackPanel ribbonBarInsertMainPanel = new StackPanel();
        internal StackPanel ribbonBarOtherGroupsPanel = new StackPanel();
        internal ProgressWithoutDelayControl progressInsert = new ProgressWithoutDelayControl();

        internal StiRibbonTabItem tabDesignReport = new StiRibbonTabItem();
        internal StiSimpleScrollViewer scrollViewerReport = new StiSimpleScrollViewer();
        internal Grid panelTabDesignReport = new Grid();
        internal StiRibbonGroup ribbonBarReportSetUpGroups = new StiRibbonGroup();
        internal StackPanel ribbonBarReportSetUpPanel = new StackPanel();
        internal StackPanel ribbonBarReportSettingsPanel = new StackPanel();
        internal StackPanel ribbonBarReportPropertiesPanel = new StackPanel();

        internal StiRibbonTabItem tabDesignPage = new StiRibbonTabItem();
        internal StiRibbonGroup ribbonBarPageSetup = new StiRibbonGroup();
        /// <summary>
        /// UpdateMenuItems walks the RibbonMenuItem2 entries of this menu's Items, and
        /// buttonMargins is the one added here; the Normal, Narrow and Wide items are StiMenuItem
        /// children of buttonMargins.
        /// </summary>
        internal StiMenu menuMargins = new StiMenu();
        internal RibbonMenuItem2 buttonMargins = new RibbonMenuItem2();
        internal StiDisabledImage buttonMarginsImage = new StiDisabledImage();
        internal TextBlock biMarginsLabel = new TextBlock();
        internal StiMenuItem menuItemMarginsNormal = new StiMenuItem();
        internal TextBlock biMarginsNormalLabel1 = new TextBlock();
        internal TextBlock biMarginsNormalLabel2 = new TextBlock();
        internal TextBlock biMarginsNormalLabel3 = new TextBlock();
        internal StiMenuItem menuItemMarginsNarrow = new StiMenuItem();
        internal TextBlock biMarginsNarrowLabel1 = new TextBlock();
        internal TextBlock biMarginsNarrowLabel2 = new TextBlock();
        internal TextBlock biMarginsNarrowLabel3 = new TextBlock();
        internal StiMenuItem menuItemMarginsWide = new StiMenuItem();
        internal TextBlock biMarginsWideLabel1 = new TextBlock();
        internal TextBlock biMarginsWideLabel2 = new TextBlock();
        internal TextBlock biMarginsWideLabel3 = new TextBlock();
        internal StiMenu menuOrientation = new StiMenu();
        internal RibbonMenuItem2 biOrientationMenuItem = new RibbonMenuItem2();
        internal StiDisabledImage imageBigOrientation = new StiDisabledImage();
        internal TextBlock biOrientationLabel = new TextBlock();
        internal StiMenuItem menuItemOrientationPortrait = new StiMenuItem();
        internal StiMenuItem menuItemOrientationLandscape = new StiMenuItem();
        /// <summary>
        /// InitializeComponent adds no size items; opening the submenu calls UpdateSameSizesButtons
        /// instead.
        /// </summary>
        internal StiMenu menuPageSize = new StiMenu();
        internal RibbonMenuItem2 biPageSizeMenuItem = new RibbonMenuItem2();
        internal StiDisabledImage imageBigSize = new StiDisabledImage();
        internal TextBlock biPageSizeLabel = new TextBlock();
        internal StiMenu menuColumns = new StiMenu();
        internal RibbonMenuItem2 biColumnsMenuItem = new RibbonMenuItem2();
        internal StiDisabledImage imageBigColumns = new StiDisabledImage();
        internal TextBlock biColumnsLabel = new TextBlock();
        internal StiMenuItem menuItemColumnsOne = new StiMenuItem();
        internal StiMenuItem menuItemColumnsTwo = new StiMenuItem();
        internal StiMenuItem menuItemColumnsThree = new StiMenuItem();
        internal StiButton3 biWatermark = new StiButton3();
        internal StiDisabledImage imageBigWatermark = new StiDisabledImage();
        internal TextBlock biWatermarkLabel = new TextBlock();

        internal StiRibbonGroup ribbonBarViewOptions = new StiRibbonGroup();
        internal StiToggleButton4 biViewShowGrid = new StiToggleButton4();
        internal StiDisabledImage biViewShowGridImage = new StiDisabledImage();
        internal TextBlock biViewShowGridLabel = new TextBlock();
        internal StiToggleButton4 biViewAlignToGrid = new StiToggleButton4();
        internal StiDisabledImage imageViewAlignToGrid = new StiDisabledImage();
        internal TextBlock biViewAlignToGridLabel = new TextBlock();
        /// <summary>
        /// Unlike the other drop-downs, the Lines and Dotes items are added straight to this
        /// StiMenu, with no intermediate RibbonMenuItem2.
        /// </summary>
        internal StiMenu biGridMode = new StiMenu();
        internal StiDisabledImage imageGridMode = new StiDisabledImage();
        internal TextBlock biGridModeLabel = new TextBlock();
        internal StiMenuItem biGridModeLines = new StiMenuItem();
        internal StiMenuItem biGridModeDotes = new StiMenuItem();
        internal StiToggleButton4 biViewShowHeaders = new StiToggleButton4();
        internal StiDisabledImage imageShowHeaders = new StiDisabledImage();
        internal TextBlock biViewShowHeadersLabel = new TextBlock();
        internal StiToggleButton4 biViewShowOrder = new StiToggleButton4();
        internal StiDisabledImage imageShowOrder = new StiDisabledImage();
        internal TextBlock biViewShowOrderLabel = new TextBlock();
        internal StiToggleButton4 biViewShowRulers = new StiToggleButton4();
        internal StiDisabledImage imageShowRulers = new StiDisabledImage();
        internal TextBlock biViewShowRulersLabel = new TextBlock();
        /// <summary>
        /// Of the eight items added under biQuickInfoMenuItem, the first seven select a mode and
        /// biQuickInfoOverlay is an independent on/off flag.
        /// </summary>
        internal StiMenu biQuickInfo = new StiMenu();
        internal RibbonMenuItem2 biQuickInfoMenuItem = new RibbonMenuItem2();
        internal StiDisabledImage imageBigQuickInfo = new StiDisabledImage();
        internal TextBlock biQuickInfoLabel = new TextBlock();
        internal StiMenuItem biQuickInfoNone = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowComponentsNames = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowAliases = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowContent = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowFields = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowFieldsOnly = new StiMenuItem();
        internal StiMenuItem biQuickInfoShowEvents = new StiMenuItem();
        internal StiMenuItem biQuickInfoOverlay = new StiMenuItem();

        internal StiRibbonTabItem tabDesignLayout = new StiRibbonTabItem();
        internal StackPanel panelTabDesignLayout = new StackPanel();

        /// <summary>
        /// Builds the menu hierarchies and subscribes every handler, so it must run exactly once
        /// before the control is used. A second call would subscribe each handler again, making
        /// each click run twice. It would also re-add menu items that already have a logical
        /// parent, which WPF rejects with an exception. Submenu items are added to their parents
        /// before the click handlers are attached, but the order within a submenu is the order of
        /// the Add calls.
        /// </summary>
        public void InitializeComponent()
        {
            Content = rootPanel;

            tabDesign.Checked += TabDesign_Checked;

            buttonUndo.Click += biUndo_Click;
            buttonRedo.Click += biRedo_Click;

            buttonPaste.Click += biPasteClick;
            buttonCut.Click += biCutClick;
            buttonCopy.Click += biCopyClick;
            buttonDelete.Click += biDeleteClick;

            comboBoxFont.SelectionChanged += ComboBoxFont_SelectionChanged;
            comboBoxFontSize.SelectionChanged += ComboBoxFontSize_SelectionChanged;
            comboBoxFontSize.KeyDown += ComboBoxFontSize_KeyDown;
            buttonFontBold.Click += ButtonFontBoldClick;
            buttonFontItalic.Click += ButtonFontItalicClick;
            buttonFontUnderline.Click += ButtonFontUnderlineClick;
            buttonFontStrikeout.Click += ButtonFontStrikeoutClick;
            colorButtonTextBrush.SelectedColorChanged += ColorButtonTextBrush_SelectedColorChanged;
            buttonFontGrow.Click += ButtonFontGrowClick;
            buttonFontShrink.Click += ButtonFontShrinkClick;
            buttonClearContents.Click += ButtonClearContentsClick;

            buttonContentAlignTop.Click += ButtonContentAlignTop_Click;
            buttonContentAlignMiddle.Click += ButtonContentAlignMiddle_Click;
            buttonContentAlignBottom.Click += ButtonContentAlignBottom_Click;

            buttonRotateText.SubmenuOpened += ButtonRotateText_SubmenuOpened;
            buttonRotateText.Items.Add(menuItemRotateAngle0);
            buttonRotateText.Items.Add(menuItemRotateAngle45);
            buttonRotateText.Items.Add(menuItemRotateAngle90);
            buttonRotateText.Items.Add(menuItemRotateAngle180);
            buttonRotateText.Items.Add(menuItemRotateAngle270);
            menuItemRotateAngle0.Click += MenuItemRotateAngle0_Click;
            menuItemRotateAngle45.Click += MenuItemRotateAngle45_Click;
            menuItemRotateAngle90.Click += MenuItemRotateAngle90_Click;
            menuItemRotateAngle180.Click += MenuItemRotateAngle180_Click;
            menuItemRotateAngle270.Click += MenuItemRotateAngle270_Click;

            buttonWordWrap.Click += ButtonWordWrap_Click;
            buttonContentAlignLeft.Click += ButtonContentAlignLeft_Click;
            buttonContentAlignCenter.Click += ButtonContentAlignCenter_Click;
            buttonContentAlignRight.Click += ButtonContentAlignRight_Click;
            buttonContentAlignWidth.Click += ButtonContentAlignWidth_Click;

            buttonLineSpacing.SubmenuOpened += ButtonLineSpacing_SubmenuOpened;
            buttonLineSpacing.Items.Add(menuItemLineSpacing1);
            buttonLineSpacing.Items.Add(menuItemLineSpacing115);
            buttonLineSpacing.Items.Add(menuItemLineSpacing15);
            buttonLineSpacing.Items.Add(menuItemLineSpacing2);
            buttonLineSpacing.Items.Add(menuItemLineSpacing25);
            buttonLineSpacing.Items.Add(menuItemLineSpacing3);
            buttonLineSpacing.Items.Add(separatorLineSpacingCustom);
            buttonLineSpacing.Items.Add(menuItemLineSpacingCustom);
            menuItemLineSpacing1.Click += MenuItemLineSpacing1_Click;
            menuItemLineSpacing115.Click += MenuItemLineSpacing115_Click;
            menuItemLineSpacing15.Click += MenuItemLineSpacing15_Click;
            menuItemLineSpacing2.Click += MenuItemLineSpacing2_Click;
            menuItemLineSpacing25.Click += MenuItemLineSpacing25_Click;
            menuItemLineSpacing3.Click += MenuItemLineSpacing3_Click;
            menuItemLineSpacingCustom.Click += MenuItemLineSpacing3_Click;
            textBoxLineSpacingCustom.KeyDown += TextBoxLineSpacingCustom_KeyDown;
            textBoxLineSpacingCustom.LostFocus += TextBoxLineSpacingCustom_LostFocus;
            textBoxLineSpacingCustom.TextChanged += TextBoxLineSpacingCustom_TextChanged;

            ribbonBarBorders.RunDialogButtonClick += RibbonBarBorders_RunDialogButtonClick;
            buttonBorderAll.Click += ButtonBorderAll_Click;
            buttonBorderNone.Click += ButtonBorderNone_Click;
            buttonBorderTop.Click += ButtonBorderTop_Click;
            buttonBorderLeft.Click += ButtonBorderLeft_Click;
            buttonBorderBottom.Click += ButtonBorderBottom_Click;
            buttonBorderRight.Click += ButtonBorderRight_Click;
            buttonBorderShadow.Click += ButtonBorderShadow_Click;
            colorButtonFillBrush.SelectedColorChanged += ColorButtonFillBrush_SelectedColorChanged;
            colorButtonBorderColor.SelectedColorChanged += ColorButtonBorderColor_SelectedColorChanged;

            var buttonBorderStyleMenuItem = new RibbonMenuItem2();
            buttonBorderStyleMenuItem.SubmenuOpened += ButtonBorderStyle_SubmenuOpened;
            buttonBorderStyle.Items.Add(buttonBorderStyleMenuItem);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleSolid);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleDash);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleDashDot);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleDashDotDot);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleDot);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleDouble);
            buttonBorderStyleMenuItem.Items.Add(menuItemBorderStyleNone);
            menuItemBorderStyleSolid.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleDash.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleDashDot.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleDashDotDot.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleDot.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleDouble.Click += MenuItemBorderStyles_Click;
            menuItemBorderStyleNone.Click += MenuItemBorderStyles_Click;

            ribbonBarTextFormat.RunDialogButtonClick += RibbonBarTextFormat_RunDialogButtonClick;
            var buttonTextFormatMenuItem = new RibbonMenuItem2();
            buttonTextFormatMenuItem.SubmenuOpened += ButtonTextFormat_SubmenuOpened;
            buttonTextFormat.Items.Add(buttonTextFormatMenuItem);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatGeneral);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatNumber);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatCurrency);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatDate);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatTime);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatPercentage);
            buttonTextFormatMenuItem.Items.Add(menuItemFormatBoolean);
            menuItemFormatGeneral.Click += MenuItemFormatGeneral_Click;
            menuItemFormatNumber.Click += MenuItemFormatNumber_Click;
            menuItemFormatCurrency.Click += MenuItemFormatCurrency_Click;
            menuItemFormatDate.Click += MenuItemFormatDate_Click;
            menuItemFormatTime.Click += MenuItemFormatTime_Click;
            menuItemFormatPercentage.Click += MenuItemFormatPercentage_Click;
            menuItemFormatBoolean.Click += MenuItemFormatBoolean_Click;

            buttonCurrencySymbol.Items.Add(menuItemCurrencySymbol);
            menuItemCurrencySymbol.SubmenuOpened += MenuItemCurrencySymbol_SubmenuOpened;
            buttonDateTimeFormat.Items.Add(menuItemDateTimeFormat);
            menuItemDateTimeFormat.SubmenuOpened += MenuItemDateTimeFormat_SubmenuOpened;

            buttonConditions.Click += ButtonConditions_Click;
            buttonInteraction.Click += ButtonInteraction_Click;
            buttonCopyStyle.Checked += biCopyStyleChecked;
            buttonCopyStyle.Unchecked += biCopyStyleUnchecked;
            buttonStyleDesigner.Click += biStyleDesignerClick;
            buttonStylesShowMore.Click += ButtonShowMore_Click;

            tabDesignInsert.Checked += TabDesignInsert_Checked;

            tabDesignReport.Checked += TabDesignReport_Checked;
            ribbonBarReportSetUpGroups.RunDialogButtonClick += ReportSetUp_RunDialogButtonClick;

            tabDesignPage.Checked += TabDesignPage_Checked;
            ribbonBarPageSetup.RunDialogButtonClick += ribbonBarPageSetup_RunDialogButtonClick;

            menuMargins.Items.Add(buttonMargins);
            buttonMargins.SubmenuOpened += biMarginsMenuItem_SubmenuOpened;
            buttonMargins.Items.Add(menuItemMarginsNormal);
            buttonMargins.Items.Add(menuItemMarginsNarrow);
            buttonMargins.Items.Add(menuItemMarginsWide);
            menuItemMarginsNormal.Click += biMarginsNormal_Click;
            menuItemMarginsNarrow.Click += biMarginsNarrow_Click;
            menuItemMarginsWide.Click += biMarginsWide_Click;

            menuOrientation.Items.Add(biOrientationMenuItem);
            biOrientationMenuItem.SubmenuOpened += biOrientationMenuItem_SubmenuOpened;
            biOrientationMenuItem.Items.Add(menuItemOrientationPortrait);
            biOrientationMenuItem.Items.Add(menuItemOrientationLandscape);
            menuItemOrientationPortrait.Click += biOrientationPortrait_Click;
            menuItemOrientationLandscape.Click += biOrientationLandscape_Click;

            menuPageSize.Items.Add(biPageSizeMenuItem);
            biPageSizeMenuItem.SubmenuOpened += biPageSizeMenuItem_SubmenuOpened;

            menuColumns.Items.Add(biColumnsMenuItem);
            biColumnsMenuItem.SubmenuOpened += biColumnsMenuItem_SubmenuOpened;
            biColumnsMenuItem.Items.Add(menuItemColumnsOne);
            biColumnsMenuItem.Items.Add(menuItemColumnsTwo);
            biColumnsMenuItem.Items.Add(menuItemColumnsThree);
            menuItemColumnsOne.Click += biColumnsOne_Click;
            menuItemColumnsTwo.Click += biColumnsTwo_Click;
            menuItemColumnsThree.Click += biColumnsThree_Click;

            biWatermark.Click += biWatermark_Click;

            biViewShowGrid.Click += biViewShowGrid_Click;
            biViewAlignToGrid.Click += biViewAlignToGrid_Click;
            biGridMode.Items.Add(biGridModeLines);
            biGridMode.Items.Add(biGridModeDotes);
            biGridModeLines.Click += biGridModeLines_Click;
            biGridModeDotes.Click += biGridModeDotes_Click;
            biViewShowHeaders.Click += biViewShowHeaders_Click;
            biViewShowOrder.Click += biViewShowOrder_Click;
            biViewShowRulers.Click += biViewShowRulers_Click;

            biQuickInfo.Items.Add(biQuickInfoMenuItem);
            biQuickInfoMenuItem.SubmenuOpened += biQuickInfoMenuItem_SubmenuOpened;
            biQuickInfoMenuItem.Items.Add(biQuickInfoNone);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowComponentsNames);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowAliases);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowContent);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowFields);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowFieldsOnly);
            biQuickInfoMenuItem.Items.Add(biQuickInfoShowEvents);
            biQuickInfoMenuItem.Items.Add(biQuickInfoOverlay);
            biQuickInfoNone.Click += biQuickInfoNone_Click;
            biQuickInfoShowComponentsNames.Click += biQuickInfoShowComponentsNames_Click;
            biQuickInfoShowAliases.Click += biQuickInfoShowAliases_Click;
            biQuickInfoShowContent.Click += biQuickInfoShowContent_Click;
            biQuickInfoShowFields.Click += biQuickInfoShowFields_Click;
            biQuickInfoShowFieldsOnly.Click += biQuickInfoShowFieldsOnly_Click;
            biQuickInfoShowEvents.Click += biQuickInfoShowEvents_Click;
            biQuickInfoOverlay.Click += biQuickInfoOverlay_Click;

            tabDesignLayout.Checked += TabDesignLayout_Checked;
        }
        #endregion


        #region Methods.Controls 

        #region Ribbon

        #region Bar.Clipboard
        /// <summary>
        /// The clipboard handlers forward to the ribbon's toolstrip methods with a null sender and
        /// EventArgs.Empty, so the WPF event details are dropped.
        /// </summary>
        public void biUndo_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripUndo_ButtonClick(null, EventArgs.Empty);
        }

        private void biRedo_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripRedo_ButtonClick(null, EventArgs.Empty);
        }

        public void biPasteClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripPaste_ButtonClick(null, EventArgs.Empty);
        }

        public void biCutClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripCut_ButtonClick(null, EventArgs.Empty);
        }

        public void biCopyClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripCopy_ButtonClick(null, EventArgs.Empty);
        }

        public void biDeleteClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripDelete_ButtonClick(null, EventArgs.Empty);
        }
        #endregion

        #region Bar.Font

        /// <summary>
        /// The flag makes re-entry harmless: if FontName_Modified changes the combo selection, the
        /// nested SelectionChanged returns at once instead of calling the ribbon again.
        /// </summary>
        private void ComboBoxFont_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChangingComboBoxFont) return;
            isChangingComboBoxFont = true;
            // The finally block clears the flag even when the ribbon throws; without it, later
            // selection changes would be ignored for good.
            try
            {
                // The font combo is passed explicitly as sender, so the ribbon gets the control
                // even though the event's own sender is not forwarded.
                ribbon.FontName_Modified(comboBoxFont, null);
            }
            finally
            {
                isChangingComboBoxFont = false;
            }
        }

        /// <summary>
        /// The font style buttons pass null for both arguments, so the ribbon acts on its own state
        /// and not on the toggle state of the WPF button.
        /// </summary>
        public void ButtonFontBoldClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontStyle_Bold_Click(null, null);
        }

        public void ButtonFontItalicClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontStyle_Italic_Click(null, null);
        }

        public void ButtonFontUnderlineClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontStyle_Underline_Click(null, null);
        }

        public void ButtonFontStrikeoutClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontStyle_Strikeout_Click(null, null);
        }

        public void ButtonFontGrowClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontGrow_Click(null, null);
        }

        public void ButtonFontShrinkClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripFontShrink_Click(null, null);
        }

        public void ButtonClearContentsClick(object sender, RoutedEventArgs e)
        {
            ribbon.MenuClearContents_ButtonClick(null, null);
        }

        public void ColorButtonTextBrush_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripTextBrush_ColorChanged(null, null);
        }

        /// <summary>
        /// Unlike the font name combo, this path has no re-entry guard, so a selection change
        /// caused by the ribbon reaches FontSize_Modified again.
        /// </summary>
        public void ComboBoxFontSize_SelectionChanged(object sender, RoutedEventArgs e)
        {
            ribbon.FontSize_Modified(sender, null);
        }

        /// <summary>
        /// The KeyEventArgs object itself is passed on, so the ribbon sees the pressed key and any
        /// Handled flag it sets applies to this event.
        /// </summary>
        public void ComboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            ribbon.FontSize_KeyDown(sender, e);
        }

        #endregion

        #region Bar.Alignment
        /// <summary>
        /// The vertical alignment buttons map Top to the ribbon's ButtonContentNone_Click, Middle
        /// to ButtonContentCenter_Click and Bottom to ButtonContentBottom_Click.
        /// </summary>
        public void ButtonContentAlignTop_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentNone_Click(null, null);
        }

        public void ButtonContentAlignMiddle_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentCenter_Click(null, null);
        }

        public void ButtonContentAlignBottom_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentBottom_Click(null, null);
        }

        public void ButtonRotateText_SubmenuOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Each angle item calls a dedicated ribbon method, so no angle value is parsed or passed
        /// here.
        /// </summary>
        public void MenuItemRotateAngle0_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuTextAngle0_Click(null, null);
        }

        public void MenuItemRotateAngle45_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuTextAngle45_Click(null, null);
        }

        public void MenuItemRotateAngle90_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuTextAngle90_Click(null, null);
        }

        public void MenuItemRotateAngle180_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuTextAngle180_Click(null, null);
        }

        public void MenuItemRotateAngle270_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuTextAngle270_Click(null, null);
        }
        #endregion

        #region Bar.TextFormat
        /// <summary>
        /// Word wrap and the horizontal alignment buttons forward with null arguments; the ribbon
        /// decides the new state on its own.
        /// </summary>
        public void ButtonWordWrap_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonWordWrap_Click(null, null);
        }

        public void ButtonContentAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentLeft_Click(null, null);
        }

        public void ButtonContentAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentCenter_Click(null, null);
        }

        public void ButtonContentAlignRight_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentRight_Click(null, null);
        }

        public void ButtonContentAlignWidth_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonContentWidth_Click(null, null);
        }

        #region ButtonLineSpacing
        public void ButtonLineSpacing_SubmenuOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Each preset spacing item calls its own ribbon method; the digits in the names are passed
        /// as no value.
        /// </summary>
        public void MenuItemLineSpacing1_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing1_Click(null, null);
        }

        public void MenuItemLineSpacing115_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing115_Click(null, null);
        }

        public void MenuItemLineSpacing15_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing15_Click(null, null);
        }

        public void MenuItemLineSpacing2_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing2_Click(null, null);
        }

        public void MenuItemLineSpacing25_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing25_Click(null, null);
        }

        public void MenuItemLineSpacing3_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacing3_Click(null, null);
        }

        /// <summary>
        /// Passing the real KeyEventArgs lets the ribbon react to the pressed key in the custom
        /// spacing box.
        /// </summary>
        public void TextBoxLineSpacingCustom_KeyDown(object sender, KeyEventArgs e)
        {
            ribbon.MenuLineSpacingCustom_KeyDown(sender, e);
        }

        /// <summary>
        /// Focus loss forwards the text box as sender but drops the routed arguments.
        /// </summary>
        public void TextBoxLineSpacingCustom_LostFocus(object sender, RoutedEventArgs e)
        {
            ribbon.MenuLineSpacingCustom_LostFocus(sender, null);
        }

        /// <summary>
        /// Text changes forward both the text box and its TextChangedEventArgs.
        /// </summary>
        public void TextBoxLineSpacingCustom_TextChanged(object sender, TextChangedEventArgs e)
        {
            ribbon.MenuLineSpacingCustom_TextChanged(sender, e);
        }
        #endregion
        #endregion

        #region Bar.Border.
        /// <summary>
        /// Fires from the group's dialog launcher, separate from the individual border buttons
        /// below.
        /// </summary>
        public void RibbonBarBorders_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            ribbon.RibbonBarBorders_DialogButtonClick(null, null);
        }

        /// <summary>
        /// Each side button maps to one ribbon method; none passes the toggle state of the WPF
        /// button.
        /// </summary>
        public void ButtonBorderAll_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonBorderAll_Click(null, null);
        }

        public void ButtonBorderNone_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonNoneBorder_Click(null, null);
        }

        public void ButtonBorderTop_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonTopBorder_Click(null, null);
        }

        public void ButtonBorderLeft_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonLeftBorder_Click(null, null);
        }

        public void ButtonBorderBottom_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonBottomBorder_Click(null, null);
        }

        public void ButtonBorderRight_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ButtonRightBorder_Click(null, null);
        }

        public void ButtonBorderShadow_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripBorderShadow_Click(null, null);
        }

        /// <summary>
        /// Fill and border colour changes only notify the ribbon; the selected colours are not
        /// passed.
        /// </summary>
        public void ColorButtonFillBrush_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            ribbon.BrushFill_ColorChanged(null, null);
        }

        public void ColorButtonBorderColor_SelectedColorChanged(object sender, RoutedEventArgs e)
        {
            ribbon.BrushBorder_ColorChanged(null, null);
        }

        public void ButtonBorderStyle_SubmenuOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// All seven border style items share this handler, and the forwarded sender is the only
        /// thing that tells the ribbon which style was clicked.
        /// </summary>
        public void MenuItemBorderStyles_Click(object sender, RoutedEventArgs e)
        {
            ribbon.MenuBorderStyles_Click(sender, null);
        }
        #endregion

        #region Bar.Styles
        /// <summary>
        /// Checked and Unchecked call the same ribbon method with no arguments, so the new checked
        /// state is not part of the call.
        /// </summary>
        public void biCopyStyleChecked(object sender, RoutedEventArgs e)
        {
            ribbon.BiCopyStyle_CheckedChanged(null, null);
        }

        public void biCopyStyleUnchecked(object sender, RoutedEventArgs e)
        {
            ribbon.BiCopyStyle_CheckedChanged(null, null);
        }

        public void biStyleDesignerClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripStyleDesigner_Click(null, null);
        }

        #endregion

        #region Bar.Conditions
        /// <summary>
        /// Conditions and interaction both forward with null arguments.
        /// </summary>
        private void ButtonConditions_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripConditions_Click(null, null);
        }

        private void ButtonInteraction_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripInteraction_Click(null, null);
        }
        #endregion

        #endregion

        #region Ribbon.Insert

        #region Bar.NewItem
        #endregion

        #region Bar.Insert
        #endregion

        #region Bar.Other
        /// <summary>
        /// Reveals the remaining help controls one per pass of the outer loop. A pass takes the
        /// first control whose GroupIndex is not below the number already revealed, and after the
        /// first pick only controls that open a new group qualify. Example with three controls of
        /// GroupIndex 0, 1, 2, each opening a group: pass one takes index 0, pass two skips it (0
        /// &lt; 1) and takes index 1, pass three takes index 2, and the loop ends at three.
        /// </summary>
        private void ButtonShowMore_Click(object sender, RoutedEventArgs e)
        {
            // Never reset inside the loop, so once the first control is taken every later pick
            // must have IsOpenNewGroup set.
            bool searching = false;
            while (relatedHelpControlsPositions.Count < relatedHelpControls.Count)
            {
                foreach (var relatedControl in relatedHelpControls)
                {
                    if (relatedControl.GroupIndex < relatedHelpControlsPositions.Count)
                        continue;

                    if (searching && !relatedControl.IsOpenNewGroup)
                        continue;

                    // Each control is unlocked before it is recorded, so the count in
                    // relatedHelpControlsPositions grows by one per pass and drives the outer loop
                    // condition.
                    relatedControl.UnlockCollapsedControl();
                    relatedHelpControlsPositions.Add(relatedControl);
                    searching = true;
                    break;
                }
            }

            // Hidden only after the loop, so the button and separator stay visible until every
            // control has been revealed.
            buttonStylesShowMore.Visibility = Visibility.Collapsed;
            separatorGalleryStyles.Visibility = Visibility.Collapsed;
        }

        #endregion

        #endregion

        #region Ribbon.Report

        #region Bar.ReportSetUp
        private void RibbonBarReportSetUp_DialogButtonClick(object sender, RoutedEventArgs e)
        {
            ribbon.RibbonBarReportSetUp_DialogButtonClick(null, null);
        }

        /// <summary>
        /// This is the handler subscribed to the report set-up group's dialog launcher.
        /// </summary>
        private void ReportSetUp_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            ribbon.ReportSetUp_DialogButtonClick(null, null);
        }
        #endregion

        #region Bar.Page

        #region Property.Margins
        /// <summary>
        /// Refreshes the label, check marks and preview icons each time the margins submenu opens,
        /// so they match the current page.
        /// </summary>
        private void biMarginsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            UpdateMenuItems();
        }

        /// <summary>
        /// Returns early when there is no current page, leaving the label and icons as they were.
        /// </summary>
        private void UpdateMenuItems()
        {
            var page = currentPage;

            if (page == null) return;

            // Margins appear in the order left, right, top, bottom with two decimals, for example
            // 1, 1, 0.5, 0.5 gives "1.00; 1.00; 0.50; 0.50" under a culture with a dot decimal
            // separator.
            biMarginsLabel.Text = $"{page.Margins.Left:F2}; {page.Margins.Right:F2}; {page.Margins.Top:F2}; {page.Margins.Bottom:F2}";

            // Takes the widest page DisplayRectangle in the report; the cast truncates, so 827.9
            // counts as 827, and a report with no pages leaves 0.
            int widths = 0;

            foreach (StiComponent component in this.designerControl.Report.Pages)
            {
                widths = Math.Max(widths, (int)component.DisplayRectangle.Width);
            }

            StiPage page1 = currentPage;
            if (page1 == null)
                return;
            // The page width is converted with ConvertToHInches and rounded, and a zero result is
            // raised to 1 before StiBoundsManager is built.
            var pageWidth = StiBoundsManager.Round(page1.Unit.ConvertToHInches(page1.Width));
            if (pageWidth == 0) pageWidth = 1;
            StiBoundsManager bManager = new StiBoundsManager(widths, pageWidth);
            bManager.Alignment = StiBoundsAlignment.Pages;
            
            // A Tag holding a StiBoundsAlignInfo sets the check mark by comparing it with the page
            // margins; a null Tag or a Tag of another type leaves IsChecked untouched.
            foreach (RibbonMenuItem2 item in menuMargins.Items.OfType<RibbonMenuItem2>())
            {
                if (item.Tag != null)
                {
                    var tag = item.Tag as  StiBoundsAlignInfo;
                    if (tag != null)
                        item.IsChecked = StiBoundsAlignInfo.EqualsMargins(tag, page.Margins);
                }

                var image = item.Icon as System.Windows.Controls.Image;
                if (image != null)
                {
                    // The index is 1-based and counts every entry of menuMargins.Items, not only
                    // RibbonMenuItem2 entries.
                    var index = menuMargins.Items.IndexOf(item) + 1;

                    // The index picks the preview size: below 14 uses the current page margins, 15
                    // to 18 NormalMargin on all sides, 19 to 22 NarrowMargin, and above 22
                    // WideMargins. For example, an item at index 16 previews normal margins.
                    if(14>index)
                        bManager.SetWindowSize(new StiBoundsAlignInfo(page.Margins.Left, page.Margins.Right, page.Margins.Top, page.Margins.Bottom));
                    else if (index > 14 && index <= 18)
                        bManager.SetWindowSize(new StiBoundsAlignInfo(StiMargins.NormalMargin, StiMargins.NormalMargin, StiMargins.NormalMargin, StiMargins.NormalMargin));
                    else if (index > 18 && index <= 22)
                        bManager.SetWindowSize(new StiBoundsAlignInfo(StiMargins.NarrowMargin, StiMargins.NarrowMargin, StiMargins.NarrowMargin, StiMargins.NarrowMargin));
                    else if (index > 22)
                        bManager.SetWindowSize(StiBoundsAlignInfo.WideMargins);

                    // A new bitmap is produced and converted for every item with an Image icon
                    // each time the submenu opens.
                    image.Source = ConvertToImageSource(bManager.GetBitmap());
                }
            }
        }        

        /// <summary>
        /// The page setup dialog launcher forwards to the ribbon with no arguments.
        /// </summary>
        private void ribbonBarPageSetup_RunDialogButtonClick(object sender, RoutedEventArgs e)
        {
            ribbon.ToolStripPageSetup_Click(null, null);
        }

        private void biOrientationMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Orientation is applied through ChangePageOrientation rather than through the ribbon.
        /// </summary>
        private void biOrientationPortrait_Click(object sender, RoutedEventArgs e)
        {
            ChangePageOrientation(StiPageOrientation.Portrait);
        }

        private void biOrientationLandscape_Click(object sender, RoutedEventArgs e)
        {
            ChangePageOrientation(StiPageOrientation.Landscape);
        }

        /// <summary>
        /// Opening the page size submenu runs UpdateSameSizesButtons.
        /// </summary>
        private void biPageSizeMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            UpdateSameSizesButtons();
        }

        /// <summary>
        /// Draws a paper thumbnail of the given pixel size and returns it as a WPF ImageSource;
        /// width and height must be positive, or the Bitmap constructor throws.
        /// </summary>
        ImageSource PaperImage(int width, int height, StiPageSize pageSize)
        {
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(width, height);
            Graphics g = Graphics.FromImage(image);

            // The hatch fills the whole bitmap, and the white rectangle below covers all of it
            // except a 2-pixel frame; for 60 by 80 the white area is 56 by 76 at (2, 2).
            using (DrawingBrush pen = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, System.Drawing.Color.FromArgb(100, 100, 100), System.Drawing.Color.White))
            {
                g.FillRectangle(pen, 0, 0, image.Width, image.Height);
            }

            g.FillRectangle(System.Drawing.Brushes.White, new Rectangle(2, 2, image.Width - 4, image.Height - 4));

            // The caption joins the page size name with the paper size in millimetres rounded to
            // whole numbers, for example "(210 mm x 297 mm)" for paper of those dimensions.
            string name = $"{StiPageManager.GetPageSizeName(pageSize.RawKind)} ({Stimulsoft.Report.Units.StiUnit.Millimeters.ConvertFromHInches(pageSize.PaperWidth):F0} mm x {Stimulsoft.Report.Units.StiUnit.Millimeters.ConvertFromHInches(pageSize.PaperHeight):F0} mm)";

            using (var font = new Font("Arial",6))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // With HotkeyPrefix.None, an ampersand in the size name is drawn literally instead
                // of being turned into an underline marker.
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;

                // The caption is centred both ways in the full bitmap rectangle, so a long name is
                // wrapped or clipped to the thumbnail.
                g.DrawString(name, font, System.Drawing.Brushes.Black, new Rectangle(0, 0, image.Width, image.Height), format);
            }

            return ConvertToImageSource(image);
        }

        #endregion

        #region Property.Columns
        private void biPageColumns_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biColumnsMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The three column items pass the fixed counts 1, 2 and 3 to ChangeColumnsCount.
        /// </summary>
        private void biColumnsOne_Click(object sender, RoutedEventArgs e)
        {
            ChangeColumnsCount(1);
        }

        private void biColumnsTwo_Click(object sender, RoutedEventArgs e)
        {
            ChangeColumnsCount(2);
        }

        private void biColumnsThree_Click(object sender, RoutedEventArgs e)
        {
            ChangeColumnsCount(3);
        }

        #endregion

        #region Property.Watermark

        /// <summary>
        /// The watermark button forwards to the ribbon with no arguments.
        /// </summary>
        private void biWatermark_Click(object sender, RoutedEventArgs e)
        {
            ribbon.biWatermark_Click(null, null);
        }

        #endregion

        #endregion

        #region Bar.View
        /// <summary>
        /// The view toggles call the ribbon's CheckedChanged methods without the WPF toggle state,
        /// so the ribbon decides the new value.
        /// </summary>
        private void biViewShowGrid_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ShowGrid_CheckedChanged(null, null);
        }

        private void biViewAlignToGrid_Click(object sender, RoutedEventArgs e)
        {
            ribbon.AlignToGrid_CheckedChanged(null, null);
        }

        /// <summary>
        /// Lines and Dotes each call their own ribbon method; check marks for these items are not
        /// set here.
        /// </summary>
        private void biGridModeLines_Click(object sender, RoutedEventArgs e)
        {
            ribbon.GridModeLines_Click(null, null);
        }

        private void biGridModeDotes_Click(object sender, RoutedEventArgs e)
        {
            ribbon.GridModeDotes_Click(null, null);
        }

        private void biViewShowHeaders_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ShowHeaders_CheckedChanged(null, null);
        }

        private void biViewShowOrder_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ShowOrder_CheckedChanged(null, null);
        }

        private void biViewShowRulers_Click(object sender, RoutedEventArgs e)
        {
            ribbon.ShowRuler_CheckedChanged(null, null);
        }

        private void biQuickInfoMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Every item is cleared first, so exactly one mode item ends up checked. A mode
            // outside the listed cases leaves all mode items unchecked. The mode items are the
            // StiMenuItem children of the quick info submenu.
            foreach (StiMenuItem item in biQuickInfoMenuItem.Items.OfType<StiMenuItem>())
            {
                item.IsChecked = false;
            }

            switch (this.designerControl.Report.Info.QuickInfoType)
            {
                case Stimulsoft.Report.Design.StiQuickInfoType.None:
                    biQuickInfoNone.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowComponentsNames:
                    biQuickInfoShowComponentsNames.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowAliases:
                    biQuickInfoShowAliases.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowContent:
                    biQuickInfoShowContent.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowFields:
                    biQuickInfoShowFields.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowFieldsOnly:
                    biQuickInfoShowFieldsOnly.IsChecked = true;
                    break;

                case Stimulsoft.Report.Design.StiQuickInfoType.ShowEvents:
                    biQuickInfoShowEvents.IsChecked = true;
                    break;
            }

            // biQuickInfoOverlay is also a StiMenuItem, so the loop above clears it too. Its check
            // mark is then set here from QuickInfoOverlay, independent of which mode matched.
            biQuickInfoOverlay.IsChecked = this.designerControl.Report.Info.QuickInfoOverlay;
        }

        private void biQuickInfoNone_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowComponentsNames_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowAliases_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowContent_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowFields_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowFieldsOnly_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoShowEvents_Click(object sender, RoutedEventArgs e)
        {
        }

        private void biQuickInfoOverlay_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #endregion

        #region Ribbon.Layout

        #region Bar.Align

        #endregion

        #region Bar.Group
        #endregion

        #region Bar.CrossFormat
        #endregion

        #endregion

        #endregion
    }
}
