/*
 * Builds and maintains the WPF report designer's main menu bar (File, Edit, View and Help) and
 * forwards each menu command to the designer's StiActions handlers. Init reads a set of Show*
 * switches, most of them stored in StiOptions.Designer.MainMenu, and creates items through
 * AddRootMenuItem and AddMenuItem. Those methods register every item in a table keyed by a string
 * ID, so later calls can find the same item again. After Init, the designer's RefreshDesigner
 * event drives Refresh, which enables, checks and relabels items by ID to match the current
 * report, page, undo history and recent-file list. Localize and SetLocalization rewrite item
 * texts, and the Invoke* methods let other code run the same commands without a click.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// A designer init service whose Init has to run before the Refresh, Localize and Invoke
    /// methods do anything useful, since all of them work on menu items and on the Designer set up
    /// there. Almost every Show* parameter below reads and writes StiOptions.Designer.MainMenu
    /// rather than a field of this instance. The exceptions are ShowViewPanels and the obsolete
    /// switches backed by private fields, which keep their value per instance.
    /// </summary>
    public class StiWpfMainMenuService : StiWpfDesignerInitService
    {
        #region Fields

        /// <summary>
        /// Internal flag that InvokePaste(bool) sets to the caller's value for the length of one
        /// paste call and then puts back; true is its resting value between calls.
        /// </summary>
        internal bool pasteUndoRedoSave = true;

        /// <summary>
        /// Backing value for the obsolete MainMenuType property; it starts as Enhanced, matching
        /// that property's DefaultValue attribute.
        /// </summary>
        private StiMainMenuType mainMenuType = StiMainMenuType.Enhanced;

        /// <summary>
        /// Backing values for the obsolete lock switches; both start true, matching the
        /// DefaultValue attributes on their properties.
        /// </summary>
        private bool showViewLockToolbars = true;
        private bool showViewLockDockingPanels = true;

        /// <summary>
        /// Backing value for the obsolete ShowHelpTipOfTheDay property; like the other obsolete
        /// switches it lives on the instance, not in StiOptions.
        /// </summary>
        private bool showHelpTipOfTheDay = true;
        #endregion

        #region Collections

        /// <summary>
        /// Dictionary for services and menus.
        /// </summary>
        private Hashtable serviceToMenu = new Hashtable();

        /// <summary>
        /// Dictionary for services and menus.
        /// </summary>
        private Hashtable menuToService = new Hashtable();

        /// <summary>
        /// Dictionary for MenuItems and RecentFilesIndex.
        /// </summary>
        private Hashtable menuItemToRecentFilesIndex = new Hashtable();


        /// <summary>
        /// Separator that Init places in front of the first recent-file slot; it stays null when
        /// ShowFileRecentFiles is off.
        /// </summary>
        private StiMenuItemSeparator recentFilesSeparator1;
        /// <summary>
        /// Separator in front of the Exit item, kept here because separators get no ID in MenuItems
        /// and this field is the only way to reach it later. RefreshRecentFiles collapses it when
        /// no recent files are shown and shows it otherwise. It stays null when ShowFileExit is
        /// off, which is why every use checks for null first.
        /// </summary>
        private StiMenuItemSeparator recentFilesSeparator2;

        #endregion

        #region Properties

        #region Service
        /// <summary>
        /// Copies the service through the base Clone, then gives the copy fresh, empty MenuItems
        /// and CreatedMenuItems tables. Whatever the base copy carried over, building or disposing
        /// the copy's menu then works on its own items only.
        /// </summary>
        public override object Clone()
        {
            var service = base.Clone() as StiWpfMainMenuService;

            service.MenuItems = new();
            service.CreatedMenuItems = new();

            return service;
        }
        /// <summary>
        /// The category name is looked up in the Services localization section on each read, so it
        /// follows the current UI language.
        /// </summary>
        public sealed override string ServiceCategory =>
            StiLocalization.Get("Services", "categoryDesigner");

        /// <summary>
        /// Gets type of the service.
        /// </summary>
        public sealed override Type ServiceType => typeof(StiWpfMainMenuService);

        public override void Dispose()
        {
            // Empties every lookup table the service keeps, including the map from recent-file
            // items to slot numbers, before the base Dispose runs.
            serviceToMenu.Clear();
            menuToService.Clear();
            menuItemToRecentFilesIndex.Clear();
            CreatedMenuItems.Clear();
            MenuItems.Clear();
            base.Dispose();
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Menu type of the designer.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [Obsolete("'MainMenuType' property is obsolete.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DefaultValue(StiMainMenuType.Enhanced)]
        [StiCategory("Parameters")]
        public StiMainMenuType MainMenuType
        {
            get
            {
                return mainMenuType;
            }
            set
            {
                mainMenuType = value;
            }
        }

        #region File
        /// <summary>
        /// Gets or sets value indicates that 'File' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFile
        {
            get
            {
                // Like the other Show* switches below, this getter and setter go straight to
                // StiOptions.Designer.MainMenu. A value set here is what Init reads the next time
                // it builds the menu; the setter itself neither adds nor removes items.
                return StiOptions.Designer.MainMenu.ShowFile;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFile = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->New' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportNew
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportNew;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportNew = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->New page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFilePageNew
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFilePageNew;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFilePageNew = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->New form' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileFormNew
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileFormNew;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileFormNew = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Open' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportOpen
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportOpen;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportOpen = value;
            }
        }

        /// <summary>
        /// Obsolete, always returns false.
        /// </summary>
        [Obsolete("Property 'ShowFileReportOpenFromGoogleDocs' is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowFileReportOpenFromGoogleDocs
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Open page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFilePageOpen
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFilePageOpen;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFilePageOpen = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Save' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportSave
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportSave;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportSave = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Save As' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportSaveAs
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportSaveAs;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportSaveAs = value;
            }
        }

        /// <summary>
        /// Obsolete, always returns false.
        /// </summary>
        [Obsolete("Property 'ShowFileReportSaveAsToGoogleDocs' is not used more!")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowFileReportSaveAsToGoogleDocs
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Save page As' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFilePageSaveAs
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFilePageSaveAs;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFilePageSaveAs = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Delete page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFilePageDelete
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFilePageDelete;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFilePageDelete = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Preview' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportPreview
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportPreview;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportPreview = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Page Setup' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFilePageSetup
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFilePageSetup;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFilePageSetup = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Report Setup' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileReportSetup
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileReportSetup;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileReportSetup = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Select Language' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSelectLanguage
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowSelectLanguage;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowSelectLanguage = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Recent Files' menu items are displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileRecentFiles
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileRecentFiles;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileRecentFiles = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'File->Exit' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFileExit
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowFileExit;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowFileExit = value;
            }
        }
        #endregion

        #region Edit

        /// <summary>
        /// Gets or sets value indicates that 'Edit'  menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEdit
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEdit;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEdit = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Undo' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditUndo
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditUndo;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditUndo = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Redo' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditRedo
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditRedo;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditRedo = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Cut' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditCut
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditCut;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditCut = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Copy' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditCopy
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditCopy;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditCopy = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Paste' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditPaste
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditPaste;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditPaste = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Delete' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditDelete
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditDelete;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditDelete = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Edit->Select All' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditSelectAll
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditSelectAll;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditSelectAll = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Clear Contents' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditClearContents
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowEditClearContents;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowEditClearContents = value;
            }
        }
        #endregion

        #region View

        /// <summary>
        /// Gets or sets value indicates that 'View'  menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowView
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowView;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowView = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Single Page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewNormal
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewNormal;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewNormal = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Page Break Preview' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewPageBreakPreview
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewPageBreakPreview;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewPageBreakPreview = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Show Grid' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewShowGrid
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewShowGrid;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewShowGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Align to Grid' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewAlignToGrid
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewAlignToGrid;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewAlignToGrid = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Show Headers' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewShowHeaders
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewShowHeaders;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewShowHeaders = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Show Rulers' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewShowRulers
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewShowRulers;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewShowRulers = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Show Order' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewShowOrder
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewShowOrder;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewShowOrder = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Lock Toolbars' menu item is displayed.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Obsolete("'ShowViewLockToolbars' property is not used more.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowViewLockToolbars
        {
            get
            {
                return showViewLockToolbars;
            }
            set
            {
                showViewLockToolbars = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Lock Docking Panels' menu item is displayed.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Obsolete("'ShowViewLockDockingPanels' property is not used more.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowViewLockDockingPanels
        {
            get
            {
                return showViewLockDockingPanels;
            }
            set
            {
                showViewLockDockingPanels = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Toolbars' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewToolbars
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowViewToolbars;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowViewToolbars = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'View->Panels' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowViewPanels { get; set; } = false;

        /// <summary>
        /// Gets or sets value indicates that 'View->Options' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowToolsOptions
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowToolsOptions;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowToolsOptions = value;
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Gets or sets value indicates that 'Help'  menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowHelp
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowHelp;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowHelp = value;
            }
        }

        /// <summary>
        /// page for which you need to take the Product Home Page
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue("https://www.vendor.example/")]
        [StiCategory("Parameters")]
        public string ProductHomePage
        {
            get
            {
                // The getter and setter use the WPF variant of the option, ProductHomePageWPF.
                // FaqPage below likewise uses FaqPageWPF, while Support and SupportPage use
                // options without that suffix.
                return StiOptions.Designer.MainMenu.ProductHomePageWPF;
            }
            set
            {
                StiOptions.Designer.MainMenu.ProductHomePageWPF = value;
            }
        }

        /// <summary>
        /// page for which you need to take the Faq Page
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue("https://www.vendor.example/en/faq/reports-wpf")]
        [StiCategory("Parameters")]
        public string FaqPage
        {
            get
            {
                return StiOptions.Designer.MainMenu.FaqPageWPF;
            }
            set
            {
                StiOptions.Designer.MainMenu.FaqPageWPF = value;
            }
        }

        /// <summary>
        /// Gets or sets the support address.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue("mailto:support@vendor.example")]
        [StiCategory("Parameters")]
        public string Support
        {
            get
            {
                return StiOptions.Designer.MainMenu.Support;
            }
            set
            {
                StiOptions.Designer.MainMenu.Support = value;
            }
        }

        /// <summary>
        /// page for which you need to take the Support
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue("https://www.vendor.example/en/support")]
        [StiCategory("Parameters")]
        public string SupportPage
        {
            get
            {
                return StiOptions.Designer.MainMenu.SupportPage;
            }
            set
            {
                StiOptions.Designer.MainMenu.SupportPage = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->Product Home Page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowHelpProductHomePage
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowHelpProductHomePage;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowHelpProductHomePage = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->FAQ Page' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowHelpFaqPage
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowHelpFaqPage;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowHelpFaqPage = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->Support' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowHelpSupport
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowHelpSupport;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowHelpSupport = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->Contents' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCustomHelp
        {
            get
            {
                // Unlike its neighbours, this switch lives in StiOptions.Designer.CustomHelp, the
                // same options group whose InvokeRunCustomHelp runs when the Help contents item is
                // clicked.
                return StiOptions.Designer.CustomHelp.ShowCustomHelp;
            }
            set
            {
                StiOptions.Designer.CustomHelp.ShowCustomHelp = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->Tip of the day' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        [Obsolete("Form 'Tip of th Day' is not used more.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShowHelpTipOfTheDay
        {
            get
            {
                return showHelpTipOfTheDay;
            }
            set
            {
                showHelpTipOfTheDay = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicates that 'Help->About' menu item is displayed.
        /// </summary>
        [StiServiceParamAttribute]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowHelpAboutProgramm
        {
            get
            {
                return StiOptions.Designer.MainMenu.ShowHelpAboutProgramm;
            }
            set
            {
                StiOptions.Designer.MainMenu.ShowHelpAboutProgramm = value;
            }
        }
        #endregion

        #endregion

        #endregion

        #region Methods

        #region MenuItems methods

        /// <summary>
        /// Starts a menu build from nothing. It removes every item from the designer's menu bar and
        /// forgets all ID mappings, so the AddRootMenuItem and AddMenuItem calls that follow create
        /// new StiMenuItem objects instead of reusing those from an earlier Init.
        /// </summary>
        protected virtual void InitMenuItems()
        {
            Designer.menuDesigner.Items.Clear();
            MenuItems.Clear();
        }

        /// <summary>
        /// ID table for all menu items. Each string ID maps to one StiMenuItem, whether it is a
        /// root menu such as miFile or a submenu item; separators are never stored here.
        /// </summary>
        protected Hashtable MenuItems = new Hashtable();

        /// <summary>
        /// Every StiMenuItem that GetMenuItem creates is appended here, including items for IDs
        /// that never end up in a visible menu; Dispose empties the list.
        /// </summary>
        protected ArrayList CreatedMenuItems = new ArrayList();

        /// <summary>
        /// Lookup-or-create: returns the item registered under itemID, or makes a new detached
        /// StiMenuItem and registers it. Because of this, every Set* method accepts IDs whose items
        /// were never added to a menu, for example items hidden by a Show* switch. Such a call
        /// quietly changes an item nobody sees instead of failing.
        /// </summary>
        internal StiMenuItem GetMenuItem(string itemID)
        {
            // The Hashtable indexer returns null for a missing key, and the as cast also gives
            // null for a value that is not a StiMenuItem, so both cases lead to creation below.
            var item = MenuItems[itemID] as StiMenuItem;
            if (item == null)
            {
                item = new StiMenuItem();
                CreatedMenuItems.Add(item);
                MenuItems[itemID] = item;
            }

            return item;
        }

        /// <summary>
        /// Adds main menu item.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        /// <param name="text">Text of a menu item.</param>
        public virtual StiMenuItem AddRootMenuItem(string rootID, string text)
        {
            return AddRootMenuItem(rootID, text, null);
        }

        /// <summary>
        /// Adds main menu item.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        /// <param name="text">Text of a menu item.</param>
        /// <param name="clickHandler">Handler of the submenu opened event of a menu item.</param>
        public virtual StiMenuItem AddRootMenuItem(string rootID, string text, RoutedEventHandler clickHandler)
        {
            var miRoot = GetMenuItem(rootID);
            // The incoming text uses an ampersand to mark the access key, while WPF headers use an
            // underscore. For example, a text of "&File" becomes "_File", so Alt+F opens that
            // menu.
            miRoot.Header = text.Replace("&", "_");

            // This handler runs each time the submenu opens, not on a click; Init passes
            // miFile_Checked here for the File menu.
            if (clickHandler != null)
                miRoot.SubmenuOpened += clickHandler;

            // Root items are appended to the menu bar in call order, so Init's order of File,
            // Edit, View and Help is the order the user sees.
            Designer.menuDesigner.Items.Add(miRoot);

            return miRoot;
        }

        /// <summary>
        /// Adds submenu item.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        /// <param name="itemID">String ID of a sub menu item.</param>
        /// <param name="text">Text of a menu item.</param>
        /// <param name="handler">Handler of the click event of a menu item.</param>
        public virtual StiMenuItem AddMenuItem(string rootID, string itemID, string text, RoutedEventHandler handler)
        {
            // The null is cast to StiScaleImage so the call picks the scale-image overload; a bare
            // null would match both the StiScaleImage and the UIElement overloads.
            return AddMenuItem(rootID, itemID, text, (StiScaleImage)null, handler);
        }

        /// <summary>
        /// Adds submenu item.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        /// <param name="itemID">String ID of a sub menu item.</param>
        /// <param name="text">Text of a menu item.</param>
        /// <param name="scaleImage">Image of a menu item.</param>
        /// <param name="handler">Handler of the click event of a menu item.</param>
        public virtual StiMenuItem AddMenuItem(string rootID, string itemID, string text, StiScaleImage scaleImage, RoutedEventHandler handler)
        {
            // A null scaleImage gives a null icon through the null-conditional call, so the item
            // is created without an image.
            return AddMenuItem(rootID, itemID, text, scaleImage?.ToImage(), handler);
        }

        /// <summary>
        /// Adds submenu item.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        /// <param name="itemID">String ID of a sub menu item.</param>
        /// <param name="text">Text of a menu item.</param>
        /// <param name="image">Image of a menu item.</param>
        /// <param name="handler">Handler of the click event of a menu item.</param>
        public virtual StiMenuItem AddMenuItem(string rootID, string itemID, string text, UIElement image, RoutedEventHandler handler)
        {
            // The parent is found by ID with the same lookup-or-create rule, so it can be a root
            // menu or an ordinary item added earlier. Init nests the language list, the toolbar
            // list and the panel list this way under miFileSelectLanguage, miViewToolbars and
            // miViewPanels.
            var miRoot = GetMenuItem(rootID);

            var miItem = GetMenuItem(itemID);
            // Header and Icon are always overwritten, so a null image removes any icon the reused
            // item already had.
            miItem.Header = text.Replace("&", "_");
            miItem.Icon = image;
            // The handler is detached first, so a rebuild that adds the same ID again keeps one
            // Click subscription.
            if (handler != null)
            {
                miItem.Click -= handler;
                miItem.Click += handler;
            }

            // The item is appended at the end of the parent's list, so the order of items in a
            // submenu is the order of the Add calls.
            miRoot.Items.Add(miItem);

            return miItem;
        }

        /// <summary>
        /// Adds submenu item separator.
        /// </summary>
        /// <param name="rootID">String ID of a root menu item.</param>
        public virtual StiMenuItemSeparator AddMenuSeparator(string rootID)
        {
            // Each call makes a new separator that is not registered in MenuItems. The return
            // value is the only handle to it, which is how Init keeps the two recent-file
            // separators.
            var miRoot = GetMenuItem(rootID);
            var miItem = new StiMenuItemSeparator();
            miRoot.Items.Add(miItem);

            return miItem;
        }

        /// <summary>
        /// Sets the Checked property value of a submenu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="checkedValue">New value of the Сhecked property.</param>
        public virtual void SetMenuChecked(string itemID, bool checkedValue)
        {
            // Assigns only on a change, leaving IsChecked untouched when it already has the wanted
            // value.
            var miItem = GetMenuItem(itemID);
            if (miItem.IsChecked != checkedValue)
                miItem.IsChecked = checkedValue;
        }

        /// <summary>
        /// Sets the Tag() property value of a submenu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="value">New value of the Tag property.</param>
        public virtual void SetMenuTag(string itemID, object value)
        {
            var miItem = GetMenuItem(itemID);
            // Tags carry the data that click handlers read back: a toolbar or panel service, a
            // language file name, or a recent-file entry.
            miItem.Tag = value;
        }

        /// <summary>
        /// Reads the Tag from a handler's sender. The sender must be a StiMenuItem, as it is for
        /// clicks on items built by AddMenuItem.
        /// </summary>
        public virtual object GetMenuTag(object item)
        {
            var miItem = item as StiMenuItem;
            return miItem.Tag;
        }

        /// <summary>
        /// Sets the Enabled() property value of a submenu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="enabledValue">New value of the Enabled property.</param>
        public virtual void SetMenuEnabled(string itemID, bool enabledValue)
        {
            var miItem = GetMenuItem(itemID);
            // Same change-only assignment as SetMenuChecked, applied to IsEnabled.
            if (miItem.IsEnabled != enabledValue)
                miItem.IsEnabled = enabledValue;
        }

        /// <summary>
        /// Sets the Visible()property value of a submenu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="visibleValue">New value of the Visible property.</param>
        public virtual void SetMenuVisible(string itemID, bool visibleValue)
        {
            var miItem = GetMenuItem(itemID);
            // Hidden items use Collapsed rather than Hidden, so they take no room in the drop-down
            // and the list closes up around them.
            miItem.Visibility = visibleValue ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Sets the Text property value of a menu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="text">New value of the Text property.</param>
        public virtual void SetMenuText(string itemID, string text)
        {
            var miItem = GetMenuItem(itemID);
            // The stored header already has its ampersands replaced, so the comparison only
            // matches text without an ampersand or text the caller converted first. For example,
            // after SetMenuText(id, "&Save") the header is "_Save". A second call with "&Save"
            // differs and assigns "_Save" again, while a call with "_Save" is skipped. Localize
            // passes converted text, so unchanged labels are skipped there.
            if ((string)miItem.Header != text)
            {
                miItem.Header = text.Replace("&", "_");
            }
        }

        /// <summary>
        /// Sets the Icon property value of a menu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="scaleImage">New value of the Icon property.</param>
        public virtual void SetMenuIcon(string itemID, StiScaleImage scaleImage)
        {
            var miItem = GetMenuItem(itemID);
            // A null image leaves the current icon in place, unlike AddMenuItem, which clears it.
            if (scaleImage != null)
                miItem.Icon = scaleImage.ToImage();
        }

        /// <summary>
        /// Sets the ToolTip property value of a menu item.
        /// </summary>
        /// <param name="itemID">String ID of a  menu item.</param>
        /// <param name="toolTip">New value of the ToolTip property.</param>
        public virtual void SetMenuToolTip(string itemID, string toolTip)
        {
            var miItem = GetMenuItem(itemID);
            if ((string)miItem.ToolTip != toolTip)
            {
                // Tooltips get the same ampersand-to-underscore change as headers.
                // RefreshRecentFiles uses the tooltip to show a recent file's full path.
                miItem.ToolTip = toolTip.Replace("&", "_");
            }
        }

        public virtual void ClearMenuItems(string itemID)
        {
            // Unlike the Set* methods, this indexes MenuItems directly with a cast, so itemID must
            // already be registered. BuildSelectLanguageMenuItem relies on Init having added
            // miFileSelectLanguage first.
            var miItem = (StiMenuItem)MenuItems[itemID];
            miItem.Items.Clear();
        }

        /// <summary>
        /// Init hooks this to the View menu's SubmenuOpened event, so toolbar check marks are
        /// resynced each time the menu drops down and pick up visibility changes made outside the
        /// menu.
        /// </summary>
        private void ViewMenuItem_PopupOpen(object sender, RoutedEventArgs e)
        {
            RefreshToolbars();
            RefreshPanels();
        }

        #endregion

        #region Documents menu

        #region Dictionary
        /// <summary>
        /// Registers new report.
        /// </summary>
        /// <param name="report">New report.</param>
        internal void RegNewReport(StiReport report)
        {
            // Passes a newly created report, together with the designer, to the main-menu actions.
            StiActions.MainMenu.InvokeRegNewReport(Designer, report);
        }
        #endregion
        #endregion

        #region Menu ItemClick event handlers

        /// <summary>
        /// The click handlers from here on forward to StiActions with the current Designer and
        /// ignore their sender and arguments. That is why the Invoke methods at the end can call
        /// them with a null sender.
        /// </summary>
        private void miReportNew_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeReportNew(Designer);
        }

        private void miPageNew_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageNew(Designer);
        }

        private void miFormNew_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeFormNew(Designer);
        }

        private void miReportOpen_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeReportOpen(Designer);
        }

        private void miPageOpen_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageOpen(Designer);
        }

        private void miReportSave_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeReportSave(Designer);
        }

        private void miReportSaveAs_Click(object sender, EventArgs e)
        {
            // Save As passes FromSaveAsMenuItem as the save source, and InvokeReportSaveAs passes
            // the same value.
            StiActions.MainMenu.InvokeReportSaveAs(Designer, StiSaveEventSource.FromSaveAsMenuItem);
        }

        private void miPageSaveAs_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageSaveAs(Designer);
        }

        private void miPageDelete_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageDelete(Designer);
        }

        private void miReportPreview_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeReportPreview(Designer);
        }

        private void miCheckIssues_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeCheckIssues(Designer);
        }

        private void miPageSetup_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokePageSetup(Designer);
        }

        private void miReportSetup_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeReportSetup(Designer);
        }

        private void OnSelectLanguageClick(object sender, EventArgs e)
        {
            // The Tag holds the bare language file name set by BuildSelectLanguageMenuItem. The
            // Default item never gets a tag, so its Tag is null and SetLocalization then falls
            // back to the built-in language.
            var item = sender as StiMenuItem;
            var filePath = item.Tag as string;
            SetLocalization(filePath);
        }

        private void miRecentFile_Click(object sender, EventArgs e)
        {
            // menuItemToRecentFilesIndex maps each slot item to its fixed position, 0 to 14, and
            // is filled in Init. The index is applied to the recent-file list as it stands at
            // click time. For example, slot 2 opens whatever entry is third in
            // StiRecent.Current.RecentFiles at that moment.
            var index = (int)menuItemToRecentFilesIndex[sender];
            StiActions.MainMenu.InvokeRecentFile(Designer, StiRecent.Current.RecentFiles[index]);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeExit(Designer);
        }

        private void miUndo_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeUndo(Designer);
        }

        private void miRedo_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeRedo(Designer);
        }

        private void miCut_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeCut(Designer);
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeCopy(Designer);
        }

        private void miPaste_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokePaste(Designer);
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeDelete(Designer);
        }

        private void miSelectAll_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeSelectAll(Designer);
        }

        private void miClearContents_Click(object sender, EventArgs e)
        {
            // Clear Contents goes through the Font action group, not the Clipboard group.
            StiActions.Font.InvokeClearContents(Designer);
        }

        private void miNormal_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeNormal(Designer);
        }

        private void miPageBreakPreview_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokePageBreakPreview(Designer);
        }

        private void miShowGrid_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeShowGrid(Designer); 
        }

        private void miAlignToGrid_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeAlignToGrid(Designer);
        }

        private void miShowHeaders_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeShowHeaders(Designer);
        }

        private void miShowRulers_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeShowRulers(Designer);
        }

        private void miShowOrder_Click(object sender, EventArgs e)
        {
            StiActions.ViewOptions.InvokeShowOrder(Designer);
        }

        protected virtual void miToolbarSelect_Click(object sender, EventArgs e)
        {
            // The Tag is the toolbar service stored by CreateToolbars. The toolbar's visibility is
            // flipped between Visible and Collapsed, then the designer parameters are saved and
            // the designer refreshed.
            var service = (StiWpfToolbarService)GetMenuTag(sender);
            var visible = service.ToolBar.Visibility == Visibility.Visible;
            service.ToolBar.Visibility = !visible ? Visibility.Visible : Visibility.Collapsed;
            Designer.SaveDesignerParam();
            Designer.Refresh();
        }

        protected virtual void miPanelSelect_Click(object sender, EventArgs e)
        {
            // The item's IsMouseOver state is inverted and passed to PanelSelect as the
            // onlyActivate flag, together with the panel service kept in the Tag.
            var button = sender as StiMenuItem;

            PanelSelect(GetMenuTag(sender) as StiWpfPanelService, !button.IsMouseOver);
        }

        private void miOptions_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeOptions(Designer);
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeAbout(Designer);
        }

        private void miProductHomePage_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeProductHomePage(Designer);
        }

        private void miSupport_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeSupportPage(Designer);
        }

        private void miFAQPage_Click(object sender, EventArgs e)
        {
            StiActions.MainMenu.InvokeFAQPage(Designer);
        }

        private void miHelpContexts_Click(object sender, EventArgs e)
        {
            // Help contents runs the custom help hook from StiOptions.Designer.CustomHelp instead
            // of a StiActions command.
            StiOptions.Designer.CustomHelp.InvokeRunCustomHelp(Designer);
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Handler for the designer's RefreshDesigner event, subscribed at the end of Init. It
        /// first updates the Edit items, the recent files and the View check marks. It then sets
        /// the File and Tools item states from the report: page designer mode turns off
        /// report-level commands, and a null report disables nearly everything.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            // Returns before touching any item when the designer has no main menu.
            if (!Designer.IsMainMenuPresent)
                return;

            RefreshEditMenu();
            RefreshRecentFiles();
            RefreshReportOptions();
            // Delete Page needs more than one page. With one page it is disabled, so the last page
            // cannot be removed; with two pages it is enabled. The page-designer branch below may
            // still set it to false.
            SetMenuEnabled("miFilePageDelete", Report != null && Report.Pages.Count > 1);

            // In page designer mode, report-wide commands are switched off. The if/else below also
            // runs in this case and takes its else branch, so the report items listed there are
            // disabled a second time.
            if (Report != null && Report.IsPageDesigner)
            {
                SetMenuEnabled("miFileRecentFile1", false);
                SetMenuEnabled("miFileRecentFile2", false);
                SetMenuEnabled("miFileRecentFile3", false);
                SetMenuEnabled("miFileRecentFile4", false);
                SetMenuEnabled("miFileReportPreview", false);
                SetMenuEnabled("miFileReportNew", false);
                SetMenuEnabled("miFileReportOpen", false);
                SetMenuEnabled("miFileReportSave", false);
                SetMenuEnabled("miFileReportSaveAs", false);
                SetMenuEnabled("miFileReportSetup", false);
                SetMenuEnabled("miCheckIssues", false);
                SetMenuEnabled("miFilePageDelete", false);
                SetMenuEnabled("miFilePageNew", false);
                SetMenuEnabled("miFileFormNew", false);
            }

            // Only a report that is not in page designer mode enables the report commands. The
            // else branch covers both a null report and page designer mode.
            if (Report != null && !Report.IsPageDesigner)
            {
                SetMenuEnabled("miFilePageNew", true);
                SetMenuEnabled("miFileFormNew", true);
                SetMenuEnabled("miFileReportPreview", true);
                SetMenuEnabled("miFilePageOpen", true);
                SetMenuEnabled("miFileReportSave", true);
                SetMenuEnabled("miFileReportSaveAs", true);
                SetMenuEnabled("miFilePageSaveAs", true);
                SetMenuEnabled("miFileReportSetup", true);
            }
            else
            {
                SetMenuEnabled("miFilePageNew", false);
                SetMenuEnabled("miFileFormNew", false);
                SetMenuEnabled("miFileReportPreview", false);
                SetMenuEnabled("miFilePageOpen", false);
                SetMenuEnabled("miFileReportSave", false);
                SetMenuEnabled("miFileReportSaveAs", false);
                SetMenuEnabled("miFilePageSaveAs", false);
                SetMenuEnabled("miFileReportSetup", false);
                SetMenuEnabled("miCheckIssues", false);
            }

            // The Tools and Options items follow the same rule as the report commands: they are
            // enabled only for a loaded report that is outside page designer mode.
            SetMenuEnabled("miToolsDataStore", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miToolsPagesManager", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miToolsServicesConfigurator", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miViewOptions", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miEditClearContents", Report != null && !Report.IsPageDesigner);
            // Language selection only needs a loaded report, so it stays available in page
            // designer mode.
            SetMenuEnabled("miFileSelectLanguage", Report != null);
        }

        /// <summary>
        /// Resyncs the check marks in the Toolbars submenu. It filters services exactly as
        /// CreateToolbars does and rebuilds the same "ToolBar" + ServiceName ID, so each check mark
        /// lands on the item created there. Nothing is done when the View menu or its Toolbars
        /// entry is switched off.
        /// </summary>
        public virtual void RefreshToolbars()
        {
            if (ShowViewToolbars && ShowView)
            {
                var services = StiWpfToolbarService.GetToolbarServices(Designer);
                foreach (StiWpfToolbarService service in services)
                {
                    if (service.ServiceEnabled && service.ToolBar != null && service is not StiWpfToolboxToolbarService)
                    {
                        string id = "ToolBar" + service.ServiceName;
                        SetMenuChecked(id, service.ToolBar.Visibility == Visibility.Visible);
                    }
                }
            }
        }

        public virtual void RefreshPanels()
        {
            if (ShowViewPanels && ShowView)
            {
                var services = StiWpfPanelService.GetPanelServices(Designer);
                foreach (StiWpfPanelService service in services)
                {
                    string id = service.GetType().ToString();
                }
            }
        }

        /// <summary>
        /// Brings the Edit items, Page Setup, the undo and redo labels, and the window title up to
        /// date; Refresh calls it first.
        /// </summary>
        public virtual void RefreshEditMenu()
        {
            #region Edit
            // While a tab at or past PageCodeIndex is selected, or no page view exists, all
            // clipboard items are disabled. Otherwise each item asks the matching
            // StiActions.Clipboard.States check. Each call is skipped when that item's Show switch
            // is off.
            if (Designer.tabControlDesigner.SelectedIndex >= Designer.PageCodeIndex || Designer.PageView.GetCurrentPageView() == null)
            {
                if (ShowEditCut) SetMenuEnabled("miEditCut", false);
                if (ShowEditCopy) SetMenuEnabled("miEditCopy", false);
                if (ShowEditPaste) SetMenuEnabled("miEditPaste", false);
                if (ShowEditDelete) SetMenuEnabled("miEditDelete", false);
                if (ShowEditSelectAll) SetMenuEnabled("miEditSelectAll", false);
            }
            else
            {
                if (ShowEditCut) SetMenuEnabled("miEditCut", StiActions.Clipboard.States.CanCut(Designer));
                if (ShowEditCopy) SetMenuEnabled("miEditCopy", StiActions.Clipboard.States.CanCopy(Designer));
                if (ShowEditPaste) SetMenuEnabled("miEditPaste", StiActions.Clipboard.States.CanPaste(Designer));
                if (ShowEditDelete) SetMenuEnabled("miEditDelete", StiActions.Clipboard.States.CanDelete(Designer));
                if (ShowEditSelectAll) SetMenuEnabled("miEditSelectAll", StiActions.Clipboard.States.CanSelectAll(Designer));
            }

            //FilePageSetup
            if (ShowFilePageSetup)
            {
                // Page Setup is disabled for a page that implements IStiForm and when no report is
                // loaded; it is enabled for every other page.
                if (Report != null && Designer.Report.GetCurrentPage() is IStiForm)
                    SetMenuEnabled("miFilePageSetup", false);
                else if (Report != null)
                    SetMenuEnabled("miFilePageSetup", true);
                else SetMenuEnabled("miFilePageSetup", false);
            }

            // Undo and redo follow the same tab rule but not the page-view check, so they can stay
            // enabled while GetCurrentPageView returns null.
            if (Designer.tabControlDesigner.SelectedIndex >= Designer.PageCodeIndex)
            {
                if (ShowEditUndo) SetMenuEnabled("miEditUndo", false);
                if (ShowEditRedo) SetMenuEnabled("miEditRedo", false);
            }
            else
            {
                if (ShowEditUndo) SetMenuEnabled("miEditUndo", StiActions.Clipboard.States.CanUndo(Designer));
                if (ShowEditRedo) SetMenuEnabled("miEditRedo", StiActions.Clipboard.States.CanRedo(Designer));

                #region Undo Text
                if (ShowEditUndo && Designer.tabControlDesigner.SelectedIndex < Designer.PageCodeIndex)
                {
                    if (Designer.UndoRedo != null && Designer.UndoRedo.CanUndo)
                    {
                        // The label is the localized Undo text with its ampersands removed, not
                        // turned into underscores, followed by the description of the undo step,
                        // so the combined label has no access key. Collapsing the item and showing
                        // it again leaves it visible, whatever its previous state.
                        SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", "") + " " + Designer.UndoRedo.UndoText);
                        SetMenuVisible("miEditUndo", false);
                        SetMenuVisible("miEditUndo", true);
                    }
                    else
                    {
                        // With nothing to undo, the label switches to the separate localized
                        // cannot-undo text, and visibility is left as it was.
                        SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditCantUndo"));
                    }
                }
                #endregion

                #region Redo Text
                if (ShowEditRedo && Designer.tabControlDesigner.SelectedIndex < Designer.PageCodeIndex)
                {
                    if (Designer.UndoRedo != null && Designer.UndoRedo.CanRedo)
                    {
                        // Redo is labelled the same way from RedoText, with the localized
                        // cannot-redo text as the fallback below.
                        SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", "") + " " + Designer.UndoRedo.RedoText);
                        SetMenuVisible("miEditRedo", false);
                        SetMenuVisible("miEditRedo", true);
                    }
                    else
                    {
                        SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditCantRedo"));
                    }
                }
                #endregion
            }

            #region Window Title
            // Only the part after the last backslash goes into the title. For example,
            // "C:\Reports\Sales.mrt" gives "Sales.mrt", and a name without a backslash is used
            // whole. The title is set only when the host window is a StiWpfDesigner.
            var fileName = Designer.ReportFileName;

            if (fileName.IndexOf("\\", StringComparison.InvariantCulture) != -1)
                fileName = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.InvariantCulture) + 1);

            var window = StiWindowHelper.FindWindow(Designer.DesignerControl as DependencyObject);
            if (window is StiWpfDesigner)
                window.Title = StiOptions.Designer.GetDesignerTitleWithMask(fileName);
            #endregion

            #endregion
        }

        /// <summary>
        /// Updates list of recent files.
        /// </summary>
        public virtual void RefreshRecentFiles()
        {
            #region Recent files
            // Fills the fixed fifteen recent-file slots, miFileRecentFile0 to miFileRecentFile14,
            // that Init created. The shown count is forced to zero when the switch is off, when no
            // report is loaded, or when the report is in page designer mode. In that case every
            // slot is hidden, and the method returns before reading any entry.
            var recentFiles = StiRecent.Current.RecentFiles;
            var count = recentFiles.Count;

            if (!ShowFileRecentFiles)
                count = 0;

            if (Report == null || Report.IsPageDesigner)
                count = 0;

            // With no entries, the separator in front of Exit is collapsed; with entries, it is
            // shown again.
            if (count == 0)
            {
                for (int iterMaxRecents = 0; iterMaxRecents < 15; iterMaxRecents++)
                {
                    SetMenuVisible("miFileRecentFile" + iterMaxRecents.ToString(), false);
                }
                if (recentFilesSeparator2 != null)
                    recentFilesSeparator2.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (recentFilesSeparator2 != null)
                    recentFilesSeparator2.Visibility = Visibility.Visible;
            }

            // The same condition as above, repeated to stop before the list is filled.
            if (Report == null || Report.IsPageDesigner)
                return;

            //Update list
            int index = 0;
            foreach (StiRecentFile recent in recentFiles)
            {
                string ind = index.ToString();

                // Each entry is paired with the slot at the same position. A list of more than
                // fifteen entries makes GetMenuItem create items for IDs from miFileRecentFile15
                // on, and those items are not part of any menu.
                var miItem = GetMenuItem("miFileRecentFile" + ind);

                // The global DisplayRecentFileInDesigner event supplies the text, tooltip and
                // visibility for the entry. Handlers of that event can therefore rename or hide
                // entries without changing the list itself.
                var args = StiOptions.Engine.GlobalEvents.InvokeDisplayRecentFileInDesigner(Designer, recent);

                string displayName;
                // The first nine entries get a numeric access key. For example, index 0 becomes
                // "&1 name", which SetMenuText turns into "_1 name", so Alt+1 picks it; index 9
                // and later get the plain name.
                if (index < 9)
                    displayName = string.Format("&{0} {1}", index + 1, args.DisplayName);
                else
                    displayName = args.DisplayName;

                SetMenuText("miFileRecentFile" + ind, displayName);
                SetMenuToolTip("miFileRecentFile" + ind, args.FileName);
                SetMenuVisible("miFileRecentFile" + ind, args.Visible);
                // The entry itself goes into the Tag, but clicks find the file through
                // menuItemToRecentFilesIndex instead.
                SetMenuTag("miFileRecentFile" + ind, recent);

                index++;
            }
            // Slots after the last entry are hidden, so a list that has shrunk since the previous
            // refresh leaves no stale items behind.
            for (int iterMaxRecents = index; iterMaxRecents < 15; iterMaxRecents++)
            {
                SetMenuVisible("miFileRecentFile" + iterMaxRecents.ToString(), false);
            }
            #endregion
        }

        /// <summary>
        /// Updates menu Designer options.
        /// </summary>
        public virtual void RefreshReportOptions()
        {
            // With a report loaded, the View check marks mirror Report.Info (grid, align to grid,
            // headers, rulers, order and view mode), and all seven items are enabled. Without a
            // report, the items are disabled and their check marks are left as they were.
            if (Report != null)
            {
                if (ShowViewShowGrid)
                    SetMenuChecked("miViewShowGrid", Report.Info.ShowGrid);

                if (ShowViewAlignToGrid)
                    SetMenuChecked("miViewAlignToGrid", Report.Info.AlignToGrid);

                if (ShowViewShowHeaders)
                    SetMenuChecked("miViewShowHeaders", Report.Info.ShowHeaders);

                if (ShowViewShowRulers)
                    SetMenuChecked("miViewShowRulers", Report.Info.ShowRulers);

                if (ShowViewShowOrder)
                    SetMenuChecked("miViewShowOrder", Report.Info.ShowOrder);

                // Normal and Page Break Preview both compare the single ViewMode value, so at most
                // one of them is checked.
                if (ShowViewNormal)
                    SetMenuChecked("miViewNormal", Designer.Report.Info.ViewMode == StiViewMode.Normal);

                if (ShowViewPageBreakPreview)
                    SetMenuChecked("miViewPageBreakPreview", Designer.Report.Info.ViewMode == StiViewMode.PageBreakPreview);

                SetMenuEnabled("miViewShowGrid", true);
                SetMenuEnabled("miViewAlignToGrid", true);
                SetMenuEnabled("miViewShowHeaders", true);
                SetMenuEnabled("miViewShowRulers", true);
                SetMenuEnabled("miViewShowOrder", true);
                SetMenuEnabled("miViewNormal", true);
                SetMenuEnabled("miViewPageBreakPreview", true);
                return;
            }

            SetMenuEnabled("miViewShowGrid", false);
            SetMenuEnabled("miViewAlignToGrid", false);
            SetMenuEnabled("miViewShowHeaders", false);
            SetMenuEnabled("miViewShowRulers", false);
            SetMenuEnabled("miViewShowOrder", false);
            SetMenuEnabled("miViewNormal", false);
            SetMenuEnabled("miViewPageBreakPreview", false);
        }
        #endregion

        #region Localization

        /// <summary>
        /// Switches the UI language and stores the choice in the settings under
        /// Localization/FileName. A null or empty name means the built-in language: the setting is
        /// cleared and the designer relocalized. Any other name is cut down to its file name and
        /// resolved against the localization directory. The language is applied, saved and the menu
        /// rebuilt only when GetParam reports a file name; otherwise nothing changes.
        /// </summary>
        public void SetLocalization(string localizationFile)
        {
            if (string.IsNullOrEmpty(localizationFile))
            {
                StiLocalization.Localization = string.Empty;

                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();

                UpdateLocalization();
                return;
            }

            var dir = StiOptions.Localization.GetDirectory();
            // Only the file name is kept, so the stored setting and StiLocalization.Localization
            // hold a bare name such as "de.xml". BuildSelectLanguageMenuItem compares against file
            // names in the same form to choose the checked item.
            localizationFile = Path.GetFileName(localizationFile);

            StiLocalization.GetParam(localizationFile, out string fileName, out string name, out string description, dir);
            if (!string.IsNullOrEmpty(fileName))
            {
                StiLocalization.Localization = localizationFile;

                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", localizationFile);
                StiSettings.Save();

                UpdateLocalization();
            }
        }

        /// <summary>
        /// Relocalizes the whole designer first, then rebuilds the language list so its check marks
        /// follow the new StiLocalization.Localization.
        /// </summary>
        private void UpdateLocalization()
        {
            Designer.LocalizeDesigner();
            BuildSelectLanguageMenuItem();
        }

        /// <summary>
        /// Rebuilds the submenu of miFileSelectLanguage. It adds a Default item, checked when no
        /// localization file is set, then one item per usable XML file in the localization
        /// directory, with a separator before the first of them.
        /// </summary>
        private void BuildSelectLanguageMenuItem()
        {
            ClearMenuItems("miFileSelectLanguage");

            // Any exception while reading the directory ends the build quietly and keeps the items
            // already added.
            try
            {
                AddMenuItem("miFileSelectLanguage", "DefaultLanguage", StiLocalization.Get("FormOptions", "Default"),
                    OnSelectLanguageClick);

                // An empty StiLocalization.Localization is the state SetLocalization leaves for
                // the built-in language.
                SetMenuChecked("DefaultLanguage", StiLocalization.Localization == string.Empty);

                var selectedLanguageFile = StiLocalization.Localization;
                var directory = StiOptions.Localization.GetDirectory();
                var info = new DirectoryInfo(directory);
                if (info.Exists)
                {
                    var files = info.GetFiles("*.xml");
                    var count = 0;
                    foreach (var file in files)
                    {
                        // Files whose names contain ".ext" or "server." are skipped and never
                        // listed.
                        if (file.Name.Contains(".ext") || file.Name.Contains("server."))
                            continue;

                        // GetParam reports a file name only for a usable file. Files without one
                        // are skipped and do not count toward the separator.
                        StiLocalization.GetParam(file.FullName, out string fileName, out string name, out string description, directory);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            // The separator goes in before the first listed language only, so a
                            // directory without usable files shows just the Default item.
                            if (count == 0)
                                AddMenuSeparator("miFileSelectLanguage");

                            // The item ID is built from the language name, while the check state
                            // and the Tag use the bare file name, the same form that
                            // SetLocalization stores.
                            string itemId = "Language" + name;
                            AddMenuItem("miFileSelectLanguage", itemId, name, OnSelectLanguageClick);
                            SetMenuChecked(itemId, file.Name == selectedLanguageFile);
                            SetMenuTag(itemId, file.Name);

                            count++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// After the base localization, rewrites every fixed menu text in the current language,
        /// then relabels panel and toolbar items and resyncs the toolbar check marks. Texts are
        /// converted to underscores before SetMenuText is called, so unchanged labels are
        /// recognised and skipped there.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            #region File
            SetMenuText("miFile", StiLocalization.Get("MainMenu", "menuFile").Replace("&", "_"));

            #region New
            SetMenuText("miFileReportNew", StiLocalization.Get("MainMenu", "menuFileReportNew").Replace("&", "_"));
            SetMenuText("miFilePageNew", StiLocalization.Get("MainMenu", "menuFilePageNew").Replace("&", "_"));
            SetMenuText("miFileFormNew", StiLocalization.Get("MainMenu", "menuFileFormNew").Replace("&", "_"));
            #endregion

            #region Open
            SetMenuText("miFileReportOpen", StiLocalization.Get("MainMenu", "menuFileReportOpen").Replace("&", "_"));
            SetMenuText("miFilePageOpen", StiLocalization.Get("MainMenu", "menuFilePageOpen").Replace("&", "_"));
            #endregion

            #region Save
            SetMenuText("miFileReportSave", StiLocalization.Get("MainMenu", "menuFileReportSave").Replace("&", "_"));
            SetMenuText("miFileReportSaveAs", StiLocalization.Get("MainMenu", "menuFileReportSaveAs").Replace("&", "_"));
            SetMenuText("miFilePageSaveAs", StiLocalization.Get("MainMenu", "menuFilePageSaveAs").Replace("&", "_"));
            SetMenuText("miFilePageDelete", StiLocalization.Get("MainMenu", "menuFilePageDelete").Replace("&", "_"));
            #endregion

            #region Preview
            SetMenuText("miFileReportPreview", StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", "_"));
            #endregion

            #region Setup
            SetMenuText("miFileReportSetup", StiLocalization.Get("MainMenu", "menuFileReportSetup").Replace("&", "_"));
            SetMenuText("miFilePageSetup", StiLocalization.Get("MainMenu", "menuFilePageSetup").Replace("&", "_"));
            #endregion

            SetMenuText("miFileSelectLanguage", StiLocalization.Get("FormOptions", "SelectUILanguage").Replace("&", "_"));

            #region Exit
            SetMenuText("miFileExit", StiLocalization.Get("MainMenu", "menuFileExit").Replace("&", "_"));
            #endregion
            #endregion

            #region Edit
            SetMenuText("miEdit", StiLocalization.Get("MainMenu", "menuEdit").Replace("&", "_"));

            // Undo and Redo strip the ampersand instead of converting it, which gives the same
            // prefix RefreshEditMenu uses when it appends the step description.
            SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", ""));
            SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", ""));
            SetMenuText("miEditCut", StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", "_"));
            SetMenuText("miEditCopy", StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", "_"));
            SetMenuText("miEditPaste", StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", "_"));
            SetMenuText("miEditDelete", StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", "_"));
            SetMenuText("miEditSelectAll", StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", "_"));

            SetMenuText("miEditClearContents", StiLocalization.Get("MainMenu", "menuEditClearContents").Replace("&", "_"));
            #endregion

            #region View
            SetMenuText("miView", StiLocalization.Get("MainMenu", "menuView").Replace("&", "_"));

            SetMenuText("miViewNormal", StiLocalization.Get("MainMenu", "menuViewNormal").Replace("&", "_"));
            SetMenuText("miViewPageBreakPreview", StiLocalization.Get("MainMenu", "menuViewPageBreakPreview").Replace("&", "_"));
            SetMenuText("miViewShowGrid", StiLocalization.Get("MainMenu", "menuViewShowGrid").Replace("&", "_"));
            SetMenuText("miViewAlignToGrid", StiLocalization.Get("MainMenu", "menuViewAlignToGrid").Replace("&", "_"));
            SetMenuText("miViewShowHeaders", StiLocalization.Get("MainMenu", "menuViewShowHeaders").Replace("&", "_"));
            SetMenuText("miViewShowOrder", StiLocalization.Get("MainMenu", "menuViewShowOrder").Replace("&", "_"));
            SetMenuText("miViewShowRulers", StiLocalization.Get("MainMenu", "menuViewShowRulers").Replace("&", "_"));

            SetMenuText("miViewToolbars", StiLocalization.Get("MainMenu", "menuViewToolbars").Replace("&", "_"));
            SetMenuText("miViewPanels", StiLocalization.Get("FormDesigner", "DockingPanels").Replace("&", "_"));

            SetMenuText("miViewOptions", StiLocalization.Get("MainMenu", "menuViewOptions").Replace("&", "_"));
            #endregion

            #region Help
            SetMenuText("miHelp", StiLocalization.Get("MainMenu", "menuHelp").Replace("&", "_"));

            SetMenuText("miHelpFAQPage", StiLocalization.Get("MainMenu", "menuHelpFAQPage").Replace("&", "_"));
            SetMenuText("miHelpHowToRegister", StiLocalization.Get("MainMenu", "menuHelpHowToRegister").Replace("&", "_"));

            SetMenuText("miHelpSupport", StiLocalization.Get("MainMenu", "menuHelpSupport").Replace("&", "_"));
            SetMenuText("miHelpProductHomePage", StiLocalization.Get("MainMenu", "menuHelpProductHomePage").Replace("&", "_"));

            SetMenuText("miHelpAboutProgramm", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", "_"));
            #endregion

            LocalizePanels();
            LocalizeToolbars();
            RefreshToolbars();
        }

        private void LocalizePanels()
        {
            if (ShowViewPanels && ShowView)
            {
                var services = StiWpfPanelService.GetPanelServices(Designer);
                foreach (StiWpfPanelService service in services)
                {
                    string id = service.GetType().ToString();
                    SetMenuText(id, service.ServiceName);
                }
            }
        }

        private void LocalizeToolbars()
        {
            if (ShowViewPanels && ShowView)
            {
                var services = StiWpfToolbarService.GetToolbarServices(Designer);
                foreach (StiWpfToolbarService service in services)
                {
                    string id = service.GetType().ToString();
                    SetMenuText(id, service.ServiceInfo);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Selects the tab for the panel service: 0 for properties, 1 for the dictionary and 2 for
        /// the report tree; any other service leaves the tab as it is. The designer parameters are
        /// saved and the designer refreshed in every case.
        /// </summary>
        internal void PanelSelect(StiWpfPanelService service, bool onlyActivate)
        {
            if (service is StiWpfPropertiesPanelService)
                Designer.tabControlPanels.SelectedIndex = 0;

            if (service is StiWpfDictionaryPanelService)
                Designer.tabControlPanels.SelectedIndex = 1;

            if (service is StiWpfReportTreePanelService)
                Designer.tabControlPanels.SelectedIndex = 2;

            Designer.SaveDesignerParam();
            Designer.Refresh();
        }

        /// <summary>
        /// Init attaches this as the File menu's SubmenuOpened handler, so it sets the Save item's
        /// icon each time the menu opens. If Save was not built, the icon goes to a detached item.
        /// </summary>
        private void miFile_Checked(object sender, RoutedEventArgs e)
        {
            SetMenuIcon("miFileReportSave", StiControlsWpfImages.Actions.SaveFile());
        }

        #endregion

        #region Create Menus
        /// <summary>
        /// Build all MenuItem of a MenuService Designer in accordance with flags.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            #region MonoMac
            // On the web configuration, or without full trust, the method returns before
            // base.Init, so no menu is built and Refresh is never subscribed.
            if (StiOptions.Configuration.IsWeb || !StiOptions.Engine.FullTrust)
                return;
            #endregion

            base.Init(designer);

            // Without a main menu nothing is built, and Refresh is never subscribed.
            if (!designer.IsMainMenuPresent)
                return;

            InitMenuItems();

            #region File
            // Within each group, only the first item that is switched on adds a separator, so
            // hidden items never leave doubled separators. For example, with Save off and Save As
            // on, Save As adds the separator; with both on, only Save adds it. New Report has none
            // because it is the first item in the File menu.
            if (ShowFile)
            {
                AddRootMenuItem("miFile", StiLocalization.Get("MainMenu", "menuFile"), miFile_Checked);

                #region New
                if (ShowFileReportNew || ShowFilePageNew || ShowFileFormNew)
                {
                    if (ShowFileReportNew)
                    {
                        AddMenuItem("miFile", "miFileReportNew", StiLocalization.Get("MainMenu", "menuFileReportNew"), StiControlsWpfImages.Toolbox.Report(default), miReportNew_Click);
                    }

                    if (ShowFilePageNew)
                    {
                        AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFilePageNew", StiLocalization.Get("MainMenu", "menuFilePageNew"), StiDesignerWpfImages.Actions.NewPage(), miPageNew_Click);
                    }

                    // New Form also needs the Designer/ShowDialogFormsV1 setting to be true, which
                    // is false when the setting is absent. Its separator rule checks only New
                    // Page.
                    bool show = StiSettings.GetBool("Designer", "ShowDialogFormsV1", false);
                    if (ShowFileFormNew && show)
                    {
                        if (!ShowFilePageNew)
                            AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFileFormNew", StiLocalization.Get("MainMenu", "menuFileFormNew"), StiDesignerWpfImages.Actions.NewForm(), miFormNew_Click);
                    }
                }
                #endregion

                #region Open
                if (ShowFileReportOpen || ShowFilePageOpen)
                {
                    if (ShowFileReportOpen)
                    {
                        AddMenuSeparator("miFile");
                        AddMenuItem("miFile", "miFileReportOpen", StiLocalization.Get("MainMenu", "menuFileReportOpen"), StiControlsWpfImages.Actions.OpenFile(), miReportOpen_Click);
                    }

                    if (ShowFilePageOpen)
                    {
                        if (!ShowFileReportOpen)
                            AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFilePageOpen", StiLocalization.Get("MainMenu", "menuFilePageOpen"), miPageOpen_Click);
                    }
                }
                #endregion

                #region Save
                if (ShowFileReportSave || ShowFileReportSaveAs || ShowFilePageSaveAs)
                {
                    if (ShowFileReportSave)
                    {
                        AddMenuSeparator("miFile");
                        AddMenuItem("miFile", "miFileReportSave", StiLocalization.Get("MainMenu", "menuFileReportSave"), StiControlsWpfImages.Actions.SaveFile(), miReportSave_Click);
                    }

                    if (ShowFileReportSaveAs)
                    {
                        if (!ShowFileReportSave)
                            AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFileReportSaveAs", StiLocalization.Get("MainMenu", "menuFileReportSaveAs"), miReportSaveAs_Click);
                    }

                    if (ShowFilePageSaveAs)
                    {
                        if (!ShowFileReportSave && !ShowFileReportSaveAs)
                            AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFilePageSaveAs", StiLocalization.Get("MainMenu", "menuFilePageSaveAs"), miPageSaveAs_Click);
                    }
                }

                if (ShowFilePageDelete)
                {
                    AddMenuSeparator("miFile");
                    AddMenuItem("miFile", "miFilePageDelete", StiLocalization.Get("MainMenu", "menuFilePageDelete"), StiControlsWpfImages.Actions.Remove(), miPageDelete_Click);
                }
                #endregion

                #region Preview
                // Preview is added only when the designer has a viewer.
                if (ShowFileReportPreview && designer.IsViewerPresent)
                {
                    AddMenuSeparator("miFile");
                    AddMenuItem("miFile", "miFileReportPreview", StiLocalization.Get("MainMenu", "menuFileReportPreview"), StiDesignerWpfImages.Actions.Preview(), miReportPreview_Click);
                }
                #endregion

                #region Check issues
                // Check Issues has no Show switch and is added whenever the File menu is built.
                // The trailing "..." of its localized text is removed, and no separator comes
                // before it.
                AddMenuItem("miFile", "miCheckIssues", StiLocalization.Get("MainMenu", "menuCheckIssues").Replace("...", ""), miCheckIssues_Click);
                #endregion

                #region Setup
                if (ShowFileReportSetup || ShowFilePageSetup)
                {
                    if (ShowFileReportSetup)
                    {
                        AddMenuSeparator("miFile");
                        AddMenuItem("miFile", "miFileReportSetup", StiLocalization.Get("MainMenu", "menuFileReportSetup"), miReportSetup_Click);
                    }

                    if (ShowFilePageSetup)
                    {
                        if (!ShowFileReportSetup)
                            AddMenuSeparator("miFile");

                        AddMenuItem("miFile", "miFilePageSetup", StiLocalization.Get("MainMenu", "menuFilePageSetup"), StiDesignerWpfImages.Layout.Size(), miPageSetup_Click);
                    }
                }
                #endregion

                #region Select Language
                if (ShowSelectLanguage)
                {
                    AddMenuSeparator("miFile");
                    // The language entry is a parent item with no click handler.
                    // BuildSelectLanguageMenuItem fills its submenu straight after and needs the
                    // ID registered by this call.
                    AddMenuItem("miFile", "miFileSelectLanguage", StiLocalization.Get("FormOptions", "SelectUILanguage"), (StiScaleImage)null, null);

                    BuildSelectLanguageMenuItem();
                }
                #endregion

                #region Recent files
                if (ShowFileRecentFiles)
                {
                    // Fifteen placeholder slots are created up front with temporary headers
                    // "Recent0" to "Recent14". RefreshRecentFiles later relabels, tags, shows or
                    // hides them, and each item is mapped to its slot number for
                    // miRecentFile_Click.
                    for (int indexMaxRecents = 0; indexMaxRecents < 15; indexMaxRecents++)
                    {
                        if (indexMaxRecents == 0)
                            recentFilesSeparator1 = AddMenuSeparator("miFile");

                        var miItem = AddMenuItem("miFile", "miFileRecentFile" + indexMaxRecents.ToString(), "Recent" + indexMaxRecents.ToString(), miRecentFile_Click);
                        menuItemToRecentFilesIndex[miItem] = indexMaxRecents;
                    }
                }
                #endregion

                #region Exit
                if (ShowFileExit)
                {
                    // The separator before Exit is kept in recentFilesSeparator2 so
                    // RefreshRecentFiles can collapse it when there are no recent files.
                    recentFilesSeparator2 = AddMenuSeparator("miFile");
                    AddMenuItem("miFile", "miFileExit", StiLocalization.Get("MainMenu", "menuFileExit"), miExit_Click);
                }
                #endregion
            }
            #endregion

            #region Edit
            if (ShowEdit)
            {
                // Undo and Redo have no separator before them because they come first in the Edit
                // menu. Select All and Clear Contents each always get their own separator.
                AddRootMenuItem("miEdit", StiLocalization.Get("MainMenu", "menuEdit"));

                if (ShowEditUndo || ShowEditRedo)
                {
                    if (ShowEditUndo)
                    {
                        AddMenuItem("miEdit", "miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo"), StiDesignerWpfImages.Editor.Undo(), miUndo_Click);
                    }

                    if (ShowEditRedo)
                    {
                        AddMenuItem("miEdit", "miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo"), StiDesignerWpfImages.Editor.Redo(), miRedo_Click);
                    }
                }

                if (ShowEditCut || ShowEditCopy || ShowEditPaste || ShowEditDelete)
                {
                    if (ShowEditCut)
                    {
                        AddMenuSeparator("miEdit");
                        AddMenuItem("miEdit", "miEditCut", StiLocalization.Get("MainMenu", "menuEditCut"), StiControlsWpfImages.Editor.ClipboardCut(),  miCut_Click);
                    }

                    if (ShowEditCopy)
                    {
                        if (!ShowEditCut)
                            AddMenuSeparator("miEdit");

                        AddMenuItem("miEdit", "miEditCopy", StiLocalization.Get("MainMenu", "menuEditCopy"), StiControlsWpfImages.Editor.ClipboardCopy(), miCopy_Click);
                    }

                    if (ShowEditPaste)
                    {
                        if (!ShowEditCut && !ShowEditCopy)
                            AddMenuSeparator("miEdit");

                        AddMenuItem("miEdit", "miEditPaste", StiLocalization.Get("MainMenu", "menuEditPaste"), StiControlsWpfImages.Editor.ClipboardPaste(), miPaste_Click);
                    }

                    if (ShowEditDelete)
                    {
                        if (!ShowEditCut && !ShowEditCopy && !ShowEditPaste)
                            AddMenuSeparator("miEdit");

                        AddMenuItem("miEdit", "miEditDelete", StiLocalization.Get("MainMenu", "menuEditDelete"), StiControlsWpfImages.Actions.Remove(), miDelete_Click);
                    }
                }

                if (ShowEditSelectAll)
                {
                    AddMenuSeparator("miEdit");
                    AddMenuItem("miEdit", "miEditSelectAll", StiLocalization.Get("MainMenu", "menuEditSelectAll"), StiDesignerWpfImages.Editor.SelectAll(), miSelectAll_Click);
                }

                if (ShowEditClearContents)
                {
                    AddMenuSeparator("miEdit");

                    AddMenuItem("miEdit", "miEditClearContents", StiLocalization.Get("MainMenu", "menuEditClearContents"), StiControlsWpfImages.Editor.ClearContent(), miClearContents_Click);
                }
            }
            #endregion

            #region View
            if (ShowView)
            {
                AddRootMenuItem("miView", StiLocalization.Get("MainMenu", "menuView"));

                // The View root is fetched back from MenuItems to attach ViewMenuItem_PopupOpen,
                // so the toolbar check marks refresh every time the menu opens.
                var vi = MenuItems["miView"] as StiMenuItem;
                if (vi != null)
                    vi.SubmenuOpened += ViewMenuItem_PopupOpen;

                if (ShowViewNormal)
                {
                    AddMenuItem("miView", "miViewNormal", StiLocalization.Get("MainMenu", "menuViewNormal"), StiDesignerWpfImages.Actions.ViewModeSinglePage(), miNormal_Click);
                }
                #region Show Grid
                if (ShowViewShowGrid || ShowViewAlignToGrid || ShowViewShowHeaders || ShowViewShowOrder || ShowViewShowRulers || ShowViewToolbars)
                {
                    if (ShowViewShowGrid)
                    {
                        AddMenuSeparator("miView");

                        AddMenuItem("miView", "miViewShowGrid", StiLocalization.Get("MainMenu", "menuViewShowGrid"), StiDesignerWpfImages.Editor.ShowGrid(), miShowGrid_Click);
                    }

                    if (ShowViewAlignToGrid)
                    {
                        if (!ShowViewShowGrid)
                            AddMenuSeparator("miView");

                        AddMenuItem("miView", "miViewAlignToGrid", StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), StiDesignerWpfImages.Editor.SwitchAlignToGrid(), miAlignToGrid_Click);
                    }

                    if (ShowViewShowHeaders)
                    {
                        if (!ShowViewShowGrid && !ShowViewAlignToGrid)
                            AddMenuSeparator("miView");

                        AddMenuItem("miView", "miViewShowHeaders", StiLocalization.Get("MainMenu", "menuViewShowHeaders"), StiDesignerWpfImages.Editor.ShowHeaders(), miShowHeaders_Click);
                    }

                    if (ShowViewShowOrder)
                    {
                        if (!ShowViewShowGrid && !ShowViewAlignToGrid && !ShowViewShowHeaders)
                            AddMenuSeparator("miView");

                        AddMenuItem("miView", "miViewShowOrder", StiLocalization.Get("MainMenu", "menuViewShowOrder"), StiDesignerWpfImages.Editor.ShowOrder(), miShowOrder_Click);
                    }

                    if (ShowViewShowRulers)
                    {
                        if (!ShowViewShowGrid && !ShowViewAlignToGrid && !ShowViewShowHeaders && !ShowViewShowOrder)
                            AddMenuSeparator("miView");

                        AddMenuItem("miView", "miViewShowRulers", StiLocalization.Get("MainMenu", "menuViewShowRulers"), StiDesignerWpfImages.Editor.ShowRulers(), miShowRulers_Click);
                    }
                }
                #endregion

                #region Toolbars
                // The Toolbars entry is added only when at least one toolbar service exists;
                // CreateToolbars then fills its submenu.
                if (ShowViewToolbars)
                {
                    var services = StiWpfToolbarService.GetToolbarServices(Designer);
                    if (services.Length != 0)
                    {
                        AddMenuSeparator("miView");
                        AddMenuItem("miView", "miViewToolbars", StiLocalization.Get("MainMenu", "menuViewToolbars"), (StiScaleImage)null, null);

                        CreateToolbars();
                    }
                }

                // The Panels entry depends on the instance switch ShowViewPanels, which defaults
                // to false, and on toolbar services being present; CreatePanels fills its submenu.
                if (ShowViewPanels)
                {
                    var services = StiWpfToolbarService.GetToolbarServices(Designer);
                    if (services.Length != 0)
                    {
                        AddMenuSeparator("miView");
                        AddMenuItem("miView", "miViewPanels", StiLocalization.Get("FormDesigner", "DockingPanels"), (StiScaleImage)null, null);

                        CreatePanels();
                    }
                }
                #endregion

                // The Options item sits in the View menu and takes its text from menuToolsOptions.
                // Its ID, miViewOptions, is the one Refresh enables only for a report outside page
                // designer mode.
                if (ShowToolsOptions)
                {
                    AddMenuSeparator("miView");
                    AddMenuItem("miView", "miViewOptions", StiLocalization.Get("MainMenu", "menuToolsOptions"), miOptions_Click);
                }
            }
            #endregion

            #region Help
            // Help items have no images, and separators come only before Support and About.
            if (ShowHelp)
            {
                AddRootMenuItem("miHelp", StiLocalization.Get("MainMenu", "menuHelp"));

                if (ShowHelpFaqPage)
                {
                    AddMenuItem("miHelp", "miHelpFAQPage", StiLocalization.Get("MainMenu", "menuHelpFAQPage"), miFAQPage_Click);
                }

                if (ShowHelpSupport)
                {
                    AddMenuSeparator("miHelp");
                    AddMenuItem("miHelp", "miHelpSupport", StiLocalization.Get("MainMenu", "menuHelpSupport"), miSupport_Click);
                }

                if (ShowCustomHelp)
                {
                    AddMenuItem("miHelp", "miHelpContexts", StiLocalization.Get("MainMenu", "menuHelpContents"), miHelpContexts_Click);
                }

                if (ShowHelpProductHomePage)
                {
                    AddMenuItem("miHelp", "miHelpProductHomePage", StiLocalization.Get("MainMenu", "menuHelpProductHomePage"), miProductHomePage_Click);
                }

                if (ShowHelpAboutProgramm)
                {
                    AddMenuSeparator("miHelp");
                    AddMenuItem("miHelp", "miHelpAboutProgramm", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm"), miAbout_Click);
                }
            }
            #endregion

            // Subscribing last means Refresh can only run once every item has been built.
            designer.RefreshDesigner += Refresh;
        }

        /// <summary>
        /// Creates panel list.
        /// </summary>
        public virtual void CreatePanels()
        {
            // Adds one item per enabled panel service under miViewPanels, with the ID "Panel" +
            // ServiceName and the service as the Tag. It also records the service name in
            // serviceToMenu and the service in menuToService, so either can be found from the
            // other.
            if (ShowViewPanels)
            {
                var services = Designer.Services.GetServices(typeof(StiWpfPanelService));

                foreach (StiWpfPanelService service in services)
                {
                    if (service.ServiceEnabled)
                    {
                        string id = "Panel" + service.ServiceName;
                        AddMenuItem("miViewPanels", id, service.ServiceName, (StiScaleImage)null, miPanelSelect_Click);
                        SetMenuTag(id, service);

                        serviceToMenu[service] = service.ServiceName;
                        menuToService[service.ServiceName] = service;
                    }
                }
            }
        }

        /// <summary>
        /// Creates toolbar list.
        /// </summary>
        public virtual void CreateToolbars()
        {
            // Adds one checkable item per enabled toolbar service that has a ToolBar and is not
            // the toolbox service. The ID is "ToolBar" + ServiceName, the Tag is the service, and
            // the check mark starts from the toolbar's current visibility.
            var services = StiWpfToolbarService.GetToolbarServices(Designer);

            foreach (StiWpfToolbarService service in services)
            {
                if (service.ServiceEnabled && service.ToolBar != null && service is not StiWpfToolboxToolbarService)
                {
                    string id = "ToolBar" + service.ServiceName;
                    AddMenuItem("miViewToolbars", id, service.ServiceName, miToolbarSelect_Click);
                    SetMenuTag(id, service);
                    SetMenuChecked(id, service.ToolBar.Visibility == Visibility.Visible);
                }
            }

        }
        #endregion

        #region StaticMethod
        /// <summary>
        /// Search the MainMenuService in collection of services of designer.
        /// If the service are not exist, function create it and return.
        /// </summary>
        /// <returns>MainMenuService entered in designer.</returns>
        public static StiWpfMainMenuService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Search the MainMenuService in collection of services of designer.
        /// If the service are not exist, function create it and return.
        /// </summary>
        /// <param name="designer">Instance of designer.</param>
        /// <returns>MainMenuService entered in designer.</returns>
        public static StiWpfMainMenuService GetService(StiWpfDesignerControl designer)
        {
            // Without a designer, or with a designer that has no services, the first main-menu
            // service in StiWpfDesignerOptions.MainMenu is returned, or null when that list is
            // empty. Otherwise the designer's own services are asked, and the as cast gives null
            // if the lookup returns anything other than this type.
            if (designer == null || designer.Services == null)
                return StiWpfDesignerOptions.MainMenu.FirstOrDefault();

            return designer.Services.GetService(typeof(StiWpfMainMenuService), false) as StiWpfMainMenuService;
        }

        #region Invoke methods
        /// <summary>
        /// Each of these entry points runs the same path as the matching menu click, with a null
        /// sender, so it works even when the item is hidden or was never built.
        /// </summary>
        public virtual void InvokeReportNew()
        {
            miReportNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeReportBlankReportNew()
        {
            StiActions.MainMenu.InvokeReportNewBlank(Designer);
        }

        public virtual void InvokePageNew()
        {
            miPageNew_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeFormNew()
        {
            miFormNew_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Open, Save and Save As call the actions directly so that their bool result reaches the
        /// caller.
        /// </summary>
        public virtual bool InvokeReportOpen()
        {
            return StiActions.MainMenu.InvokeReportOpen(Designer);
        }

        public virtual bool InvokeReportSave()
        {
            return StiActions.MainMenu.InvokeReportSave(Designer);
        }

        public virtual bool InvokeReportSaveAs()
        {
            return StiActions.MainMenu.InvokeReportSaveAs(Designer, StiSaveEventSource.FromSaveAsMenuItem);
        }

        public virtual void InvokePageSaveAs()
        {
            miPageSaveAs_Click(null, EventArgs.Empty);
        }

        public virtual void InvokePageOpen()
        {
            miPageOpen_Click(null, EventArgs.Empty);
        }

        public virtual void InvokePageDelete()
        {
            miPageDelete_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeReportPreview()
        {
            miReportPreview_Click(null, EventArgs.Empty);
        }

        public virtual void InvokePageSetup()
        {
            miPageSetup_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeReportSetup()
        {
            miReportSetup_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeUndo()
        {
            // The clipboard commands focus the current page view first, so they need
            // GetCurrentPageView() to return a view; Focus is called straight on the result.
            Designer.PageView.GetCurrentPageView().Focus();
            miUndo_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeRedo()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miRedo_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeCut()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miCut_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeCopy()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miCopy_Click(null, EventArgs.Empty);
        }

        public virtual void InvokePaste()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miPaste_Click(null, EventArgs.Empty);
        }

        public void InvokePaste(bool undoRedoSave)
        {
            // This overload sets pasteUndoRedoSave to the caller's value for this one paste only
            // and resets it to true right after. Unlike InvokePaste(), it does not focus the page
            // view first.
            pasteUndoRedoSave = undoRedoSave;
            miPaste_Click(null, EventArgs.Empty);
            pasteUndoRedoSave = true;
        }

        public virtual void InvokeDelete()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miDelete_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeSelectAll()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            miSelectAll_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeClearContents()
        {
            miClearContents_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeShowGrid()
        {
            miShowGrid_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeAlignToGrid()
        {
            miAlignToGrid_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeShowHeaders()
        {
            miShowHeaders_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeShowRulers()
        {
            miShowRulers_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeShowOrder()
        {
            miShowOrder_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeOptions()
        {
            miOptions_Click(null, EventArgs.Empty);
        }

        public virtual void InvokeAbout()
        {
            // Passes a RoutedEventArgs, but the handler ignores its arguments either way.
            miAbout_Click(null, new RoutedEventArgs());
        }
        #endregion

        #endregion

        #endregion
    }
}
