/*
 * Declares the state of a Windows Forms user control that previews a StiReport, and provides
 * localization and disposal for it. The fields hold the report being previewed, the view, scroll
 * bars, toolbar buttons, menus, bookmark tree and thumbnail list, plus flags and saved values such
 * as lockZoom, restoreZoom and restoreViewMode. Localize reads strings from StiLocalization under
 * the "FormPreview", "Export" and "PropertyMain" categories and assigns them as menu texts, hint
 * tooltips through the shared toolTip, and captions of the dot-matrix settings controls. Dispose
 * clears the control and detaches its report before releasing the designer container.
 */
#region Using directives

using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web;
using System.Data.Common;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

#endregion

namespace Stimulsoft.Report.Render
{
	/// <summary>
	/// Represents a Preview Control for rendering StiReport.
	/// </summary>
	[
	Guid("4493AF49-D474-4DC0-9CFF-5E993B375108"),
	ToolboxBitmap(typeof(StiPreviewControl), "Toolbox.StiPreviewControlNet2.bmp")
	]
	public partial class StiPreviewControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Represents a space in pixels between pages on the view control
		/// </summary>
		private const int distancePage = 5;

        /// <summary>
        /// Internal rather than private, so other code in the same assembly can set this flag
        /// directly.
        /// </summary>
        internal bool IgnoreEscapeKey;

		private Stimulsoft.Report.Dialogs.StiDialogsProvider dialogsProvider = null;
		/// <summary>
		/// Declared without an initializer, so the thumbnail cache is null until something assigns
		/// it.
		/// </summary>
		private System.Collections.Hashtable thumbsCache;

        /// <summary>
        /// The one ToolTip instance that Localize registers every hint on and that the ToolTip
        /// property returns. If it is null when Localize runs, the first SetToolTip call throws,
        /// and the empty catch leaves every later text unchanged.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private bool isLoadedFromDocument;
        private bool focusOnLoad;
        private bool showDotMatrixModeButton;
        private bool LockSingleMode;

		#region Variables
		/// <summary>
		/// Contains the name of additional loaded file, if not to use a panel BackStage.
		/// </summary>
		private string LoadedReportFileName = null;

		/// <summary>
		/// Represents the information string on rendering.
		/// </summary>
		private StiProgressInformation progress;

		/// <summary>
		/// Represents input data for rendering.
		/// </summary>
		private StiReport report;
		
		/// <summary>
		/// Represents a dialog form to find values on a view control
		/// </summary>
		private StiFindPreviewForm findForm;

		/// <summary>
		/// Represents a form to view tooltips
		/// </summary>
		private StiToolTipForm toolTipView;

		/// <summary>
		/// Represents a text cell editor
		/// </summary>
		internal StiTextEditor textEditor;
		

		/// <summary>
		/// Contains the last selected component for tool editor
		/// </summary>
		private Stimulsoft.Report.Components.StiComponent lastComponent;


		/// <summary>
		/// Contains components located on the selected page
		/// </summary>
		private Stimulsoft.Report.Components.StiComponentsCollection componentsOnPages;
		
		/// <summary>
		/// Locks zoom automatical processing
		/// </summary>
		private bool lockZoom = false;

		/// <summary>
		/// Locks a thumbnails automatical processing
		/// </summary>
		private bool lockThumbs = false;

		/// <summary>
		/// Contains value before FullScreen modification
		/// </summary>
		private double restoreZoom = 1;

		
		/// <summary>
		/// Contains value before FullScreen modification
		/// </summary>
		private StiViewMode restoreViewMode = StiViewMode.SinglePage;

		
		/// <summary>
		/// Contains the last position of ToolEditing
		/// </summary>
		private System.Drawing.Point lastPos;

		/// <summary>
		/// Represents use hand for navigation
		/// </summary>
		private bool handMove = false;

		/// <summary>
		/// Contains the parameters for each page for showing.
		/// </summary>
		internal System.Collections.ArrayList pageParams = new ArrayList();

		/// <summary>
		/// Cursor possible on viewer users whether using hand cursors.
		/// </summary>
		private static Cursor cursorHand = null;

        /// <summary>
        /// Public field, so code outside the control can read or change this check box directly;
        /// Localize sets its caption from the "Export" category.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxKillSpaceGraphLines;
		private System.Windows.Forms.Panel panelDialogs;
		/// <summary>
		/// Cursor is in possession of users browsing the hand cursors when selected.
		/// </summary>
		private static Cursor cursorHandMove = null;

		#endregion

		private System.Windows.Forms.ImageList ilReport;
		private System.Windows.Forms.Panel panelView;
		
		/// <summary>
		/// The scroll bars are internal rather than private, so other types in the assembly can
		/// read or move the scroll position directly.
		/// </summary>
		internal Stimulsoft.Controls.StiVScrollBar vScrollBar;

		private System.Windows.Forms.Panel panelVertCorr;
		private System.Windows.Forms.Panel panelVertical;
		internal Stimulsoft.Controls.StiHScrollBar hScrollBar;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem cm200;
		
		private System.Windows.Forms.MenuItem cm150;
		private System.Windows.Forms.MenuItem cm100;
		private System.Windows.Forms.MenuItem cm75;
		private System.Windows.Forms.MenuItem cm50;
		private System.Windows.Forms.MenuItem cm25;
		private System.Windows.Forms.MenuItem cm10;
		/// <summary>
		/// Zoom selector on the toolbar; its tooltip and the caption of groupBoxZoom both use the
		/// "FormPreview" "Zoom" key.
		/// </summary>
		private ZoomComboBox cbZoom;
		private Stimulsoft.Controls.StiToolButton tbSave;
		private Stimulsoft.Controls.StiToolButton tbOpen;
		private Stimulsoft.Controls.StiToolButton tbPrint;
		private Stimulsoft.Controls.StiMenuProvider stiMenuProvider1;
		private Stimulsoft.Controls.StiToolButton tbClose;
		private StiPreviewTreeView tvBookmarks;
		private Stimulsoft.Controls.StiToolButton tbBookmarks;
		private System.Windows.Forms.ContextMenu cmBookmarks;
		private System.Windows.Forms.MenuItem miCollapseAll;
		private System.Windows.Forms.MenuItem miExpandAll;
		private System.Windows.Forms.ContextMenu cmPreview;
		private System.Windows.Forms.MenuItem miZoomOnePage;
		private System.Windows.Forms.MenuItem miZoomTwoPages;
		private System.Windows.Forms.MenuItem miZoomPageWidth;
		private Stimulsoft.Controls.StiToolButton tbZoomPageWidth;
		private StiMultiPagesButton tbZoomMultiplePages;
		private Stimulsoft.Controls.StiToolButton tbZoomTwoPages;
		private Stimulsoft.Controls.StiToolButton tbZoomOnePage;
		private System.Windows.Forms.ListBox lbThumbs;
		private Stimulsoft.Controls.StiToolButton tbThumbs;
		private System.Windows.Forms.Splitter splThumbs;
		internal Stimulsoft.Controls.StiToolButton tbToolEditor;
		private Stimulsoft.Controls.StiToolButton tbToolHand;
		private Stimulsoft.Controls.StiToolButton tbToolSelect;
		private Stimulsoft.Controls.StiToolBar tbTool;
		private Stimulsoft.Controls.StiToolButton sepZoom2;
		private Stimulsoft.Controls.StiToolButton sepTool;
		private Stimulsoft.Controls.StiToolButton sepPanel;
		private Stimulsoft.Controls.StiToolButton sep1;
		private Stimulsoft.Controls.StiToolButton sepZoom1;
		private Stimulsoft.Controls.StiToolButton tbToolFind;
		private System.Windows.Forms.Splitter splBookmarks;
		private System.Windows.Forms.Timer tmToolTip;
		private System.Windows.Forms.ImageList ilBookmarks;
		private Stimulsoft.Controls.StiToolButton tbExport;
		private System.Windows.Forms.ContextMenu cmExport;
		private StiViewControl view;
		private Stimulsoft.Controls.StiToolButton tbPageNew;
		private Stimulsoft.Controls.StiToolButton tbPageDelete;
		private Stimulsoft.Controls.StiToolButton tbPageDesign;
		private Stimulsoft.Controls.StiToolButton tbPageSize;
		private Stimulsoft.Controls.StiToolButton stiToolButton2;
		private Stimulsoft.Controls.StiToolButton tbFullScreen;
		private Stimulsoft.Controls.StiToolButton tbLastPage;
		private Stimulsoft.Controls.StiToolButton tbNextPage;
		private Stimulsoft.Controls.StiToolButton sepPageControl2;
		/// <summary>
		/// Internal text box for the current page number. Localize gives it the "PageNumber" hint,
		/// like the navigation buttons around it.
		/// </summary>
		internal StiPreviewTextBox tbPageNofM;
		private Stimulsoft.Controls.StiToolButton sepPageControl1;
		private Stimulsoft.Controls.StiToolButton tbPrevPage;
		private Stimulsoft.Controls.StiToolButton tbFirstPage;
		private Stimulsoft.Controls.StiToolButton tbZoomIn;
		private Stimulsoft.Controls.StiToolButton tbZoomOut;
		private Stimulsoft.Controls.StiToolButton stiToolButton6;
		private Stimulsoft.Controls.StiToolButton tbViewModeMultiplePages;
		private Stimulsoft.Controls.StiToolButton tbViewModeContinuous;
		private Stimulsoft.Controls.StiToolButton tbViewModeSinglePage;
		private System.Windows.Forms.Panel pnPageViewMode;
		private System.Windows.Forms.Panel pnStatusBar;
		private System.Windows.Forms.Panel pnPageControl;
		private Stimulsoft.Controls.StiToolButton tbSendEMail;
		private System.Windows.Forms.ContextMenu cmSendEMail;
		/// <summary>
		/// The controls from here to the end of the list make up the dot-matrix settings panel:
		/// encoding, border type, line settings, X and Y zoom, and refresh options. Several of them
		/// are public fields, so callers can read these options straight from the control.
		/// </summary>
		private System.Windows.Forms.TextBox textBoxReport;
        private Stimulsoft.Controls.StiGroupBox groupBoxRefresh;
        public System.Windows.Forms.CheckBox checkBoxAutoRefresh;
        private System.Windows.Forms.Button buttonRefresh;
        private Stimulsoft.Controls.StiGroupBox groupBoxEncoding;
        public System.Windows.Forms.ComboBox cbEncoding;
        private Stimulsoft.Controls.StiGroupBox groupBoxZoom;
        private System.Windows.Forms.Label lbY;
        public System.Windows.Forms.ComboBox cbZoomY;
        private System.Windows.Forms.Label lbX;
        public System.Windows.Forms.ComboBox cbZoomX;
        private Stimulsoft.Controls.StiGroupBox groupBoxBorderType;
        /// <summary>
        /// The three border-type radio buttons take their captions from the "Export" keys
        /// TxtBorderTypeSimple, TxtBorderTypeSingle and TxtBorderTypeDouble.
        /// </summary>
        public System.Windows.Forms.RadioButton rbSimple;
        public System.Windows.Forms.RadioButton rbUnicodeSingle;
        public System.Windows.Forms.RadioButton rbUnicodeDouble;
        private Stimulsoft.Controls.StiGroupBox groupBoxSettings;
        public System.Windows.Forms.CheckBox checkBoxCutLongLines;
        public System.Windows.Forms.CheckBox cbDrawBorder;
        public System.Windows.Forms.CheckBox cbKillSpaceLines;
        public System.Windows.Forms.CheckBox cbPutFeedPageCode;
        private System.Windows.Forms.Panel panelDotMatrixSettings;
        private Stimulsoft.Controls.StiToolButton tbDotMatrix;

		
		#region Events
		/// <summary>
		/// Delegate fields of the control. The four from eu to ey are static, so a single value is
		/// shared by every instance of the control rather than held by each one; eo and ep use
		/// StiTextEditorEventHandler instead of EventHandler.
		/// </summary>
		private System.EventHandler ed;
		private System.EventHandler ee;
		private System.EventHandler ef;
		private System.EventHandler eg;
		private System.EventHandler eh;
		private System.EventHandler ei;
		private System.EventHandler ej;
		private System.EventHandler ek;
		private System.EventHandler el;
		private System.EventHandler em;
		private System.EventHandler en;
		private StiTextEditorEventHandler eo;
		private StiTextEditorEventHandler ep;
		private System.EventHandler eq;
		private System.EventHandler er;
		private System.EventHandler es;
		private System.EventHandler et;
		private static System.EventHandler eu;
		private static System.EventHandler ew;
		private static System.EventHandler ex;
		private static System.EventHandler ey;
		#endregion

		#region ExportServices
		/// <summary>
		/// Shows wether a report should be sent to an e-mail recepient
		/// </summary>
		private bool sendEMail = false;

		/// <summary>
		/// Represents a hash table list of export services
		/// </summary>
		private System.Collections.Hashtable exportServices = new System.Collections.Hashtable();
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gets a tooltip component on the view control
		/// </summary>
        [Browsable(false)]
        public System.Windows.Forms.ToolTip ToolTip
        {
            // Returns the field as it stands, with no null check, so callers get null if toolTip
            // was never assigned.
            get
            {
                return toolTip;
            }
        }

        /// <summary>
        /// Starts false, so dot-matrix updates are not locked until something sets this flag.
        /// </summary>
        private bool LockDotMatrixUpdate = false;

		/// <summary>
		/// Localize a buttons and labels on a panel.
		/// </summary>
		public void Localize()
		{
			// Every assignment below runs inside this single try, and the catch is empty. If any
			// call throws, the assignments after it are skipped with no error, and those controls
			// keep their earlier text. Put any new line that might throw after the lines that must
			// always run.
			try
			{
				((StiToolButton)this.tbClose).Text = StiLocalization.Get("FormPreview", "Close");
				
				// Context menu items only get plain localized text. Toolbar buttons further down
				// get hint tooltips instead.
				this.miCollapseAll.Text = StiLocalization.Get("FormPreview", "CollapseAll");
				this.miExpandAll.Text = StiLocalization.Get("FormPreview", "ExpandAll");
				this.miZoomPageWidth.Text = StiLocalization.Get("FormPreview", "ZoomPageWidth");
				this.miZoomOnePage.Text = StiLocalization.Get("FormPreview", "ZoomOnePage");
				this.miZoomTwoPages.Text = StiLocalization.Get("FormPreview", "ZoomTwoPages");

				// Each toolbar button gets its localized string wrapped by StiHint.CreateHint and
				// registered on the shared toolTip. None of these calls changes the button's own
				// Text; only tbClose has its Text set directly, above.
				this.toolTip.SetToolTip(this.tbPageNew, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageNew")));
				this.toolTip.SetToolTip(this.tbPageDelete, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageDelete")));
				this.toolTip.SetToolTip(this.tbPageDesign, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageDesign")));
				this.toolTip.SetToolTip(this.tbPageSize, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageSize")));
				
				// tbClose uses the "Close" key twice: once for its visible Text and once, here,
				// for its hint.
				this.toolTip.SetToolTip(this.tbClose, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Close")));
				
				this.toolTip.SetToolTip(this.tbZoomPageWidth, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomPageWidth")));
				this.toolTip.SetToolTip(this.tbZoomOnePage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomOnePage")));
				this.toolTip.SetToolTip(this.tbZoomTwoPages, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomTwoPages")));
				this.toolTip.SetToolTip(this.tbZoomMultiplePages, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomMultiplePages")));
				this.toolTip.SetToolTip(this.tbZoomIn, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomIn")));
				this.toolTip.SetToolTip(this.tbZoomOut, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ZoomOut")));
			
				this.toolTip.SetToolTip(this.tbPrint, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Print")));
				this.toolTip.SetToolTip(this.tbOpen, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Open")));
				this.toolTip.SetToolTip(this.tbSave, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Save")));

				// The bookmark and thumbnail buttons use the "Bookmarks" and "Thumbnails" keys.
				// The tree view and list box reuse the same keys further down, so a button and its
				// panel show the same hint.
				this.toolTip.SetToolTip(this.tbBookmarks, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Bookmarks")));
				this.toolTip.SetToolTip(this.tbThumbs, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Thumbnails")));
				this.toolTip.SetToolTip(this.tbExport, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Export")));
				this.toolTip.SetToolTip(this.tbSendEMail, StiHint.CreateHint(StiLocalization.Get("FormPreview", "SendEMail")));
				
				this.toolTip.SetToolTip(this.tbToolSelect, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolSelect")));
				this.toolTip.SetToolTip(this.tbToolHand, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolHand")));
				this.toolTip.SetToolTip(this.tbToolFind, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolFind")));
				this.toolTip.SetToolTip(this.tbToolEditor, StiHint.CreateHint(StiLocalization.Get("FormPreview", "ToolEditor")));

				// Page-navigation hints. tbPageNofM is a text box rather than a button, yet it
				// gets a hint the same way.
				this.toolTip.SetToolTip(this.tbFirstPage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "FirstPage")));
				this.toolTip.SetToolTip(this.tbPrevPage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PrevPage")));
				this.toolTip.SetToolTip(this.tbNextPage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "NextPage")));
				this.toolTip.SetToolTip(this.tbLastPage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "LastPage")));
				this.toolTip.SetToolTip(this.tbPageNofM, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageNumber")));

				this.toolTip.SetToolTip(this.cbZoom, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Zoom")));

				this.toolTip.SetToolTip(this.tvBookmarks, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Bookmarks")));
				this.toolTip.SetToolTip(this.lbThumbs, StiHint.CreateHint(StiLocalization.Get("FormPreview", "Thumbnails")));

				// The three view-mode buttons use keys that all start with "PageViewMode",
				// followed by the mode name.
				this.toolTip.SetToolTip(this.tbViewModeSinglePage, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageViewModeSinglePage")));
				this.toolTip.SetToolTip(this.tbViewModeContinuous, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageViewModeContinuous")));
				this.toolTip.SetToolTip(this.tbViewModeMultiplePages, StiHint.CreateHint(StiLocalization.Get("FormPreview", "PageViewModeMultiplePages")));

				this.toolTip.SetToolTip(this.tbFullScreen, StiHint.CreateHint(StiLocalization.Get("FormPreview", "FullScreen")));
                // Unlike the other toolbar hints, the dot-matrix button reads its text from the
                // "Export" category, key "DotMatrixMode".
                this.toolTip.SetToolTip(this.tbDotMatrix, StiHint.CreateHint(StiLocalization.Get("Export", "DotMatrixMode")));

                // The group box captions come from three categories: encoding, border type and
                // settings from "Export", zoom from "FormPreview", and refresh from
                // "PropertyMain".
                this.groupBoxEncoding.Text = StiLocalization.Get("Export", "Encoding");
                this.groupBoxBorderType.Text = StiLocalization.Get("Export", "TxtBorderType");
                this.groupBoxSettings.Text = StiLocalization.Get("Export", "Settings");
                this.groupBoxZoom.Text = StiLocalization.Get("FormPreview", "Zoom");
                this.groupBoxRefresh.Text = StiLocalization.Get("PropertyMain", "Refresh");
                // The text-export options below use "Txt"-prefixed keys in the "Export" category.
                this.cbDrawBorder.Text = StiLocalization.Get("Export", "TxtDrawBorder");
                this.checkBoxCutLongLines.Text = StiLocalization.Get("Export", "TxtCutLongLines");
                // The refresh check box and button share the "PropertyMain" category; the button
                // and groupBoxRefresh both use the "Refresh" key.
                this.checkBoxAutoRefresh.Text = StiLocalization.Get("PropertyMain", "AutoRefresh");
                this.buttonRefresh.Text = StiLocalization.Get("PropertyMain", "Refresh");

                this.rbSimple.Text = StiLocalization.Get("Export", "TxtBorderTypeSimple");
                this.rbUnicodeSingle.Text = StiLocalization.Get("Export", "TxtBorderTypeSingle");
                this.rbUnicodeDouble.Text = StiLocalization.Get("Export", "TxtBorderTypeDouble");
                this.cbKillSpaceLines.Text = StiLocalization.Get("Export", "TxtKillSpaceLines");
                this.checkBoxKillSpaceGraphLines.Text = StiLocalization.Get("Export", "TxtKillSpaceGraphLines");
                this.checkBoxCutLongLines.Text = StiLocalization.Get("Export", "TxtCutLongLines");
                this.cbPutFeedPageCode.Text = StiLocalization.Get("Export", "TxtPutFeedPageCode");

                // Captions for the X and Y zoom combo boxes cbZoomX and cbZoomY.
                this.lbX.Text = StiLocalization.Get("Export", "X");
                this.lbY.Text = StiLocalization.Get("Export", "Y");
			}
			catch {}
		}

		#region Dispose
		/// <summary>
		/// When disposing is true, the call came through Dispose() rather than the finalizer, so
		/// managed objects may still be touched. When it is false, only base.Dispose runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                // Clear runs first and the Report property is then set to null, both before the
                // designer container is disposed. Child controls therefore still exist while these
                // two calls run.
                Clear();
				this.Report = null;

				// Checks for null in case the designer container was never created, since calling
				// Dispose on a null reference would throw.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs whatever disposing is, so the UserControl base always releases its own handle
			// and resources.
			base.Dispose( disposing );
		}		
		#endregion
	}
}
