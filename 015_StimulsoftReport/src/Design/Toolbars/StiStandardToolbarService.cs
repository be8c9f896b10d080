/*
 * Builds the report designer's standard toolbar and keeps its buttons in step with the current
 * report, the selection, the clipboard and the undo history. Init loads three image lists, creates
 * just the buttons whose Show* flags are true, adds the zoom combo box and the close button, then
 * subscribes Refresh to the designer's RefreshDesigner event. On every designer refresh, Refresh
 * (with RefreshObject and RefreshReportOptions) recomputes each button's Enabled or Pushed state
 * and the zoom text. Most button clicks look up StiMainMenuService and forward the command to it,
 * so the commands themselves are carried out outside this class. Localize re-applies translated
 * tooltips and rebuilds the zoom list, and Dispose releases the controls and image lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Toolbar service whose button fields stay null when their Show* flag was false during Init,
	/// which is why nearly every access below checks a button for null before touching it.
	/// </summary>
	public class StiStandardToolbarService : StiToolbarService
	{
		#region Images
		/// <summary>
		/// Images are picked by position: the index passed to Add in Init selects the image added
		/// at that position, so reordering the Images.Add calls in Init changes which icon a button
		/// shows.
		/// </summary>
		private ImageList ilReport;
		private ImageList ilObject;
		private ImageList ilView;
		#endregion

		#region Buttons
		private StiToolButton tbReportNew;
		private StiToolButton tbReportOpen;
		private StiToolButton tbReportSave;
		private StiToolButton tbReportPreview;
		private StiToolButton tbPageNew;
		private StiToolButton tbFormNew;
		private StiToolButton tbPageDelete;
		private StiToolButton tbPageSetup;
		private StiToolButton tbUndo;
		private StiToolButton tbRedo;
		private StiToolButton tbCut;
		private StiToolButton tbCopy;
		private StiToolButton tbPaste;
		private StiToolButton tbDelete;
		private StiToolButton tbSelectAll;
		private StiToolButton tbShowGrid;
		private StiToolButton tbAlignToGrid;
		private StiToolButton tbShowHeaders;
		private StiToolButton tbShowRulers;
		private StiToolButton tbShowOrder;
		private StiToolButton tbQuickInfo;
		/// <summary>
		/// Zoom selector holding six fixed percentages followed by three localized fit modes; text
		/// typed into it is applied as well when Enter is pressed.
		/// </summary>
		private StiComboBox cbZoom;
		private StiToolButton tbClose;
		#endregion

		/// <summary>
		/// True only while Refresh updates the toolbar; cbZoom_SelectedIndexChanged ignores changes
		/// in that window, so Refresh writing cbZoom.Text does not feed back into cbZoomSet and
		/// trigger a report rebuild.
		/// </summary>
		private bool locked = false;

		#region Properties
		/// <summary>
		/// Localized display name, looked up on every read so it follows the current language.
		/// </summary>
		public override string ServiceName
		{
			get 
			{
				return StiLocalization.Get("Toolbars", "ToolbarStandard");
			}
		}

		public override int Position
		{
			get 
			{
				return 1;
			}
		}

		/// <summary>
		/// Direct access to the cut button's state. It requires tbCut to exist, meaning ShowCut was
		/// true when Init ran. Any value set here is recomputed by the next RefreshObject call.
		/// </summary>
		public bool CutButtonEnabled
		{
			get
			{
				return tbCut.Enabled;
			}
			set
			{
				tbCut.Enabled = value;
			}
		}

		/// <summary>
		/// The copy, paste and delete wrappers below have the same preconditions as
		/// CutButtonEnabled, each on its own button, and are likewise overwritten by RefreshObject.
		/// </summary>
		public bool CopyButtonEnabled
		{
			get
			{
				return tbCopy.Enabled;
			}
			set
			{
				tbCopy.Enabled = value;
			}
		}

		public bool PasteButtonEnabled
		{
			get
			{
				return tbPaste.Enabled;
			}
			set
			{
				tbPaste.Enabled = value;
			}
		}

		public bool DeleteButtonEnabled
		{
			get
			{
				return tbDelete.Enabled;
			}
			set
			{
				tbDelete.Enabled = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Handler for the designer's RefreshDesigner event. Layout-affecting updates run only
		/// while the toolbar is visible, bracketed by SuspendLayout/ResumeLayout and by the locked
		/// flag. The block of command buttons after it is updated even while the toolbar is hidden.
		/// </summary>
		private void Refresh(object sender, EventArgs e)
		{
			if (ToolBar.Visible)
			{
				// Set before cbZoom.Text is written below, so the combo's SelectedIndexChanged
				// handler skips cbZoomSet for changes made by this method.
				locked = true;
				ToolBar.SuspendLayout();

				RefreshObject();
				RefreshReportOptions();
				
				// A report has to keep at least one page. With one page the delete button is
				// disabled, with two or more it is enabled, and having no report also disables it.
				if (tbPageDelete != null)
					tbPageDelete.Enabled = (this.Report != null) ? this.Report.Pages.Count > 1 : false;

				// Page setup is disabled when no report is loaded or when the current page is a
				// dialog form (IStiForm), and enabled for any other page.
				if (ShowPageSetup)
				{
					if (this.Report == null || Designer.Report.GetCurrentPage() is Stimulsoft.Report.Dialogs.IStiForm)
						tbPageSetup.Enabled = false;
					else
						tbPageSetup.Enabled = true;
				}

				// Sets controls state
				if (cbZoom != null)
				{
					if (this.Report != null)
					{
						// Zoom is stored as a factor and shown as a percentage: 1.5 is displayed
						// as "150%" and 0.75 as "75%".
						cbZoom.Text = (this.Report.Info.Zoom * 100).ToString() + "%";
						cbZoom.Enabled = true;
					}
					else
					{
						cbZoom.Enabled = false;
					}
				}
				
				ToolBar.ResumeLayout();
				// Cleared only after ResumeLayout; from here on, list selections made by the user
				// apply a zoom again.
				locked = false;
			}

			// Quick info needs a report, because the menu it opens reads and writes Report.Info.
			if (tbQuickInfo != null) tbQuickInfo.Enabled = this.Report != null;
			// Open and New stay available when no report is loaded, while Save, Preview, new page
			// and new form need a report. All six are disabled when the report's IsPageDesigner is
			// true.
			if (tbReportOpen != null) tbReportOpen.Enabled = (this.Report == null || !this.Report.IsPageDesigner);
			if (tbReportSave != null) tbReportSave.Enabled = (this.Report != null && !this.Report.IsPageDesigner);
			if (tbReportPreview != null) tbReportPreview.Enabled = (this.Report != null && !this.Report.IsPageDesigner);
			if (tbPageNew != null) tbPageNew.Enabled = (this.Report != null && !this.Report.IsPageDesigner);
			if (tbFormNew != null) tbFormNew.Enabled = (this.Report != null && !this.Report.IsPageDesigner);
			if (tbReportNew != null) tbReportNew.Enabled = (this.Report == null || !this.Report.IsPageDesigner);
		}

		/// <summary>
		/// Recomputes the editing buttons, undo and redo, and the window title. Each Enabled write
		/// is guarded by a comparison with the current value, so a button whose state already
		/// matches is left untouched on the frequent refreshes.
		/// </summary>
		public virtual void RefreshObject()
		{
			StiPageViewControl pageView = Designer.PageView.GetCurrentPageView();

			// Editing commands apply only on a design page whose view has focus. The five
			// clipboard and selection buttons are all disabled when the selected tab is at or past
			// PageCodeIndex, when a current page view exists but is not focused, or when no report
			// is loaded.
			if (Designer.TabControl.SelectedIndex >= Designer.PageCodeIndex || 
				(pageView != null && !pageView.view.Focused) ||
				this.Report == null)
			{
				if (tbCut != null && tbCut.Enabled)
					tbCut.Enabled = false;
				
				if (tbCopy != null && tbCopy.Enabled)
					tbCopy.Enabled = false;

				if (tbPaste != null && tbPaste.Enabled)
					tbPaste.Enabled = false;

				if (tbDelete != null && tbDelete.Enabled)
					tbDelete.Enabled = false;

				if (tbSelectAll != null && tbSelectAll.Enabled)
					tbSelectAll.Enabled = false;
			}
			else
			{
				// Paste follows the clipboard: any non-null StiClipboard content enables it,
				// whatever is selected.
				if (StiClipboard.Get() != null)
				{
					if (tbPaste != null && !tbPaste.Enabled)
						tbPaste.Enabled = true;
				}
				else
				{
					if (tbPaste != null && tbPaste.Enabled)
						tbPaste.Enabled = false;
				}

				// Cut, copy and delete act on the selection, so they are enabled together when at
				// least one component is selected and disabled together when none is.
				if (Designer.SelectedComponentsOnPage.Count > 0)
				{
					if (tbCut != null && !tbCut.Enabled)
						tbCut.Enabled = true;
		
					if (tbCopy != null && !tbCopy.Enabled)
						tbCopy.Enabled = true;

					if (tbDelete != null && !tbDelete.Enabled)
						tbDelete.Enabled = true;
				}
				else
				{
					if (tbCut != null && tbCut.Enabled)
						tbCut.Enabled = false;
			
					if (tbCopy != null && tbCopy.Enabled)
						tbCopy.Enabled = false;

					if (tbDelete != null && tbDelete.Enabled)
						tbDelete.Enabled = false;
				}

				// Select all is enabled whenever the page holds any component, even if nothing is
				// selected yet.
				if (Designer.ComponentsOnPage.Count > 0)
				{
					if (tbSelectAll != null && !tbSelectAll.Enabled)
						tbSelectAll.Enabled = true;
				}
				else
				{
					if (tbSelectAll != null && tbSelectAll.Enabled)
						tbSelectAll.Enabled = false;
				}
			}

			// Undo and redo are disabled on the same tabs that disable editing. On a design tab
			// they mirror UndoRedo.CanUndo and CanRedo, and when UndoRedo is null they keep their
			// current state.
			if (Designer.TabControl.SelectedIndex >= Designer.PageCodeIndex)
			{
				if (tbUndo != null && tbUndo.Enabled)
					tbUndo.Enabled = false;

				if (tbRedo != null && tbRedo.Enabled)
					tbRedo.Enabled = false;
			}
			else
			{
				if (Designer.UndoRedo != null)
				{
					if (tbUndo != null && tbUndo.Enabled != Designer.UndoRedo.CanUndo) tbUndo.Enabled = Designer.UndoRedo.CanUndo;
					if (tbRedo != null && tbRedo.Enabled != Designer.UndoRedo.CanRedo) tbRedo.Enabled = Designer.UndoRedo.CanRedo;

					// While undo or redo is enabled, its tooltip is rewritten on each pass with
					// the name of the step it would act on, formatted into the localized menu
					// text. A disabled button keeps whatever tooltip it had last.
					if (tbUndo != null && tbUndo.Enabled)
						Designer.ToolTip.SetToolTip(tbUndo, StiHint.CreateHint(string.Format(StiLocalization.Get("MainMenu", "menuEditUndoText"), Designer.UndoRedo.UndoText)));

					if (tbRedo != null && tbRedo.Enabled)
						Designer.ToolTip.SetToolTip(tbRedo, StiHint.CreateHint(string.Format(StiLocalization.Get("MainMenu", "menuEditRedoText"), Designer.UndoRedo.RedoText)));
				}
			}

			// The title shows only the file name: a path such as C:\Reports\Sales.mrt is cut after
			// its last backslash to Sales.mrt, and a name without a backslash is used unchanged.
			// The result and the designer title are then formatted into DesignerTitleMask.
			string reportFileName = Designer.ReportFileName;
			if (reportFileName.IndexOf("\\") != -1)
				reportFileName = reportFileName.Substring(reportFileName.LastIndexOf("\\") + 1);
			Designer.Text = string.Format(StiOptions.Designer.DesignerTitleMask, reportFileName, StiOptions.Designer.GetDesignerTitle());			
		}

		/// <summary>
		/// Mirrors the report's view settings onto the five toggle buttons. With a report, Pushed
		/// is copied from Info.ShowGrid, AlignToGrid, ShowHeaders, ShowRulers and ShowOrder, and
		/// all five are enabled. Without one they are disabled and keep their last pushed state.
		/// </summary>
		public virtual void RefreshReportOptions()
		{
			if (this.Report != null)
			{
				if (tbShowGrid != null && tbShowGrid.Pushed != this.Report.Info.ShowGrid) tbShowGrid.Pushed = this.Report.Info.ShowGrid;
				if (tbAlignToGrid != null && tbAlignToGrid.Pushed != this.Report.Info.AlignToGrid) tbAlignToGrid.Pushed = this.Report.Info.AlignToGrid;
				if (tbShowHeaders != null && tbShowHeaders.Pushed != this.Report.Info.ShowHeaders) tbShowHeaders.Pushed = this.Report.Info.ShowHeaders;
				if (tbShowRulers != null && tbShowRulers.Pushed != this.Report.Info.ShowRulers) tbShowRulers.Pushed = this.Report.Info.ShowRulers;
				if (tbShowOrder != null && tbShowOrder.Pushed != this.Report.Info.ShowOrder) tbShowOrder.Pushed = this.Report.Info.ShowOrder;

				if (tbShowGrid != null) tbShowGrid.Enabled = true;
				if (tbAlignToGrid != null) tbAlignToGrid.Enabled = true;
				if (tbShowHeaders != null) tbShowHeaders.Enabled = true;
				if (tbShowRulers != null) tbShowRulers.Enabled = true;
				if (tbShowOrder != null) tbShowOrder.Enabled = true;
			}
			else
			{
				if (tbShowGrid != null) tbShowGrid.Enabled = false;
				if (tbAlignToGrid != null) tbAlignToGrid.Enabled = false;
				if (tbShowHeaders != null) tbShowHeaders.Enabled = false;
				if (tbShowRulers != null) tbShowRulers.Enabled = false;
				if (tbShowOrder != null) tbShowOrder.Enabled = false;
			}
		}
		#endregion

		#region Properties.Visible
		/// <summary>
		/// The Show* flags decide which buttons Init creates, so they have to be set before Init
		/// runs. A button left out at that point stays null, and a later change to its flag does
		/// not add it.
		/// </summary>
		private bool showReportNew = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowReportNew
		{
			get
			{
				return showReportNew;
			}
			set
			{
				showReportNew = value;
			}
		}

		private bool showPageNew = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowPageNew
		{
			get
			{
				return showPageNew;
			}
			set
			{
				showPageNew = value;
			}
		}

		private bool showFormNew = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowFormNew
		{
			get
			{
				return showFormNew;
			}
			set
			{
				showFormNew = value;
			}
		}

		private bool showReportOpen = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowReportOpen
		{
			get
			{
				return showReportOpen;
			}
			set
			{
				showReportOpen = value;
			}
		}

		private bool showReportSave = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowReportSave
		{
			get
			{
				return showReportSave;
			}
			set
			{
				showReportSave = value;
			}
		}

		private bool showPageDelete = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowPageDelete
		{
			get
			{
				return showPageDelete;
			}
			set
			{
				showPageDelete = value;
			}
		}

		private bool showReportPreview = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowReportPreview
		{
			get
			{
				return showReportPreview;
			}
			set
			{
				showReportPreview = value;
			}
		}

		/// <summary>
		/// Also read by every Refresh, which expects tbPageSetup to exist whenever this flag is
		/// true. For that reason its value should match the one in effect when Init ran.
		/// </summary>
		private bool showPageSetup = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowPageSetup
		{
			get
			{
				return showPageSetup;
			}
			set
			{
				showPageSetup = value;
			}
		}

		private bool showUndo = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowUndo
		{
			get
			{
				return showUndo;
			}
			set
			{
				showUndo = value;
			}
		}

		private bool showRedo = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowRedo
		{
			get
			{
				return showRedo;
			}
			set
			{
				showRedo = value;
			}
		}

		private bool showCut = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowCut
		{
			get
			{
				return showCut;
			}
			set
			{
				showCut = value;
			}
		}

		private bool showCopy = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowCopy
		{
			get
			{
				return showCopy;
			}
			set
			{
				showCopy = value;
			}
		}

		private bool showPaste = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowPaste
		{
			get
			{
				return showPaste;
			}
			set
			{
				showPaste = value;
			}
		}

		private bool showDelete = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowDelete
		{
			get
			{
				return showDelete;
			}
			set
			{
				showDelete = value;
			}
		}

		private bool showSelectAll = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowSelectAll
		{
			get
			{
				return showSelectAll;
			}
			set
			{
				showSelectAll = value;
			}
		}

		private bool showShowGrid = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowShowGrid
		{
			get
			{
				return showShowGrid;
			}
			set
			{
				showShowGrid = value;
			}
		}

		private bool showAlignToGrid = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowAlignToGrid
		{
			get
			{
				return showAlignToGrid;
			}
			set
			{
				showAlignToGrid = value;
			}
		}

		private bool showShowHeaders = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowShowHeaders
		{
			get
			{
				return showShowHeaders;
			}
			set
			{
				showShowHeaders = value;
			}
		}

		private bool showShowRulers = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowShowRulers
		{
			get
			{
				return showShowRulers;
			}
			set
			{
				showShowRulers = value;
			}
		}

		private bool showShowOrder = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowShowOrder
		{
			get
			{
				return showShowOrder;
			}
			set
			{
				showShowOrder = value;
			}
		}

		private bool showQuickInfo = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowQuickInfo
		{
			get
			{
				return showQuickInfo;
			}
			set
			{
				showQuickInfo = value;
			}
		}

		/// <summary>
		/// When false, cbZoom is never created, and Refresh and Localize skip every zoom update.
		/// </summary>
		private bool showZoom = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowZoom
		{
			get
			{
				return showZoom;
			}
			set
			{
				showZoom = value;
			}
		}

		/// <summary>
		/// Init creates the close button only when this flag is true and Designer.IsDesignerControl
		/// is false.
		/// </summary>
		private bool showClose = true;
		[StiServiceParam]
		[DefaultValue(true)]
		[StiCategory("Parameters")]
		[Browsable(false)]
		public bool ShowClose
		{
			get
			{
				return showClose;
			}
			set
			{
				showClose = value;
			}
		}
		#endregion

		#region Events
		#region New Report
		/// <summary>
		/// Every command button follows this pattern. The main menu service is looked up on each
		/// click rather than cached. If none is registered, the failure is written to the log,
		/// shown in a message box and the command is skipped. Otherwise the command is forwarded,
		/// so the menu and the toolbar share one implementation of it.
		/// </summary>
		private void tbReportNew_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportNew();
		}
		#endregion

		#region New Page
		/// <summary>
		/// Refresh keeps this button enabled only when a report is loaded and its IsPageDesigner is
		/// false.
		/// </summary>
		private void tbPageNew_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokePageNew();
		}
		#endregion

		#region New Form
		/// <summary>
		/// Follows the same enabled rule as the new page button, forwarding to InvokeFormNew.
		/// </summary>
		private void tbFormNew_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeFormNew();
		}
		#endregion

		#region Report Open
		/// <summary>
		/// Open stays enabled when no report is loaded, so it is one of the commands usable from an
		/// empty designer.
		/// </summary>
		private void tbReportOpen_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportOpen();
		}
		#endregion

		#region Report Save
		/// <summary>
		/// Refresh disables this button whenever no report is loaded or the report is a page
		/// designer.
		/// </summary>
		private void tbReportSave_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportSave();
		}
		#endregion

		#region Report Save As
		private void tbReportSaveAs_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportSaveAs();
		}
		#endregion

		#region Page Delete
		/// <summary>
		/// Refresh disables this button while the report has a single page, so this handler is
		/// reached with at least two pages present.
		/// </summary>
		private void tbPageDelete_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokePageDelete();
		}
		#endregion

		#region Report Preview
		/// <summary>
		/// Available under the same conditions as Save: a loaded report that is not a page
		/// designer.
		/// </summary>
		private void tbReportPreview_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportPreview();
		}
		#endregion

		#region Page Setup
		/// <summary>
		/// Refresh disables this button for dialog form pages and when no report is loaded.
		/// </summary>
		private void tbPageSetup_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokePageSetup();
		}
		#endregion

		#region Report Setup
		private void tbReportSetup_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeReportSetup();
		}
		#endregion

		#region Undo
		/// <summary>
		/// The tooltip set in RefreshObject names the step this click will undo.
		/// </summary>
		private void tbUndo_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeUndo();
		}
		#endregion

		#region Redo
		/// <summary>
		/// Enabled from UndoRedo.CanRedo, and its tooltip names the step that will be redone.
		/// </summary>
		private void tbRedo_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeRedo();
		}
		#endregion

		#region Cut
		/// <summary>
		/// Enabled only while at least one component is selected on a focused design page.
		/// </summary>
		private void tbCut_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeCut();
		}
		#endregion
	
		#region Copy
		private void tbCopy_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeCopy();
		}
		#endregion

		#region Paste
		/// <summary>
		/// Enabled whenever StiClipboard holds content and a design page with focus is active.
		/// </summary>
		private void tbPaste_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokePaste();
		}
		#endregion

		#region Delete
		private void tbDelete_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeDelete();
		}
		#endregion

		#region Select All
		/// <summary>
		/// Enabled whenever the current page contains any component.
		/// </summary>
		private void tbSelectAll_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeSelectAll();
		}
		#endregion

		#region Show Grid
		/// <summary>
		/// The pushed state shown after the click is taken from Report.Info.ShowGrid by
		/// RefreshReportOptions. This makes the report setting, not the button, the source of
		/// truth.
		/// </summary>
		private void tbShowGrid_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeShowGrid();
		}
		#endregion

		#region Align To Grid
		/// <summary>
		/// As with Show Grid, the button's pushed state is read back from Report.Info.AlignToGrid
		/// on refresh.
		/// </summary>
		private void tbAlignToGrid_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeAlignToGrid();
		}
		#endregion

		#region Show Headers
		/// <summary>
		/// Pushed state is read back from Report.Info.ShowHeaders by RefreshReportOptions.
		/// </summary>
		private void tbShowHeaders_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeShowHeaders();
		}
		#endregion

		#region Show Rulers
		/// <summary>
		/// Pushed state is read back from Report.Info.ShowRulers by RefreshReportOptions.
		/// </summary>
		private void tbShowRulers_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeShowRulers();
		}
		#endregion

		#region Show Order
		/// <summary>
		/// Pushed state is read back from Report.Info.ShowOrder by RefreshReportOptions.
		/// </summary>
		private void tbShowOrder_Click(object sender, System.EventArgs e)
		{
			StiMainMenuService service = StiMainMenuService.GetService(Designer);
			if (service == null)
			{
				string str = string.Format(StiLocalization.Get("Errors", "ServiceNotFound"), "StiMainMenuService");
				StiLogService.Write(this.GetType(), str);
				MessageBox.Show(str);
				return;
			}
			service.InvokeShowOrder();
		}
		#endregion

		#region QuickInfo
		/// <summary>
		/// Builds a fresh context menu on every click, so the check marks reflect Report.Info at
		/// that moment. The one type item matching QuickInfoType is checked, and the overlay item
		/// below the separator is checked on its own. Report has to be non-null here; Refresh
		/// enables the button only when one exists.
		/// </summary>
		private void tbQuickInfo_Click(object sender, System.EventArgs e)
		{
			ContextMenu menu = new ContextMenu();

			MenuItem ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"), new EventHandler(ciQuickInfoNone_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.None;
            menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames"), new EventHandler(ciQuickInfoShowComponentsNames_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowComponentsNames;
			menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowAliases"), new EventHandler(ciQuickInfoShowAliases_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowAliases;
			menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent"), new EventHandler(ciQuickInfoShowContent_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowContent;
			menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields"), new EventHandler(ciQuickInfoShowFields_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowFields;
			menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly"), new EventHandler(ciQuickInfoShowFieldsOnly_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowFieldsOnly;
			menu.MenuItems.Add(ci);

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents"), new EventHandler(ciQuickInfoShowEvents_Click));
			ci.Checked = this.Report.Info.QuickInfoType == StiQuickInfoType.ShowEvents;
			menu.MenuItems.Add(ci);

			// A "-" caption adds a separator between the mutually exclusive types above and the
			// overlay toggle below.
			menu.MenuItems.Add("-");

			ci = new MenuItem(StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay"), new EventHandler(ciQuickInfoOverlay_Click));
			ci.Checked = this.Report.Info.QuickInfoOverlay;
			menu.MenuItems.Add(ci);

            StiMenuProvider.AddMenuProviderToMenu(menu, Designer.MenuProvider);

			// Opens the menu at the button's lower-left corner, the point (0, Height) in the
			// button's own coordinates; for a 22-pixel-high button that is (0, 22).
			Point p = Point.Empty;
			p.Y += tbQuickInfo.Height;
			menu.Show(tbQuickInfo, p);			
		}
		#endregion
		
		#region Close
		/// <summary>
		/// Unlike the other commands, this one goes straight to the designer without the main menu
		/// service.
		/// </summary>
		private void tbClose_Click(object sender, System.EventArgs e)
		{
			Designer.Close();
		}
		#endregion
		
		#region QuickInfo Menu
		/// <summary>
		/// Each quick-info type item writes its value into Report.Info and then calls
		/// Designer.Refresh, so the change is shown right away.
		/// </summary>
		private void ciQuickInfoNone_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.None;
			Designer.Refresh();
		}

		private void ciQuickInfoShowComponentsNames_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowComponentsNames;
			Designer.Refresh();
		}

		private void ciQuickInfoShowAliases_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowAliases;
			Designer.Refresh();
		}

		private void ciQuickInfoShowContent_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowContent;
			Designer.Refresh();
		}

		private void ciQuickInfoShowFields_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowFields;
			Designer.Refresh();
		}

		private void ciQuickInfoShowFieldsOnly_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowFieldsOnly;
			Designer.Refresh();
		}

		/// <summary>
		/// Flips the overlay flag separately from the chosen type; clicking twice restores the
		/// original value.
		/// </summary>
		private void ciQuickInfoOverlay_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoOverlay = !this.Report.Info.QuickInfoOverlay;
			Designer.Refresh();
		}

		private void ciQuickInfoShowEvents_Click(object sender, System.EventArgs e)
		{
			this.Report.Info.QuickInfoType = StiQuickInfoType.ShowEvents;
			Designer.Refresh();
		}
		#endregion

		#region cbZoom
		/// <summary>
		/// Typed text is applied only on Enter, so partial input such as "1" on the way to "150"
		/// does not change the zoom.
		/// </summary>
		private void cbZoom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				cbZoomSet(cbZoom.Text);
			}	
		}

		/// <summary>
		/// A choice from the list applies at once, except while Refresh holds locked.
		/// </summary>
		private void cbZoom_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				cbZoomSet(cbZoom.Text);
			}
		}

		/// <summary>
		/// Turns the combo text into Report.Info.Zoom and rebuilds the report. The three fit modes
		/// are recognised by comparing against the current localized names, so they match only the
		/// strings Localize or Init put in the list in the same language. Any other text is treated
		/// as a percentage.
		/// </summary>
		private void cbZoomSet(string textZoom)
		{
			if (textZoom == StiLocalization.Get("Zoom", "PageWidth"))
			{
				StiPageViewControl pageView = Designer.PageView.GetCurrentPageView();
				// With no current page view, the fit modes leave Zoom unchanged, but the report is
				// still rebuilt below.
				if (pageView != null)
				{
					// Width fit: the page width goes through ConvertToHInches, 42 is subtracted
					// from the view's client width, and the ratio is rounded to two decimals. For
					// example, a client width of 892 and a converted page width of 850 give (892 -
					// 42) / 850 = 1.0. Fit results are not clamped the way typed percentages are.
					double pageWidth = this.Report.GetCurrentPage().Unit.ConvertToHInches(this.Report.GetCurrentPage().DisplayRectangle.Width);
					double viewWidth = pageView.ClientWidth;
					this.Report.Info.Zoom = Math.Round((viewWidth - 42) / pageWidth, 2);
				}
			}
			else if (textZoom == StiLocalization.Get("Zoom", "PageHeight"))
			{
				StiPageViewControl pageView = Designer.PageView.GetCurrentPageView();
				if (pageView != null)
				{
					// Same calculation on heights: a client height of 642 and a converted page
					// height of 1200 give (642 - 42) / 1200 = 0.5.
					double pageHeight = this.Report.GetCurrentPage().Unit.ConvertToHInches(this.Report.GetCurrentPage().DisplayRectangle.Height);
					double viewHeight = pageView.ClientHeight;
					this.Report.Info.Zoom = Math.Round((viewHeight - 42) / pageHeight, 2);
				}
			}
			else if (textZoom == StiLocalization.Get("Zoom", "OnePage"))
			{
				StiPageViewControl pageView = Designer.PageView.GetCurrentPageView();
				if (pageView != null)
				{
					// Takes the smaller of the width and height ratios so the whole page fits.
					// With the figures above, min(1.0, 0.5) = 0.5.
					double pageWidth = this.Report.GetCurrentPage().Unit.ConvertToHInches(this.Report.GetCurrentPage().DisplayRectangle.Width);
					double pageHeight = this.Report.GetCurrentPage().Unit.ConvertToHInches(this.Report.GetCurrentPage().DisplayRectangle.Height);
					double viewWidth = pageView.ClientWidth;
					double viewHeight = pageView.ClientHeight;
					double widthZoom = (viewWidth - 42) / pageWidth;
					double heightZoom = (viewHeight - 42) / pageHeight;
					this.Report.Info.Zoom = Math.Round(Math.Min(widthZoom, heightZoom), 2);
				}
			}
			else
			{
				// Any failure while reading the number, including an empty text failing on the
				// last-character index, is swallowed. Zoom then stays as it was.
				try
				{
					// A trailing % is optional: "150%" and "150" both reduce to "150", which
					// becomes 1.5 after dividing by 100.
					if (textZoom[textZoom.Length - 1] == '%') 
						textZoom = textZoom.Substring(0, textZoom.Length - 1);
					// double.Parse reads the text with the current culture. The result is clamped
					// to 0.1 to 10: "5%" gives 0.05 and becomes 0.1, and "2000" gives 20 and
					// becomes 10.
					double zoom = double.Parse(textZoom.Substring(0, textZoom.Length)) / 100.0;
					if (zoom < 0.1) zoom = 0.1;
					if (zoom > 10) zoom = 10;	
					this.Report.Info.Zoom = zoom;
				}
				catch
				{
				}
			}

			// Runs for every input, including ones that left Zoom unchanged, so the report is
			// rebuilt at whatever zoom is current.
			Designer.Builder.BuildReport();
		}
		#endregion
		#endregion

		#region Static methods
		/// <summary>
		/// Returns intituted StiStandardToolbarService
		/// </summary>		
		public static StiStandardToolbarService GetService()
		{
			// Searches the global StiConfig services instead of those of a particular designer.
			return GetService(null);
		}

		/// <summary>
		/// Returns intituted StiStandardToolbarService for specified StiDesigner.
		/// </summary>
		public static StiStandardToolbarService GetService(StiDesigner designer)
		{
			// Looks through the registered toolbar services for one whose runtime type is exactly
			// StiStandardToolbarService. A subclass does not match, and null is returned when
			// there is no match.
			StiServiceContainer services = null;
			
			if (designer != null) 
				services = designer.Services.GetServices(typeof(StiToolbarService), false);
			else 
				services = StiConfig.Services.GetServices(typeof(StiToolbarService), false);
			
			foreach (StiToolbarService service in services)
			{
				if (service.GetType() == typeof(StiStandardToolbarService))
					return service as StiStandardToolbarService;
			}
			return null;
		}
		#endregion
		
		/// <summary>
		/// Re-applies translated texts after a language change. Each control is null-checked
		/// because buttons switched off by their Show* flags were never created.
		/// </summary>
		public override void Localize()
		{
			base.Localize();
			
			if (ToolBar != null)
				ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarStandard");

			if (tbReportNew != null)
				Designer.ToolTip.SetToolTip(tbReportNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportNew")));

			if (tbReportOpen != null)
				Designer.ToolTip.SetToolTip(tbReportOpen, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportOpen")));

			if (tbReportSave != null)
				Designer.ToolTip.SetToolTip(tbReportSave, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportSave")));

			if (tbReportPreview != null)
				Designer.ToolTip.SetToolTip(tbReportPreview, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileReportPreview")));

			if (tbPageNew != null)
				Designer.ToolTip.SetToolTip(tbPageNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageNew")));
			
			if (tbFormNew != null)
				Designer.ToolTip.SetToolTip(tbFormNew, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileFormNew")));
			
			if (tbPageDelete != null)
				Designer.ToolTip.SetToolTip(tbPageDelete, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageDelete")));

			if (tbPageSetup != null)
				Designer.ToolTip.SetToolTip(tbPageSetup, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSetup")));

			// Sets the plain undo tooltip; while undo is enabled, RefreshObject replaces it with
			// step-specific text on the next pass.
			if (tbUndo != null)
				Designer.ToolTip.SetToolTip(tbUndo, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditUndo")));

			if (tbRedo != null)
				Designer.ToolTip.SetToolTip(tbRedo, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditRedo")));

			if (tbCut != null)
				Designer.ToolTip.SetToolTip(tbCut, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditCut")));

			if (tbCopy != null)
				Designer.ToolTip.SetToolTip(tbCopy, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditCopy")));

			if (tbPaste != null)
				Designer.ToolTip.SetToolTip(tbPaste, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditPaste")));

			if (tbDelete != null)
				Designer.ToolTip.SetToolTip(tbDelete, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditDelete")));

			if (tbSelectAll != null)
				Designer.ToolTip.SetToolTip(tbSelectAll, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll")));

			if (tbShowGrid != null)
				Designer.ToolTip.SetToolTip(tbShowGrid, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewShowGrid")));

			if (tbAlignToGrid != null)
				Designer.ToolTip.SetToolTip(tbAlignToGrid, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewAlignToGrid")));

			if (tbShowHeaders != null)
				Designer.ToolTip.SetToolTip(tbShowHeaders, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewShowHeaders")));

			if (tbShowOrder != null)
				Designer.ToolTip.SetToolTip(tbShowOrder, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewShowOrder")));

			if (tbQuickInfo != null)
				Designer.ToolTip.SetToolTip(tbQuickInfo, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewQuickInfo")));

			if (tbShowRulers != null)
				Designer.ToolTip.SetToolTip(tbShowRulers, StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuViewShowRulers")));

			// The zoom list is cleared and refilled so the three fit-mode entries carry the new
			// language, which is what cbZoomSet compares against. The six percentages and three
			// modes are the same nine items Init adds.
			if (cbZoom != null)
			{
				cbZoom.Items.Clear();
				cbZoom.Items.Add("25%");
				cbZoom.Items.Add("50%");
				cbZoom.Items.Add("75%");
				cbZoom.Items.Add("100%");
				cbZoom.Items.Add("150%");
				cbZoom.Items.Add("200%");
				cbZoom.Items.Add(StiLocalization.Get("Zoom", "OnePage"));
				cbZoom.Items.Add(StiLocalization.Get("Zoom", "PageWidth"));
				cbZoom.Items.Add(StiLocalization.Get("Zoom", "PageHeight"));
			}

			// The close button shows its caption as text as well as in its tooltip, so both are
			// updated.
			if (tbClose != null)
			{
				Designer.ToolTip.SetToolTip(tbClose, StiHint.CreateHint(StiLocalization.Get("Buttons", "Close")));
				tbClose.Text = StiHint.CreateHint(StiLocalization.Get("Buttons", "Close"));
			}

			if (ToolBar != null)
				ToolBar.DoAutoSize();

            // When the designer has LockToolbars set, InvokeOrderToolbars is called after the
            // toolbar has been resized for the new texts.
            if (Designer.LockToolbars) Designer.InvokeOrderToolbars();
		}

		/// <summary>
		/// Builds the toolbar once for the given designer. Buttons are added in screen order
		/// between separators, so the order of the Add calls below is the order the user sees.
		/// </summary>
		public override void Init(StiDesigner designer)
		{
			base.Init(designer);
			#region Init Images
			// Three 16x16 image lists with 32-bit colour. A button's image index refers to a
			// position in its list: index 3 in ilReport is ReportOpen.bmp, and index 7 in ilView
			// is QuickInfo.gif.
			ilReport = new ImageList();
			ilReport.ColorDepth = ColorDepth.Depth32Bit;
			ilReport.ImageSize = new Size(16, 16);

			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportNew.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageNew.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.FormNew.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportOpen.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportSave.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageDelete.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ReportPreview.bmp"));
			ilReport.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageProperties.bmp"));

			ilObject = new ImageList();
			ilObject.ColorDepth = ColorDepth.Depth32Bit;
			ilObject.ImageSize = new Size(16, 16);

			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Undo.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Redo.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Cut.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Copy.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Paste.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Delete.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.SelectAll.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ModifierCreate.bmp"));
			ilObject.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ClearContents.bmp"));

			ilView = new ImageList();
			ilView.ColorDepth = ColorDepth.Depth32Bit;
			ilView.ImageSize = new Size(16, 16);

			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.Normal.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.PageBreakPreview.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowGrid.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.AlignToGrid.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowHeader.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowOrder.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.ShowRuler.bmp"));
			ilView.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Standard.QuickInfo.gif"));
			#endregion
			
			ToolBar = new StiToolBar();
			// Layout stays suspended until the end of Init, so adding many controls does not lay
			// the toolbar out after each one.
			ToolBar.SuspendLayout();

			ToolBar.Size = new System.Drawing.Size(28, 28);
			ToolBar.Text = StiLocalization.Get("Toolbars", "ToolbarStandard");
			
			#region Add ToolBar Buttons
			// Initial enabled states follow the rules at the end of Refresh. New and Open are
			// available with no report; Save, Preview, new page and new form need a report; all of
			// them are disabled for a page designer report.
			if (ShowReportNew)
			{
				Add(ref tbReportNew, this.ilReport, 0, StiLocalization.Get("MainMenu", "menuFileReportNew"), new System.EventHandler(this.tbReportNew_Click));
				tbReportNew.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : true;
			}
		
			if (ShowReportOpen) 
			{
				Add(ref tbReportOpen, this.ilReport, 3, StiLocalization.Get("MainMenu", "menuFileReportOpen"), new System.EventHandler(this.tbReportOpen_Click));
				tbReportOpen.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : true;
			}
			
			if (ShowReportSave) 
			{
				Add(ref tbReportSave, this.ilReport, 4, StiLocalization.Get("MainMenu", "menuFileReportSave"), new System.EventHandler(this.tbReportSave_Click));
				tbReportSave.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : false;
			}

			if (ShowReportPreview) 
			{
				Add(ref tbReportPreview, this.ilReport, 6, StiLocalization.Get("MainMenu", "menuFileReportPreview"), new System.EventHandler(this.tbReportPreview_Click));
				tbReportPreview.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : false;
			}

			this.AddToolButtonSeparator();
			
			if (ShowPageNew) 
			{
				Add(ref tbPageNew, this.ilReport, 1, StiLocalization.Get("MainMenu", "menuFilePageNew"), new System.EventHandler(this.tbPageNew_Click));
				tbPageNew.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : false;
			}
			
			if (ShowFormNew) 
			{
				Add(ref tbFormNew, this.ilReport, 2, StiLocalization.Get("MainMenu", "menuFileFormNew"), new System.EventHandler(this.tbFormNew_Click));
				tbFormNew.Enabled = (this.Report != null) ? !this.Report.IsPageDesigner : false;				
			}

			// Page delete and page setup get their enabled state from the first Refresh rather
			// than here.
			if (ShowPageDelete) 
			{
				Add(ref tbPageDelete, this.ilReport, 5, StiLocalization.Get("MainMenu", "menuFilePageDelete"), new System.EventHandler(this.tbPageDelete_Click));
			}

			if (ShowPageSetup) 
			{
				Add(ref tbPageSetup, this.ilReport, 7, StiLocalization.Get("MainMenu", "menuFilePageSetup"), new System.EventHandler(this.tbPageSetup_Click));
			}

			this.AddToolButtonSeparator();
			
			// Undo, redo and the editing buttons are left in their default state here;
			// RefreshObject sets them once the designer refreshes.
			if (ShowUndo) 
			{
				Add(ref tbUndo, this.ilObject, 0, StiLocalization.Get("MainMenu", "menuEditUndo"), new System.EventHandler(this.tbUndo_Click));
			}

			if (ShowRedo) 
			{
				Add(ref tbRedo, this.ilObject, 1, StiLocalization.Get("MainMenu", "menuEditRedo"), new System.EventHandler(this.tbRedo_Click));
			}

			this.AddToolButtonSeparator();
			
			if (ShowCut) 
			{
				Add(ref tbCut, this.ilObject, 2, StiLocalization.Get("MainMenu", "menuEditCut"), new System.EventHandler(this.tbCut_Click));
			}
			
			if (ShowCopy) 
			{
				Add(ref tbCopy, this.ilObject, 3, StiLocalization.Get("MainMenu", "menuEditCopy"), new System.EventHandler(this.tbCopy_Click));
			}
			
			if (ShowPaste) 
			{
				Add(ref tbPaste, this.ilObject, 4, StiLocalization.Get("MainMenu", "menuEditPaste"), new System.EventHandler(this.tbPaste_Click));
			}
			
			if (ShowDelete)
			{
				Add(ref tbDelete, this.ilObject, 5, StiLocalization.Get("MainMenu", "menuEditDelete"), new System.EventHandler(this.tbDelete_Click));
			}

			this.AddToolButtonSeparator();
			
			if (ShowSelectAll) 
			{
				Add(ref tbSelectAll, this.ilObject, 6, StiLocalization.Get("MainMenu", "menuEditSelectAll"), new System.EventHandler(this.tbSelectAll_Click));
			}

			this.AddToolButtonSeparator();
			
			// These toggles use the PushButton style so they can display the Report.Info flags
			// that RefreshReportOptions copies into Pushed.
			if (ShowShowGrid) 
			{
				Add(ref tbShowGrid, this.ilView, 2, StiLocalization.Get("MainMenu", "menuViewShowGrid"), new System.EventHandler(this.tbShowGrid_Click));
				tbShowGrid.Style = ToolBarButtonStyle.PushButton;
			}
			
			if (ShowAlignToGrid) 
			{
				Add(ref tbAlignToGrid, this.ilView, 3, StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), new System.EventHandler(this.tbAlignToGrid_Click));
				tbAlignToGrid.Style = ToolBarButtonStyle.PushButton;
			}
			
			if (ShowShowHeaders) 
			{
				Add(ref tbShowHeaders, this.ilView, 4, StiLocalization.Get("MainMenu", "menuViewShowHeaders"), new System.EventHandler(this.tbShowHeaders_Click));
				tbShowHeaders.Style = ToolBarButtonStyle.PushButton;
			}

			if (ShowShowOrder) 
			{
				Add(ref tbShowOrder, this.ilView, 5, StiLocalization.Get("MainMenu", "menuViewShowOrder"), new System.EventHandler(this.tbShowOrder_Click));
				tbShowOrder.Style = ToolBarButtonStyle.PushButton;
			}

			// Quick info is a plain button that opens a menu. It sits between show order and show
			// rulers on screen, although its image comes after the rulers image in ilView.
			if (ShowQuickInfo) 
			{
				Add(ref tbQuickInfo, this.ilView, 7, StiLocalization.Get("MainMenu", "menuViewQuickInfo"), new System.EventHandler(this.tbQuickInfo_Click));
			}

			if (ShowShowRulers) 
			{
				Add(ref tbShowRulers, this.ilView, 6, StiLocalization.Get("MainMenu", "menuViewShowRulers"), new System.EventHandler(this.tbShowRulers_Click));
				tbShowRulers.Style = ToolBarButtonStyle.PushButton;
			}
			#endregion

			AddToolButtonSeparator();
			
			#region Add ToolBar Controls

            // The zoom combo is 60 pixels wide, docked left and moved to child index 0. Its nine
            // items match MaxDropDownItems, so the whole list shows without scrolling. Both
            // KeyDown and SelectedIndexChanged route to cbZoomSet.
            if (ShowZoom)
            {
                cbZoom = new StiComboBox();
                cbZoom.Size = new System.Drawing.Size(60, 22);
                cbZoom.Dock = DockStyle.Left;
                cbZoom.Items.Add("25%");
                cbZoom.Items.Add("50%");
                cbZoom.Items.Add("75%");
                cbZoom.Items.Add("100%");
                cbZoom.Items.Add("150%");
                cbZoom.Items.Add("200%");
                cbZoom.Items.Add(StiLocalization.Get("Zoom", "OnePage"));
                cbZoom.Items.Add(StiLocalization.Get("Zoom", "PageWidth"));
                cbZoom.Items.Add(StiLocalization.Get("Zoom", "PageHeight"));
                cbZoom.MaxDropDownItems = 9;
                cbZoom.KeyDown += new KeyEventHandler(cbZoom_KeyDown);
                cbZoom.SelectedIndexChanged += new EventHandler(cbZoom_SelectedIndexChanged);

                ToolBar.Controls.Add(cbZoom);
                ToolBar.Controls.SetChildIndex(cbZoom, 0);
            }
			#endregion

			// When Designer.IsDesignerControl is true, neither this separator nor the close button
			// is added.
			if (!Designer.IsDesignerControl) AddToolButtonSeparator();
			
			#region Add ToolBar Committed buttons
			if (ShowClose && !Designer.IsDesignerControl)
			{
				// Close is added without an image list and has a text caption, so it gets a fixed
				// width of 70.
				Add(ref tbClose, StiLocalization.Get("Buttons", "Close"), new System.EventHandler(this.tbClose_Click));
				tbClose.Text = StiLocalization.Get("Buttons", "Close");
				tbClose.Width = 70;
			}
			#endregion

			CreateToolButtons();
			// The toolbar is attached to the designer's toolbar panel only after every control has
			// been added to it.
			Designer.PanelToolBars.Controls.Add(ToolBar);

			// Correct all separators
			ToolBar.CheckSeparators();
			
			ToolBar.ResumeLayout();

			ToolBar.DoAutoSize();

			// Subscribed last, when every control exists, so the first RefreshDesigner event finds
			// the toolbar complete. From then on, Refresh runs on each designer refresh.
			designer.RefreshDesigner += new EventHandler(this.Refresh);
		}

		/// <summary>
		/// Calls base.Dispose first, then disposes each image list and control and sets its field
		/// to null. Later null-checked code in Refresh, RefreshObject or Localize then skips that
		/// control.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			DisposeComponent(ilView);
			ilView = null;

			DisposeComponent(ilReport);
			ilReport = null;
			
			DisposeComponent(ilObject);
			ilObject = null;

			DisposeComponent(tbReportNew);
			tbReportNew = null;
			
			DisposeComponent(tbReportOpen);
			tbReportOpen = null;
			
			DisposeComponent(tbReportSave);
			tbReportSave = null;
			
			DisposeComponent(tbReportPreview);
			tbReportPreview = null;
			
			DisposeComponent(tbPageNew);
			tbPageNew = null;
			
			DisposeComponent(tbFormNew);
			tbFormNew = null;
			
			DisposeComponent(tbPageDelete);
			tbPageDelete = null;
			
			DisposeComponent(tbPageSetup);
			tbPageSetup = null;
			
			DisposeComponent(tbUndo);
			tbUndo = null;
			
			DisposeComponent(tbRedo);
			tbRedo = null;
			
			DisposeComponent(tbCut);
			tbCut = null;
			
			DisposeComponent(tbCopy);
			tbCopy = null;
			
			DisposeComponent(tbPaste);
			tbPaste = null;
			
			DisposeComponent(tbDelete);
			tbDelete = null;
			
			DisposeComponent(tbSelectAll);
			tbSelectAll = null;
			
			DisposeComponent(tbShowGrid);
			tbShowGrid = null;
			
			DisposeComponent(tbAlignToGrid);
			tbAlignToGrid = null;
			
			DisposeComponent(tbShowHeaders);
			tbShowHeaders = null;
			
			DisposeComponent(tbShowRulers);
			tbShowRulers = null;
			
			DisposeComponent(tbShowOrder);
			tbShowOrder = null;
			
			DisposeComponent(tbQuickInfo);
			tbQuickInfo = null;
			
			DisposeComponent(cbZoom);
			cbZoom = null;

			DisposeComponent(tbClose);
			tbClose = null;
		}
	}
}
