/*
 * Supplies the Mac 2010 style ribbon main menu for a Silverlight report designer. It declares the
 * ribbon's menu items and their labels, refreshes ribbon groups for the selected tab, copies
 * enable flags from StiDesignerSLOptions.MainMenu onto the main menu buttons, and shows or hides
 * the main button. RefreshRibbon updates the visible tab at once and marks the other tabs through
 * three flags. RefreshControlState reads those flags and later refreshes a tab the user switches
 * to. Both refresh paths read Designer without a null check, so it must be assigned before either
 * is called.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.Ribbon
{
    public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
    {
        #region Fields
        /// <summary>
        /// One flag per ribbon tab (Home, Page, Layout). RefreshRibbon sets the flags of the tabs
        /// it did not refresh, and RefreshControlState clears a flag when it brings that tab up to
        /// date.
        /// </summary>
        private bool updateRibbonTabHome;
        private bool updateRibbonTabPage;
        private bool updateRibbonTabLayout;

        private StiMenuItemEx cmRotateAngle0;
        private StiMenuItemEx cmRotateAngle45;
        private StiMenuItemEx cmRotateAngle90;
        private StiMenuItemEx cmRotateAngle180;
        private StiMenuItemEx cmRotateAngle270;

        /// <summary>
        /// Seven border-style items, None included, each paired with an image field and a text
        /// label field declared below.
        /// </summary>
        private StiMenuItemEx biBorderStyleSolid;
        private StiMenuItemEx biBorderStyleDash;
        private StiMenuItemEx biBorderStyleDashDot;
        private StiMenuItemEx biBorderStyleDashDotDot;
        private StiMenuItemEx biBorderStyleDot;
        private StiMenuItemEx biBorderStyleDouble;
        private StiMenuItemEx biBorderStyleNone;
        private Image imageStyleSolid;
        private Image imageStyleDash;
        private Image imageStyleDashDot;
        private Image imageStyleDashDotDot;
        private Image imageStyleDot;
        private Image imageStyleDouble;
        private Image imageStyleNone;
        private TextBlock labelBorderStyleSolid;
        private TextBlock labelBorderStyleDash;
        private TextBlock labelBorderStyleDashDot;
        private TextBlock labelBorderStyleDashDotDot;
        private TextBlock labelBorderStyleDot;
        private TextBlock labelBorderStyleDouble;
        private TextBlock labelBorderStyleNone;

        private StiMenuItemEx biFormatGeneral;
        private StiMenuItemEx biFormatNumber;
        private StiMenuItemEx biFormatCurrency;
        private StiMenuItemEx biFormatDate;
        private StiMenuItemEx biFormatTime;
        private StiMenuItemEx biFormatPercentage;
        private StiMenuItemEx biFormatBoolean;

        /// <summary>
        /// Each margin preset keeps three label fields next to its menu item.
        /// </summary>
        private StiMenuItemEx biMarginsNormal;
        private StiMenuItemEx biMarginsNarrow;
        private StiMenuItemEx biMarginsWide;
        private TextBlock biMarginsNormalLabel1;
        private TextBlock biMarginsNormalLabel2;
        private TextBlock biMarginsNormalLabel3;
        private TextBlock biMarginsNarrowLabel1;
        private TextBlock biMarginsNarrowLabel2;
        private TextBlock biMarginsNarrowLabel3;
        private TextBlock biMarginsWideLabel1;
        private TextBlock biMarginsWideLabel2;
        private TextBlock biMarginsWideLabel3;

        private StiMenuItemEx biOrientationPortrait;
        private StiMenuItemEx biOrientationLandscape;
        private TextBlock labelOrientationPortrait;
        private TextBlock labelOrientationLandscape;

        private StiMenuItemEx biColumnsOne;
        private StiMenuItemEx biColumnsTwo;
        private StiMenuItemEx biColumnsThree;
        private TextBlock labelColumnsOne;
        private TextBlock labelColumnsTwo;
        private TextBlock labelColumnsThree;

        /// <summary>
        /// Nine watermark image alignment toggles, one for each combination of top, middle or
        /// bottom with left, center or right.
        /// </summary>
        private RibbonToggleButton biWatermarkImageAlignmentTopLeft;
        private RibbonToggleButton biWatermarkImageAlignmentTopCenter;
        private RibbonToggleButton biWatermarkImageAlignmentTopRight;
        private RibbonToggleButton biWatermarkImageAlignmentMiddleLeft;
        private RibbonToggleButton biWatermarkImageAlignmentMiddleCenter;
        private RibbonToggleButton biWatermarkImageAlignmentMiddleRight;
        private RibbonToggleButton biWatermarkImageAlignmentBottomLeft;
        private RibbonToggleButton biWatermarkImageAlignmentBottomCenter;
        private RibbonToggleButton biWatermarkImageAlignmentBottomRight;

        private StiMenuItemEx biAlignLeft;
        private StiMenuItemEx biAlignCenter;
        private StiMenuItemEx biAlignRight;
        private StiMenuItemEx biAlignTop;
        private StiMenuItemEx biAlignMiddle;
        private StiMenuItemEx biAlignBottom;
        private StiMenuItemEx biMakeHorizontalSpacingEqual;
        private StiMenuItemEx biMakeVerticalSpacingEqual;
        private StiMenuItemEx biCenterHorizontally;
        private StiMenuItemEx biCenterVertically;

        /// <summary>
        /// Either field may be null: CloseRibbonMainTabControl checks the popup and
        /// ApplyMainMenuConfiguration checks the background before using them.
        /// </summary>
        private Popup mainPopupWindow;
        private StiRibbonMainMenu2010Background mainMenu2010Background;
        #endregion

        #region Properties
        /// <summary>
        /// Raised through OnButtonLanguageAssigned with this control as sender and empty
        /// RoutedEventArgs.
        /// </summary>
        public event RoutedEventHandler ButtonLanguageAssigned;
        private void OnButtonLanguageAssigned()
        {
            // With no subscribers the delegate is null, and invoking it would throw a
            // NullReferenceException.
            if (this.ButtonLanguageAssigned != null)
            {
                this.ButtonLanguageAssigned(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Starts as true, so the main button and its separator show until this is set to false.
        /// </summary>
        private bool showMainMenu = true;
        public bool ShowMainMenu
        {
            get
            {
                return this.showMainMenu;
            }
            set
            {
                // The new value takes effect at once; ApplyMainMenuConfiguration applies it again.
                this.showMainMenu = value;
                this.SetShowMainMenu();
            }
        }

        private StiSLDesignerControl designer = null;
        public StiSLDesignerControl Designer
        {
            get
            {
                return this.designer;
            }
            set
            {
                this.designer = value;
            }
        }

        /// <summary>
        /// Exposes the font toggle buttons so other designer code can read or set their pressed
        /// state.
        /// </summary>
        public StiToggleButtonBase BIFontBold
        {
            get
            {
                return this.biFontBold;
            }
        }

        public StiToggleButtonBase BIFontItalic
        {
            get
            {
                return this.biFontItalic;
            }
        }

        public StiToggleButtonBase BIFontUnderline
        {
            get
            {
                return this.biFontUnderline;
            }
        }

        public StiMenuEx RibbonButtonLanguage
        {
            get
            {
                return this.buttonLanguage;
            }
        }

        /// <summary>
        /// This menu style has no quick access toolbar: the getter always returns false and the
        /// setter discards the value.
        /// </summary>
        public bool ShowQuickAccessToolBar
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Refreshes only the selected ribbon tab, and only if its flag says it is out of date, so
        /// switching tabs does not repeat work RefreshRibbon already did.
        /// </summary>
        public void RefreshControlState()
        {
            // Nothing is refreshed while the designer's selected tab index is at or past
            // PageCodeIndex. For example, with PageCodeIndex 3, indices 3 and up return here.
            if (this.designer.tabControlDesigner.SelectedIndex >= designer.PageCodeIndex) return;

            // Only tab indices 0, 1 and 2 are handled; any other index refreshes nothing.
            if (this.ribbonMainTabControl.SelectedIndex == 0)
            {
                #region ribbonTabHome
                if (this.updateRibbonTabHome)
                {
                    // The flag is cleared first, so later calls do nothing until RefreshRibbon
                    // marks this tab again.
                    this.updateRibbonTabHome = false;

                    this.RefreshRibbonClipboard();
                    this.RefreshRibbonFont();
                    this.RefreshRibbonContentAlignment();
                    this.RefreshRibbonBorders();
                    this.RefreshRibbonTextFormat();
                    this.RefreshRibbonStyles();
                }
                #endregion
            }

            else if (this.ribbonMainTabControl.SelectedIndex == 1)
            {
                #region ribbonTabPage
                if (this.updateRibbonTabPage)
                {
                    this.updateRibbonTabPage = false;

                    this.RefreshRibbonPage();
                    this.RefreshRibbonWatermarkImage();
                }
                #endregion
            }

            else if (this.ribbonMainTabControl.SelectedIndex == 2)
            {
                #region ribbonTabLayout
                if (this.updateRibbonTabLayout)
                {
                    this.updateRibbonTabLayout = false;

                    this.RefreshRibbonLayout();
                    this.RefreshRibbonDockStyle();
                }
                #endregion
            }
        }

        /// <summary>
        /// True while RefreshRibbon runs. If a refresh call throws, the reset at the end is skipped
        /// and the flag stays true.
        /// </summary>
        private bool lockRefreshRibbon = false;
        public void RefreshRibbon()
        {
            this.lockRefreshRibbon = true;

            // With no designer tab selected (-1), or an index at or past PageCodeIndex, every
            // control is refreshed through RefreshAllControl(false). The tab flags are left
            // unchanged on this path.
            if (this.designer.tabControlDesigner.SelectedIndex == -1 ||
                this.designer.tabControlDesigner.SelectedIndex >= designer.PageCodeIndex)
            {
                this.RefreshAllControl(false);
            }
            else
            {
                // The main menu is refreshed first, then only the groups on the selected ribbon
                // tab.
                this.RefreshRibbonMainMenu();

                if (this.ribbonMainTabControl.SelectedIndex == 0)
                {
                    this.RefreshRibbonClipboard();
                    this.RefreshRibbonFont();
                    this.RefreshRibbonContentAlignment();
                    this.RefreshRibbonBorders();
                    this.RefreshRibbonTextFormat();
                    this.RefreshRibbonStyles();

                    // The Home tab is now current, so its flag is cleared and the other two are
                    // set. Example: after this, switching to tab 1 and calling RefreshControlState
                    // runs only RefreshRibbonPage and RefreshRibbonWatermarkImage.
                    this.updateRibbonTabHome = false;
                    this.updateRibbonTabPage = true;
                    this.updateRibbonTabLayout = true;
                }

                else if (this.ribbonMainTabControl.SelectedIndex == 1)
                {
                    this.RefreshRibbonPage();
                    this.RefreshRibbonWatermarkImage();

                    // The Page tab is current, so Home and Layout are marked for a later
                    // RefreshControlState.
                    this.updateRibbonTabPage = false;
                    this.updateRibbonTabHome = true;
                    this.updateRibbonTabLayout = true;
                }
                else if (this.ribbonMainTabControl.SelectedIndex == 2)
                {
                    this.RefreshRibbonLayout();
                    this.RefreshRibbonDockStyle();

                    // The Layout tab is current, so Home and Page are marked for a later
                    // RefreshControlState.
                    this.updateRibbonTabLayout = false;
                    this.updateRibbonTabHome = true;
                    this.updateRibbonTabPage = true;
                }
            }

            this.lockRefreshRibbon = false;
        }

        /// <summary>
        /// Closes the main menu popup if it exists; when the field is null the call does nothing.
        /// </summary>
        public void CloseRibbonMainTabControl()
        {
            if (this.mainPopupWindow != null) this.mainPopupWindow.IsOpen = false;
        }

        /// <summary>
        /// Copies enable flags from StiDesignerSLOptions.MainMenu onto the buttons. Open and Save
        /// appear both on the ribbon and in the 2010 background, and both copies take the same
        /// option.
        /// </summary>
        public void ApplyMainMenuConfiguration()
        {
            #region biReport
            this.biReportOpen.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportEnabled;
            this.biReportSave.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportEnabled;
            #endregion

            #region MainTabPage
            // Without the background only the ribbon's Open and Save buttons are updated, but main
            // button visibility is still applied below.
            if (this.mainMenu2010Background != null)
            {
                this.mainMenu2010Background.biGroupNew2010.IsEnabled = StiDesignerSLOptions.MainMenu.NewEnabled;
                this.mainMenu2010Background.biGroupReport2010.IsEnabled = StiDesignerSLOptions.MainMenu.ReportEnabled;
                this.mainMenu2010Background.biReportOpen2010.IsEnabled = StiDesignerSLOptions.MainMenu.OpenReportEnabled;
                this.mainMenu2010Background.biReportSave2010.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportEnabled;
                this.mainMenu2010Background.biReportSaveAs2010.IsEnabled = StiDesignerSLOptions.MainMenu.SaveReportAsEnabled;
                this.mainMenu2010Background.biClose2010.IsEnabled = StiDesignerSLOptions.MainMenu.CloseEnabled;
                this.mainMenu2010Background.biGroupPage2010.IsEnabled = StiDesignerSLOptions.MainMenu.PageEnabled;
                this.mainMenu2010Background.biPageSaveAs2010.IsEnabled = StiDesignerSLOptions.MainMenu.SavePageAsEnabled;
                this.mainMenu2010Background.biPageOpen2010.IsEnabled = StiDesignerSLOptions.MainMenu.OpenPageEnabled;
                this.mainMenu2010Background.biPageDelete2010.IsEnabled = StiDesignerSLOptions.MainMenu.DeletePageEnabled;
                this.mainMenu2010Background.biGroupDesigner2010.IsEnabled = StiDesignerSLOptions.MainMenu.DesignerEnabled;
                this.mainMenu2010Background.biOptions2010.IsEnabled = StiDesignerSLOptions.MainMenu.OptionsEnabled;
                this.mainMenu2010Background.biExit2010.IsEnabled = StiDesignerSLOptions.MainMenu.ExitEnabled;

                // Called after every flag is assigned, so it sees the final enabled state of each
                // item.
                this.mainMenu2010Background.CheckEnabledMenuItem();
            }
            #endregion

            #region MainTabPage buttons

            // Reapplies visibility, so a ShowMainMenu value set before configuration still holds
            // afterwards.
            this.SetShowMainMenu();
            #endregion
        }

        /// <summary>
        /// Shows or collapses the main button and separator1 together. Collapsed also frees the
        /// space they take in the layout.
        /// </summary>
        private void SetShowMainMenu()
        {
            if (this.showMainMenu)
            {
                this.biMainButton.Visibility = Visibility.Visible;
                this.biMainButton.Visibility = Visibility.Visible;
                this.separator1.Visibility = Visibility.Visible;
            }
            else
            {
                this.biMainButton.Visibility = Visibility.Collapsed;
                this.biMainButton.Visibility = Visibility.Collapsed;
                this.separator1.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

    }
}
