/*
 * Builds the report designer's main menu (File, Edit, View, Tools, Help) as a designer service and
 * carries out the commands its items fire. Init creates items through AddRootMenuItem and
 * AddMenuItem, which register each item under a string ID in MenuItems; all later code finds items
 * only by those IDs, and GetMenuItem creates any unknown ID on demand. The designer's
 * RefreshDesigner event runs Refresh, which recomputes enabled, checked, visible and text state
 * from the current report, selection, undo stack and focus. Click handlers and the public Invoke
 * wrappers change Designer.Report, usually copying code-editor text into the script first and
 * saving an undo point before a change. Dispose frees every item the service created and the icon
 * list built in Init.
 */
#region Using directives

using System;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Controls;

using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Describes the service which receives commands from main menu.
	/// </summary>
    public class StiMainMenuService : StiDesignerInitService
    {
        #region Fields
        /// <summary>
        /// Maps each panel service added by InitPanels to its ServiceName. RefreshPanels walks the
        /// keys of this map to set each panel item's check mark from the visibility of that
        /// service's docking control.
        /// </summary>
        private Hashtable serviceToMenu = new Hashtable();
        /// <summary>
        /// Reverse map from a panel service's ServiceName, which is also the text of its View menu
        /// item, to the service itself. PanelSelect(string) uses it to resolve a clicked panel item
        /// from its text alone.
        /// </summary>
        private Hashtable menuToService = new Hashtable();
        /// <summary>
        /// Maps each of the nine recent-file menu items to its slot number 0 to 8, so
        /// miRecentFile_Click can index Designer.RecentFiles from the sender without parsing the
        /// item's text.
        /// </summary>
        private Hashtable menuItemToRecentFilesIndex = new Hashtable();
        /// <summary>
        /// Decides whether miPaste_Click saves an undo point. InvokePaste(bool) sets it for a
        /// single call and puts it back to true afterwards, so every other paste saves one.
        /// </summary>
        private bool pasteUndoRedoSave = true;
        /// <summary>
        /// The File menu's language submenu. Init sets it only when ShowSelectLanguage is on, and
        /// BuildSelectLanguageMenuItem returns at once while it is null.
        /// </summary>
        private MenuItem selectMenuItem;
        /// <summary>
        /// Localization file names, in the order their items follow the Default item and separator
        /// in the language submenu. OnSelectLanguageClick maps item position 2 to entry 0, position
        /// 3 to entry 1, and so on.
        /// </summary>
        private ArrayList languages = new ArrayList();
        /// <summary>
        /// Result of the last StiReportOpenDialog.OpenReport call, stored by miReportOpen_Click so
        /// InvokeReportOpen can return it to its caller.
        /// </summary>
        private bool ReportOpenResult = false;
        private int ImagesCount = 0;

        #region Parameters
        /// <summary>
        /// When Enhanced, each item added through this class is also attached to
        /// Designer.MenuProvider by StiMenuProvider; any other value leaves plain WinForms menu
        /// items.
        /// </summary>
        private StiMainMenuType mainMenuType = StiMainMenuType.Enhanced;

        /// <summary>
        /// Init reads each show flag below to decide whether an item, a group or a whole root menu
        /// is built at all. The refresh code checks the same flags, so it does not act on items
        /// that were never added.
        /// </summary>
        private bool showFile = true;
        private bool showFileReportNew = true;
        private bool showFilePageNew = true;
        private bool showFileFormNew = true;
		private bool showFileReportOpen = true;
        private bool showFilePageOpen = true;
        private bool showFileReportSave = true;
        private bool showFileReportSaveAs = true;
        private bool showFilePageSaveAs = true;
        private bool showFilePageDelete = true;
        private bool showFileReportPreview = true;
        private bool showFilePageSetup = true;
        private bool showFileReportSetup = true;
        private bool showSelectLanguage = true;
        private bool showFileRecentFiles = true;
        private bool showFileExit = true;

        private bool showEdit = true;
        private bool showEditUndo = true;
        private bool showEditRedo = true;
        private bool showEditCut = true;
        private bool showEditCopy = true;
        private bool showEditPaste = true;
        private bool showEditDelete = true;
        private bool showEditSelectAll = true;
        private bool showEditClearContents = true;

        private bool showView = true;
        private bool showViewNormal = true;
        private bool showViewPageBreakPreview = true;
        private bool showViewShowGrid = true;
        private bool showViewAlignToGrid = true;
        private bool showViewShowHeaders = true;
        private bool showViewShowRulers = true;
        private bool showViewShowOrder = true;
        private bool showViewLockToolbars = true;
        private bool showViewLockDockingPanels = true;
        private bool showViewToolbars = true;
        private bool showViewPanels = true;

        private bool showTools = true;
        private bool showToolsDataStore = true;
        private bool showToolsPagesManager = true;
        private bool showToolsServicesConfigurator = true;
        private bool showToolsOptions = true;
		
		/// <summary>
		/// Created with each service instance. miAbout_Click shows whatever form this holds as a
		/// modal dialog, and does nothing when it has been set to null.
		/// </summary>
		private System.Windows.Forms.Form aboutForm = new StiAboutForm();

        private bool showHelp = true;
        private string productHomePage = @"http://www.product.example";
        private string faqPage = @"http://www.product.example/FAQ_SR.aspx";
        private string support = @"mailto:support@product.example";
        private bool showHelpProductHomePage = true;
        private bool showHelpFaqPage = true;
        private bool showHelpSupport = true;
        private bool showHelpTipOfTheDay = true;
        private bool showHelpAboutProgramm = true;		
		#endregion

		/// <summary>
		/// Menu icons, created in Init. The fixed images are added in an order that the hard-coded
		/// image indexes passed to AddMenuItem rely on, and InitPanels appends the panel icons
		/// after them.
		/// </summary>
		protected System.Windows.Forms.ImageList ImageList;
		/// <summary>
		/// Registry of menu items keyed by string IDs such as miFile or miEditUndo. Every lookup in
		/// this class goes through these keys, and GetMenuItem fills in any key that is missing.
		/// </summary>
		protected Hashtable MenuItems = new Hashtable();
		/// <summary>
		/// Every MenuItem this service created, separators included, so Dispose can free all of
		/// them. RefreshToolbars removes the items it disposes itself, so they are not disposed a
		/// second time.
		/// </summary>
		protected ArrayList CreatedMenuItems = new ArrayList();
        #endregion

        #region Methods.Misc
        /// <summary>
        /// Gives the clone its own empty item registry and created-items list in place of whatever
        /// base.Clone left in these fields, so disposing one instance never frees menu items built
        /// by the other.
        /// </summary>
        public override object Clone()
        {
            StiMainMenuService service = base.Clone() as StiMainMenuService;
            service.MenuItems = new Hashtable();
            service.CreatedMenuItems = new ArrayList();
            return service;
        }
        #endregion

        #region Properties
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("Services", "categoryDesigner");
            }
        }

        /// <summary>
        /// Returns this base type even when the instance is a subclass.
        /// </summary>
        public sealed override Type ServiceType
        {
	        get 
	        {
                return typeof(StiMainMenuService);
	        }
        }

        /// <summary>
        /// Cutting needs at least one selected component on the current page and no active in-place
        /// text editor.
        /// </summary>
        private bool CanCut
        {
            get
            {
                return Designer.SelectedComponentsOnPage.Count > 0 && !IsEditorActivated;
            }
        }

        /// <summary>
        /// Copying needs only a selection; unlike CanCut and CanDelete it does not look at the
        /// in-place editor.
        /// </summary>
        private bool CanCopy
        {
            get
            {
                return Designer.SelectedComponentsOnPage.Count > 0;
            }
        }

        /// <summary>
        /// Deleting has the same conditions as cutting: a selection on the current page and no
        /// active in-place editor.
        /// </summary>
        private bool CanDelete
        {
            get
            {
                return Designer.SelectedComponentsOnPage.Count > 0 && !IsEditorActivated;
            }
        }

        /// <summary>
        /// Pasting needs anything at all in StiClipboard, since miPaste_Click turns content that is
        /// not a component group into a text component.
        /// </summary>
        private bool CanPaste
        {
            get
            {
                return StiClipboard.Get() != null && !IsEditorActivated;
            }
        }

        /// <summary>
        /// False when the designer has no undo-redo object yet, so RefreshEditMenu can ask before
        /// any undo history exists.
        /// </summary>
        private bool CanUndo
        {
            get
            {
                if (Designer.UndoRedo == null) return false;
                return Designer.UndoRedo.CanUndo && !IsEditorActivated;
            }
        }

        private bool CanRedo
        {
            get
            {
                if (Designer.UndoRedo == null) return false;
                return Designer.UndoRedo.CanRedo && !IsEditorActivated;
            }
        }

        /// <summary>
        /// Select All needs at least one component on the current page, selected or not, and no
        /// active in-place editor.
        /// </summary>
        private bool CanSelectAll
        {
            get
            {
                return Designer.ComponentsOnPage.Count > 0 && !IsEditorActivated;
            }
        }

        #region Parameters
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(StiMainMenuType.Enhanced)]
        [Browsable(false)]
        public StiMainMenuType MainMenuType
        {
            get
            {
                return this.mainMenuType;
            }
            set
            {
                this.mainMenuType = value;
            }
        }

        /// <summary>
        /// When off, Init skips the whole File menu, including the language submenu and the
        /// recent-file slots.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFile
        {
            get
            {
                return this.showFile;
            }
            set
            {
                this.showFile = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportNew
        {
            get
            {
                return this.showFileReportNew;
            }
            set
            {
                this.showFileReportNew = value;
            }
        }

        /// <summary>
        /// Together with ShowFileReportNew and ShowFileFormNew this decides whether the first File
        /// group is built; the separator after New Report is added only together with that item.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFilePageNew
        {
            get
            {
                return this.showFilePageNew;
            }
            set
            {
                this.showFilePageNew = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileFormNew
        {
            get
            {
                return this.showFileFormNew;
            }
            set
            {
                this.showFileFormNew = value;
            }
        }

        /// <summary>
        /// When this or ShowFilePageOpen is on, Init puts a separator before the open group.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportOpen
        {
            get
            {
                return this.showFileReportOpen;
            }
            set
            {
                this.showFileReportOpen = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFilePageOpen
        {
            get
            {
                return this.showFilePageOpen;
            }
            set
            {
                this.showFilePageOpen = value;
            }
        }
        
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportSave
        {
            get
            {
                return this.showFileReportSave;
            }
            set
            {
                this.showFileReportSave = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportSaveAs
        {
            get
            {
                return this.showFileReportSaveAs;
            }
            set
            {
                this.showFileReportSaveAs = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFilePageSaveAs
        {
            get
            {
                return this.showFilePageSaveAs;
            }
            set
            {
                this.showFilePageSaveAs = value;
            }
        }

        /// <summary>
        /// Even when shown, Refresh greys the item while the report has fewer than two pages.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFilePageDelete
        {
            get
            {
                return this.showFilePageDelete;
            }
            set
            {
                this.showFilePageDelete = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportPreview
        {
            get
            {
                return this.showFileReportPreview;
            }
            set
            {
                this.showFileReportPreview = value;
            }
        }

        /// <summary>
        /// RefreshEditMenu enables this item only while a report is loaded and its current page is
        /// not a dialog form.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFilePageSetup
        {
            get
            {
                return this.showFilePageSetup;
            }
            set
            {
                this.showFilePageSetup = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileReportSetup
        {
            get
            {
                return this.showFileReportSetup;
            }
            set
            {
                this.showFileReportSetup = value;
            }
        }

        /// <summary>
        /// Adds a submenu built from the files in the localization directory, plus a Default item
        /// for the built-in strings.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowSelectLanguage
        {
            get
            {
                return this.showSelectLanguage;
            }
            set
            {
                this.showSelectLanguage = value;
            }
        }

        /// <summary>
        /// Init creates nine recent-file slots. When this is off, RefreshRecentFiles treats the
        /// list as empty and hides the separator and all slots.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileRecentFiles
        {
            get
            {
                return this.showFileRecentFiles;
            }
            set
            {
                this.showFileRecentFiles = value;
            }
        }

        /// <summary>
        /// Exit is added only when the designer is not hosted as a designer control, even with this
        /// on.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowFileExit
        {
            get
            {
                return this.showFileExit;
            }
            set
            {
                this.showFileExit = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEdit
        {
            get
            {
                return this.showEdit;
            }
            set
            {
                this.showEdit = value;
            }
        }

        /// <summary>
        /// Also governs whether RefreshEditMenu rewrites the Undo label with the description of the
        /// next undo step.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditUndo
        {
            get
            {
                return this.showEditUndo;
            }
            set
            {
                this.showEditUndo = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditRedo
        {
            get
            {
                return this.showEditRedo;
            }
            set
            {
                this.showEditRedo = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditCut
        {
            get
            {
                return this.showEditCut;
            }
            set
            {
                this.showEditCut = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditCopy
        {
            get
            {
                return this.showEditCopy;
            }
            set
            {
                this.showEditCopy = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditPaste
        {
            get
            {
                return this.showEditPaste;
            }
            set
            {
                this.showEditPaste = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditDelete
        {
            get
            {
                return this.showEditDelete;
            }
            set
            {
                this.showEditDelete = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditSelectAll
        {
            get
            {
                return this.showEditSelectAll;
            }
            set
            {
                this.showEditSelectAll = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowEditClearContents
        {
            get
            {
                return this.showEditClearContents;
            }
            set
            {
                this.showEditClearContents = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowView
        {
            get
            {
                return this.showView;
            }
            set
            {
                this.showView = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewNormal
        {
            get
            {
                return this.showViewNormal;
            }
            set
            {
                this.showViewNormal = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewPageBreakPreview
        {
            get
            {
                return this.showViewPageBreakPreview;
            }
            set
            {
                this.showViewPageBreakPreview = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewShowGrid
        {
            get
            {
                return this.showViewShowGrid;
            }
            set
            {
                this.showViewShowGrid = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewAlignToGrid
        {
            get
            {
                return this.showViewAlignToGrid;
            }
            set
            {
                this.showViewAlignToGrid = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewShowHeaders
        {
            get
            {
                return this.showViewShowHeaders;
            }
            set
            {
                this.showViewShowHeaders = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewShowRulers
        {
            get
            {
                return this.showViewShowRulers;
            }
            set
            {
                this.showViewShowRulers = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewShowOrder
        {
            get
            {
                return this.showViewShowOrder;
            }
            set
            {
                this.showViewShowOrder = value;
            }
        }

        /// <summary>
        /// Refresh hides this item again while the designer is hosted as a control, as it does the
        /// docking-panel lock.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewLockToolbars
        {
            get
            {
                return this.showViewLockToolbars;
            }
            set
            {
                this.showViewLockToolbars = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewLockDockingPanels
        {
            get
            {
                return this.showViewLockDockingPanels;
            }
            set
            {
                this.showViewLockDockingPanels = value;
            }
        }

        /// <summary>
        /// RefreshToolbars rebuilds the Toolbars submenu only when both this and ShowView are on,
        /// the same condition under which Init creates that submenu.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewToolbars
        {
            get
            {
                return this.showViewToolbars;
            }
            set
            {
                this.showViewToolbars = value;
            }
        }

        /// <summary>
        /// Controls whether InitPanels appends panel items to the View menu and whether
        /// RefreshPanels updates their check marks.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowViewPanels
        {
            get
            {
                return this.showViewPanels;
            }
            set
            {
                this.showViewPanels = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowTools
        {
            get
            {
                return this.showTools;
            }
            set
            {
                this.showTools = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowToolsDataStore
        {
            get
            {
                return this.showToolsDataStore;
            }
            set
            {
                this.showToolsDataStore = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowToolsPagesManager
        {
            get
            {
                return this.showToolsPagesManager;
            }
            set
            {
                this.showToolsPagesManager = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowToolsServicesConfigurator
        {
            get
            {
                return this.showToolsServicesConfigurator;
            }
            set
            {
                this.showToolsServicesConfigurator = value;
            }
        }

        /// <summary>
        /// A separator is placed before Options only when at least one of the other three Tools
        /// items is shown.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowToolsOptions
        {
            get
            {
                return this.showToolsOptions;
            }
            set
            {
                this.showToolsOptions = value;
            }
        }
        
		
		[Browsable(false)]
		public System.Windows.Forms.Form AboutForm
		{
			get
			{
				return aboutForm;
			}
			set
			{
				aboutForm = value;
			}
		}

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowHelp
        {
            get
            {
                return this.showHelp;
            }
            set
            {
                this.showHelp = value;
            }
        }

        /// <summary>
        /// Passed as is to Process.Start when its Help item is clicked; Support and FaqPage are
        /// used the same way by their own items.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(@"http://www.product.example")]
        [Browsable(false)]
        public string ProductHomePage
        {
            get
            {
                return this.productHomePage;
            }
            set
            {
                this.productHomePage = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(@"http://www.product.example/FAQ_SR.aspx")]
        [Browsable(false)]
        public string FaqPage
        {
            get
            {
                return this.faqPage;
            }
            set
            {
                this.faqPage = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(@"mailto:support@product.example")]
        [Browsable(false)]
        public string Support
        {
            get
            {
                return this.support;
            }
            set
            {
                this.support = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowHelpProductHomePage
        {
            get
            {
                return this.showHelpProductHomePage;
            }
            set
            {
                this.showHelpProductHomePage = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowHelpFaqPage
        {
            get
            {
                return this.showHelpFaqPage;
            }
            set
            {
                this.showHelpFaqPage = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowHelpSupport
        {
            get
            {
                return this.showHelpSupport;
            }
            set
            {
                this.showHelpSupport = value;
            }
        }

        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
		[Obsolete("Form 'Tip of th Day' is not used more.")]
        public bool ShowHelpTipOfTheDay
        {
            get
            {
                return this.showHelpTipOfTheDay;
            }
            set
            {
                this.showHelpTipOfTheDay = value;
            }
        }

        /// <summary>
        /// The About item also needs AboutForm to be non-null before it shows anything.
        /// </summary>
        [Stimulsoft.Base.Services.StiServiceParam]
        [StiCategoryAttribute("Parameters")]
        [DefaultValue(true)]
        [Browsable(false)]
        public bool ShowHelpAboutProgramm
        {
            get
            {
                return this.showHelpAboutProgramm;
            }
            set
            {
                this.showHelpAboutProgramm = value;
            }
        }
        #endregion
        #endregion


        #region Method.Event
        /// <summary>
        /// Handler for Designer.RefreshDesigner, subscribed at the end of Init. It runs the five
        /// specific refreshes, then applies state that depends on the hosting mode and on whether
        /// the report is being edited as a single page.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            RefreshEditMenu();
            RefreshRecentFiles();
            RefreshReportOptions();
            RefreshToolbars();
            RefreshPanels();

            // Check marks mirror the current lock states; the two toggle handlers flip them and
            // call Designer.Refresh, which brings control back here.
            SetMenuChecked("miViewLockDockingPanels", Designer.DockingManager.LockDockingPanels);
            SetMenuChecked("miViewLockToolbars", Designer.LockToolbars);

            // Both lock items are hidden whenever the designer is embedded as a control.
            SetMenuVisible("miViewLockDockingPanels", !Designer.IsDesignerControl);
            SetMenuVisible("miViewLockToolbars", !Designer.IsDesignerControl);

            // Deleting a page needs at least two pages; with one page, or with no report, the item
            // is greyed.
            SetMenuEnabled("miFilePageDelete", Report != null && Report.Pages.Count > 1);

            // In page-designer mode the report-level File commands are disabled. The next block's
            // else branch disables several of the same items again, so the two blocks agree on
            // that mode.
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
                SetMenuEnabled("miFilePageDelete", false);
                SetMenuEnabled("miFilePageNew", false);
                SetMenuEnabled("miFileFormNew", false);
            }

            // For an ordinary report these items are enabled, and with no report or in
            // page-designer mode they are disabled, so their state follows the mode on every
            // refresh.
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
            }

            // Tools commands and Clear Contents act on the whole report, so they need a loaded
            // report that is not in page-designer mode.
            SetMenuEnabled("miToolsDataStore", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miToolsPagesManager", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miToolsServicesConfigurator", Report != null && !Report.IsPageDesigner);
            SetMenuEnabled("miToolsOptions", Report != null && !Report.IsPageDesigner);

            SetMenuEnabled("miEditClearContents", Report != null && !Report.IsPageDesigner);
        }

        /// <summary>
        /// Rebuilds the Toolbars submenu from scratch on every call: one checkable item per toolbar
        /// service that has a ToolBar, skipping the toolbox, then a separator and Order Toolbars.
        /// </summary>
        public virtual void RefreshToolbars()
        {
            if (this.ShowViewToolbars && ShowView)
            {
                StiService[] services = StiToolbarService.GetToolbarServices(Designer);
                MenuItem toolbarsMenu = (MenuItem)this.MenuItems["miViewToolbars"];
                // The old items are copied out before the submenu is cleared, because clearing
                // detaches them from the submenu and they still have to be found to be disposed.
                MenuItem[] oldItems = new MenuItem[toolbarsMenu.MenuItems.Count];
                toolbarsMenu.MenuItems.CopyTo(oldItems, 0);
                ClearMenuItems("miViewToolbars");
                // Removing this ID makes GetMenuItem create a fresh Order Toolbars item below;
                // otherwise it would hand back the item that is about to be disposed.
                this.MenuItems.Remove("miOrderToolbars");
                foreach (MenuItem oldItem in oldItems)
                {
                    // Dropping each old item from CreatedMenuItems keeps Dispose from freeing it
                    // again later.
                    CreatedMenuItems.Remove(oldItem);
                    oldItem.Dispose();
                }
                foreach (StiService service in services)
                {
                    StiToolbarService toolbarService = (StiToolbarService)service;
                    if (toolbarService.ToolBar != null)
                    {
                        if (toolbarService is StiToolboxToolbarService) continue;

                        // For the same reason the stale registry entry, which points at an item
                        // just disposed, is removed before AddMenuItem asks GetMenuItem for this
                        // ID.
                        if (this.MenuItems["ToolBar" + toolbarService.ServiceName] != null)
                            this.MenuItems.Remove("ToolBar" + toolbarService.ServiceName);

                        // IDs are 'ToolBar' plus the service name, and items are added in service
                        // order; miToolbarSelect_Click maps a clicked item's position back to a
                        // toolbar by repeating that order.
                        AddMenuItem("miViewToolbars", "ToolBar" + toolbarService.ServiceName, toolbarService.ServiceName, new EventHandler(this.miToolbarSelect_Click));
                        SetMenuChecked("ToolBar" + toolbarService.ServiceName, toolbarService.ToolBar.Visible);
                    }
                }

                AddMenuSeparator("miViewToolbars");
                AddMenuItem("miViewToolbars", "miOrderToolbars",
                    StiLocalization.Get("FormDesigner", "OrderToolbars"),
                    new EventHandler(this.PanelToolBars_Order));
            }
        }

        private void PanelToolBars_Order(object sender, EventArgs e)
        {
            if (Designer != null) Designer.InvokeOrderToolbars();
        }

        /// <summary>
        /// Item IDs are the panel service's type name, as InitPanels registered them, so each
        /// service found in serviceToMenu resolves to its own View item.
        /// </summary>
        public virtual void RefreshPanels()
        {
            if (this.ShowViewPanels && ShowView)
            {
                foreach (StiPanelService service in this.serviceToMenu.Keys)
                {
                    SetMenuChecked(service.GetType().ToString(), service.DockingControl.IsVisible);
                }
            }
        }

        /// <summary>
        /// Updates Edit-menu availability, the Page Setup item, the Undo and Redo labels and, last,
        /// the designer window title.
        /// </summary>
        public virtual void RefreshEditMenu()
        {
            // Clipboard and selection commands are greyed when a tab at or past PageCodeIndex is
            // selected, when there is no page view, or when the page view lacks focus. The order
            // matters: the third test calls into the view that the second test checks for null.
            if (Designer.TabControl.SelectedIndex >= Designer.PageCodeIndex ||
                Designer.PageView.GetCurrentPageView() == null ||
                !Designer.PageView.GetCurrentPageView().view.Focused)
            {
                // Each update is guarded by its show flag, because SetMenuEnabled with an ID that
                // Init never added would make GetMenuItem create a detached item.
                if (ShowEditCut)
                    SetMenuEnabled("miEditCut", false);

                if (ShowEditCopy)
                    SetMenuEnabled("miEditCopy", false);

                if (ShowEditPaste)
                    SetMenuEnabled("miEditPaste", false);

                if (ShowEditDelete)
                    SetMenuEnabled("miEditDelete", false);

                if (ShowEditSelectAll)
                    SetMenuEnabled("miEditSelectAll", false);
            }
            else
            {
                if (ShowEditCut)
                    SetMenuEnabled("miEditCut", CanCut);

                if (ShowEditCopy)
                    SetMenuEnabled("miEditCopy", CanCopy);

                if (ShowEditPaste)
                    SetMenuEnabled("miEditPaste", CanPaste);

                if (ShowEditDelete)
                    SetMenuEnabled("miEditDelete", CanDelete);

                if (ShowEditSelectAll)
                    SetMenuEnabled("miEditSelectAll", CanSelectAll);
            }

            // Page Setup is unavailable for dialog-form pages and while no report is loaded.
            if (ShowFilePageSetup)
            {
                if (Report != null && Designer.Report.GetCurrentPage() is IStiForm)
                    SetMenuEnabled("miFilePageSetup", false);
                else if (Report != null)
                    SetMenuEnabled("miFilePageSetup", true);
                else
                    SetMenuEnabled("miFilePageSetup", false);
            }

            // Undo and Redo follow the undo stack only while a page tab is selected; on tabs from
            // PageCodeIndex on they stay disabled here.
            if (Designer.TabControl.SelectedIndex >= Designer.PageCodeIndex)
            {
                if (ShowEditUndo)
                    SetMenuEnabled("miEditUndo", false);

                if (ShowEditRedo)
                    SetMenuEnabled("miEditRedo", false);
            }
            else
            {
                if (ShowEditUndo)
                    SetMenuEnabled("miEditUndo", CanUndo);

                if (ShowEditRedo)
                    SetMenuEnabled("miEditRedo", CanRedo);


                // The label becomes the localized Undo text, a space and the description of the
                // next undo step; when there is nothing to undo it switches to the localized
                // "can't undo" text.
                if (ShowEditUndo && Designer.TabControl.SelectedIndex < Designer.PageCodeIndex)
                {
                    if (Designer.UndoRedo != null && Designer.UndoRedo.CanUndo)
                    {
                        SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo") + " " + Designer.UndoRedo.UndoText);
                        //Hack for MSOffice menu painting
                        SetMenuVisible("miEditUndo", false);
                        SetMenuVisible("miEditUndo", true);
                    }
                    else
                    {
                        SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditCantUndo"));
                    }
                }

                if (ShowEditRedo && Designer.TabControl.SelectedIndex < Designer.PageCodeIndex)
                {
                    if (Designer.UndoRedo != null && Designer.UndoRedo.CanRedo)
                    {
                        SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo") + " " + Designer.UndoRedo.RedoText);
                        //Hack for MSOffice menu painting
                        SetMenuVisible("miEditRedo", false);
                        SetMenuVisible("miEditRedo", true);
                    }
                    else
                    {
                        SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditCantRedo"));
                    }
                }
            }

            // The title shows only the file name: for a name like "dir\Report.mrt" everything up
            // to the last backslash is dropped, leaving "Report.mrt", which DesignerTitleMask
            // formats as its first argument with the designer title as its second.
            string reportFileName = Designer.ReportFileName;
            if (reportFileName.IndexOf("\\") != -1)
            {
                reportFileName = reportFileName.Substring(reportFileName.LastIndexOf("\\") + 1);
            }
            Designer.Text = string.Format(StiOptions.Designer.DesignerTitleMask, reportFileName, StiOptions.Designer.GetDesignerTitle());
        }

        /// <summary>
        /// Shows one File-menu slot per recent file, up to the nine slots created in Init, and
        /// hides the slots that are left over.
        /// </summary>
        public virtual void RefreshRecentFiles()
        {
            // The count is forced to zero when the list is missing, recent files are switched off,
            // no report is loaded, or the report is in page-designer mode; zero hides the
            // separator and all nine slots.
            int filesCount = Designer.RecentFiles != null ? Designer.RecentFiles.Count : 0;
            if (!ShowFileRecentFiles) filesCount = 0;
            if (Report == null || Report.IsPageDesigner) filesCount = 0;

            if (filesCount == 0)
            {
                SetMenuVisible("miFileRecentFileSeparator", false);
                for (int index = 0; index < 9; index++)
                {
                    SetMenuVisible("miFileRecentFile" + index.ToString(), false);
                }
            }
            else
            {
                SetMenuVisible("miFileRecentFileSeparator", true);
            }

            // The same conditions stop the method before the per-file loop, so in those cases the
            // slots stay hidden.
            if (Report == null || Report.IsPageDesigner) return;
            if (Designer.RecentFiles == null) return;

            int count = 0;
            foreach (string recentFile in Designer.RecentFiles)
            {
                // Slot IDs start at miFileRecentFile0, matching the numbers Init stored in
                // menuItemToRecentFilesIndex, so the click handler opens the file at the same list
                // position.
                string menuItemName = count.ToString();
                string recentFileMenu = null;

                // The first nine entries get a keyboard accelerator one higher than their slot:
                // the third file, slot 2, is shown as "&3 " plus its path. From the tenth entry on
                // the text has no accelerator, and the ID names a slot Init never added, so
                // GetMenuItem makes an item that belongs to no menu.
                if (count < 9)
                    recentFileMenu = string.Format("&{0} {1}", count + 1, recentFile);
                else
                    recentFileMenu = recentFile;

                SetMenuText("miFileRecentFile" + menuItemName, recentFileMenu);
                SetMenuVisible("miFileRecentFile" + menuItemName, true);
                count++;
            }

            // Slots after the last file are hidden; with four files, slots 4 to 8.
            for (int index = count; index < 9; index++)
            {
                SetMenuVisible("miFileRecentFile" + index.ToString(), false);
            }
        }

        /// <summary>
        /// Syncs the View menu's check marks with Report.Info and the view mode, and enables those
        /// items only while a report is loaded.
        /// </summary>
        public virtual void RefreshReportOptions()
        {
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

                // Normal and Page Break Preview are both derived from the one ViewMode value, each
                // checked only when ViewMode equals its own mode.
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
            }
            else
            {
                SetMenuEnabled("miViewShowGrid", false);
                SetMenuEnabled("miViewAlignToGrid", false);
                SetMenuEnabled("miViewShowHeaders", false);
                SetMenuEnabled("miViewShowRulers", false);
                SetMenuEnabled("miViewShowOrder", false);
                SetMenuEnabled("miViewNormal", false);
                SetMenuEnabled("miViewPageBreakPreview", false);
            }
        }

        /// <summary>
        /// Installs a new report in the designer by copying it through serialization into the
        /// designer's existing report object, optionally carrying dictionary data over from the
        /// report being replaced, then resets undo history and the file name and rebuilds the
        /// designer.
        /// </summary>
        internal void RegNewReport(StiReport report)
        {
            try
            {
                Designer.SaveDesignerParam();
                // Refreshing is locked during the swap and released before the final Refresh at
                // the end of the try block. If an exception is thrown first, the catch releases
                // both locks and shows a message.
                Designer.LockTabControlRefresh = true;
                Designer.LockRefreshDesigner = true;
                // Both reports are moved to their first page before anything is copied or
                // serialized.
                if (Designer.Report != null)
                    Designer.Report.CurrentPage = 0;
                report.CurrentPage = 0;
                // Copying from the old report happens only when there is one and it is a different
                // object; each kind of dictionary data has its own option, so any mix of them can
                // be carried over.
                if ((Designer.Report != null) && (Designer.Report != report))
                {
                    #region Copy DataStore
                    if (StiOptions.Designer.NewReport.AllowRegisterDataStoreFromOldReportInNewReport)
                        report.Dictionary.DataStore.RegData(Designer.Report.Dictionary.DataStore);
                    #endregion

                    #region Copy Databases
                    if (StiOptions.Designer.NewReport.AllowRegisterDatabasesFromOldReportInNewReport)
                        report.Dictionary.Databases.AddRange(Designer.Report.Dictionary.Databases);
                    #endregion

                    #region Copy DataSources
                    if (StiOptions.Designer.NewReport.AllowRegisterDataSourcesFromOldReportInNewReport)
                        report.Dictionary.DataSources.AddRange(Designer.Report.Dictionary.DataSources);
                    #endregion

                    #region Copy Relations
                    if (StiOptions.Designer.NewReport.AllowRegisterRelationsFromOldReportInNewReport)
                        report.Dictionary.Relations.AddRange(Designer.Report.Dictionary.Relations);
                    #endregion

                    #region Copy Variables
                    if (StiOptions.Designer.NewReport.AllowRegisterVariablesFromOldReportInNewReport)
                        report.Dictionary.Variables.AddRange(Designer.Report.Dictionary.Variables);
                    #endregion

                    #region Copy Restrictions
                    if (StiOptions.Designer.NewReport.AllowRegisterRestrictionsFromOldReportInNewReport)
                        report.Dictionary.Restrictions = Designer.Report.Dictionary.Restrictions;
                    #endregion
                }

                // The old report's Tag is carried over whenever an old report exists, even when it
                // is the same object.
                if (Designer.Report != null) 
                    report.Tag = Designer.Report.Tag; 

                // Synchronize runs before serialization, so the string saved below already
                // includes the dictionary state after any copying.
                report.Dictionary.Synchronize();

                
                // IsModified is captured before the round trip and written back after
                // LoadFromString, so the loaded report reports the same state as the one passed
                // in.
                bool isModified = report.IsModified;
                // The report is serialized to a string and loaded into Designer.Report, so the
                // designer keeps its own report instance and the caller's object only serves as
                // the source.
                string reportSerial = report.SaveToString();

                if (Designer.Report == null) Designer.Report = new StiReport();
                    Designer.Report.LoadFromString(reportSerial);
                Designer.Report.IsModified = isModified;

                // Selection is cleared and only the first page selected, and the loaded report is
                // given its link to this designer.
                Designer.Report.ResetSelection();
                Designer.Report.Pages[0].Select();
                Designer.Report.designerValue = Designer;
                Stimulsoft.Report.Dictionary.StiDictionary.DoAutoSynchronize(report);

                // The loaded report counts as never saved, so the next Save goes to Save As when
                // the options allow; undo history is cleared so undo cannot reach into the report
                // that was replaced.
                Designer.ReportNeverSaved = true;
                if (Designer.UndoRedo != null) 
                    Designer.UndoRedo.Clear();
                // When the designer may rename, the file name becomes the report name plus ".mrt";
                // a report named Report gives "Report.mrt".
                if (StiDesigner.CanDesignerChangeReportFileName) 
                    Designer.ReportFileName = Designer.Report.ReportName + ".mrt";
                Designer.Builder.BuildReport();
                Designer.ToolboxType = StiToolboxType.None;
                Designer.InvokeBuidingToolbox();
                Designer.LockRefreshDesigner = false;
                Designer.LockTabControlRefresh = false;
                Designer.Refresh();
                Designer.AddSelectedToPropertyGrid();
            }
            catch (System.Exception exception)
            {
                Designer.LockRefreshDesigner = false;
                Designer.LockTabControlRefresh = false;
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Copies code-editor text into the script when the editor has focus, then creates a new
        /// report only when TestReportSave returns false. The designer's own save prompt is
        /// switched off while the new-report dialog runs.
        /// </summary>
        private void miReportNew_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor != null && Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (!Designer.TestReportSave())
            {
                Designer.dontAskSaveReportInDesigner = true;
                StiReportNewDialog.CreateNewReport(Designer);
                Designer.dontAskSaveReportInDesigner = false;
            }
            // Auto-save mode is reset whether or not a new report was created.
            Designer.SetAutoSaveMode();
        }

        /// <summary>
        /// Adds an empty page after saving an undo point, rebuilds the designer and selects the tab
        /// just before PageCodeIndex.
        /// </summary>
        private void miPageNew_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }
            StiPage page = new StiPage(Designer.Report);
            // The undo point is saved before the page is added, so undoing brings back the report
            // without it.
            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageNew"));
            Designer.Report.Pages.Add(page);
            Designer.Builder.BuildReport();
            Designer.TabControl.SelectedIndex = Designer.PageCodeIndex - 1;
            Designer.Report.CurrentPage = Designer.PageCodeIndex - 1;
        }

        /// <summary>
        /// Dialog forms come from StiDialogsProvider. Without the provider a message is shown and
        /// nothing changes, not even the undo stack.
        /// </summary>
        private void miFormNew_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            StiDialogsProvider provider = StiDialogsProvider.GetProvider(Designer.Report);
            if (provider == null)
            {
				System.Windows.Forms.MessageBox.Show("Designer can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!");
                return;
            }

            IStiForm form = provider.CreateForm(Designer.Report);
            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFileFormNew"));
            Designer.Report.Pages.Add(form as StiPage);
            // The new form's caption is set to the name it was created with.
            form.Text = form.Name;
            Designer.Builder.BuildReport();
            Designer.TabControl.SelectedIndex = Designer.PageCodeIndex - 1;
            Designer.Report.CurrentPage = Designer.Report.Pages.Count - 1;
        }

        /// <summary>
        /// The open dialog does the work; its result is kept in ReportOpenResult for
        /// InvokeReportOpen, and auto-save mode is reset afterwards in either case.
        /// </summary>
        private void miReportOpen_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor != null && Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }
            ReportOpenResult = StiReportOpenDialog.OpenReport(Designer);
            Designer.SetAutoSaveMode();                    
        }

        /// <summary>
        /// Loads one page or dialog form from a file into the current report. A handler of the
        /// designer's page-loading event can take over; otherwise a file dialog starts in the
        /// configured or last-used folder, the file's root element chooses between page and form,
        /// and the page gets a new unique name. Errors are logged and shown, and the designer is
        /// rebuilt in every case.
        /// </summary>
        private void miPageOpen_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            try
            {
                // True means the loading was handled elsewhere, so the built-in dialog is skipped.
                bool result = StiDesigner.InvokeLoadingPage(Designer);

                if (!result)
                {
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        StiSettings.Load();
                        // StiOptions.Designer.PageSaveLoadPath takes priority over the stored
                        // setting, and the folder is used only if it exists.
                        string path = StiOptions.Designer.PageSaveLoadPath;
                        if (path == null || path.Length == 0)
                            path = StiSettings.GetStr("StiDesigner", "PageSaveLoadPath", string.Empty);
                        if (path != null && path.Length > 0 && System.IO.Directory.Exists(path))
                            dialog.InitialDirectory = path;
                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Load); 
                        dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageOpen"));
                        dialog.RestoreDirectory = true;
                        if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
                        {
                            // The chosen folder is written to settings only when no fixed path is
                            // configured, so a fixed path is never replaced.
                            path = StiOptions.Designer.PageSaveLoadPath;
                            if (path == null || path.Length == 0) 
                            {
                                StiSettings.Load();
                                StiSettings.Set("StiDesigner", "PageSaveLoadPath", System.IO.Path.GetDirectoryName(dialog.FileName));
                                StiSettings.Save();
                            }

                            // The undo point is saved before the page is added to the report.
                            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageOpen"));
                            StiPage page = null;
							string nameFormat = null;
							// GetPageTypeFromFile reads the root element: "StiForm" comes from the
							// application attribute of a serializer root, and any other answer,
							// including null for a missing file, loads a plain page.
							string pageType = this.GetPageTypeFromFile(dialog.FileName);
							
							if (pageType == "StiForm")
							{
								StiDialogsProvider provider = StiDialogsProvider.GetProvider(this.Designer.Report);
					            if (provider == null)
					            {
									string errorMessage = "Designer can't load form from file because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
									MessageBox.Show(errorMessage);
									// Throwing after the message sends control to the catch below,
									// and the finally still rebuilds the designer.
									throw new Exception(errorMessage);
					            }

					            provider.CreateForm(Designer.Report);
								page = provider.CreateForm(Report) as StiPage;
								nameFormat = "Form";
							}
							else
							{
								page = new StiPage();
								nameFormat = "Page";
							}

                            // The page is attached to the report and added to its pages before
                            // Load runs, so it belongs to the report while loading.
                            page.Report = Designer.Report;

                            Designer.Report.Pages.Add(page);

                            // Naming rules are suspended while the page loads with the name from
                            // the file and while the new name is assigned, and restored right
                            // after.
                            page.IgnoreNamingRule = true;
                            // FilterIndex is 1-based and the service list is 0-based: picking the
                            // second filter in the dialog uses service index 1.
                            page.Load((StiPageSLService)StiSLService.GetPageSLServices(StiSLActions.Load)[dialog.FilterIndex - 1], dialog.FileName);
                            // A new name is generated from "Form" or "Page" against the whole
                            // report, replacing whatever name the file carried.
                            page.Name = StiNameCreation.CreateName(
								Designer.Report,
								nameFormat,
								true, 
								false,
								true);
                            page.IgnoreNamingRule = false;
                            // Components are reordered by priority after loading.
                            page.Components.SortByPriority();

                            // A page saved by miPageSaveAs_Click records its unit in ReportUnit.
                            // When that is set on a non-form page, its sizes are converted to the
                            // report's unit and the marker is cleared.
                            if ((page is IStiForm) == false && page.ReportUnit != null)
                            {
                                page.Convert(page.ReportUnit, page.Report.Unit);
                                page.ReportUnit = null;
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                StiLogService.Write(this.GetType(), "Loading page...ERROR");
                StiLogService.Write(this.GetType(), exception);
                // The message includes the name of the method that threw, taken from TargetSite.
                System.Windows.Forms.MessageBox.Show("Method : [" + exception.TargetSite.Name + "]\n" + exception.Message);
            }
            finally
            {
                Designer.Builder.BuildReport();
            }
        }

        /// <summary>
        /// Saves to Designer.ReportFileName, switching to Save As for a never-saved report unless
        /// options say not to ask. A handler of the designer's saving event can take the save over
        /// instead of the built-in file write.
        /// </summary>
        private void miReportSave_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            try
            {
                // The switch to Save As needs ReportNeverSaved with both DontAskSaveReport and
                // IgnoreOptionReportNewerSaved off; the finally block still refreshes after this
                // return.
                if (Designer.ReportNeverSaved && !StiOptions.Designer.DontAskSaveReport && !StiOptions.Designer.IgnoreOptionReportNewerSaved)
                {
                    this.InvokeReportSaveAs();
                    return;
                }

                Designer.Refresh();
                // The dictionary's report reference is set to the designer's report before saving.
                Designer.Report.Dictionary.Report = Designer.Report;

                // With DontAskSaveReport on and SaveReportWhenDontAskSaveReport off, the method
                // returns here and IsModified stays as it was.
                if (!StiOptions.Designer.SaveReportWhenDontAskSaveReport && StiOptions.Designer.DontAskSaveReport)
                    return;                                

                // When the event returns true, the file write, source export and recent-file
                // update are skipped, but IsModified is still cleared below.
                bool result = StiDesigner.InvokeSavingReport(Designer, false);
                if (!result)
                {
                    if (Designer.Report.IsPackedReport)
                        Designer.Report.SavePackedReport(Designer.ReportFileName);
                    else
                        Designer.Report.Save(Designer.ReportFileName);

                    // With AutoSaveReportToReportClass on, the generated source is written beside
                    // the report with the language provider's extension; an extension of "cs"
                    // would turn "Report.mrt" into "Report.cs".
                    if (Designer.Report.Info.AutoSaveReportToReportClass)
                        Designer.Report.SaveReportSourceCode(System.IO.Path.ChangeExtension(Designer.ReportFileName,
                            Designer.Report.Language.GetProvider().FileExtension));

                    // The file joins the recent list only when the designer may change file names;
                    // the report is then marked as saved at least once.
                    if(StiDesigner.CanDesignerChangeReportFileName) Designer.AddRecentFile(Designer.ReportFileName); 
                    Designer.ReportNeverSaved = false;
                }
                Designer.Report.IsModified = false;
            }
            catch (System.Exception exception)
            {
                StiLogService.Write(this.GetType(), "Saving report...ERROR");
                StiLogService.Write(this.GetType(), exception);
                System.Windows.Forms.MessageBox.Show("Method : [" + exception.TargetSite.Name + "]\n" + exception.Message);
            }
            finally
            {
                Designer.Refresh();
            }
        }

        /// <summary>
        /// Delegates to StiReportSaveDialog after copying any focused code-editor text into the
        /// script.
        /// </summary>
        private void miReportSaveAs_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            StiReportSaveDialog.SaveReport(Designer);
        }

        /// <summary>
        /// Saves only the current page, through the page save service chosen by the dialog's
        /// filter. As with page loading, a handler of the page-saving event can take over, and
        /// errors are logged and shown.
        /// </summary>
        private void miPageSaveAs_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            try
            {
                bool result = StiDesigner.InvokeSavingPage(Designer);
                if (!result)
                {
                    using (SaveFileDialog dialog = new SaveFileDialog())
                    {
                        StiSettings.Load();
                        string path = StiOptions.Designer.PageSaveLoadPath;
                        if (path == null || path.Length == 0)
                            path = StiSettings.GetStr("StiDesigner", "PageSaveLoadPath", string.Empty);
                        if (path != null && path.Length > 0 && System.IO.Directory.Exists(path))
                            dialog.InitialDirectory = path;

                        dialog.Filter = StiSLService.GetPageFilters(StiSLActions.Save); 
                        dialog.RestoreDirectory = true;
                        dialog.Title = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSaveAs"));
                        // The suggested name is the localized page component name, and DefaultExt
                        // adds ".pg" when the user types a name without an extension.
                        dialog.FileName = StiLocalization.Get("Components", "StiPage");
                        dialog.DefaultExt = "pg";

                        if (dialog.ShowDialog() == DialogResult.OK && dialog.FileName != "")
                        {
                            path = StiOptions.Designer.PageSaveLoadPath;
                            if (path == null || path.Length == 0)
                            {
                                StiSettings.Load();
                                StiSettings.Set("StiDesigner", "PageSaveLoadPath", System.IO.Path.GetDirectoryName(dialog.FileName));
                                StiSettings.Save();
                            }

                            // The designer is refreshed before the current page is read and saved.
                            Designer.Refresh();
                            StiPage page = Designer.Report.GetCurrentPage();
                            // ReportUnit is set to the page's own unit only for the save, so the
                            // file records the unit that miPageOpen_Click converts from when
                            // loading; it is cleared again after the save.
                            page.ReportUnit = page.Unit;
                            page.Save((StiPageSLService)StiSLService.GetPageSLServices(StiSLActions.Save)[dialog.FilterIndex - 1], dialog.FileName);
                            page.ReportUnit = null;
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                StiLogService.Write(this.GetType(), "Saving page...ERROR");
                StiLogService.Write(this.GetType(), exception);
                System.Windows.Forms.MessageBox.Show("Method : [" + exception.TargetSite.Name + "]\n" + exception.Message);
            }
        }

        /// <summary>
        /// Deletes the page shown in the selected tab after a Yes/No question. With one page the
        /// condition short-circuits, so no question is asked and nothing happens.
        /// </summary>
        private void miPageDelete_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (!((this.Report.Pages.Count <= 1) || (MessageBox.Show(StiLocalization.Get("Questions", "qnPageDelete"), StiOptions.Designer.GetDesignerTitle(), MessageBoxButtons.YesNo) != DialogResult.Yes)))
            {
                Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuFilePageDelete"));
                // The original index is kept because the tab moves left first: with tab 2
                // selected, tab 1 becomes selected and page 2 is removed. When the first page is
                // deleted, tab 0 stays selected.
                int selectedIndex = Designer.TabControl.SelectedIndex;
                if (selectedIndex > 0)
                {
                    Designer.TabControl.SelectedIndex--;
                }
                this.Report.Pages.RemoveAt(selectedIndex);
                // The designer is rebuilt and the toolbox reset to no type, then rebuilt.
                Designer.Builder.BuildReport();
                Designer.ToolboxType = StiToolboxType.None;
                Designer.InvokeBuidingToolbox();
            }
        }

        /// <summary>
        /// Compiles and renders the report, then opens the preview. LockReportPreview is set before
        /// any work and cleared only in the finally, so a second preview cannot start while one is
        /// running.
        /// </summary>
        private void miReportPreview_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (!Designer.LockReportPreview)
            {
                try
                {
                    Designer.LockReportPreview = true;
                    Designer.Builder.RefreshScript();
                    Designer.Refresh();
                    // Rendered state is reset before compiling, so the render starts from nothing.
                    this.Report.ResetRenderedState();
                    this.Report.Compile();

                    Designer.InvokeClearingCompilerResults();

                    // When compilation reports errors, they go to the designer's compiler-results
                    // display and no preview is shown.
                    if (this.Report.CompilerResults.Errors.Count > 0)
                    {
                        Designer.InvokeShowingCompilerResults(this.Report.CompilerResults);
                    }
                    else
                    {
                        StiDesigner.InvokePreviewingReport(Designer);
                        this.Report.Render(true);
                        if (this.Report.IsRendered)
                        {
                            // With a parent form and ShowPreviewInMdi on, the preview opens under
                            // the parent form; otherwise it opens on its own.
                            if (Designer.ParentForm != null && StiDesigner.ShowPreviewInMdi)
                            {
                                this.Report.Show(Designer.ParentForm);
                            }
                            else
                            {
                                this.Report.Show();
                            }

                            if (StiOptions.Engine.ShowReportRenderingMessages && Designer != null)
                                Designer.InvokeShowingReportRenderingMessages();
                        }
                    }
                }
                catch (System.Exception exception)
                {
                    StiLogService.Write(typeof(StiDesigner), exception);
                    // The exception is always logged; the message box is shown only while
                    // StiReport.HideMessages is off.
                    if (!StiReport.HideMessages)
                    {
                        System.Windows.Forms.MessageBox.Show("Method : [" + exception.TargetSite.Name + "]\n" + exception.Message);
                    }
                }
                finally
                {
                    // Whatever happened, the dictionary is disconnected, the compiled report
                    // dropped and the lock released, so the next preview compiles afresh.
                    this.Report.Dictionary.Connect(false);
                    Designer.Report.CompiledReport = null;
                    Designer.Refresh();
                    Designer.LockReportPreview = false;
                }
            }
        }

        /// <summary>
        /// Opens the component designer registered for the current page's type; nothing happens
        /// when none is found.
        /// </summary>
        private void miPageSetup_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            StiComponentDesigner designer = StiComponentDesigner.GetComponentDesigner(Designer, this.Report.GetCurrentPage().GetType());
            if (designer != null)
            {
                designer.Design(this.Report.GetCurrentPage());
            }
        }

        /// <summary>
        /// After the modal setup dialog closes, the designer is rebuilt, the first tab selected and
        /// the toolbox rebuilt, whatever the dialog returned.
        /// </summary>
        private void miReportSetup_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            using (StiReportSetupForm form = new StiReportSetupForm(Designer))
            {
                if (Designer != null) Designer.AddOwnedForm(form);
                form.ShowDialog();
            }

            Designer.Builder.BuildReport();
            Designer.TabControl.SelectedIndex = 0;
            Designer.InvokeBuidingToolbox();
        }

        /// <summary>
        /// The item's position picks the language: 0 is Default and clears the localization, 1 is
        /// the separator and is ignored, and from 2 on positions index languages from 0, so
        /// position 3 selects languages[1].
        /// </summary>
        private void OnSelectLanguageClick(object sender, System.EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            int index = item.Parent.MenuItems.IndexOf(item);
            if (index == 0)
            {
                SetLocalization(null);
            }
            else if (index > 1)
            {
                string localization = languages[index - 2].ToString();
                SetLocalization(localization);
            }
        }

        /// <summary>
        /// Opens the recent file whose slot Init registered for the clicked item, proceeding only
        /// when TestReportSave returns false. A sender that is not a registered slot makes the
        /// unboxing cast throw, which the catch logs and shows.
        /// </summary>
        private void miRecentFile_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }
            try
            {
                if (!Designer.TestReportSave())
                {
                    int index = (int)menuItemToRecentFilesIndex[sender];
                    Designer.OpenFile(Designer.RecentFiles[index]);
                }
            }
            catch (System.Exception exception)
            {
                StiLogService.Write(this.GetType(), "Open report...ERROR");
                StiLogService.Write(this.GetType(), exception);
                System.Windows.Forms.MessageBox.Show("Method : [" + exception.TargetSite.Name + "]\n" + exception.Message);
            }
            // Auto-save mode is reset whether the open succeeded, failed or was cancelled.
            Designer.SetAutoSaveMode();                    
        }

        private void miExit_Click(object sender, System.EventArgs e)
        {
            Designer.Close();
        }

        /// <summary>
        /// On the code tab, undo goes to the code editor's source. On a page it restores a
        /// serialized snapshot from Designer.UndoRedo, either of one page or, when PageIndex is -1,
        /// of the whole report, then rebuilds. Page undo needs the page view to hold focus, which
        /// is why InvokeUndo focuses it first.
        /// </summary>
        private void miUndo_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                ((Stimulsoft.Editor.IUndo)Designer.CodeEditor.Editor.Source).Undo();
                Designer.InvokeSelectedObjectsChanged();
                Designer.Refresh();
                return;
            }
            // The command does nothing on a page while the in-place editor is active.
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                // Refresh locks are set for the swap and released near the end of this block.
                Designer.LockTabControlRefresh = true;
                Designer.LockRefreshDesigner = true;

                // The page count before undo decides later whether a full rebuild is needed.
                int pageCount = this.Report.Pages.Count;

                // Restoring the whole report replaces the Report object, so the current data store
                // is kept here and put back on the new report.
                Stimulsoft.Report.Dictionary.StiDataCollection dataStore = this.Report.Dictionary.DataStore;  //save DataStore

                // The undo stack returns the snapshot with its page context; its CurrentPage is
                // the page to show afterwards.
                StiUndoRedo ur = Designer.UndoRedo.Undo(Report, Designer);

                int pageIndex = ur.CurrentPage;

                object o = null;

                if (ur.PageIndex == -1)
                {
                    //Очищаем страницы
                    StiComponentsCollection comps = Report.GetComponents();
                    // Every component is packed, detached from parent and page, and containers
                    // emptied before all pages are dropped and the report reloaded.
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;
                        if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                    }

                    Report.Pages.Clear();

                    //Грузим все
                    this.Report.isSerializingValue = true;
                    // isSerializingValue is true only while the snapshot loads, and the finally
                    // resets it even when loading throws.
                    try
                    {
                        o = StiUndoRedo.CreateObjectFromUR(ur, Report);
                    }
                    finally
                    {
                        this.Report.isSerializingValue = false;
                    }
                }
                else
                {
                    // A form snapshot loads into a new form from the dialogs provider, a page
                    // snapshot into a new StiPage.
                    if (ur.IsForm)
                    {
                        StiDialogsProvider provider = StiDialogsProvider.GetProvider(Designer.Report);
                        if (provider == null)
                        {
							string errorMessage = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
							System.Windows.Forms.MessageBox.Show(errorMessage);
                            throw new Exception(errorMessage);
                        }

                        o = provider.CreateForm(Report);
                    }
                    else
                    {
                        o = new StiPage();
                    }

                    //Грузим страницу
                    this.Report.isSerializingValue = true;
                    try
                    {
                        o = StiUndoRedo.CreateObjectFromUR(ur, o);
                    }
                    finally
                    {
                        this.Report.isSerializingValue = false;
                    }

                    //Очищаем страницу
                    StiComponentsCollection comps = Report.Pages[ur.PageIndex].GetComponents();
                    // The page being replaced is emptied only after its snapshot has loaded into a
                    // separate object, so the current page is still intact if loading throws.
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;
                        if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                    }
                }

                if (ur.PageIndex == -1)
                {
                    // The loaded report becomes the designer's report, gets the saved data store
                    // back and has its dictionary reconnected through Connect(false).
                    this.Report = o as StiReport;
                    this.Report.Dictionary.DataStore = dataStore;	//restore DataStore
                    this.Report.Dictionary.Connect(false);
                }
                else
                    Report.Pages[ur.PageIndex] = o as StiPage;

                // Every page is pointed back at the current report, which matters most after the
                // whole report was replaced.
                foreach (StiPage page in Report.Pages)
                {
                    page.Report = Report;
                }

                // The page index is clamped into range: with three pages a stored 5 becomes 2 and
                // -1 becomes 0.
                if (pageIndex < 0)
                    pageIndex = 0;

                if (pageIndex >= Report.Pages.Count)
                    pageIndex = Report.Pages.Count - 1;

                this.Report.CurrentPage = pageIndex;

                // A changed page count needs the full rebuild; otherwise refreshing the pages and
                // the dictionary view is enough.
                if (pageCount != Report.Pages.Count)
                    Designer.Builder.BuildReport();
                else
                {
                    Designer.Builder.RefreshPages();
                    Designer.InvokeRefreshDictionary();
                }

                // The selected tab follows the restored current page before the locks are
                // released.
                Designer.TabControl.SelectedIndex = Report.CurrentPage;
                Designer.LockTabControlRefresh = false;
                Designer.LockRefreshDesigner = false;

                Designer.AddSelectedToPropertyGrid();
                Designer.InvokeSelectedObjectsChanged();
            }

            Designer.Refresh();
        }

        /// <summary>
        /// Counterpart of miUndo_Click using Redo: the code tab goes to the code editor, and on a
        /// focused page the snapshot restore, page clamping and rebuild steps are the same.
        /// </summary>
        private void miRedo_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                ((Stimulsoft.Editor.IUndo)Designer.CodeEditor.Editor.Source).Redo();
                Designer.InvokeSelectedObjectsChanged();
                Designer.Refresh();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                int pageCount = this.Report.Pages.Count;

                // As in undo, the data store is kept so it survives a whole-report restore.
                Stimulsoft.Report.Dictionary.StiDataCollection dataStore = this.Report.Dictionary.DataStore;  //save DataStore

                StiUndoRedo ur = Designer.UndoRedo.Redo(Report, Designer);

                int pageIndex = ur.CurrentPage;

                object o = null;

                // PageIndex -1 again means a whole-report snapshot; other values name the page to
                // replace.
                if (ur.PageIndex == -1)
                {
                    //Очищаем страницы
                    StiComponentsCollection comps = Report.GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;
                        if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                    }
                    Report.Pages.Clear();

                    //Грузим все
                    this.Report.isSerializingValue = true;
                    try
                    {
                        o = StiUndoRedo.CreateObjectFromUR(ur, Report);
                    }
                    finally
                    {
                        this.Report.isSerializingValue = false;
                    }
                }
                else
                {
                    if (ur.IsForm)
                    {
                        StiDialogsProvider provider = StiDialogsProvider.GetProvider(Designer.Report);
                        if (provider == null)
                        {
							string errorMessage = "Designer can't restore form from undo-redo buffer because it can't find service StiDialogsProvider or assembly 'Stimulsoft.Dialogs'!";
							System.Windows.Forms.MessageBox.Show(errorMessage);
                            throw new Exception(errorMessage);
                        }

                        o = provider.CreateForm(Report);
                    }
                    else
                    {
                        o = new StiPage();
                    }

                    //Грузим страницу
                    this.Report.isSerializingValue = true;
                    try
                    {
                        o = StiUndoRedo.CreateObjectFromUR(ur, o);
                    }
                    finally
                    {
                        this.Report.isSerializingValue = false;
                    }

                    //Очищаем страницу
                    StiComponentsCollection comps = Report.Pages[ur.PageIndex].GetComponents();
                    // The old page's components are detached only after the redo snapshot has
                    // loaded.
                    foreach (StiComponent comp in comps)
                    {
                        comp.PackService();
                        comp.Parent = null;
                        comp.Page = null;
                        if (comp is StiContainer) ((StiContainer)comp).Components.Clear();
                    }
                }

                if (ur.PageIndex == -1)
                {
                    this.Report = o as StiReport;
                    this.Report.Dictionary.DataStore = dataStore;	//restore DataStore
                    this.Report.Dictionary.Connect(false);
                }
                else
                    Report.Pages[ur.PageIndex] = o as StiPage;

                foreach (StiPage page in Report.Pages)
                {
                    page.Report = Report;
                }

                // The restored page index is clamped the same way as in undo.
                if (pageIndex < 0)
                    pageIndex = 0;

                if (pageIndex >= Report.Pages.Count)
                    pageIndex = Report.Pages.Count - 1;

                this.Report.CurrentPage = pageIndex;

                if (pageCount != Report.Pages.Count)
                    Designer.Builder.BuildReport();
                else
                {
                    Designer.Builder.RefreshPages();
                    Designer.InvokeRefreshDictionary();
                }

                Designer.TabControl.SelectedIndex = Report.CurrentPage;
                Designer.AddSelectedToPropertyGrid();
                Designer.InvokeSelectedObjectsChanged();
            }

            Designer.Refresh();
        }

        /// <summary>
        /// On the code tab this cuts editor text. On a focused page it saves an undo point,
        /// serializes the selected components as a group into StiClipboard under the "StiReport
        /// Clipboard" tag, and removes them from the page.
        /// </summary>
        private void miCut_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                Designer.CodeEditor.Editor.Selection.Cut();
                Designer.Refresh();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditCut") + " " + StiLocalization.Get("Report", "Components"));
                // The group holds the current page's selected components.
                StiGroup group = StiGroup.GetGroupFromPage(this.Report.GetCurrentPage());
                StiClipboard.Set(group.ToString("StiReport Clipboard"));
                this.Report.GetCurrentPage().RemoveAllSelected();
                Designer.AddSelectedToPropertyGrid();
            }
            Designer.Refresh();
        }

        /// <summary>
        /// Same serialization as cut, without an undo point and without removing anything.
        /// </summary>
        private void miCopy_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                Designer.CodeEditor.Editor.Selection.Copy();
                Designer.Refresh();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                StiGroup group = StiGroup.GetGroupFromPage(this.Report.GetCurrentPage());
                StiClipboard.Set(group.ToString("StiReport Clipboard"));
            }
            Designer.Refresh();
        }

        /// <summary>
        /// Pastes StiClipboard content onto the focused page: a serialized component group is
        /// inserted through StiInsertionComponents, and content that does not parse as a group
        /// becomes a new text component holding the clipboard text.
        /// </summary>
        private void miPaste_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                Designer.CodeEditor.Editor.Selection.Paste();
                Designer.Refresh();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                if (StiClipboard.Get() != null)
                {
                    // The select tool is activated before anything is inserted.
                    Designer.SelectTool.Activate();
                    
                    if (pasteUndoRedoSave)
                        Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditPaste") + " " + StiLocalization.Get("Report", "Components"));

                    // The clipboard content is cast to string; the fallback below uses that same
                    // string as the text value.
                    string cb = (string)StiClipboard.Get();
                    try
                    {
                        StiGroup group = StiGroup.CreateFromString(cb, "StiReport Clipboard");
                        StiInsertionComponents.InsertGroups(Designer, group);
                        Designer.PageView.GetCurrentPageView().view.Invalidate();
                    }
                    catch
                    {
                        StiPage currentPage = this.Report.GetCurrentPage();
                        currentPage.ResetSelection();
                        StiText textComp = new StiText();
                        textComp.Text.Value = cb;
                        // The default rectangle is converted with the page unit's
                        // ConvertFromHInches before the component is placed.
                        textComp.ClientRectangle = this.Report.GetCurrentPage().Unit.ConvertFromHInches(textComp.DefaultClientRectangle);                        
                        // The text component is centered: on a page 100 units wide, a component 20
                        // wide gets Left (100 - 20) / 2 = 40; Top is computed the same way from
                        // the heights.
                        textComp.Left = (currentPage.Width - textComp.Width) / 2;
                        textComp.Top = (currentPage.Height - textComp.Height) / 2;
                        currentPage.Components.Add(textComp);
                        textComp.Select();
                        StiInsertionComponents.Insert(Designer, true);
                    }
                }
            }
            Designer.Refresh();
        }

        /// <summary>
        /// Deletes editor text on the code tab; on a focused page it saves an undo point, removes
        /// the selection and then drops cross-line primitives left incorrect by the removal.
        /// </summary>
        private void miDelete_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                Designer.CodeEditor.Editor.Selection.Delete();
                Designer.Refresh();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditDelete") + " " + StiLocalization.Get("Report", "Components"));
                this.Report.GetCurrentPage().RemoveAllSelected();
                StiCrossLinePrimitive.RemoveIncorrectLinesFromContainer(this.Report.GetCurrentPage().Components);
                Designer.AddSelectedToPropertyGrid();
            }
            Designer.Refresh();
        }

        /// <summary>
        /// On the code tab this selects all editor text and returns without a designer refresh.
        /// </summary>
        private void miSelectAll_Click(object sender, System.EventArgs e)
        {
            if (Designer.CodeEditor.Editor.Focused)
            {
                Designer.Report.Script = Designer.CodeEditor.Text;
            }

            if (Designer.TabControl.SelectedIndex == Designer.PageCodeIndex)
            {
                Designer.CodeEditor.Editor.Selection.SelectAll();
                return;
            }
            if (IsEditorActivated) return;

            if (Designer.PageView.GetCurrentPageView().ContainsFocus)
            {
                this.Report.GetCurrentPage().SelectAll();
            }
            Designer.Refresh();
        }

        /// <summary>
        /// Works on the current page without any focus or editor checks, saving an undo point
        /// first.
        /// </summary>
        private void miClearContents_Click(object sender, System.EventArgs e)
        {
            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEditClearContents"));
            this.Report.GetCurrentPage().ClearContents();
            Designer.Refresh();
        }

        /// <summary>
        /// Sets both check marks directly, then the view mode, so the pair is consistent before the
        /// refresh runs.
        /// </summary>
        private void miNormal_Click(object sender, System.EventArgs e)
        {
            SetMenuChecked("miViewNormal", true);
            SetMenuChecked("miViewPageBreakPreview", false);

            Report.Info.ViewMode = StiViewMode.Normal;
            Designer.Refresh();
        }

        private void miPageBreakPreview_Click(object sender, System.EventArgs e)
        {
            SetMenuChecked("miViewNormal", false);
            SetMenuChecked("miViewPageBreakPreview", true);

            Report.Info.ViewMode = StiViewMode.PageBreakPreview;
            Designer.Refresh();
        }

        /// <summary>
        /// Each display toggle flips a flag in Report.Info; the refresh that follows runs
        /// RefreshReportOptions, which updates the check mark.
        /// </summary>
        private void miShowGrid_Click(object sender, System.EventArgs e)
        {
            Report.Info.ShowGrid = !Report.Info.ShowGrid;
            Designer.Refresh();
        }

        private void miAlignToGrid_Click(object sender, System.EventArgs e)
        {
            Report.Info.AlignToGrid = !Report.Info.AlignToGrid;
            Designer.Refresh();
        }

        private void miShowHeaders_Click(object sender, System.EventArgs e)
        {
            Report.Info.ShowHeaders = !Report.Info.ShowHeaders;
            Designer.Refresh();
        }

        /// <summary>
        /// Unlike the other display toggles, this one rebuilds the designer through BuildReport.
        /// </summary>
        private void miShowRulers_Click(object sender, System.EventArgs e)
        {
            Report.Info.ShowRulers = !Report.Info.ShowRulers;
            Designer.Builder.BuildReport();
        }

        private void miShowOrder_Click(object sender, System.EventArgs e)
        {
            Report.Info.ShowOrder = !Report.Info.ShowOrder;
            Designer.Refresh();
        }

        /// <summary>
        /// Both lock toggles flip the designer state and rely on Refresh to update the check marks.
        /// </summary>
        private void miLockDockingPanels_Click(object sender, System.EventArgs e)
        {
            Designer.DockingManager.LockDockingPanels = !Designer.DockingManager.LockDockingPanels;
            Designer.Refresh();
        }

        private void miLockToolbars_Click(object sender, System.EventArgs e)
        {
            Designer.LockToolbars = !Designer.LockToolbars;
            Designer.Refresh();
        }

        protected virtual void miToolbarSelect_Click(object sender, System.EventArgs e)
        {
            int index = GetMenuItemIndexFromObject(sender);
            StiService[] services = StiToolbarService.GetToolbarServices(Designer);
            // The clicked item's position is matched against the toolbar services in service
            // order, skipping the toolbox toolbar and toolbars with no ToolBar, as
            // RefreshToolbars does when it builds the Toolbars submenu.
            StiToolBar toolbar = null;
            int position = 0;
            foreach (StiService service in services)
            {
                StiToolbarService toolbarService = (StiToolbarService)service;
                if (toolbarService.ToolBar == null || toolbarService is StiToolboxToolbarService) continue;
                if (position == index)
                {
                    toolbar = toolbarService.ToolBar;
                    break;
                }
                position++;
            }
            if (toolbar == null) return;

            // The toolbar's visibility is flipped and the toolbar placed again; while toolbars are
            // locked their order is recomputed as well.
            toolbar.Visible = !toolbar.Visible;
            toolbar.PlaceOnControl();
            if (Designer.LockToolbars) Designer.InvokeOrderToolbars();

            Designer.Refresh();
        }
                        
        /// <summary>
        /// The item text is the panel service name, which menuToService maps back to the service.
        /// </summary>
        protected virtual void miPanelSelect_Click(object sender, System.EventArgs e)
        {
            PanelSelect(GetTextFromObject(sender));
        }

        /// <summary>
        /// The data store viewer is owned by the designer while it is shown, and the designer is
        /// refreshed before the form is disposed.
        /// </summary>
        private void miDataStore_Click(object sender, System.EventArgs e)
        {
            using (StiDataStoreViewerForm form = new StiDataStoreViewerForm(Designer.Report.Dictionary))
            {
                if (Designer != null) Designer.AddOwnedForm(form);
                form.ShowDialog();
                Designer.Refresh();
            }
        }

        private void miPagesManager_Click(object sender, System.EventArgs e)
        {
            // The undo point is saved before the dialog opens, so it records the pages as they
            // were before anything the dialog changes.
            Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuToolsPagesManager"));
            using (StiPagesManagerForm form = new StiPagesManagerForm(Designer))
            {
                if (Designer != null) Designer.AddOwnedForm(form);
                form.ShowDialog();
            }
            Designer.Refresh();
        }

        private void miServicesConfigurator_Click(object sender, System.EventArgs e)
        {
            using (StiServicesForm servicesForm = new StiServicesForm(Designer, true))
            {
                if (Designer != null) Designer.AddOwnedForm(servicesForm);
                servicesForm.ShowDialog();
                Designer.Refresh();
            }
        }

        /// <summary>
        /// Unlike the other Tools dialogs, Options is not followed by a designer refresh.
        /// </summary>
        private void miOptions_Click(object sender, System.EventArgs e)
        {
            using (StiOptionsForm optionsForm = new StiOptionsForm(Designer))
            {
                if (Designer != null) Designer.AddOwnedForm(optionsForm);
                optionsForm.ShowDialog();
            }
        }

        private void miAbout_Click(object sender, System.EventArgs e)
        {
            if (this.AboutForm != null)
                this.AboutForm.ShowDialog();
        }

        /// <summary>
        /// Process.Start hands the address to the shell, which opens its default handler; mailto
        /// addresses open the mail client the same way.
        /// </summary>
        private void miProductHomePage_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(ProductHomePage);
        }

        private void miSupport_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(Support);
        }

        private void miFAQPage_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(FaqPage);
        }

        /// <summary>
        /// This item uses a fixed address rather than a configurable parameter.
        /// </summary>
        private void miHowToRegister_Click(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(@"http://www.product.example/Purchase.aspx");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Position of the item within its parent menu. In the Toolbars submenu it equals the
        /// toolbar's place among the listed services. The sender must be a MenuItem; anything else
        /// makes the cast give null and the access throw.
        /// </summary>
        protected virtual int GetMenuItemIndexFromObject(object sender)
        {
            MenuItem menuItem = sender as MenuItem;
            return (int)menuItem.Index;
        }

        protected virtual string GetTextFromObject(object sender)
        {
            MenuItem menuItem = sender as MenuItem;
            return menuItem.Text;
        }

        /// <summary>
        /// Empties the designer's main menu and the ID registry so Init builds from nothing; items
        /// already in CreatedMenuItems stay there until Dispose.
        /// </summary>
        protected virtual void InitMenuItems()
        {
            Designer.mainMenu.MenuItems.Clear();
			MenuItems.Clear();
        }

        /// <summary>
        /// Returns the item registered for an ID, or creates, records and registers a new one. So
        /// any ID is accepted, and an unknown ID yields an item that belongs to no menu until
        /// something adds it.
        /// </summary>
        internal MenuItem GetMenuItem(string itemID)
        {
            MenuItem itemMenu = this.MenuItems[itemID] as MenuItem;
            if (itemMenu == null)
            {
                itemMenu = new System.Windows.Forms.MenuItem();
                CreatedMenuItems.Add(itemMenu);
                MenuItems[itemID] = itemMenu;
            }
            return itemMenu;
        }

        /// <summary>
        /// The root item is found or created by ID, given its text and appended to the main menu
        /// bar in call order.
        /// </summary>
        public virtual MenuItem AddRootMenuItem(string rootID, string text)
        {
            MenuItem menu = GetMenuItem(rootID);
            menu.Text = text;
            Menu mainMenu = Designer.mainMenu;
            mainMenu.MenuItems.Add(menu);
            if (MainMenuType == StiMainMenuType.Enhanced)
            {
                StiMenuProvider.AddMenuProviderToMenuItem(menu, Designer.MenuProvider);
            }
            return menu;
        }

		/// <summary>
		/// Shorthand without icon or shortcut; an image index of -1 means no icon.
		/// </summary>
		public virtual MenuItem AddMenuItem(
			string rootID, 
			string itemID, 
			string text, 
			EventHandler handler)
		{
			return this.AddMenuItem(rootID, itemID, text, null, -1, handler);
		}

		public virtual MenuItem AddMenuItem(
			string rootID, 
			string itemID, 
			string text, 
			System.Windows.Forms.ImageList imageList,
			int imageIndex, 
			EventHandler handler)
		{
			return AddMenuItem(rootID, itemID, text, imageList, imageIndex, handler, Shortcut.None);
		}

        /// <summary>
        /// Root and item are both looked up or created through GetMenuItem, so the root need not
        /// exist beforehand. Reusing an item ID returns the same item, adds it again and attaches
        /// another Click handler; a null handler attaches nothing, which Init uses for separators
        /// and submenu holders.
        /// </summary>
        public virtual MenuItem AddMenuItem(
            string rootID,
            string itemID,
            string text,
            System.Windows.Forms.ImageList imageList,
            int imageIndex,
            EventHandler handler,
            Shortcut shortcut)
        {
            MenuItem rootMenu = GetMenuItem(rootID);

            MenuItem itemMenu = GetMenuItem(itemID);
            bool isControlDesignerMod = Designer.IsDesignerControl;

            itemMenu.Text = text;
            itemMenu.Shortcut = shortcut;
            itemMenu.Click += handler;
            rootMenu.MenuItems.Add(itemMenu);
            if (MainMenuType == StiMainMenuType.Enhanced)
            {
                StiMenuProvider.AddMenuProviderToMenuItem(itemMenu, Designer.MenuProvider, imageList, imageIndex);
            }
            return itemMenu;
        }

        /// <summary>
        /// Separators get no ID and live only in CreatedMenuItems, so nothing can look them up
        /// later; CheckRootMenu reaches them by position.
        /// </summary>
        public virtual void AddMenuSeparator(string itemID)
        {
            MenuItem separator = new System.Windows.Forms.MenuItem(@"-");
            CreatedMenuItems.Add(separator);
            MenuItem itemMenu = GetMenuItem(itemID);
            itemMenu.MenuItems.Add(separator);
            if (MainMenuType == StiMainMenuType.Enhanced)
            {
                StiMenuProvider.AddMenuProviderToMenuItem(separator, Designer.MenuProvider);
            }
        }
        
        /// <summary>
        /// Writes only when the value differs, so frequent refreshes leave unchanged items alone;
        /// like the other setters, it creates the item through GetMenuItem if the ID is unknown.
        /// </summary>
        public virtual void SetMenuChecked(string itemID, bool checkedValue)
        {
            MenuItem itemMenu = GetMenuItem(itemID);
            if (itemMenu.Checked != checkedValue) itemMenu.Checked = checkedValue;
        }

        public virtual void SetMenuEnabled(string itemID, bool enabledValue)
        {
            MenuItem itemMenu = GetMenuItem(itemID);
            if (itemMenu.Enabled != enabledValue) itemMenu.Enabled = enabledValue;
        }

        public virtual void SetMenuVisible(string itemID, bool visibleValue)
        {
            MenuItem itemMenu = GetMenuItem(itemID);
            if (itemMenu.Visible != visibleValue) itemMenu.Visible = visibleValue;
        }

        /// <summary>
        /// Texts are compared before assigning, as the other setters compare their values.
        /// </summary>
        public virtual void SetMenuText(string itemID, string text)
        {
            MenuItem itemMenu = GetMenuItem(itemID);
            if (itemMenu.Text != text) itemMenu.Text = text;
        }

        public virtual void ClearRootMenu()
        {
            if ((Designer != null) && (Designer.mainMenu != null))
            {
                Designer.mainMenu.MenuItems.Clear();
            }
        }

        /// <summary>
        /// The ID must already be registered; an unknown ID makes the cast give null and the call
        /// throw. Child items are detached, not disposed.
        /// </summary>
        public virtual void ClearMenuItems(string itemID)
        {
            MenuItem itemMenu = (MenuItem)this.MenuItems[itemID];
            itemMenu.MenuItems.Clear();
        }

        /// <summary>
        /// Hides a separator left first or last in a root menu: if none of New Report, New Page and
        /// New Form is shown, the File menu starts with the separator before the open group, and
        /// this hides it. Items added through AddMenuItem with "-" text count too.
        /// </summary>
        public virtual void CheckRootMenu(string itemID)
        {
            MenuItem rootItemMenu = (MenuItem)this.MenuItems[itemID];
            if (rootItemMenu.MenuItems.Count > 0)
            {
                MenuItem firstItem = rootItemMenu.MenuItems[0];
                if (firstItem.Text == "-") firstItem.Visible = false;

                MenuItem lastItem = rootItemMenu.MenuItems[rootItemMenu.MenuItems.Count - 1];
                if (lastItem.Text == "-") lastItem.Visible = false;
            }
        }

        /// <summary>
        /// Null or empty switches back to the built-in strings and stores an empty file name.
        /// Otherwise the file is applied and stored only when StiLocalization.GetParam reports a
        /// non-empty description, so a file without one leaves everything as it was.
        /// </summary>
        public void SetLocalization(string localizationFile)
        {
            if (localizationFile == null || localizationFile.Length == 0)
            {
                StiLocalization.Localization = string.Empty;
                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", string.Empty);
                StiSettings.Save();                
                UpdateLocalization();
                return;
            }

            // Only the file name is kept: a path such as "dir\file.xml" becomes "file.xml", the
            // form in which files are listed and stored.
            localizationFile = System.IO.Path.GetFileName(localizationFile);

            string description, language, errorMessage;
            StiLocalization.GetParam(localizationFile, out description, out language, out errorMessage);
            if (description != null && description != "")
            {
                StiLocalization.Localization = localizationFile;
                StiSettings.Load();
                StiSettings.Set("Localization", "FileName", localizationFile);
                StiSettings.Save();
                UpdateLocalization();
            }
        }

        private bool IsEditorActivated
        {
            get
            {
                return Designer.InplaceTextEditorActivated;
            }
        }

        /// <summary>
        /// Returns null for a missing file, the application attribute when the first element is
        /// StiSerializer, and "StiPage" otherwise.
        /// </summary>
        private string GetPageTypeFromFile(string fileName)
        {
            if (!File.Exists(fileName)) return null;

			// The current culture is saved, switched to en-US for reading and restored in the
			// finally.
			CultureInfo ci = Application.CurrentCulture;
			FileStream fs = null;

			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				
				Application.CurrentCulture = new CultureInfo("en-US", false);

                XmlTextReader reader = new XmlTextReader(fs);
                // With XmlResolver set to null the reader fetches no external DTDs or entities.
                reader.XmlResolver = null;
                // Read the Xml declaration
				reader.Read();
				// Read next node
				reader.Read();
				// IsStartElement first skips whitespace and comments, so the root element is found
				// even if the second Read stopped on whitespace.
				if (reader.IsStartElement())
				{
					if (reader.Name == "StiSerializer")
						return reader.GetAttribute("application");						
					else
						return "StiPage";
				}
			}
			finally
			{
				// The culture is restored and the stream closed even when reading throws.
				Application.CurrentCulture = ci;
				if (fs != null) fs.Close();
			}

			return "StiPage";
        }

        internal void PanelSelect(string text)
        {
            PanelSelect(this.menuToService[text] as StiPanelService);
        }

        /// <summary>
        /// A visible panel that is not selected gets selected; a visible panel that is already
        /// selected is closed and focus goes back to the designer; a hidden panel is reopened.
        /// </summary>
        internal void PanelSelect(StiPanelService service)
        {
            if (service.DockingControl.IsVisible)
            {
                if (service.DockingControl.Parent.SelectedControl != service.DockingControl)
                    service.DockingControl.Parent.SelectedControl = service.DockingControl;
                else
                {
                    service.DockingControl.Parent.DoClose(service.DockingControl);
                    Designer.Focus();
                }
            }
            else
            {
                // A hidden panel is taken off the closed list, wrapped in a new docking panel
                // docked to the designer on the service's DockStyle side, expanded and selected.
                Designer.DockingManager.ClosedControls.Remove(service.DockingControl);

                StiDockingPanel dockableWindow = new StiDockingPanel(Designer.DockingManager);
                dockableWindow.Controls.Add(service.DockingControl);
                dockableWindow.DockPanelToForm(Designer, service.DockStyle);
                StiDockingPanel dockablePanel = service.DockingControl.Parent as StiDockingPanel;
                if (dockablePanel.Collapsed) dockablePanel.Collapsed = false;
                dockablePanel.SelectedControl = service.DockingControl;
            }
            Designer.Refresh();
        }

        private void InitPanels()
        {
            InitPanels(true);
        }
        /// <summary>
        /// Adds one View item per panel service, with the service type name as ID and the service
        /// name as text, and fills both lookup maps. The separator is skipped when Localize calls
        /// this again, because the earlier one is still in place.
        /// </summary>
        private void InitPanels(bool addSeparator)
        {
            if (this.ShowViewPanels)
            {
                StiServiceContainer services = Designer.Services.GetServices(typeof(StiPanelService));
                if (services.Count > 0)
                {
                    if (addSeparator) AddMenuSeparator("miView");
                    // New icons go after the existing ones: starting one below the count and
                    // incrementing before each use gives the first panel the old count as its
                    // index, 28 on the first run from Init with its 28 fixed images.
                    int imageIndex = ImageList.Images.Count - 1;
                    foreach (StiPanelService service in services)
                    {
                        Image image = StiServiceBitmapAttribute.GetImage(service.GetType());
                        // A panel without its own bitmap falls back to the docking panel's image.
                        if (image == null) image = StiServiceBitmapAttribute.GetImage(typeof(StiDockingPanel));
                        ImageList.Images.Add(image);
                        imageIndex++;

                        string serviceType = service.GetType().ToString();
                        AddMenuItem("miView", serviceType, service.ServiceName, ImageList, imageIndex, new EventHandler(this.miPanelSelect_Click), service.Shortcut);
                        this.serviceToMenu[service] = service.ServiceName;
						this.menuToService[service.ServiceName] = service;
                    }
                }
            }
        }

        public static StiMainMenuService GetService()
        {
            return GetService(null);
        }

        /// <summary>
        /// Uses the designer's own service container when there is one, otherwise the global
        /// StiConfig.Services container.
        /// </summary>
        public static StiMainMenuService GetService(StiDesigner designer)
        {
            if (designer != null && designer.Services != null)
                return designer.Services.GetService(typeof(StiMainMenuService), false) as StiMainMenuService;
            else
                return StiConfig.Services.GetService(typeof(StiMainMenuService), false) as StiMainMenuService;
        }

        /// <summary>
        /// The Invoke methods run the same handlers as the menu items with a null sender, so code
        /// outside the menu can trigger each command.
        /// </summary>
        public virtual void InvokeReportNew()
        {
            this.miReportNew_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Installs a blank report through RegNewReport when TestReportSave returns false, without
        /// the new-report dialog.
        /// </summary>
        public virtual void InvokeReportBlankReportNew()
        {
            if (!Designer.TestReportSave())
            {
                StiReport report = StiReport.GetReport();
                this.RegNewReport(report);
            }
        }

        public virtual void InvokePageNew()
        {
            this.miPageNew_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeFormNew()
        {
            this.miFormNew_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Returns whatever the open dialog reported for this call.
        /// </summary>
        public virtual bool InvokeReportOpen()
        {
            this.miReportOpen_Click(null, System.EventArgs.Empty);
            return ReportOpenResult;
        }

        public virtual void InvokeReportSave()
        {
            this.miReportSave_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeReportSaveAs()
        {
            this.miReportSaveAs_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokePageDelete()
        {
            this.miPageDelete_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeReportPreview()
        {
            this.miReportPreview_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokePageSetup()
        {
            this.miPageSetup_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeReportSetup()
        {
            this.miReportSetup_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Undo, Redo, Cut, Copy, Paste, Delete and Select All act on a page only when its view
        /// contains focus, so these wrappers focus the current page view first.
        /// </summary>
        public virtual void InvokeUndo()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miUndo_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeRedo()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miRedo_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeCut()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miCut_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeCopy()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miCopy_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokePaste()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miPaste_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Runs paste without focusing the view and, with undoRedoSave false, without an undo
        /// point; the flag returns to true after the call.
        /// </summary>
        public void InvokePaste(bool undoRedoSave)
        {
            this.pasteUndoRedoSave = undoRedoSave;
            this.miPaste_Click(null, System.EventArgs.Empty);
            this.pasteUndoRedoSave = true;
        }

        public virtual void InvokeDelete()
        {
            Designer.PageView.GetCurrentPageView().Focus();
            this.miDelete_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeSelectAll()
        {
            Designer.PageView.GetCurrentPageView().Focus();
			this.miSelectAll_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeClearContents()
        {
            this.miClearContents_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeShowGrid()
        {
            this.miShowGrid_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeAlignToGrid()
        {
            this.miAlignToGrid_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeShowHeaders()
        {
            this.miShowHeaders_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeShowRulers()
        {
            this.miShowRulers_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeShowOrder()
        {
            this.miShowOrder_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeDataStore()
        {
            this.miDataStore_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokePagesManager()
        {
            this.miPagesManager_Click(null, System.EventArgs.Empty);
        }

        public void InvokeServicesConfigurator()
        {
            this.miServicesConfigurator_Click(null, System.EventArgs.Empty);
        }

        public virtual void InvokeOptions()
        {
            this.miOptions_Click(null, System.EventArgs.Empty);
        }

        /// <summary>
        /// Relocalizes the designer and rebuilds the language submenu so its check marks follow the
        /// new choice.
        /// </summary>
        private void UpdateLocalization()
        {
            Designer.LocalizeDesigner();
            BuildSelectLanguageMenuItem();
        }

        /// <summary>
        /// Rebuilds the language submenu: Default, checked when no file is active; a separator when
        /// the localization directory holds any file; then one item per file with a description,
        /// labelled by its language and checked when active. Any exception ends the build quietly,
        /// keeping the items added so far.
        /// </summary>
        private void BuildSelectLanguageMenuItem()
        {
            if (this.selectMenuItem == null) return;

            this.selectMenuItem.MenuItems.Clear();
            try
            {
                string language;
                string description;
                string errorMessage;
                MenuItem sm = new MenuItem(StiLocalization.Get("FormOptions", "Default"), new EventHandler(OnSelectLanguageClick));
                sm.Checked = StiLocalization.Localization == string.Empty;
                this.selectMenuItem.MenuItems.Add(sm);
                if (MainMenuType == StiMainMenuType.Enhanced)
                {
                    StiMenuProvider.AddMenuProviderToMenuItem(sm, Designer.MenuProvider, null, -1);
                }

                DirectoryInfo info = new DirectoryInfo(StiConfig.GetDirectoryLocalization());
                if (info.Exists)
                {
                    FileInfo[] fiels = info.GetFiles();
                    if (fiels.Length > 0)
                    {
                        MenuItem separator = new System.Windows.Forms.MenuItem(@"-");
                        this.selectMenuItem.MenuItems.Add(separator);
                        if (MainMenuType == StiMainMenuType.Enhanced)
                        {
                            StiMenuProvider.AddMenuProviderToMenuItem(separator, Designer.MenuProvider, null, -1);
                        }
                    }
                    int index = 1;
                    foreach (FileInfo fileInfo in fiels)
                    {
                        StiLocalization.GetParam(fileInfo.FullName, out description, out language, out errorMessage);
                        if (description != null && description != "")
                        {
                            MenuItem item = new MenuItem(language, new EventHandler(OnSelectLanguageClick));
                            this.selectMenuItem.MenuItems.Add(item);
                            if (fileInfo.Name == StiLocalization.Localization) item.Checked = true;
                            if (MainMenuType == StiMainMenuType.Enhanced)
                            {
                                StiMenuProvider.AddMenuProviderToMenuItem(item, Designer.MenuProvider, null, -1);
                            }

                            // File names are added in the same order as their items, which
                            // OnSelectLanguageClick relies on.
                            this.languages.Add(fileInfo.Name);
                            index++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reapplies localized texts to the fixed items by ID, then rebuilds the panel items and
        /// the Toolbars submenu. SetMenuText on an item Init skipped creates a detached item rather
        /// than failing.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            SetMenuText("miFile", StiLocalization.Get("MainMenu", "menuFile"));
            SetMenuText("miFileReportNew", StiLocalization.Get("MainMenu", "menuFileReportNew"));
            SetMenuText("miFilePageNew", StiLocalization.Get("MainMenu", "menuFilePageNew"));
            SetMenuText("miFileFormNew", StiLocalization.Get("MainMenu", "menuFileFormNew"));
            SetMenuText("miFileReportOpen", StiLocalization.Get("MainMenu", "menuFileReportOpen"));
            SetMenuText("miFilePageOpen", StiLocalization.Get("MainMenu", "menuFilePageOpen"));
            SetMenuText("miFileReportSave", StiLocalization.Get("MainMenu", "menuFileReportSave"));
            SetMenuText("miFileReportSaveAs", StiLocalization.Get("MainMenu", "menuFileReportSaveAs"));
            SetMenuText("miFilePageSaveAs", StiLocalization.Get("MainMenu", "menuFilePageSaveAs"));
            SetMenuText("miFilePageDelete", StiLocalization.Get("MainMenu", "menuFilePageDelete"));
            SetMenuText("miFileReportPreview", StiLocalization.Get("MainMenu", "menuFileReportPreview"));
            SetMenuText("miFileReportSetup", StiLocalization.Get("MainMenu", "menuFileReportSetup"));
            SetMenuText("miFilePageSetup", StiLocalization.Get("MainMenu", "menuFilePageSetup"));
            SetMenuText("miFileSelectLanguage", StiLocalization.Get("FormOptions", "SelectUILanguage"));
            SetMenuText("miFileExit", StiLocalization.Get("MainMenu", "menuFileExit"));

            SetMenuText("miEdit", StiLocalization.Get("MainMenu", "menuEdit"));
            SetMenuText("miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo"));
            SetMenuText("miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo"));
            SetMenuText("miEditCut", StiLocalization.Get("MainMenu", "menuEditCut"));
            SetMenuText("miEditCopy", StiLocalization.Get("MainMenu", "menuEditCopy"));
            SetMenuText("miEditPaste", StiLocalization.Get("MainMenu", "menuEditPaste"));
            SetMenuText("miEditDelete", StiLocalization.Get("MainMenu", "menuEditDelete"));
            SetMenuText("miEditSelectAll", StiLocalization.Get("MainMenu", "menuEditSelectAll"));
            SetMenuText("miEditClearContents", StiLocalization.Get("MainMenu", "menuEditClearContents"));

            SetMenuText("miView", StiLocalization.Get("MainMenu", "menuView"));
            SetMenuText("miViewNormal", StiLocalization.Get("MainMenu", "menuViewNormal"));
            SetMenuText("miViewPageBreakPreview", StiLocalization.Get("MainMenu", "menuViewPageBreakPreview"));
            SetMenuText("miViewShowGrid", StiLocalization.Get("MainMenu", "menuViewShowGrid"));
            SetMenuText("miViewAlignToGrid", StiLocalization.Get("MainMenu", "menuViewAlignToGrid"));
            SetMenuText("miViewShowHeaders", StiLocalization.Get("MainMenu", "menuViewShowHeaders"));
            SetMenuText("miViewShowOrder", StiLocalization.Get("MainMenu", "menuViewShowOrder"));
            SetMenuText("miViewShowRulers", StiLocalization.Get("MainMenu", "menuViewShowRulers"));
            SetMenuText("miViewLockToolbars", StiLocalization.Get("MainMenu", "menuViewLockToolbars"));
            SetMenuText("miViewLockDockingPanels", StiLocalization.Get("MainMenu", "menuViewLockDockingPanels"));
            SetMenuText("miViewToolbars", StiLocalization.Get("MainMenu", "menuViewToolbars"));

            SetMenuText("miTools", StiLocalization.Get("MainMenu", "menuTools"));
            SetMenuText("miToolsDataStore", StiLocalization.Get("MainMenu", "menuToolsDataStore"));
            SetMenuText("miToolsPagesManager", StiLocalization.Get("MainMenu", "menuToolsPagesManager"));
            SetMenuText("miToolsServicesConfigurator", StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator"));
            SetMenuText("miToolsOptions", StiLocalization.Get("MainMenu", "menuToolsOptions"));

            SetMenuText("miHelp", StiLocalization.Get("MainMenu", "menuHelp"));
            SetMenuText("miHelpFAQPage", StiLocalization.Get("MainMenu", "menuHelpFAQPage"));
            SetMenuText("miHelpHowToRegister", StiLocalization.Get("MainMenu", "menuHelpHowToRegister"));
            SetMenuText("miHelpSupport", StiLocalization.Get("MainMenu", "menuHelpSupport"));
            SetMenuText("miHelpProductHomePage", StiLocalization.Get("MainMenu", "menuHelpProductHomePage"));
            SetMenuText("miHelpAboutProgramm", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm"));

            //remove plugin's panel menu items
            StiServiceContainer services = Designer.Services.GetServices(typeof(StiPanelService));
            if (services.Count > 0)
            {
                // The first panel service's item is used only to find the menu that holds all
                // panel items.
                string serviceType = services[0].GetType().ToString();
                MenuItem panelMenu = GetMenuItem(serviceType);
                Menu viewMenu = panelMenu.Parent;
                // Walks back from the last item and stops at the first separator, which
                // InitPanels(true) placed before the panel items, or before index 0, so only items
                // after it are removed and unhooked.
                for (int index = viewMenu.MenuItems.Count - 1; (index > 0) && (viewMenu.MenuItems[index].Text != @"-"); index--)
                {
                    viewMenu.MenuItems[index].Click -= new EventHandler(this.miPanelSelect_Click);
                    viewMenu.MenuItems.RemoveAt(index);
                }

                // Panel items are added again under the existing separator.
                InitPanels(false);
            }

            RefreshToolbars();
        }

        /// <summary>
        /// Builds the menu for the given designer: fills the icon list, clears old items, builds
        /// each root menu whose show flag is on, subscribes Refresh to the designer's refresh event
        /// and appends the panel items.
        /// </summary>
        public override void Init(StiDesigner designer)
        {
            // On web or without full trust nothing is built, base.Init is not called and ImageList
            // stays null, which Dispose allows for.
            if (StiConfig.IsWeb || !StiOptions.Engine.FullTrust) return;

            base.Init(designer);

            this.ImageList = new ImageList();
            ImageList.ColorDepth = ColorDepth.Depth32Bit;
            ImageList.ImageSize = new Size(16, 16);

			// The order of these images fixes the indexes used below: 0 to 7 for File, 8 to 16 for
			// Edit, 17 to 23 for View and 24 onward for Tools.
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportNew.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageNew.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.FormNew.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportOpen.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportSave.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageDelete.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportPreview.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageProperties.bmp"));

			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Undo.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Redo.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Cut.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Copy.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Paste.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Delete.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.SelectAll.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ModifierCreate.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ClearContents.bmp"));

			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Normal.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageBreakPreview.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowGrid.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.AlignToGrid.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowHeader.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowOrder.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowRuler.bmp"));

			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Tools.DataStore.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Tools.PagesManager.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Tools.ServicesConfigurator.bmp"));
			ImageList.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Tools.StyleDesigner.bmp"));
			ImagesCount = ImageList.Images.Count;

            // Existing items and registry entries are cleared before building.
            InitMenuItems();

            //Menu "File"
            if (ShowFile)
            {
                // The root item is created first, so every AddMenuItem below finds it by ID.
                AddRootMenuItem("miFile", StiLocalization.Get("MainMenu", "menuFile"));

                if (ShowFileReportNew || ShowFilePageNew || ShowFileFormNew)
                {
                    if (ShowFileReportNew)
                    {
						this.AddMenuItem("miFile", "miFileReportNew", StiLocalization.Get("MainMenu", "menuFileReportNew"), ImageList, 0, new EventHandler(miReportNew_Click), Shortcut.CtrlN);
                        AddMenuSeparator("miFile");
                    }

                    if (ShowFilePageNew)
                    {
						this.AddMenuItem("miFile", "miFilePageNew", StiLocalization.Get("MainMenu", "menuFilePageNew"), ImageList, 1, new EventHandler(miPageNew_Click), Shortcut.CtrlShiftN);
                    }

                    if (ShowFileFormNew)
                    {
						this.AddMenuItem("miFile", "miFileFormNew", StiLocalization.Get("MainMenu", "menuFileFormNew"), ImageList, 2, new EventHandler(miFormNew_Click), Shortcut.CtrlShiftF);
                    }
                }

                if (ShowFileReportOpen || ShowFilePageOpen)
                {
                    AddMenuSeparator("miFile");

                    if (ShowFileReportOpen)
                    {
						this.AddMenuItem("miFile", "miFileReportOpen", StiLocalization.Get("MainMenu", "menuFileReportOpen"), ImageList, 3, new EventHandler(miReportOpen_Click), Shortcut.CtrlO);
                    }

                    if (ShowFilePageOpen)
                    {
						this.AddMenuItem("miFile", "miFilePageOpen", StiLocalization.Get("MainMenu", "menuFilePageOpen"), null, -1, new EventHandler(miPageOpen_Click), Shortcut.CtrlShiftO);
                    }
                }

                if (ShowFileReportSave || ShowFileReportSaveAs || ShowFilePageSaveAs)
                {
                    AddMenuSeparator("miFile");

                    if (ShowFileReportSave)
                    {
						this.AddMenuItem("miFile", "miFileReportSave", StiLocalization.Get("MainMenu", "menuFileReportSave"), ImageList, 4, new EventHandler(miReportSave_Click), Shortcut.CtrlS);
                    }

                    if (ShowFileReportSaveAs)
                    {
						this.AddMenuItem("miFile", "miFileReportSaveAs", StiLocalization.Get("MainMenu", "menuFileReportSaveAs"), null, -1, new EventHandler(miReportSaveAs_Click), Shortcut.F12);
                    }

                    if (ShowFilePageSaveAs)
                    {
						this.AddMenuItem("miFile", "miFilePageSaveAs", StiLocalization.Get("MainMenu", "menuFilePageSaveAs"), new EventHandler(miPageSaveAs_Click));
                    }
                }

                if (ShowFilePageDelete)
                {
                    AddMenuSeparator("miFile");
					this.AddMenuItem("miFile", "miFilePageDelete", StiLocalization.Get("MainMenu", "menuFilePageDelete"), ImageList, 5, new EventHandler(miPageDelete_Click));
                }

                if (ShowFileReportPreview)
                {
                    AddMenuSeparator("miFile");
					this.AddMenuItem("miFile", "miFileReportPreview", StiLocalization.Get("MainMenu", "menuFileReportPreview"), ImageList, 6, new EventHandler(miReportPreview_Click), Shortcut.F5);
                }

                if (ShowFileReportSetup || ShowFilePageSetup)
                {
                    AddMenuSeparator("miFile");

                    if (ShowFileReportSetup)
                    {
						this.AddMenuItem("miFile", "miFileReportSetup", StiLocalization.Get("MainMenu", "menuFileReportSetup"), new EventHandler(miReportSetup_Click));
                    }

                    if (ShowFilePageSetup)
                    {
						this.AddMenuItem("miFile", "miFilePageSetup", StiLocalization.Get("MainMenu", "menuFilePageSetup"), ImageList, 7, new EventHandler(miPageSetup_Click));
                    }
                }

                if (ShowSelectLanguage)
                {
                    // This separator is a regular item with text "-" and its own ID, so
                    // CheckRootMenu can hide it when it ends up first or last.
                    AddMenuItem("miFile", "miFileLanguageSeparator", @"-", null);
                    // The submenu holder has no handler; BuildSelectLanguageMenuItem fills it.
                    this.selectMenuItem = AddMenuItem("miFile", "miFileSelectLanguage", StiLocalization.Get("FormOptions", "SelectUILanguage"), null);
                    BuildSelectLanguageMenuItem();
                }

                if (ShowFileRecentFiles)
                {
                    AddMenuItem("miFile", "miFileRecentFileSeparator", @"-", null);
                    // Nine placeholder slots are created; RefreshRecentFiles sets their texts
                    // later, and each is mapped to its slot number for the click handler.
                    for (int index = 0; index < 9; index++)
                    {
                        MenuItem recentFilesItem = AddMenuItem("miFile", "miFileRecentFile" + index.ToString(), "Recent" + index.ToString(), new EventHandler(miRecentFile_Click));
                        this.menuItemToRecentFilesIndex[recentFilesItem] = index;
                    }
                }

                // Exit depends on the designer passed in, not on a later setting.
                if (ShowFileExit && !designer.IsDesignerControl)
                {
                    AddMenuSeparator("miFile");
					this.AddMenuItem("miFile", "miFileExit", StiLocalization.Get("MainMenu", "menuFileExit"), new EventHandler(miExit_Click));
                }

                // Each root menu ends with CheckRootMenu to hide a leading or trailing separator.
                CheckRootMenu("miFile");
            }

            //Menu "Edit"
            if (ShowEdit)
            {
				AddRootMenuItem("miEdit", StiLocalization.Get("MainMenu", "menuEdit"));

                if (ShowEditUndo || ShowEditRedo)
                {
                    if (ShowEditUndo)
                    {
						this.AddMenuItem("miEdit", "miEditUndo", StiLocalization.Get("MainMenu", "menuEditUndo"), ImageList, 8, new EventHandler(miUndo_Click), Shortcut.CtrlZ);
                    }

                    if (ShowEditRedo)
                    {
						this.AddMenuItem("miEdit", "miEditRedo", StiLocalization.Get("MainMenu", "menuEditRedo"), ImageList, 9, new EventHandler(miRedo_Click), Shortcut.CtrlY);
                    }
                }

                if (ShowEditCut || ShowEditCopy || ShowEditPaste || ShowEditDelete)
                {
                    AddMenuSeparator("miEdit");
                    if (ShowEditCut)
                    {
						this.AddMenuItem("miEdit", "miEditCut", StiLocalization.Get("MainMenu", "menuEditCut"), ImageList, 10, new EventHandler(miCut_Click), Shortcut.CtrlX);
                    }

                    if (ShowEditCopy)
                    {
						this.AddMenuItem("miEdit", "miEditCopy", StiLocalization.Get("MainMenu", "menuEditCopy"), ImageList, 11, new EventHandler(miCopy_Click), Shortcut.CtrlC);
                    }

                    if (ShowEditPaste)
                    {
						this.AddMenuItem("miEdit", "miEditPaste", StiLocalization.Get("MainMenu", "menuEditPaste"), ImageList, 12, new EventHandler(miPaste_Click), Shortcut.CtrlV);
                    }

                    if (ShowEditDelete)
                    {
						this.AddMenuItem("miEdit", "miEditDelete", StiLocalization.Get("MainMenu", "menuEditDelete"), ImageList, 13, new EventHandler(miDelete_Click), Shortcut.Del);
                    }
                }

                if (ShowEditSelectAll)
                {
                    AddMenuSeparator("miEdit");
					this.AddMenuItem("miEdit", "miEditSelectAll", StiLocalization.Get("MainMenu", "menuEditSelectAll"), ImageList, 14, new EventHandler(miSelectAll_Click), Shortcut.CtrlA);
                }

                if (ShowEditClearContents)
                {
                    AddMenuSeparator("miEdit");
                    if (ShowEditClearContents)
                    {
						this.AddMenuItem("miEdit", "miEditClearContents", StiLocalization.Get("MainMenu", "menuEditClearContents"), ImageList, 16, new EventHandler(miClearContents_Click));
                    }
                }

                CheckRootMenu("miEdit");
            }

            //Menu "View"
            if (ShowView)
            {
				this.AddRootMenuItem("miView", StiLocalization.Get("MainMenu", "menuView"));

                if (ShowViewNormal || ShowViewPageBreakPreview)
                {
                    if (ShowViewNormal)
                    {
						this.AddMenuItem("miView", "miViewNormal", StiLocalization.Get("MainMenu", "menuViewNormal"), ImageList, 17, new EventHandler(miNormal_Click));
                    }

                    if (ShowViewPageBreakPreview)
                    {
						this.AddMenuItem("miView", "miViewPageBreakPreview", StiLocalization.Get("MainMenu", "menuViewPageBreakPreview"), ImageList, 18, new EventHandler(miPageBreakPreview_Click));
                    }
                }

                // The separator before the display toggles is added if any of them, the lock items
                // or the Toolbars item is shown.
                if (ShowViewShowGrid || ShowViewAlignToGrid || ShowViewShowHeaders || ShowViewShowOrder || ShowViewShowRulers || ShowViewLockDockingPanels || ShowViewToolbars)
                {
                    AddMenuSeparator("miView");
                    if (ShowViewShowGrid)
                    {
						this.AddMenuItem("miView", "miViewShowGrid", StiLocalization.Get("MainMenu", "menuViewShowGrid"), ImageList, 19, new EventHandler(miShowGrid_Click));
                    }
                    if (ShowViewAlignToGrid)
                    {
						this.AddMenuItem("miView", "miViewAlignToGrid", StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), ImageList, 20, new EventHandler(miAlignToGrid_Click));
                    }
                    if (ShowViewShowHeaders)
                    {
						this.AddMenuItem("miView", "miViewShowHeaders", StiLocalization.Get("MainMenu", "menuViewShowHeaders"), ImageList, 21, new EventHandler(miShowHeaders_Click));
                    }
                    if (ShowViewShowOrder)
                    {
						this.AddMenuItem("miView", "miViewShowOrder", StiLocalization.Get("MainMenu", "menuViewShowOrder"), ImageList, 22, new EventHandler(miShowOrder_Click));
                    }
                    if (ShowViewShowRulers)
                    {
						this.AddMenuItem("miView", "miViewShowRulers", StiLocalization.Get("MainMenu", "menuViewShowRulers"), ImageList, 23, new EventHandler(miShowRulers_Click));
                    }
                    
                    if(ShowViewLockToolbars)
                        this.AddMenuItem("miView", "miViewLockToolbars", StiLocalization.Get("MainMenu", "menuViewLockToolbars"), new EventHandler(miLockToolbars_Click));
                    if(ShowViewLockDockingPanels)
                        this.AddMenuItem("miView", "miViewLockDockingPanels", StiLocalization.Get("MainMenu", "menuViewLockDockingPanels"), new EventHandler(miLockDockingPanels_Click));
                }

                if (ShowViewToolbars)
                {
                    AddMenuSeparator("miView");
                    // Toolbars is an empty holder here; RefreshToolbars fills it.
                    AddMenuItem("miView", "miViewToolbars", StiLocalization.Get("MainMenu", "menuViewToolbars"), null);
                }

                CheckRootMenu("miView");
            }

            //Menu "Tools"
            if (ShowTools)
            {
				AddRootMenuItem("miTools", StiLocalization.Get("MainMenu", "menuTools"));
                if (ShowToolsDataStore || ShowToolsPagesManager || ShowToolsServicesConfigurator)
                {
                    if (ShowToolsDataStore)
                    {
						this.AddMenuItem("miTools", "miToolsDataStore", StiLocalization.Get("MainMenu", "menuToolsDataStore"), ImageList, 24, new EventHandler(miDataStore_Click), Shortcut.CtrlF2);
                    }

                    if (ShowToolsPagesManager)
                    {
						this.AddMenuItem("miTools", "miToolsPagesManager", StiLocalization.Get("MainMenu", "menuToolsPagesManager"), ImageList, 25, new EventHandler(miPagesManager_Click), Shortcut.CtrlF4);
                    }

                    if (ShowToolsServicesConfigurator)
                    {
						this.AddMenuItem("miTools", "miToolsServicesConfigurator", StiLocalization.Get("MainMenu", "menuToolsServicesConfigurator"), ImageList, 26, new EventHandler(miServicesConfigurator_Click), Shortcut.CtrlF5);
                    }
                }

                if (ShowToolsOptions)
                {
                    // The separator before Options appears only when one of the other Tools items
                    // exists.
                    if (ShowToolsDataStore || ShowToolsPagesManager || ShowToolsServicesConfigurator)
                    {
                        AddMenuSeparator("miTools");
                    }

					this.AddMenuItem("miTools", "miToolsOptions", StiLocalization.Get("MainMenu", "menuToolsOptions"), null, -1, new EventHandler(miOptions_Click));
                }

                CheckRootMenu("miTools");
            }

            //Menu "Help"
            if (ShowHelp)
            {
				AddRootMenuItem("miHelp", StiLocalization.Get("MainMenu", "menuHelp"));

                if (ShowHelpFaqPage)
                {
					this.AddMenuItem("miHelp", "miHelpFAQPage", StiLocalization.Get("MainMenu", "menuHelpFAQPage"), new EventHandler(miFAQPage_Click));
                }

                if (ShowHelpSupport)
                {
                    AddMenuSeparator("miHelp");
					this.AddMenuItem("miHelp", "miHelpSupport", StiLocalization.Get("MainMenu", "menuHelpSupport"), new EventHandler(miSupport_Click));
                }

                if (ShowHelpProductHomePage)
                {
					this.AddMenuItem("miHelp", "miHelpProductHomePage", StiLocalization.Get("MainMenu", "menuHelpProductHomePage"), new EventHandler(miProductHomePage_Click));
                }

                if (ShowHelpAboutProgramm)
                {
                    AddMenuSeparator("miHelp");
					this.AddMenuItem("miHelp", "miHelpAboutProgramm", StiLocalization.Get("MainMenu", "menuHelpAboutProgramm"), new EventHandler(miAbout_Click));
                }

                CheckRootMenu("miHelp");
            }

            // Refresh runs on every designer refresh from here on. InitPanels comes last, so panel
            // items sit at the end of the View menu after the separator it adds, which Localize
            // relies on.
            designer.RefreshDesigner += new EventHandler(Refresh);
            InitPanels();
        }

        /// <summary>
        /// Clears the lookup maps, disposes every item this service created, empties the main menu
        /// bar and disposes the icon list, which is still null when Init returned early.
        /// </summary>
        public override void Dispose()
        {
            this.serviceToMenu.Clear();
			this.menuToService.Clear();
            this.menuItemToRecentFilesIndex.Clear();

			foreach (MenuItem item in this.CreatedMenuItems)
			{
				item.Dispose();
			}
			this.CreatedMenuItems.Clear();
            this.MenuItems.Clear();

			this.ClearRootMenu();
			if (ImageList != null)
				ImageList.Dispose();
            ImageList = null;

            base.Dispose();
        }
        #endregion
    }
}
